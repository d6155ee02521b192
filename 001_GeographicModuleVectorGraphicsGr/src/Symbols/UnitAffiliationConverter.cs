namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System.Xml;

  /// <summary>
  /// Provides the ability to convert Unit Affiliation to a string and from a string.
  /// </summary>
  public class UnitAffiliationConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the UnitAffiliationConverter class
    /// </summary>
    public UnitAffiliationConverter()
    {
      // Labels come straight from the description attributes of the document, not from the
      // resource strings.
      foreach (XmlNode node in Symbol.Doc.SelectNodes("//type[@id='Unit']/controls[@id='Affiliation']/control"))
        AddValue(node.Attributes["id"].Value, node.Attributes["description"].Value);
    }
  }
}
