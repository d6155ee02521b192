namespace GeographicModule.VectorGraphics
{
  using System;
  using System.Reflection;

  /// <summary>
  /// Specifies the property display name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class SRPropertyAttribute : Attribute
  {
    /// <summary>
    /// Properties display name
    /// </summary>
    private string propertyValue = "";

    /// <summary>
    /// Constructs a new instance of the SRPropertyAttribute class
    /// </summary>
    /// <param name="property">Property name</param>
    public SRPropertyAttribute(string property)
    {
      try
      {
        // A resource lookup that throws is ignored here, and the check below then falls back to
        // the raw name.
        this.propertyValue = SR.GetString(property);
      }
      catch
      {
      }

      // An empty or missing resource string falls back to the property name itself, so the grid
      // never shows a blank label.
      if (this.propertyValue == null || this.propertyValue == "")
        this.propertyValue = property;
    }

    /// <summary>
    /// Constructs a new instance of the SRPropertyAttribute class
    /// </summary>
    /// <param name="property">Property name</param>
    /// <param name="resourcesToUse">Type of the resources to use</param>
    public SRPropertyAttribute(string property, Type resourcesToUse)
    {
      try
      {
        // The display name is read from a static non-public property of the given resource type,
        // so the property must have that exact name.
        this.propertyValue = (string)resourcesToUse.InvokeMember(
            property,
            BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty,
            null,
            null,
            null);
      }
      catch
      {
        // Any failure, including a missing property or a null type, leaves the raw name as the
        // display text.
        this.propertyValue = property;
      }
    }

    /// <summary>
    /// Gets the display name
    /// </summary>
    public string Display
    {
      get
      {
        return this.propertyValue;
      }
    }
  }
}
