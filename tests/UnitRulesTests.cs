/*
 * Tests the Unit property rules behind its PropertyGrid editing: which operational status
 * qualifiers each status accepts, the link between C2 role and the headquarters flag, the
 * radiation dose bound, and that defaults are returned by the properties but kept empty in the
 * indexer.
 */
using System;
using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;
using Xunit;

namespace Tests
{
  // The unit's rules that its PropertyGrid editing rests on.
  public class UnitRulesTests
  {
    /// <summary>
    /// Each row is a status and qualifier pair the setter accepts; with OPR only the empty
    /// qualifier is tried.
    /// </summary>
    [Theory]
    [InlineData("MOPS", "HVYDAM")]
    [InlineData("TNOPS", "HVYDAM")]
    [InlineData("SOPS", "LVR")]
    [InlineData("SOPS", "NKN")]
    [InlineData("NOP", "LST")]
    [InlineData("OPR", "")]
    public void AllowedStatusAndQualifierPairs(string status, string qualifier)
    {
      Unit unit = new Unit();
      unit.OperationalStatus = status;
      unit.OperationalStatusQualifier = qualifier;
      Assert.Equal(qualifier, unit.OperationalStatusQualifier);
    }

    [Fact]
    public void InvalidQualifierIsRefusedAndAStatusChangeDropsIt()
    {
      Unit unit = new Unit();
      unit.OperationalStatus = "SOPS";
      unit.OperationalStatusQualifier = "MODDAM";

      // DSTRYD is refused under SOPS, and the throw leaves the earlier MODDAM in place.
      Assert.Throws<ArgumentException>(() => unit.OperationalStatusQualifier = "DSTRYD");
      Assert.Equal("MODDAM", unit.OperationalStatusQualifier);
      // A new unit's default status, NKN, does not accept LVR.
      Assert.Throws<ArgumentException>(() => new Unit().OperationalStatusQualifier = "LVR");

      unit.OperationalStatus = "MOPS";
      Assert.Equal("", unit.OperationalStatusQualifier);
    }

    [Fact]
    public void C2RoleMakesAHeadquartersAndClearingItEndsTheRole()
    {
      Unit unit = new Unit();
      unit.C2role = "MAIN";
      Assert.Equal("YES", unit.Hq);

      // Hq is stored upper-cased, so no reads back as NO, and setting it clears C2role.
      unit.Hq = "no";
      Assert.Equal("", unit.C2role);
      Assert.Equal("NO", unit.Hq);
    }

    [Fact]
    public void RadiationDoseLimit()
    {
      Unit unit = new Unit();
      unit.RadiationDose = 999999;
      // 999999 is the largest dose accepted; the failed set keeps the previous value.
      Assert.Throws<ArgumentOutOfRangeException>(() => unit.RadiationDose = 1000000);
      Assert.Equal(999999u, unit.RadiationDose);
    }

    [Fact]
    public void DefaultsAreShownButNotStored()
    {
      Unit unit = new Unit();
      Assert.Equal(new[] { "NKN", "NKN", "NORM", "NOS" }, new[] { unit.OperationalStatus, unit.EvalFuel, unit.Reinforcement, unit.UnitSize });

      unit.OperationalStatus = "NOP";
      unit.EvalPersonal = "MOPS";
      unit.Reinforcement = "DETD";
      unit.UnitSize = "BN";
      // The indexer keys for these four properties are $OperationalStatus, $evPersonal, F and B.
      Assert.Equal(new[] { "NOP", "MOPS", "DETD", "BN" }, new[] { unit["$OperationalStatus"], unit["$evPersonal"], unit["F"], unit["B"] });

      unit.OperationalStatus = "NKN";
      unit.EvalPersonal = "NKN";
      // Lower-case norm still counts as the default NORM, so it too is stored as empty.
      unit.Reinforcement = "norm";
      unit.UnitSize = "NOS";
      Assert.Equal(new[] { "", "", "", "" }, new[] { unit["$OperationalStatus"], unit["$evPersonal"], unit["F"], unit["B"] });
    }
  }
}
