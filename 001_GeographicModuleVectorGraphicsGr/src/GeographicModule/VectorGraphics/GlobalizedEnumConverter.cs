namespace GeographicModule.VectorGraphics
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;

  /// <summary>
  /// Provides a drop-down list of enum values, in the order they are added, shown by their texts.
  /// </summary>
  public class GlobalizedEnumConverter : EnumConverter
  {
    /// <summary>
    /// Enum values in the order they were added
    /// </summary>
    private List<object> values = new List<object>();

    /// <summary>
    /// Texts of the values
    /// </summary>
    private Dictionary<object, string> texts = new Dictionary<object, string>();

    /// <summary>
    /// Constructs a new instance of the GlobalizedEnumConverter class
    /// </summary>
    /// <param name="type">Enum type</param>
    public GlobalizedEnumConverter(Type type)
      : base(type)
    {
    }

    /// <summary>
    /// Adds an enum value with its text to the list
    /// </summary>
    /// <param name="name">Name of the enum value</param>
    /// <param name="text">Text shown for the value</param>
    public void AddValue(string name, string text)
    {
      object value = Enum.Parse(EnumType, name);
      if (!texts.ContainsKey(value))
        values.Add(value);
      texts[value] = text;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return new StandardValuesCollection(values);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      string text;
      if (destinationType == typeof(string) && value != null && texts.TryGetValue(value, out text))
        return text;

      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        foreach (object enumValue in values)
        {
          if (texts[enumValue] == (string)value)
            return enumValue;
        }
      }

      return base.ConvertFrom(context, culture, value);
    }
  }
}
