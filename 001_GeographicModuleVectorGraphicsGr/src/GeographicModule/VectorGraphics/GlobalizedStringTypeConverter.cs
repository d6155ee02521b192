namespace GeographicModule.VectorGraphics
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;

  /// <summary>
  /// Provides a drop-down list of codes that are shown by their descriptions.
  /// </summary>
  public class GlobalizedStringTypeConverter : StringConverter
  {
    /// <summary>
    /// Codes in the order they were added
    /// </summary>
    private List<string> codes = new List<string>();

    /// <summary>
    /// Descriptions of the codes
    /// </summary>
    private Dictionary<string, string> descriptions = new Dictionary<string, string>();

    /// <summary>
    /// Adds a code with its description to the list
    /// </summary>
    /// <param name="code">Code</param>
    /// <param name="description">Description shown for the code</param>
    public void AddValue(string code, string description)
    {
      if (!descriptions.ContainsKey(code))
        codes.Add(code);
      descriptions[code] = description;
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return new StandardValuesCollection(codes);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      string description;
      if (destinationType == typeof(string) && value is string && descriptions.TryGetValue((string)value, out description))
        return description;

      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        foreach (string code in codes)
        {
          if (descriptions[code] == (string)value)
            return code;
        }
      }

      return base.ConvertFrom(context, culture, value);
    }
  }
}
