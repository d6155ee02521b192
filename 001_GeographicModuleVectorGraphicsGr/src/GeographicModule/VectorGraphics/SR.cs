namespace GeographicModule.VectorGraphics
{
  using System.Resources;

  /// <summary>
  /// The library's own resource strings, read from the embedded SR.resx.
  /// </summary>
  internal sealed class SR
  {
    /// <summary>
    /// Resource manager over SR.resx
    /// </summary>
    private static ResourceManager resources = new ResourceManager(typeof(SR));

    private SR()
    {
    }

    /// <summary>
    /// Gets the resource string of the given name
    /// </summary>
    /// <param name="name">Resource name</param>
    /// <returns>Resource string, or null when there is none</returns>
    public static string GetString(string name)
    {
      return resources.GetString(name);
    }
  }
}
