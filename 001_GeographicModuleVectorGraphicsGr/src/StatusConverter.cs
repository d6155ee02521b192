/*
 * Pairs both Status member names with text from SR.GetString for the GlobalizedEnumConverter base.
 */
using System;
using System.Text;

namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  public class StatusConverter : GlobalizedEnumConverter
  {
    public StatusConverter(Type type)
      : base(type)
    {
      // These are registered in reverse of the enum's declaration order.
      AddValue(Status.AnticipatedOrPlanned.ToString(), SR.GetString("Status.AnticipatedOrPlanned"));
      AddValue(Status.PresentOrConfirmed.ToString(), SR.GetString("Status.PresentOrConfirmed"));
    }
  }
}
