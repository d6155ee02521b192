namespace SymbolExample
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;

  /// <summary>
  /// The library's example: a symbol made from the APP-6 code given on the command line, in a
  /// PropertyGrid beside a drawing of it.
  /// </summary>
  public static class Program
  {
    [STAThread]
    public static void Main(string[] args)
    {
      Symbol.InitConfig(AppDomain.CurrentDomain.BaseDirectory);
      Symbol symbol = Symbol.FromApp6SymbolId(args.Length > 0 ? args[0] : "SFGPUCI----E---");

      Form form = new Form();
      form.Text = "Symbol " + symbol.TypeId + " " + symbol.Code;
      form.ClientSize = new Size(640, 480);

      Panel drawing = new Panel();
      drawing.Dock = DockStyle.Fill;
      drawing.BackColor = Color.White;
      drawing.Paint += delegate(object sender, PaintEventArgs e)
      {
        // The settings dialog changes the symbol in place, which the grid does not report as a
        // change: the part of the drawing that the dialog uncovers asks for the whole of it.
        if (e.ClipRectangle != drawing.ClientRectangle)
          drawing.Invalidate();
        symbol.DrawOnPoint(new PointF(drawing.Width / 2, drawing.Height / 2), e.Graphics);
      };

      PropertyGrid grid = new PropertyGrid();
      grid.Dock = DockStyle.Left;
      grid.Width = 340;
      grid.SelectedObject = symbol;
      grid.PropertyValueChanged += delegate { drawing.Invalidate(); };

      form.Controls.Add(drawing);
      form.Controls.Add(grid);
      Application.Run(form);
    }
  }
}
