/*
 * Checks how NVGTypeCatFilter gives an app6a symbol a category, read from an XML list of names.
 */
using System.IO;
using NVGClient;
using Xunit;

namespace Tests
{
  public class NvgTypeCatFilterTests
  {
    [Fact]
    public void FirstMatchWinsAndTheFirstEntryIsTheDefault()
    {
      string file = Path.GetTempFileName();
      File.WriteAllText(file, "<m><app6a name='TPB' cathegory='4' /><app6a name='TP' cathegory='2' /><app6a name='TPBX' cathegory='6' /></m>");
      NVGTypeCatFilter filter = new NVGTypeCatFilter();
      filter.LoadSettings(file);
      File.Delete(file);

      // TPBX would also match, but TPB, the first entry that matches, gives 4; the GPOLAGM code
      // matches no entry and gets the first entry's 4.
      Assert.Equal(4, filter.GetCathegory("app6a:G*TPBX----****X"));
      Assert.Equal(2, filter.GetCathegory("app6a:G*TPC-----****X"));
      Assert.Equal(4, filter.GetCathegory("app6a:G*GPOLAGM---****X"));

      // With no settings read, every symbol gets category 0.
      Assert.Equal(0, new NVGTypeCatFilter().GetCathegory("app6a:G*TPB-----****X"));
    }
  }
}
