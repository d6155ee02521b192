namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  /// <summary>
  /// Represents an NBC event type.
  /// </summary>
  public enum NbcEventType
  {
    /// <summary>
    /// Nuclear.
    /// </summary>
    Nuc,
    /// <summary>
    /// Biological.
    /// </summary>
    Bio,
    /// <summary>
    /// Chemical.
    /// </summary>
    Chem
  }
}
