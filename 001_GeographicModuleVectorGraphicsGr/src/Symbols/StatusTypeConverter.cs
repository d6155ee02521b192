namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  /// <summary>
  /// Provides the ability to convert symbol Status to a string and from a string.
  /// </summary>
  public class StatusTypeConverter : GlobalizedStringTypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the StatusTypeConverter class
    /// </summary>
    public StatusTypeConverter()
    {
      // Only these two status codes are offered, shown through their localized labels.
      AddValue("REAL", SR.GetString("Symbol.Status.REAL"));
      AddValue("ANTPLN", SR.GetString("Symbol.Status.ANTPLN"));

    }
  }
}
