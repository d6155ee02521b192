namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  /// <summary>
  /// Provides the ability to convert symbol Hq code to a string and from a string.
  /// </summary>
  public class HqTypeConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the HqTypeConverter class
    /// </summary>
    public HqTypeConverter()
    {
      AddValue("YES", SR.GetString("Symbol.Hq.YES"));
      AddValue("NO", SR.GetString("Symbol.Hq.NO"));
    }
  }
}
