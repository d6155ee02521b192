/*
 * Fills its values from Symbol.Doc: each control under the Air type's Affiliation controls adds
 * its id attribute as the value and its description attribute as the text.
 */
using GeographicModule.VectorGraphics.GraphicsObjects.Military;

namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  public class AirAffiliationConverter : GlobalizedStringTypeConverter
  {
    public AirAffiliationConverter()
    {
      foreach (System.Xml.XmlNode xn in Symbol.Doc.SelectNodes("//type[@id='Air']/controls[@id='Affiliation']/control"))
      {
        AddValue(xn.Attributes["id"].Value, xn.Attributes["description"].Value);
      }
    }
  }
}
