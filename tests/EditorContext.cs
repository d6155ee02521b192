/*
 * Acts as a PropertyGrid for the tests. It looks up the named property of an object, then hands
 * itself to that property's UITypeEditor as both context and service provider. Any drop-down
 * control goes to a callback that plays the user's part, and the callback may close it through
 * CloseDropDown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Tests
{
  // What a PropertyGrid hands to converters and editors: the edited object and property, and an
  // editor service whose drop-down the test works through.
  public sealed class EditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
  {
    private readonly Action<Control, EditorContext> dropDown;
    public bool Closed;

    public EditorContext(object instance, string property, Action<Control, EditorContext> dropDown = null)
    {
      Instance = instance;
      PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
      this.dropDown = dropDown;
    }

    public object Instance { get; private set; }
    public PropertyDescriptor PropertyDescriptor { get; private set; }
    public IContainer Container { get { return null; } }

    public object GetService(Type serviceType)
    {
      // Any other service type gets null, so an editor reaches only this drop-down service.
      return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
    }

    public object Edit(object value)
    {
      return ((System.Drawing.Design.UITypeEditor)PropertyDescriptor.GetEditor(typeof(System.Drawing.Design.UITypeEditor))).EditValue(this, this, value);
    }

    /// <summary>
    /// The callback runs while EditValue waits, so whatever it does to the control, such as
    /// clicking a node, decides what Edit returns.
    /// </summary>
    public void DropDownControl(Control control) { dropDown(control, this); }
    public void CloseDropDown() { Closed = true; }
    public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
    public bool OnComponentChanging() { return true; }
    public void OnComponentChanged() { }
  }
}
