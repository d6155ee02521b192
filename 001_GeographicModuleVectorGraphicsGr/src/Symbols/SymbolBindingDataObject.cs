namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  /// <summary>
  /// Contains symbol code with it's description. Is used in symbol controls window configurator.
  /// </summary>
  public class SymbolBindingDataObject
  {
    /// <summary>
    /// Symbol code
    /// </summary>
    private string code;

    /// <summary>
    /// Symbol description
    /// </summary>
    private string description;

    /// <summary>
    /// Gets the symbol code
    /// </summary>
    public string Code
    {
      get
      {
        // The value is stored once in the constructor and has no setter, so a binding that lists
        // this object always shows the code it was built with.
        return this.code;
      }
    }

    /// <summary>
    /// Gets the symbol description
    /// </summary>
    public string Description
    {
      get
      {
        return this.description;
      }
    }

    /// <summary>
    /// Constructs a new instance of the SymbolBindingDataObject class
    /// </summary>
    /// <param name="code">Symbol code</param>
    /// <param name="description">Symbol description</param>
    public SymbolBindingDataObject(string code, string description)
    {
      // Both values are kept as passed, including null; nothing here checks them.
      this.code = code;
      this.description = description;
    }
  }
}
