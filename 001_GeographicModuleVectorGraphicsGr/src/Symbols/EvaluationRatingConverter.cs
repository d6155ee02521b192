namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Globalization;

  /// <summary>
  /// Provides the ability to convert symbol EvaluationRating code to a string and from a string.
  /// Performs conversion from one type to another, typically for the purposes of converting to or from a string.
  /// </summary>
  public class EvaluationRatingConverter : TypeConverter
  {
    /// <summary>
    /// Constructs a new instance of the EvaluationRatingConverter class
    /// </summary>
    public EvaluationRatingConverter()
    {
    }

    /// <summary>
    /// Converts the given value to another type, using the specified context and culture information
    /// </summary>
    /// <param name="context">Type descriptor context</param>
    /// <param name="culture">Culture info</param>
    /// <param name="value">Value to convert to</param>
    /// <param name="destinationType">Type to convert to</param>
    /// <returns>Value in the new type</returns>
    public override object ConvertTo(ITypeDescriptorContext context,
        CultureInfo culture, object value, Type destinationType)
    {
      // The value is returned as it is, whatever type was asked for; a value that is not a string
      // throws an InvalidCastException.
      return (string)value;
    }
  }
}
