namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  /// <summary>
  /// Represents an air attack type.
  /// </summary>
  public enum AirAttackType
  {
    /// <summary>
    /// Containing branch or subcategory is: Aviation.
    /// </summary>
    Aviation,
    /// <summary>
    /// Containing branch or subcategory is: Rotary wing.
    /// </summary>
    RotaryWing
  }
}
