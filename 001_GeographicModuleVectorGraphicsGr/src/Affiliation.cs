namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  /// <summary>
  /// Represents status of platform: Own or Enemy
  /// </summary>
  public enum Affiliation
  {
    /// <summary>
    /// Status of platform: Own.
    /// </summary>
    Own,
    /// <summary>
    /// Status of platform: Enemy.
    /// </summary>
    Enemy
  }
}
