namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System.Xml;

  /// <summary>
  /// Provides the ability to convert Installation Affiliation to a string and from a string.
  /// </summary>
  public class InstallationAffiliationConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the InstallationAffiliationConverter class
    /// </summary>
    public InstallationAffiliationConverter()
    {
      foreach (XmlNode node in Symbol.Doc.SelectNodes("//type[@id='Installation']/controls[@id='Affiliation']/control"))
        AddValue(node.Attributes["id"].Value, node.Attributes["description"].Value);
    }
  }
}
