/*
 * Wraps a property descriptor so that a property grid shows the property under its
 * SRPropertyAttribute text. Every other member forwards to the wrapped descriptor, so reading,
 * setting, resetting, converting and editing behave as on the unwrapped property.
 */
namespace GeographicModule.VectorGraphics
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// Wraps a property descriptor and shows the property under the name given by its
  /// SRPropertyAttribute.
  /// </summary>
  public class GlobalizedPropertyDescriptor : PropertyDescriptor
  {
    /// <summary>
    /// The wrapped property
    /// </summary>
    private PropertyDescriptor basePropertyDescriptor;

    /// <summary>
    /// Constructs a new instance of the GlobalizedPropertyDescriptor class
    /// </summary>
    /// <param name="basePropertyDescriptor">Property to wrap</param>
    public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
      : base(basePropertyDescriptor)
    {
      // Kept because every override below forwards to this descriptor rather than to the copy the
      // base constructor makes.
      this.basePropertyDescriptor = basePropertyDescriptor;
    }

    public override string DisplayName
    {
      get
      {
        // Looked up by attribute type on the wrapped descriptor. Without one, the grid shows the
        // plain property name.
        SRPropertyAttribute attr = basePropertyDescriptor.Attributes[typeof(SRPropertyAttribute)] as SRPropertyAttribute;
        if (attr != null)
          return attr.Display;

        return basePropertyDescriptor.Name;
      }
    }

    public override string Description
    {
      get { return basePropertyDescriptor.Description; }
    }

    public override bool CanResetValue(object component)
    {
      return basePropertyDescriptor.CanResetValue(component);
    }

    public override Type ComponentType
    {
      get { return basePropertyDescriptor.ComponentType; }
    }

    public override object GetValue(object component)
    {
      return basePropertyDescriptor.GetValue(component);
    }

    public override bool IsReadOnly
    {
      get { return basePropertyDescriptor.IsReadOnly; }
    }

    public override Type PropertyType
    {
      get { return basePropertyDescriptor.PropertyType; }
    }

    public override void ResetValue(object component)
    {
      basePropertyDescriptor.ResetValue(component);
    }

    public override void SetValue(object component, object value)
    {
      basePropertyDescriptor.SetValue(component, value);
    }

    public override bool ShouldSerializeValue(object component)
    {
      return basePropertyDescriptor.ShouldSerializeValue(component);
    }

    /// <summary>
    /// Forwarded so that the property's TypeConverter attribute, such as a drop-down code
    /// converter, still applies.
    /// </summary>
    public override TypeConverter Converter
    {
      get { return basePropertyDescriptor.Converter; }
    }

    /// <summary>
    /// Forwarded so that Editor attributes still open their drop-down editors.
    /// </summary>
    public override object GetEditor(Type editorBaseType)
    {
      return basePropertyDescriptor.GetEditor(editorBaseType);
    }
  }
}
