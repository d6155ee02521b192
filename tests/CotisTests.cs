/*
 * Checks two static lookups of Cotis: the width and depth it gives for an echelon code, and the
 * tactical value it reads for a unit and category. That value falls back to "5" for an unknown or
 * null unit, and also when the database cannot be reached.
 */
using Xunit;

namespace Tests
{
  // Cotis reads the tactical values from the SQL Server stand-in that the fixture starts.
  [Collection("NVGClient")]
  public class CotisTests
  {
    [Theory]
    [InlineData("SECT", 100, 100)]
    [InlineData("PLT", 400, 200)]
    [InlineData("COY", 1000, 500)]
    [InlineData("COYG", 1000, 500)]
    [InlineData("BN", 3000, 1000)]
    [InlineData("BDE", 9000, 2000)]
    [InlineData("DIV", 0, 0)]
    public void EchelonWidthAndDepth(string echelon, int width, int depth)
    {
      Assert.Equal(width, Cotis.getUnitWidth(echelon));
      Assert.Equal(depth, Cotis.getUnitDepth(echelon));
    }

    [Theory]
    [InlineData("1/11", "ammunition", "8")]
    [InlineData("1/11", "equipment", "7")]
    [InlineData("1/11", "fuel", "6")]
    [InlineData("1/11", "person", "9")]
    [InlineData("1/11", "morale", "5")]
    [InlineData("3/11", "person", "5")]
    [InlineData("no such unit", "fuel", "5")]
    [InlineData(null, "fuel", "5")]
    public void TacticalValueFromLtdbOrFive(string unit, string category, string value)
    {
      // Port 1433 is where the collection fixture serves the LTDB tables. Every case sets the
      // address again because the test below moves it to port 1, where nothing listens.
      Cotis.setSQLAddr("server=127.0.0.1,1433; user id=nvg; password=nvg; ");
      Assert.Equal(value, Cotis.getTacticalValue(unit, category));
    }

    [Fact]
    public void TacticalValueIsFiveWithoutTheDatabase()
    {
      Cotis.setSQLAddr("server=127.0.0.1,1; user id=nvg; password=nvg; ");
      Assert.Equal("5", Cotis.getTacticalValue("1/11", "person"));
    }
  }
}
