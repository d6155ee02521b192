namespace GeographicModule.VectorGraphics
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// Specifies the property category, whose text is read from the resource strings.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public class SRCategoryAttribute : CategoryAttribute
  {
    /// <summary>
    /// Constructs a new instance of the SRCategoryAttribute class
    /// </summary>
    /// <param name="category">Resource name of the category</param>
    public SRCategoryAttribute(string category)
      : base(category)
    {
    }

    /// <summary>
    /// Gets the localized category text
    /// </summary>
    /// <param name="value">Resource name of the category</param>
    /// <returns>Category text</returns>
    protected override string GetLocalizedString(string value)
    {
      return SR.GetString(value);
    }
  }
}
