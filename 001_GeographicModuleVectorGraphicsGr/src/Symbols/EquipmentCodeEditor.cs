namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using System.Drawing.Design;

  /// <summary>
  /// Provides the ability to configure an equipment icon
  /// via icon selection form (editor).
  /// </summary>
  public class EquipmentCodeEditor : UITypeEditor
  {
    /// <summary>
    /// Constructs a new instance of the EquipmentCodeEditor class.
    /// </summary>
    public EquipmentCodeEditor() : base()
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
      IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

      if (editorService != null)
      {
        // The "Equipment" name selects the equipment branch of the code tree.
        SymbolCodesTree symbolsTree = new SymbolCodesTree(
            (string)value,
            "Equipment",
            editorService);

        editorService.DropDownControl(symbolsTree);

        // The tree's code is returned even if the drop-down was dismissed, so the tree decides
        // what a cancel gives back.
        return symbolsTree.Code;
      }

      return value;
    }
  }
}
