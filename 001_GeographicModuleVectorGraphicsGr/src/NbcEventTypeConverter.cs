/*
 * Pairs the NbcEventType member names with text from SR.GetString for use by the
 * GlobalizedEnumConverter base.
 */
using System;
using System.Text;

namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  public class NbcEventTypeConverter : GlobalizedEnumConverter
  {
    public NbcEventTypeConverter(Type type)
      : base(type)
    {
      // These keys use the EventType prefix rather than the enum name, and Nuc maps to a
      // ground-zero detonation key.
      AddValue(NbcEventType.Nuc.ToString(), SR.GetString("EventType.NuclearDetonationsGroundZero"));
      AddValue(NbcEventType.Bio.ToString(), SR.GetString("EventType.Biological"));
      AddValue(NbcEventType.Chem.ToString(), SR.GetString("EventType.Chemical"));
    }
  }
}
