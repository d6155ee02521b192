namespace GeographicModule.VectorGraphics.Tools
{
  using System.Drawing;

  /// <summary>
  /// The font that the glyph codes of config_font.xml are drawn in.
  /// The military symbol font itself is not part of this project: a stock sans-serif family stands
  /// in for it, and config_font.xml names glyphs that this family draws.
  /// </summary>
  public static class FontMilitary
  {
    /// <summary>
    /// Creates the military font
    /// </summary>
    /// <param name="size">Height of the font in pixels</param>
    /// <returns>New font</returns>
    public static Font Create(int size)
    {
      return new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Pixel);
    }

    /// <summary>
    /// Gets a new string format that centres the glyph on the drawing point
    /// </summary>
    public static StringFormat MilitaryStringFormat
    {
      get
      {
        StringFormat format = new StringFormat();
        format.Alignment = StringAlignment.Center;
        format.LineAlignment = StringAlignment.Center;
        return format;
      }
    }
  }
}
