namespace GeographicModule.VectorGraphics.Tools
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Xml;
  using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;

  /// <summary>
  /// Edits a symbol through one list for each controls node of its type in the symbol document,
  /// with a preview of the symbol.
  /// </summary>
  public class SymbolConfigurator : UserControl
  {
    /// <summary>
    /// The symbol being configured
    /// </summary>
    private Symbol configSymbol;

    /// <summary>
    /// Preview of the symbol
    /// </summary>
    private Panel preview = new Panel();

    /// <summary>
    /// Gets the symbol being configured
    /// </summary>
    public Symbol ConfigSymbol
    {
      get { return this.configSymbol; }
    }

    /// <summary>
    /// Constructs a new instance of the SymbolConfigurator class
    /// </summary>
    /// <param name="symbol">Symbol to configure</param>
    public SymbolConfigurator(Symbol symbol)
    {
      this.configSymbol = symbol;
      int top = 8;

      XmlNode typeNode = Symbol.Doc.SelectSingleNode("//type[@id='" + symbol.TypeId + "']");
      if (typeNode != null)
      {
        foreach (XmlNode controlsNode in typeNode.SelectNodes("controls"))
        {
          PropertyDescriptor property = TypeDescriptor.GetProperties(symbol)[controlsNode.Attributes["property"].Value];
          if (property == null)
            continue;

          Label label = new Label();
          label.Text = controlsNode.Attributes["description"].Value;
          label.SetBounds(8, top + 3, 100, 20);
          this.Controls.Add(label);

          ComboBox list = new ComboBox();
          list.Name = controlsNode.Attributes["id"].Value;
          list.DropDownStyle = ComboBoxStyle.DropDownList;
          list.SetBounds(110, top, 170, 21);
          list.DisplayMember = "Description";
          list.ValueMember = "Code";
          foreach (XmlNode control in controlsNode.SelectNodes("control"))
          {
            SymbolBindingDataObject item = new SymbolBindingDataObject(control.Attributes["id"].Value, control.Attributes["description"].Value);
            list.Items.Add(item);
            if (item.Code == (string)property.GetValue(symbol))
              list.SelectedItem = item;
          }
          list.SelectedIndexChanged += delegate
          {
            property.SetValue(this.configSymbol, ((SymbolBindingDataObject)list.SelectedItem).Code);
            this.preview.Invalidate();
          };
          this.Controls.Add(list);
          top += 28;
        }
      }

      this.preview.SetBounds(290, 8, 160, Math.Max(top, 160));
      this.preview.BackColor = Color.White;
      this.preview.Paint += delegate(object sender, PaintEventArgs e)
      {
        this.configSymbol.DrawOnPoint(new PointF(this.preview.Width / 2, this.preview.Height / 2), e.Graphics);
      };
      this.Controls.Add(this.preview);
      this.Size = new Size(460, Math.Max(top, 160) + 16);
    }
  }
}
