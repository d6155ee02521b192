namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;
  using System.Xml;

  /// <summary>
  /// Provides a drop-down list of the codes that config_codes.xml holds for the edited property,
  /// shown by their descriptions.
  /// </summary>
  public class XmlCodeConverter : StringConverter
  {
    /// <summary>
    /// The code lists, loaded by Symbol.InitConfig
    /// </summary>
    public static XmlDocument doc;

    /// <summary>
    /// Gets the code nodes of the edited property
    /// </summary>
    /// <param name="context">Type descriptor context</param>
    /// <returns>Code nodes, empty when there are none</returns>
    private static List<XmlNode> GetCodeNodes(ITypeDescriptorContext context)
    {
      List<XmlNode> nodes = new List<XmlNode>();
      if (doc == null || doc.DocumentElement == null || context == null || context.PropertyDescriptor == null)
        return nodes;

      foreach (XmlNode node in doc.DocumentElement.SelectNodes("property[@id='" + context.PropertyDescriptor.Name + "']/code"))
        nodes.Add(node);
      return nodes;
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
      List<string> codes = new List<string>();
      foreach (XmlNode node in GetCodeNodes(context))
        codes.Add(node.Attributes["id"].Value);
      return new StandardValuesCollection(codes);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is string)
      {
        foreach (XmlNode node in GetCodeNodes(context))
        {
          if (node.Attributes["id"].Value == (string)value)
            return node.Attributes["description"].Value;
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        foreach (XmlNode node in GetCodeNodes(context))
        {
          if (node.Attributes["description"].Value == (string)value)
            return node.Attributes["id"].Value;
        }
      }

      return base.ConvertFrom(context, culture, value);
    }
  }
}
