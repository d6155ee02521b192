namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Globalization;

  /// <summary>
  /// Provides the ability to show the symbol code as a string.
  /// </summary>
  public class SymbolCodeConverter : TypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the SymbolCodeConverter class
    /// </summary>
    public SymbolCodeConverter()
    {
    }

    /// <summary>
    /// Converts the given value to a string
    /// </summary>
    /// <param name="context">Describing context</param>
    /// <param name="culture">Culture info</param>
    /// <param name="value">Symbol code</param>
    /// <param name="destinationType">Destination string type</param>
    /// <returns>Representation of the symbol code as a string</returns>
    public override object ConvertTo(
        ITypeDescriptorContext context,
        CultureInfo culture,
        object value,
        Type destinationType)
    {
      // The grid always shows one fixed label instead of the raw code, whatever the value.
      return SR.GetString("Symbol.IconConv");
    }
  }
}
