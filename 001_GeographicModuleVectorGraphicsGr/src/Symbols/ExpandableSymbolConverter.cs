/*
 * Lets a symbol expand as an object, but returns only the properties whose SRCategoryAttribute
 * category equals the SR.GetString text for MilitaryCategory or VisualCategory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  public class ExpandableSymbolConverter : ExpandableObjectConverter
  {
    /// <summary>
    /// The static constructor fills this once and afterwards it is only read, so matching compares
    /// the resolved category strings.
    /// </summary>
    private static List<string> allowedCategories;

    static ExpandableSymbolConverter()
    {
      allowedCategories = new List<string>();
      allowedCategories.Add(SR.GetString("MilitaryCategory"));
      allowedCategories.Add(SR.GetString("VisualCategory"));
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
      PropertyDescriptorCollection pdcoll = base.GetProperties(context, value, attributes);
      List<PropertyDescriptor> pdtoextract = new List<PropertyDescriptor>();
      SRCategoryAttribute attr;

      foreach (PropertyDescriptor pd in pdcoll)
      {
        attr = pd.Attributes[typeof(SRCategoryAttribute)] as SRCategoryAttribute;
        // Properties without an SRCategoryAttribute are dropped.
        if (attr != null && allowedCategories.Contains(attr.Category))
        {
          pdtoextract.Add(pd);
        }
      }

      // This keeps the order of the base collection, and if no property matches, the result is
      // empty.
      return new PropertyDescriptorCollection(pdtoextract.ToArray());
    }
  }
}
