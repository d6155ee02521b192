/*
 * Draws symbols onto a white 200 by 160 bitmap at its centre. Each result is checked by looking
 * for one colour among the pixels or by comparing whole pictures. A change to any field that the
 * drawing depends on must change the picture, and the colour checks tie the fill to affiliation
 * and the red mark to emergency.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;
using Xunit;

namespace Tests
{
  // Job L2: drawing from the glyphs and colours of config_font.xml, text fields, emergency mark,
  // hit-test region.
  public class SymbolDrawingTests
  {
    private static Bitmap Draw(Symbol symbol)
    {
      Bitmap bitmap = new Bitmap(200, 160);
      using (Graphics graphics = Graphics.FromImage(bitmap))
      {
        graphics.Clear(Color.White);
        symbol.DrawOnPoint(new PointF(100, 80), graphics);
      }
      return bitmap;
    }

    private static string Picture(Symbol symbol)
    {
      using (Bitmap bitmap = Draw(symbol))
      using (MemoryStream stream = new MemoryStream())
      {
        bitmap.Save(stream, ImageFormat.Bmp);
        // Base64 of the BMP bytes gives a string that Assert.NotEqual compares in full.
        return Convert.ToBase64String(stream.ToArray());
      }
    }

    private static bool Shows(Symbol symbol, Color colour)
    {
      using (Bitmap bitmap = Draw(symbol))
        for (int x = 0; x < bitmap.Width; x++)
          for (int y = 0; y < bitmap.Height; y++)
            if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb())
              return true;
      return false;
    }

    [Fact]
    public void L2_DrawingFollowsTheSymbolsParts()
    {
      // Loads the drawing configuration from the output folder before any symbol is drawn.
      Symbol.InitConfig(AppDomain.CurrentDomain.BaseDirectory);
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SHGPUCA----E---");
      Assert.True(Shows(unit, Color.FromArgb(0xFF, 0x80, 0x80)));
      // Pure red stays absent until Emergency is set, so the later check shows the mark comes from
      // that flag.
      Assert.False(Shows(unit, Color.Red));

      // Each change is compared with the picture drawn after the change before it, so every field
      // on its own must alter the drawing.
      string before = Picture(unit);
      unit.Affiliation = "FR";
      Assert.True(Shows(unit, Color.FromArgb(0x80, 0xE0, 0xFF)));
      foreach (Action change in new Action[]
      {
        () => unit.Status = "ANTPLN",
        () => unit.UnitSize = "BN",
        () => unit.Hq = "YES",
        () => unit.Dummy = "YES",
        () => unit.Designation = "1/11",
      })
      {
        change();
        string after = Picture(unit);
        Assert.NotEqual(before, after);
        before = after;
      }

      unit.Emergency = true;
      Assert.True(Shows(unit, Color.Red));

      Equipment equipment = (Equipment)Symbol.FromApp6SymbolId("SFGPEVAT-------");
      string still = Picture(equipment);
      equipment.Mobility = "TRC";
      Assert.NotEqual(still, Picture(equipment));

      RectangleF bounds;
      // GetBounds needs a Graphics, hence the 1 by 1 bitmap; the region must cover the point it
      // was placed on and be more than 20 pixels each way.
      using (Graphics graphics = Graphics.FromImage(new Bitmap(1, 1)))
        bounds = equipment.GetRegionOnPoint(new PointF(100, 80)).GetBounds(graphics);
      Assert.True(bounds.Width > 20 && bounds.Height > 20);
      Assert.True(bounds.Contains(100, 80));
    }

    [Fact]
    public void UnknownCodeDrawsTheFrameWithoutAnIcon()
    {
      Installation installation = new Installation();
      string known = Picture(installation);
      installation.Code = "GIX";
      Assert.NotEqual(known, Picture(installation));
      // An unknown code still draws, in the friendly colour.
      installation.Code = "NOSUCH";
      Assert.True(Shows(installation, Color.FromArgb(0x80, 0xE0, 0xFF)));
    }
  }
}
