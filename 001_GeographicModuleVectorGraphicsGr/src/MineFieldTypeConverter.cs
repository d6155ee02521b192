/*
 * Pairs each of the four MineFieldType member names with the text SR.GetString returns for a key
 * of the form MineFieldType.<member>, and hands the pairs to the GlobalizedEnumConverter base.
 */
using System;
using System.Text;

namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  public class MineFieldTypeConverter : GlobalizedEnumConverter
  {
    public MineFieldTypeConverter(Type type)
      : base(type)
    {
      AddValue(MineFieldType.Unspecified.ToString(), SR.GetString("MineFieldType.Unspecified"));
      AddValue(MineFieldType.Antitank.ToString(), SR.GetString("MineFieldType.Antitank"));
      AddValue(MineFieldType.Antipersonnel.ToString(), SR.GetString("MineFieldType.Antipersonnel"));
      AddValue(MineFieldType.Mixed.ToString(), SR.GetString("MineFieldType.Mixed"));
    }
  }
}
