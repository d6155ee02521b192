namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms.Design;
  using System.Drawing.Design;

  /// <summary>
  /// Provides the ability to configure an mootw icon
  /// via icon selection form (editor).
  /// </summary>
  public class MootwCodeEditor : UITypeEditor
  {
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
        SymbolCodesTree symbolsTree = new SymbolCodesTree((string)value, "MOOTW", editorService);
        editorService.DropDownControl(symbolsTree);
        return symbolsTree.Code;
      }

      return value;
    }
  }
}
