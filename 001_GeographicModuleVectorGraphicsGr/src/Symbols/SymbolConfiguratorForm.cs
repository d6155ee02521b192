namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System.Windows.Forms;
  using GeographicModule.VectorGraphics.Tools;

  /// <summary>
  /// The symbol settings dialog: edits the symbol it is given, closed with OK or Cancel.
  /// </summary>
  public class SymbolConfiguratorForm : Form
  {
    /// <summary>
    /// The lists and preview that edit the symbol
    /// </summary>
    private SymbolConfigurator configurator;

    /// <summary>
    /// Gets the lists and preview that edit the symbol
    /// </summary>
    public SymbolConfigurator Configurator
    {
      get { return this.configurator; }
    }

    /// <summary>
    /// Constructs a new instance of the SymbolConfiguratorForm class
    /// </summary>
    /// <param name="symbol">Symbol to edit</param>
    public SymbolConfiguratorForm(Symbol symbol)
    {
      this.Text = SR.GetString("Symbol.Settings");
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.StartPosition = FormStartPosition.CenterParent;

      this.configurator = new SymbolConfigurator(symbol);
      this.configurator.Location = new System.Drawing.Point(0, 0);
      this.Controls.Add(this.configurator);

      Button ok = new Button();
      ok.Name = "ok";
      ok.Text = "OK";
      ok.DialogResult = DialogResult.OK;
      ok.SetBounds(this.configurator.Width - 170, this.configurator.Bottom + 4, 75, 23);
      this.Controls.Add(ok);

      Button cancel = new Button();
      cancel.Name = "cancel";
      cancel.Text = "Cancel";
      cancel.DialogResult = DialogResult.Cancel;
      cancel.SetBounds(this.configurator.Width - 85, this.configurator.Bottom + 4, 75, 23);
      this.Controls.Add(cancel);

      this.AcceptButton = ok;
      this.CancelButton = cancel;
      this.ClientSize = new System.Drawing.Size(this.configurator.Width, ok.Bottom + 8);
    }
  }
}
