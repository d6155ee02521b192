namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using System.Drawing.Design;

  /// <summary>
  /// Provides the ability to configure a symbols in symbol controls configuration form.
  /// </summary>
  public class SymbolConfiguratorEditor : UITypeEditor
  {
    /// <summary>
    /// Constructs a new instance of the SymbolConfiguratorEditor class.
    /// The constructor has been created to suppress a compiler warning 
    /// on automatic constructor generation.
    /// </summary>
    public SymbolConfiguratorEditor() : base()
    { }

    /// <summary>
    /// Gets the editing style used for the Symbol property
    /// </summary>
    /// <param name="context">Type descriptor context</param>
    /// <returns>Edit mode</returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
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
      // get symbol
      Symbol currentSymbol = (Symbol)value;

      // A new instance of the same type is made through its public parameterless constructor, so
      // the dialog edits a copy.
      Type symbolType = currentSymbol.GetType();

      // create new instance
      Symbol newSymbol = (Symbol)symbolType.InvokeMember(
          null,
          System.Reflection.BindingFlags.CreateInstance,
          null,
          null,
          new object[] { });

      // copy the current symbol's parameters to the new symbol
      newSymbol.SetParams(currentSymbol);
      // The copy is drawn 1.5 times larger only for the preview.
      newSymbol.SizeModificator = 1.5f;

      // ssave the old size modificator
      float oldSizeModificator = currentSymbol.SizeModificator;

      // show configurator
      SymbolConfiguratorForm form = new SymbolConfiguratorForm(newSymbol);

      // if it has been needed to apply settings to the current symbol
      if (form.ShowDialog() == DialogResult.OK)
      {
        // Parameters are copied back only on OK. On cancel the current symbol is returned
        // unchanged.
        currentSymbol.SetParams(form.Configurator.ConfigSymbol);

        // Copying the parameters back also brings over the enlarged preview size, so the saved
        // size is put back afterwards.
        currentSymbol.SizeModificator = oldSizeModificator;
      }
      form.Dispose();

      return currentSymbol;
    }
  }
}
