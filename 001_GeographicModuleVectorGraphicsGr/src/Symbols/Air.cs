/*
 * Builds the drawable glyphs of an air symbol from the shared XML configuration in Doc.
 * UpdateSymbol finds the Air type node, then the affiliation, status and item entries chosen by
 * the current Affiliation, Status and Code. It adds their numeric attributes onto the type's base
 * offset to pick the background, frame, fore and white characters. The Affiliation and Code
 * overrides only pass through to the base and attach the converter and drop-down editor used in a
 * property grid.
 */
namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.Xml;
  using System.ComponentModel.Design;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Design;
  using System.Xml.Serialization;
  using System.Windows.Forms.Design;
  using GeographicModule.VectorGraphics.Tools;

  /// <summary>
  /// This class provides the ability to configure the air icon.
  /// </summary>
  [Serializable]
  public class Air : Symbol
  {
    /// <summary>
    /// Gets or sets the air's affiliation
    /// </summary>
    [
    SRCategory("MilitaryCategory"),
    TypeConverter(typeof(AirAffiliationConverter)),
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
    Editor(typeof(AirCodeEditor), typeof(System.Drawing.Design.UITypeEditor)),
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
    /// Constructs a new instance of the Air class
    /// </summary>
    public Air()
    {
      // These defaults set the item id that UpdateSymbol looks up through Code when no other code
      // has been assigned.
      typeId = "Air";
      code = "A"; // Default code
    }

    /// <summary>
    /// Updates symbol content by parsing config xml file.
    /// </summary>
    protected override void UpdateSymbol()
    {
      // Any exception raised during the lookups is caught below. Only frameSymbol is then
      // overwritten, so glyph fields assigned before the failure keep their new values.
      try
      {
        // get Air node
        XmlNode airNode = Doc.DocumentElement.SelectSingleNode("//type[@id='Air']");
        int offset = GetAttributeNumericValue(airNode, "offset");
        int maxOffset = GetAttributeNumericValue(airNode, "max_offset");
        int backgroundCode = GetAttributeNumericValue(airNode, "background_code");

        // get Color associated with affiliation
        XmlNode affNode = airNode.SelectSingleNode("controls[@id='Affiliation']/control[@id='" + this.Affiliation + "']");

        Color affColor = GetAttributeColorValue(affNode, "color");
        Color fillColor = GetAttributeColorValue(affNode, "fill_color");

        int offset_Affil = GetAttributeNumericValue(affNode, "offset");
        int frameCode = GetAttributeNumericValue(affNode, "frame_code");
        // The affiliation entry also sets the E and N text fields, replacing any values stored
        // there earlier.
        this["E"] = GetAttributeTextValue(affNode, "field_E");
        this["N"] = GetAttributeTextValue(affNode, "field_N");
        int codeAffil = GetAttributeNumericValue(affNode, "code");

        // get status
        XmlNode statusNode = airNode.SelectSingleNode("controls[@id='Status']/control[@id='" + this.Status + "']");

        int offset_TemporalStatus = GetAttributeNumericValue(statusNode, "frame_code");

        // The leading // makes the item search run over the whole document, not only under the Air
        // node.
        XmlNode itemNode = airNode.SelectSingleNode("//item[@id='" + Code + "']");

        int code_Item = GetAttributeNumericValue(itemNode, "code");
        int wCode = GetAttributeNumericValue(itemNode, "wcode");

        // Every glyph is the type offset plus the affiliation offset plus a code. For example,
        // offset 100, offset_Affil 10, frameCode 3 and status frame_code 1 give background 113 and
        // frame 114.
        backgroundSymbol = (char)(offset + offset_Affil + frameCode);
        backgroundColor = affColor;

        frameSymbol = (char)(offset + offset_Affil + frameCode + offset_TemporalStatus);

        foreColor = Color.Black;

        // A nonzero affiliation code supplies the fore glyph itself, so the item's code and wcode
        // are ignored and whiteSymbol is left as it was.
        if (codeAffil != 0)
          foreSymbol = (char)(offset + offset_Affil + codeAffil);
        else
        {
          foreSymbol = (char)(offset + offset_Affil + code_Item);
          if (wCode != 0)
            whiteSymbol = (char)(offset + offset_Affil + wCode);
        }
      }
      catch
      {
        frameSymbol = Char.MaxValue;
      }
    }
  }
}
