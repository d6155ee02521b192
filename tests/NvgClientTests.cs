using System.Linq;
using System.Windows.Forms;
using NVGClient;
using Xunit;

namespace Tests
{
  [Collection("NVGClient")]
  public class NvgClientTests
  {
    [Fact]
    public void N1_MainWindowOpensWithItsConfigurationRead()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        Assert.Equal("NVG Client for 3D view", form.Text);
        Assert.True(form.Visible);
        Assert.Equal("127.0.0.1", form.m_CfgNVGServiceAddr);
        Assert.Equal("127.0.0.1", form.m_Cfg3DAddr);
        Assert.StartsWith("server=127.0.0.1,", form.m_CfgSQLAddr);
      }
    }

    [Fact]
    public void N2_RefreshListsTheServersLayers()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        NvgClientFixture.Find<Button>(form, "button1").PerformClick();

        ListBox layers = NvgClientFixture.Find<ListBox>(form, "listBox1");
        Assert.Equal(new[] { "tactical", "units" }, layers.Items.Cast<string>());
      }
    }
  }
}
