namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System.Xml;

  /// <summary>
  /// Provides the ability to convert symbol Mootw code to a string and from a string.
  /// </summary>
  public class MootwAffiliationConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the MootwAffiliationConverter class
    /// </summary>
    public MootwAffiliationConverter()
    {
      // The list is read from the MOOTW node, so only affiliations defined there are offered.
      foreach (XmlNode node in Symbol.Doc.SelectNodes("//type[@id='MOOTW']/controls[@id='Affiliation']/control"))
        AddValue(node.Attributes["id"].Value, node.Attributes["description"].Value);
    }
  }
}
