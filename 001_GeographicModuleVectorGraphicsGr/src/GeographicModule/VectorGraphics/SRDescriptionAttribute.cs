namespace GeographicModule.VectorGraphics
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// Specifies the property description, whose text is read from the resource strings.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public class SRDescriptionAttribute : DescriptionAttribute
  {
    /// <summary>
    /// Constructs a new instance of the SRDescriptionAttribute class
    /// </summary>
    /// <param name="description">Resource name of the description</param>
    public SRDescriptionAttribute(string description)
      : base(SR.GetString(description))
    {
    }
  }
}
