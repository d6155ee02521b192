/*
 * Registers each Affiliation member name with the text SR.GetString returns for its matching key,
 * for use by the GlobalizedEnumConverter base.
 */
using System;
using System.Text;

namespace GeographicModule.VectorGraphics.GraphicsObjects.Military
{
  public class AffiliationConverter : GlobalizedEnumConverter
  {
    public AffiliationConverter(Type type)
      : base(type)
    {
      AddValue(Affiliation.Own.ToString(), SR.GetString("Affiliation.Own"));
      AddValue(Affiliation.Enemy.ToString(), SR.GetString("Affiliation.Enemy"));
    }
  }
}
