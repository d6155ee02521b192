using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.ServiceModel;
using System.Windows.Forms;
using NVGClient;
using Xunit;

namespace Tests
{
  // The program's working folder is the test's output folder, which holds nvgconfig.cfg,
  // nvgmultitypes.xml and files/ as the program's own does; the NVG server stand-in serves the
  // sample layers there, the 3D view stand-in logs what it receives, and the SQL Server stand-in
  // serves the sample LTDB tables on the port that nvgconfig.cfg names.
  public sealed class NvgClientFixture : IDisposable
  {
    public readonly ServiceHost NvgServer;
    public readonly Stubs.View3D View3D;
    public readonly Stubs.SqlServer SqlServer;
    public readonly string Log = Path.GetFullPath("view3d-test.log");
    public readonly string ReceivedBitmaps = Path.GetFullPath("view3d-test-bitmaps");

    public NvgClientFixture()
    {
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
      Directory.CreateDirectory("bitmaps");
      File.Delete(Log);
      NvgServer = Stubs.NvgServer.Start("layers");
      View3D = Stubs.View3D.Start(Log, ReceivedBitmaps);
      SqlServer = Stubs.SqlServer.Start("LTDB", 1433);
    }

    public void Dispose()
    {
      NvgServer.Close();
      View3D.Stop();
      SqlServer.Stop();
    }

    public int LogLength()
    {
      return File.ReadAllLines(Log).Length;
    }

    // The lines that the 3D view logged after the first 'from', once there are 'count' of them.
    public string[] WaitForLog(int from, int count)
    {
      Stopwatch watch = Stopwatch.StartNew();
      string[] lines;
      while ((lines = File.ReadAllLines(Log)).Length < from + count && watch.ElapsedMilliseconds < 10000)
        Thread.Sleep(20);
      Thread.Sleep(100);
      lines = File.ReadAllLines(Log);
      string[] result = new string[lines.Length - from];
      Array.Copy(lines, from, result, 0, result.Length);
      return result;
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
