/*
 * Derives a MOOTW symbol's glyph characters from the same XML configuration used by the other
 * symbol types. UpdateSymbol reads the MOOTW type node, the affiliation and status controls
 * selected by Affiliation and Status, and the item selected by Code. It sums their offsets and
 * codes into background, frame, fore and white characters. Unlike the air symbol, it writes only
 * the E text field from the affiliation, and it also exposes the F text field for editing.
 */
namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.Drawing;
  using System.Xml;
  using System.ComponentModel;
  using GeographicModule.VectorGraphics.Tools;

  /// <summary>
  /// This class provides the ability to configundure the 
  /// MOOTW icon.
  /// </summary>
  [Serializable]
  public class Mootw : Symbol
  {
    /// <summary>
    /// Gets or sets affiliation type of the MOOTW symbol.
    /// </summary>
    [
    SRCategory("MilitaryCategory"),
    TypeConverter(typeof(MootwAffiliationConverter)),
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
    Editor(typeof(MootwCodeEditor), typeof(System.Drawing.Design.UITypeEditor)),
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
    /// Gets or sets Reinforced and Reduced type.
    /// </summary>
    [SRCategory("MilitaryCategory"),
    SRDescription("Unit.FDesc"),
    SRProperty("Unit.F")]
    public string ReinforcedOrDetached
    {
      get
      {
        // Returns the raw F text field with no default substituted, so an unset value reads as
        // whatever the indexer stores.
        return this["F"];
      }
      set
      {
        this["F"] = value;
      }
    }

    /// <summary>
    /// Constructs a new instance of the Mootw class
    /// </summary>
    public Mootw()
    {
      // The type id matches the id that UpdateSymbol searches for in the configuration.
      typeId = "MOOTW";
      code = "OV"; // Default code
    }

    /// <summary>
    /// Updates symbol content by parsing config xml file.
    /// </summary>
    protected override void UpdateSymbol()
    {
      // A missing node or a bad attribute lands in the catch. The catch sets frameSymbol to
      // Char.MaxValue and leaves the other glyph fields unchanged.
      try
      {
        XmlNode mootwNode = Doc.DocumentElement.SelectSingleNode("//type[@id='MOOTW']");
        int offset = GetAttributeNumericValue(mootwNode, "offset");
        int maxOffset = GetAttributeNumericValue(mootwNode, "max_offset");
        int backgroundCode = GetAttributeNumericValue(mootwNode, "background_code");
        int code = GetAttributeNumericValue(mootwNode, "code");

        // get Color associated with affiliation
        XmlNode affNode = mootwNode.SelectSingleNode("controls[@id='Affiliation']/control[@id='" + this.Affiliation + "']");

        Color affColor = GetAttributeColorValue(affNode, "color");
        Color fillColor = GetAttributeColorValue(affNode, "fill_color");
        int offset_Affil = GetAttributeNumericValue(affNode, "offset");
        int frameCode = GetAttributeNumericValue(affNode, "frame_code");
        // The E text field is replaced from the affiliation entry each time the symbol is updated.
        this["E"] = GetAttributeTextValue(affNode, "field_E");
        int codeAffil = GetAttributeNumericValue(affNode, "code");
        string fieldEAffil = GetAttributeTextValue(affNode, "field_E");

        // get status associated numbers
        XmlNode statusNode = mootwNode.SelectSingleNode("controls[@id='Status']/control[@id='" + this.Status + "']");
        int offset_TemporalStatus = GetAttributeNumericValue(statusNode, "frame_code");

        // The // prefix searches item ids across the whole configuration document, not just
        // beneath mootwNode.
        XmlNode itemNode = mootwNode.SelectSingleNode("//item[@id='" + Code + "']");
        int code_Item = GetAttributeNumericValue(itemNode, "code");
        int wCode = GetAttributeNumericValue(itemNode, "wcode");

        backgroundSymbol = (char)(offset + offset_Affil + frameCode);
        backgroundColor = affColor;
        // The frame glyph is the background glyph shifted by the status frame_code. For example,
        // offset 200, offset_Affil 20 and frameCode 5 give background 225; a status frame_code of
        // 2 makes the frame 227.
        frameSymbol = (char)(offset + offset_Affil + frameCode + offset_TemporalStatus);

        foreColor = Color.Black;

        // When the affiliation has no code of its own, the item supplies the fore glyph. For
        // example, offset 200, offset_Affil 0 and item code 7 give 207, and a wcode of 8 sets the
        // white glyph to 208.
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
