namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  /// <summary>
  /// Represents status of platform: Present or confirmed or Anticipated or planned.
  /// </summary>
  public enum Status
  {
    /// <summary>
    /// Status of platform: Present or confirmed.
    /// </summary>
    PresentOrConfirmed,
    /// <summary>
    /// Status of platform: Anticipated or planned.
    /// </summary>
    AnticipatedOrPlanned
  }
}
