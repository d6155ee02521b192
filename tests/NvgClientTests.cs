/*
 * Drives the client's main window through its buttons and lists, against the NVG server, 3D view
 * and SQL Server that the shared fixture runs, and checks the commands the 3D view logs. Each test
 * opens its own window and notes the log's length before acting. It then reads only the lines
 * written after that point, so lines left by earlier tests do not count. Most tests first move
 * layers into the 3D list through MoveTo3D, which waits for the 3D view to log them.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NVGClient;
using Xunit;

namespace Tests
{
  [Collection("NVGClient")]
  public class NvgClientTests
  {
    /// <summary>
    /// Shared by the whole collection, so the log file and servers carry over from one test to the
    /// next.
    /// </summary>
    private readonly NvgClientFixture fixture;

    public NvgClientTests(NvgClientFixture fixture)
    {
      this.fixture = fixture;
    }

    private static T Find<T>(Form form, string name) where T : Control
    {
      return NvgClientFixture.Find<T>(form, name);
    }

    // Refreshes the server's layers and moves the given ones into the 3D view list, once the
    // 3D view has logged that it shows them.
    private void MoveTo3D(Form1 form, params string[] layers)
    {
      // Taken before the clicks, so WaitForLog waits for just the showlayer lines this call
      // causes, one per layer.
      int from = fixture.LogLength();
      // Refreshing first puts the names in listBox1; IndexOf gives -1 for a name not listed, and
      // SetSelected then throws.
      Find<Button>(form, "button1").PerformClick();
      ListBox server = Find<ListBox>(form, "listBox1");
      foreach (string layer in layers)
        server.SetSelected(server.Items.IndexOf(layer), true);
      Find<Button>(form, "moveTo3D").PerformClick();
      fixture.WaitForLog(from, layers.Length);
    }

    [Fact]
    public void N1_MainWindowOpensWithItsConfigurationRead()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        Assert.Equal("NVG Client for 3D view", form.Text);
        Assert.True(form.Visible);
        Assert.Equal("127.0.0.1", form.m_CfgNVGServiceAddr);
        Assert.Equal("127.0.0.1", form.m_Cfg3DAddr);
        // Only the start is compared, since the port after the comma is the one nvgconfig.cfg
        // names.
        Assert.StartsWith("server=127.0.0.1,", form.m_CfgSQLAddr);
      }
    }

    [Fact]
    public void N2_RefreshListsTheServersLayers()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        Find<Button>(form, "button1").PerformClick();

        Assert.Equal(new[] { "tactical", "units" }, Find<ListBox>(form, "listBox1").Items.Cast<string>());
      }
    }

    [Fact]
    public void N3_LayersMoveIntoThe3DListCheckedAndOneComesOut()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        // Taken before MoveTo3D, so the second read below still covers both showlayer lines that
        // the move caused.
        int from = fixture.LogLength();
        MoveTo3D(form, "tactical", "units");

        CheckedListBox layers3d = Find<CheckedListBox>(form, "layers3d_lb");
        Assert.Equal(new[] { "tactical", "units" }, layers3d.CheckedItems.Cast<string>());
        Assert.Equal(new[] { "showlayer\ttactical", "showlayer\tunits" }, fixture.WaitForLog(from, 2));

        layers3d.SelectedIndex = 0;
        Find<Button>(form, "removeFrom3D").PerformClick();
        Assert.Equal(new[] { "units" }, layers3d.Items.Cast<string>());
      }
    }

    [Fact]
    public void N4_CheckBoxShowsAndHidesTheLayer()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        MoveTo3D(form, "units");
        CheckedListBox layers3d = Find<CheckedListBox>(form, "layers3d_lb");
        int from = fixture.LogLength();

        // Unchecking and then checking again logs hidelayer and then showlayer, one line each.
        layers3d.SetItemChecked(0, false);
        layers3d.SetItemChecked(0, true);

        Assert.Equal(new[] { "hidelayer\tunits", "showlayer\tunits" }, fixture.WaitForLog(from, 2));

        // With no 3D view listening, the change is refused with a message and the window goes on.
        form.m_Cfg3DAddr = "127.0.0.2";
        int messages = 0;
        // A Windows Forms timer ticks on the UI thread, so it still fires while a modal form runs
        // its own loop inside SetItemChecked; each tick closes every modal form it finds.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
          foreach (Form open in Application.OpenForms.Cast<Form>().Where(shown => shown.Modal).ToArray())
          {
            messages++;
            open.Close();
          }
        };
        timer.Start();
        layers3d.SetItemChecked(0, false);
        timer.Stop();
        // One modal form means the refusal was shown once, and SetItemChecked returned after it
        // closed.
        Assert.Equal(1, messages);
      }
    }

    [Fact]
    public void N5_SendTo3DSendsEveryItemOfTheLayerInOrder()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        MoveTo3D(form, "tactical");
        int from = fixture.LogLength();

        // The 16 lines are deletelayers, newlayer, one line per item in the layer's order for
        // tactical's 13 items, and end.
        Find<Button>(form, "sendTo3D").PerformClick();

        Assert.Equal(new[]
        {
          "deletelayers",
          "newlayer\ttactical\t50\t50",
          "arrowType\tapp6a:G*GPOLAGM---****X\tMain attack\t500\t14.41,50.08\t14.52,50.12",
          "multipointType2points\tapp6a:G*TPF-----****X\tFix\t14.36,50.05\t14.30,50.02",
          "arrowType\tapp6a:G*GPOLAGS---****X\tSupporting attack\t0\t14.37,50.03\t14.31,50.01",
          "multipointType1\tapp6a:G*TPB-----****X\tBlock\t14.40,50.00\t14.42,50.02\t14.44,50.00",
          "multipointType2\tapp6a:G*TPC-----****X\tCanalize\t14.45,50.00\t14.47,50.02\t14.49,50.00",
          "multipointType3\tapp6a:G*TPY-----****X\tBypass\t14.50,50.00\t14.52,50.02\t14.54,50.00",
          "multipointType3\tapp6a:G*TPX-----****X\tClear\t14.59,50.00\t14.57,50.02\t14.55,50.00",
          "multipointType1\tapp6a:G*TPP-----****X\tPenetrate\t14.62,50.02\t14.64,50.00\t14.60,50.00",
          "multipointType1\tapp6a:G*TPF-----****X\tFix 3\t14.69,50.00\t14.65,50.00\t14.67,50.02",
          "multipointType4points\tapp6a:G*GPSAO-----****X\tArea\t14.20,50.20\t14.30,50.20\t14.30,50.25\t14.20,50.25",
          "polylineType\tapp6a:G*GPGLB---****X\tBoundary\tT=1 BN\t3\t14.10,50.10\t14.20,50.12\t14.30,50.11",
          "polygonType\tapp6a:default\tObjective\t-\t4\t14.60,50.30\t14.65,50.30\t14.63,50.34\t14.60,50.30",
          "pointType\tapp6a:G*GPGPRI--****X\tPoint of interest\t14.455\t50.075",
          "end\ttactical",
        }, fixture.WaitForLog(from, 16));

        ListBox items = Find<ListBox>(form, "listBoxNvgItems");
        // One entry per item, named layer\item; entry 10, the boundary, also carries a ;W= part
        // that its 3D line lacks.
        Assert.Equal(13, items.Items.Count);
        Assert.Equal("tactical\\Main attack", items.Items[0]);
        Assert.Equal("tactical\\Boundary T=1 BN;W=061200Z", items.Items[10]);

        // A second send lists each item once.
        from = fixture.LogLength();
        Find<Button>(form, "sendTo3D").PerformClick();
        // Waiting for all 16 lines lets the second send finish before the list is counted again.
        fixture.WaitForLog(from, 16);
        Assert.Equal(13, items.Items.Count);
      }
    }

    [Fact]
    public void N6_UnitsGoWithTheirSymbolEchelonAndTacticalValues()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        MoveTo3D(form, "units");
        int from = fixture.LogLength();

        Find<Button>(form, "sendTo3D").PerformClick();

        // Ten lines: deletelayers, newlayer, four unitType lines, three pointType lines and end.
        string[] log = fixture.WaitForLog(from, 10);
        // Each unitType line ends with where the 3D view saved the bitmap it received, named after
        // the symbol code.
        string friend = Path.Combine(fixture.ReceivedBitmaps, "SFGPUCI----E---.bmp");
        string hostile = Path.Combine(fixture.ReceivedBitmaps, "SHGPUCA----F---.bmp");
        // For 1/11 company, the twelfth letter E gives 1000 and 500, as Cotis gives for COY; 8, 7,
        // 6, 9 are the ammunition, equipment, fuel and person values CotisTests reads for 1/11.
        Assert.Equal(new[]
        {
          "deletelayers",
          "newlayer\tunits\t50\t50",
          "unitType\tapp6a:SFGPUCI----E---\t1/11 company\t1000\t500\t8\t7\t6\t9\t14.421\t50.087\tbitmaps/SFGPUCI----E---.bmp\t" + friend,
          "unitType\tapp6a:SHGPUCA----F---\tEnemy tank battalion\t3000\t1000\t3\t4\t5\t2\t14.602\t50.153\tbitmaps/SHGPUCA----F---.bmp\t" + hostile,
          "unitType\tapp6a:SFGPUCR----D---\tRecce platoon\t400\t200\t5\t5\t1\t5\t14.38\t50.04\tbitmaps/SFGPUCR----D---.bmp\t" + Path.Combine(fixture.ReceivedBitmaps, "SFGPUCR----D---.bmp"),
          "unitType\tapp6a:SFGPUCE----D---\tEngineer platoon\t400\t200\t5\t5\t5\t5\t14.39\t50.05\tbitmaps/SFGPUCE----D---.bmp\t" + Path.Combine(fixture.ReceivedBitmaps, "SFGPUCE----D---.bmp"),
          "pointType\tapp6a:SFGPUCI----D---\t\t14.395\t50.055",
          "pointType\tapp6a:SFGPIR---------\tQuarry\t14.5\t50.2",
          "pointType\tapp6a:SFGPEVAT-------\tTank\t14.51\t50.21",
          "end\tunits",
        }, log);

        // The bitmap that arrived is the one drawn into bitmaps/, and shows the symbol in the
        // colour of its affiliation.
        Assert.Equal(File.ReadAllBytes("bitmaps/SFGPUCI----E---.bmp"), File.ReadAllBytes(friend));
        // Colours lists each distinct pixel value, so Contains passes as soon as any pixel has
        // that colour.
        Assert.Contains(Color.FromArgb(0x80, 0xE0, 0xFF).ToArgb(), Colours(friend));
        Assert.Contains(Color.FromArgb(0xFF, 0x80, 0x80).ToArgb(), Colours(hostile));
      }
    }

    private static int[] Colours(string file)
    {
      // Walks the pixels row by row with x = i % Width and y = i / Width; for a width of 10, i =
      // 23 is pixel (3, 2).
      using (Bitmap bitmap = new Bitmap(file))
        return Enumerable.Range(0, bitmap.Width * bitmap.Height).Select(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb()).Distinct().ToArray();
    }

    [Fact]
    public void N7_HighlightDimsTheOtherLayersAndCancelRestoresThem()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        MoveTo3D(form, "tactical", "units");
        // Index 1 is units, the layer to highlight.
        Find<CheckedListBox>(form, "layers3d_lb").SelectedIndex = 1;
        int from = fixture.LogLength();

        // Highlighting logs one alpha line per layer in list order, 20 for tactical and 255 for
        // units; cancelling logs 255 for both.
        Find<Button>(form, "highliteselected").PerformClick();
        Find<Button>(form, "cancelhighlite").PerformClick();

        Assert.Equal(new[]
        {
          "setlayeralpha\ttactical\t20",
          "setlayeralpha\tunits\t255",
          "setlayeralpha\ttactical\t255",
          "setlayeralpha\tunits\t255",
        }, fixture.WaitForLog(from, 4));
      }
    }

    [Fact]
    public void N8_MoveToItemPositionSendsTheChosenItemsPosition()
    {
      using (Form1 form = NvgClientFixture.OpenMainWindow())
      {
        MoveTo3D(form, "tactical");
        Find<Button>(form, "sendTo3D").PerformClick();
        // The send fills listBoxNvgItems; index 12 is the last tactical item, the point of
        // interest, whose coordinates movetoposition repeats.
        Find<ListBox>(form, "listBoxNvgItems").SelectedIndex = 12;
        int from = fixture.LogLength();

        Find<Button>(form, "set3Dposition").PerformClick();

        Assert.Equal(new[] { "movetoposition\t14.455\t50.075" }, fixture.WaitForLog(from, 1));
      }
    }
  }
}
