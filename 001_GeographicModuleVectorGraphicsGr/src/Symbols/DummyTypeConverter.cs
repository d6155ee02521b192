namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  /// <summary>
  /// Provides the ability to convert symbol Dummy code to a string and from a string.
  /// </summary>
  public class DummyTypeConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the DummyTypeConverter class
    /// </summary>
    public DummyTypeConverter()
    {
      // These codes must match the ids of the Dummy controls that the unit drawing looks up.
      AddValue("YES", SR.GetString("Symbol.Dummy.YES"));
      AddValue("NO", SR.GetString("Symbol.Dummy.NO"));
    }
  }
}
