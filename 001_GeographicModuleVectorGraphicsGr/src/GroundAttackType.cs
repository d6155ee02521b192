namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  /// <summary>
  /// Represents an ground attack type.
  /// </summary>
  public enum GroundAttackType
  {
    /// <summary>
    /// Containing branch or subcategory is: Main.
    /// </summary>
    Main,
    /// <summary>
    /// Containing branch or subcategory is: Supporting.
    /// </summary>
    Supporting
  }
}
