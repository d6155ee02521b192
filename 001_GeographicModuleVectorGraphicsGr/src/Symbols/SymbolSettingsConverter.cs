namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.Text;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms.Design;
  using GeographicModule.VectorGraphics.Tools;

  /// <summary>
  /// Provides the ability to show symbol settings as a string.
  /// </summary>
  public class SymbolSettingsConverter : TypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the SymbolSettingsConverter class
    /// </summary>
    public SymbolSettingsConverter()
    {
    }

    /// <summary>
    /// Converts the given value to a string
    /// </summary>
    /// <param name="context">Describing context</param>
    /// <param name="culture">Culture info</param>
    /// <param name="value">Symbol settings</param>
    /// <param name="destinationType">Destination string type</param>
    /// <returns>Representation of the symbol settings as a string</returns>
    public override object ConvertTo(
        ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value,
        Type destinationType)
    {
      // The same fixed label is shown for every settings value.
      return SR.GetString("Symbol.SettingsConv");
    }
  }
}
