/*
 * Checks Symbol.FromApp6SymbolId, which reads a symbol code letter by letter and returns a Unit,
 * Equipment, Installation, Air or Mootw holding the decoded parts. The third letter (battle
 * dimension) and the fifth (function) pick the type and start Code. The second letter gives the
 * affiliation and the fourth the status. For units, the eleventh and twelfth letters give
 * headquarters, dummy and echelon. Short codes are filled out, and unsupported schemes, dimensions
 * or functions raise an ApplicationException.
 */
using System;
using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;
using Xunit;

namespace Tests
{
  // Job L1: a symbol from a 15-character APP-6 / 2525B code.
  public class SymbolFromCodeTests
  {
    [Fact]
    public void L1_UnitCodeGivesEveryPartOfTheSymbol()
    {
      Unit unit = Assert.IsType<Unit>(Symbol.FromApp6SymbolId("SHGAUCI---BF---"));

      // Code joins the dimension G with the function letters UCI, leaving out the status letter A
      // and the dashes.
      Assert.Equal("GUCI", unit.Code);
      Assert.Equal("HO", unit.Affiliation);
      Assert.Equal("ANTPLN", unit.Status);
      Assert.Equal("BNG", unit.UnitSize);
      Assert.Equal("YES", unit.Hq);
      Assert.Equal("NO", unit.Dummy);
      Assert.Equal("Unit", unit.TypeId);
    }

    [Theory]
    [InlineData("SFAPMF---------", typeof(Air), "AMF")]
    [InlineData("SFGPEWM--------", typeof(Equipment), "GEWM")]
    [InlineData("SFGPIR---------", typeof(Installation), "GIR")]
    [InlineData("GFOPV----------", typeof(Mootw), "OV")]
    [InlineData("SFFPA----------", typeof(Unit), "FA")]
    public void EachBattleDimensionAndFunctionGivesItsType(string id, Type type, string code)
    {
      Symbol symbol = Symbol.FromApp6SymbolId(id);
      Assert.IsType(type, symbol);
      Assert.Equal(code, symbol.Code);
    }

    [Theory]
    [InlineData('P', "PENDNG")]
    [InlineData('A', "AFR")]
    [InlineData('F', "FR")]
    [InlineData('N', "NEUTRL")]
    [InlineData('S', "SUSPCT")]
    [InlineData('H', "HO")]
    [InlineData('J', "JOKER")]
    [InlineData('K', "FAKER")]
    [InlineData('O', "UNK")]
    [InlineData('-', "UNK")]
    public void AffiliationLetters(char letter, string affiliation)
    {
      // Only the second letter is read here, so five letters are enough.
      Assert.Equal(affiliation, Symbol.FromApp6SymbolId("S" + letter + "GPU").Affiliation);
    }

    [Fact]
    public void ShortCodeIsPaddedAndPresentByDefault()
    {
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SFGPU");
      Assert.Equal("GU", unit.Code);
      Assert.Equal("REAL", unit.Status);
      Assert.Equal("NOS", unit.UnitSize);
      Assert.Equal("NO", unit.Hq);
    }

    [Theory]
    [InlineData('A', '-', "TEAM")]
    [InlineData('D', '-', "PLT")]
    [InlineData('M', '-', "REGION")]
    [InlineData('E', 'E', "COYG")]
    [InlineData('G', 'G', "BATGRP")]
    [InlineData('H', 'B', "BDEGRP")]
    [InlineData('A', 'D', "TSKEL")]
    [InlineData('-', 'E', "TSKEL")]
    [InlineData('F', 'A', "BN")]
    public void EchelonAndTaskForce(char size, char modifier, string unitSize)
    {
      // The modifier lands on the eleventh letter and the size on the twelfth, so ('E', 'E')
      // builds SFGPUCI---EE, which reads as COYG.
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SFGPUCI---" + modifier + size);
      Assert.Equal(unitSize, unit.UnitSize);
    }

    [Theory]
    [InlineData('A', "YES", "NO")]
    [InlineData('B', "YES", "NO")]
    [InlineData('C', "YES", "YES")]
    [InlineData('D', "YES", "YES")]
    [InlineData('F', "NO", "YES")]
    [InlineData('G', "NO", "YES")]
    [InlineData('E', "NO", "NO")]
    public void HeadquartersAndDummyModifier(char modifier, string hq, string dummy)
    {
      // The size stays E while only the modifier letter changes.
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SFGPUCI---" + modifier + "E");
      Assert.Equal(hq, unit.Hq);
      Assert.Equal(dummy, unit.Dummy);
    }

    [Fact]
    public void InstallationDummyIsReadFromTheTwelfthLetter()
    {
      // For an installation, B in the twelfth letter marks a dummy, while D in the eleventh, which
      // marks one for a unit, does not.
      Assert.Equal("YES", Symbol.FromApp6SymbolId("SFGPIR-----B---").Dummy);
      Assert.Equal("NO", Symbol.FromApp6SymbolId("SFGPIR----D----").Dummy);
    }

    [Theory]
    [InlineData('O', "WHL")]
    [InlineData('Q', "TRC")]
    [InlineData('T', "RAIL")]
    [InlineData('Y', "AMPH")]
    [InlineData('-', "NONE")]
    public void EquipmentMobility(char letter, string mobility)
    {
      // The mobility letter is the twelfth, right after SFGPEVAT and three dashes.
      Equipment equipment = (Equipment)Symbol.FromApp6SymbolId("SFGPEVAT---" + letter);
      Assert.Equal(mobility, equipment.Mobility);
    }

    [Theory]
    [InlineData("XFGPUCI--------", "Coding scheme")]
    [InlineData("SFZPUCI--------", "Battle dimension")]
    [InlineData("SFGPXCI--------", "Function id")]
    [InlineData("GFGPUCI--------", "Coding scheme")]
    public void UnsupportedCodesAreRefused(string id, string message)
    {
      // A G scheme is taken with dimension O but refused with G, and the message then names the
      // coding scheme.
      ApplicationException error = Assert.Throws<ApplicationException>(() => Symbol.FromApp6SymbolId(id));
      Assert.Contains(message, error.Message);
    }
  }
}
