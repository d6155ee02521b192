namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.Xml;

  /// <summary>
  /// Provides the ability to COnvert Equipment Affiliation to String
  /// and from String.
  /// </summary>
  public class EquipmentAffiliationConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the EquipmentAffiliationConverter class
    /// </summary>
    public EquipmentAffiliationConverter()
    {
      // As with the other affiliation lists, each control must have id and description attributes.
      foreach (XmlNode node in Symbol.Doc.SelectNodes("//type[@id='Equipment']/controls[@id='Affiliation']/control"))
        AddValue(node.Attributes["id"].Value, node.Attributes["description"].Value);
    }
  }
}
