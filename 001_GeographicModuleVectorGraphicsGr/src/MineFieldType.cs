namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  /// <summary>
  /// Represents an mine field type.
  /// </summary>
  public enum MineFieldType
  {
    /// <summary>
    /// Unspecified type of mine fiels.
    /// </summary>
    Unspecified,
    /// <summary>
    /// Anti-tank type of mine fiels.
    /// </summary>
    Antitank,
    /// <summary>
    /// Anti-personnel type of mine fiels.
    /// </summary>
    Antipersonnel,
    /// <summary>
    /// Mixed type of mine fiels.
    /// </summary>
    Mixed
  }
}
