namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System.Xml;

  /// <summary>
  /// Provides the ability to convert symbol Equipment Mobility to a string and from a string.
  /// </summary>
  public class EquipmentMobilityConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the EquipmentMobilityConverter class
    /// </summary>
    public EquipmentMobilityConverter()
    {
      // The list is filled from the shared symbol document each time a converter is built, so
      // edits to that document show up in converters created later.
      XmlNodeList controlNodes = Symbol.Doc.SelectNodes("//type[@id='Equipment']/controls[@id='Mobility']/control");

      // Every control node must carry both an id and a description attribute, or indexing the
      // missing attribute throws while the converter is being built.
      foreach (XmlNode node in controlNodes)
        AddValue(node.Attributes["id"].Value, node.Attributes["description"].Value);
    }
  }
}
