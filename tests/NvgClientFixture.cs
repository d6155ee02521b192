using System;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using NVGClient;
using Xunit;

namespace Tests
{
  // The program's working folder is the test's output folder, which holds nvgconfig.cfg,
  // nvgmultitypes.xml and files/ as the program's own does; the NVG server stand-in serves the
  // sample layers there.
  public sealed class NvgClientFixture : IDisposable
  {
    public readonly ServiceHost NvgServer;

    public NvgClientFixture()
    {
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
      NvgServer = Stubs.NvgServer.Start("layers");
    }

    public void Dispose()
    {
      NvgServer.Close();
    }

    public static Form1 OpenMainWindow()
    {
      Form1 form = new Form1();
      form.Show();
      Application.DoEvents();
      return form;
    }

    public static T Find<T>(Form form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true)[0];
    }
  }

  [CollectionDefinition("NVGClient")]
  public class NvgClientCollection : ICollectionFixture<NvgClientFixture>
  {
  }
}
