namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Xml;

  /// <summary>
  /// This class provides the ability to configure the equipment icon.
  /// </summary>
  [Serializable]
  public class Equipment : Symbol
  {
    /// <summary>
    /// Gets or sets the equipment's affiliation
    /// </summary>
    [
    SRCategory("MilitaryCategory"),
    TypeConverter(typeof(EquipmentAffiliationConverter)),
    SRDescription("Symbol.EDesc"),
    SRProperty("Symbol.E")
    ]
    public override string Affiliation
    {
      get { return base.Affiliation; }
      set { base.Affiliation = value; }
    }

    /// <summary>
    /// Gets or sets symbol code
    /// </summary>
    [
    Editor(typeof(EquipmentCodeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverter(typeof(SymbolCodeConverter)),
    SRCategory("MilitaryCategory"),
    SRDescription("Symbol.IconDesc"),
    SRProperty("Symbol.Icon")
    ]
    public override string Code
    {
      get { return base.Code; }
      set { base.Code = value; }
    }

    /// <summary>
    /// Gets or sets the equipment's mobility (field R)
    /// </summary>
    [
    SRCategory("MilitaryCategory"),
    TypeConverter(typeof(EquipmentMobilityConverter)),
    SRProperty("Equipment.R"),
    SRDescription("Equipment.RDesc")
    ]
    public string Mobility
    {
      get
      {
        // An empty mobility field is shown as "NONE", and setting "NONE" stores an empty field.
        if (this["R"] == string.Empty)
          return "NONE";

        return this["R"];
      }
      set
      {
        if (value == "NONE")
          this["R"] = string.Empty;
        else
          this["R"] = value;
        InvalidateSymbol();
      }
    }

    /// <summary>
    /// Constructs a new instance of the Equipment class
    /// </summary>
    public Equipment()
    {
      // The type id picks the "Equipment" node of the symbol document.
      typeId = "Equipment";
      code = "GE"; // Default code
    }

    /// <summary>
    /// Updates symbol content by parsing config xml file.
    /// </summary>
    protected override void UpdateSymbol()
    {
      try
      {
        XmlNode equipmentNode = Doc.DocumentElement.SelectSingleNode("//type[@id='Equipment']");
        int offset = GetAttributeNumericValue(equipmentNode, "offset");

        // get Color associated with affiliation
        XmlNode affNode = equipmentNode.SelectSingleNode("controls[@id='Affiliation']/control[@id='" + this.Affiliation + "']");

        Color affColor = GetAttributeColorValue(affNode, "color");
        int offset_Affil = GetAttributeNumericValue(affNode, "offset");
        int frameCode = GetAttributeNumericValue(affNode, "frame_code");
        this["E"] = GetAttributeTextValue(affNode, "field_E");
        int codeAffil = GetAttributeNumericValue(affNode, "code");

        // get status
        XmlNode statusNode = equipmentNode.SelectSingleNode("controls[@id='Status']/control[@id='" + this.Status + "']");
        int offset_TemporalStatus = GetAttributeNumericValue(statusNode, "frame_code");

        XmlNode mobilityNode = equipmentNode.SelectSingleNode("controls[@id='Mobility']/control[@id='" + this.Mobility + "']");
        int code_Mobility = GetAttributeNumericValue(mobilityNode, "code");

        XmlNode itemNode = equipmentNode.SelectSingleNode("//item[@id='" + Code + "']");
        int code_Item = GetAttributeNumericValue(itemNode, "code");
        int wCode = GetAttributeNumericValue(itemNode, "wcode");

        backgroundSymbol = (char)(offset + offset_Affil + frameCode);
        backgroundColor = affColor;
        frameSymbol = (char)(offset + offset_Affil + frameCode + offset_TemporalStatus);

        foreColor = Color.Black;

        if (codeAffil != 0)
          foreSymbol = (char)(offset + offset_Affil + codeAffil);
        else
        {
          foreSymbol = (char)(offset + offset_Affil + code_Item);
          if (wCode != 0)
            whiteSymbol = (char)(offset + offset_Affil + wCode);
        }

        if (code_Mobility != 0)
          mobilitySymbol = (char)(offset + offset_Affil + code_Mobility);
      }
      catch
      {
        // Failures mark the frame with Char.MaxValue, as in the other symbol types.
        frameSymbol = Char.MaxValue;
      }
    }
  }
}
