namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using System.Drawing.Design;

  /// <summary>
  /// Provides the ability to configure a unit's icon
  /// via icon selection form (editor).
  /// </summary>
  public class UnitCodeEditor : UITypeEditor
  {
    /// <summary>
    /// Constructs a new instance of the UnitCodeEditor class.
    /// The constructor has been created to suppress a compiler warning 
    /// on automatic constructor generation.
    /// </summary>
    public UnitCodeEditor() : base()
    { }

    /// <summary>
    /// Gets the editing style used for the Code property
    /// </summary>
    /// <param name="context">Type descriptor context</param>
    /// <returns>DropDown edit style</returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    /// <summary>
    /// Edits the specified object’s value using the editor style indicated by GetEditStyle.
    /// </summary>
    /// <param name="context">Type descriptor context</param>
    /// <param name="provider">Service provider</param>
    /// <param name="value">Value to edit</param>
    /// <returns>New value</returns>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      // A provider that gives no editor service leaves the value unchanged.
      IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

      if (editorService != null)
      {
        // The "Unit" name selects which code tree the drop-down shows.
        SymbolCodesTree symbolsTree = new SymbolCodesTree(
            (string)value,
            "Unit",
            editorService);

        // This call blocks until the drop-down closes, so the code is read after the user has
        // chosen.
        editorService.DropDownControl(symbolsTree);

        return symbolsTree.Code;
      }

      return value;
    }
  }
}
