/*
 * Shows a bool as the resource texts "Bool.True" and "Bool.False" and reads those texts back; any
 * other value or target type goes to BooleanConverter.
 */
namespace GeographicModule.VectorGraphics
{
  using System;
  using System.ComponentModel;
  using System.Globalization;

  /// <summary>
  /// Shows a bool value with texts from the resource strings.
  /// </summary>
  public class GlobalizedBoolConverter : BooleanConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is bool)
        return SR.GetString((bool)value ? "Bool.True" : "Bool.False");

      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        // The match is exact. A text that equals neither resource string falls through to
        // BooleanConverter's own parsing.
        if ((string)value == SR.GetString("Bool.True"))
          return true;
        if ((string)value == SR.GetString("Bool.False"))
          return false;
      }

      return base.ConvertFrom(context, culture, value);
    }
  }
}
