using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;
using Xunit;

namespace Tests
{
  // Jobs L4, L5, L6: the code tree, the settings dialog and the evaluation rating editor, as a
  // PropertyGrid runs them.
  public class SymbolEditorTests
  {
    public SymbolEditorTests()
    {
      Symbol.InitConfig(AppDomain.CurrentDomain.BaseDirectory);
    }

    private static TreeNode Node(TreeNodeCollection nodes, string code)
    {
      foreach (TreeNode node in nodes)
      {
        TreeNode found = (string)node.Tag == code ? node : Node(node.Nodes, code);
        if (found != null)
          return found;
      }
      return null;
    }

    [Theory]
    [InlineData("SFGPUCI--------", "GUCI", "GUCA")]
    [InlineData("SFGPEWM--------", "GEWM", "GEVAT")]
    [InlineData("SFGPIR---------", "GIR", "GIX")]
    [InlineData("SFAPMF---------", "AMF", "AMH")]
    [InlineData("GFOPV----------", "OV", "OLB")]
    public void L4_CodeIsChosenFromTheTreeOfItsType(string id, string code, string chosen)
    {
      Symbol symbol = Symbol.FromApp6SymbolId(id);
      EditorContext editor = new EditorContext(symbol, "Code", (control, context) =>
      {
        TreeView tree = (TreeView)control;
        Assert.Equal(code, tree.SelectedNode.Tag);
        Assert.Equal(symbol.Code.Substring(0, 1), ((string)tree.Nodes[0].Tag).Substring(0, 1));
        TreeNode node = Node(tree.Nodes, chosen);
        typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
      });

      Assert.Equal(chosen, editor.Edit(symbol.Code));
      Assert.True(editor.Closed);
    }

    [Fact]
    public void DismissedTreeGivesTheCodeItStartedWith()
    {
      Unit unit = new Unit();
      Assert.Equal("GU", new EditorContext(unit, "Code", (control, context) => { }).Edit(unit.Code));
    }

    // Opens the settings dialog on the unit, chooses the affiliation and closes it with the button.
    private static object Settings(Unit unit, string affiliation, string button)
    {
      Timer timer = new Timer { Interval = 50 };
      timer.Tick += delegate
      {
        SymbolConfiguratorForm form = Application.OpenForms.OfType<SymbolConfiguratorForm>().FirstOrDefault();
        if (form == null)
          return;
        timer.Stop();
        ComboBox list = (ComboBox)form.Controls.Find("Affiliation", true)[0];
        list.SelectedItem = list.Items.Cast<SymbolBindingDataObject>().First(item => item.Code == affiliation);
        Assert.Equal(affiliation, form.Configurator.ConfigSymbol.Affiliation);
        ((Button)form.Controls.Find(button, true)[0]).PerformClick();
      };
      timer.Start();
      return new EditorContext(unit, "ConfigureSymbol").Edit(unit);
    }

    [Fact]
    public void L5_SettingsDialogAppliesOnOkAndLeavesTheSymbolOnCancel()
    {
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SFGPUCI----E---");

      Assert.Same(unit, Settings(unit, "HO", "cancel"));
      Assert.Equal("FR", unit.Affiliation);

      Assert.Same(unit, Settings(unit, "HO", "ok"));
      Assert.Equal("HO", unit.Affiliation);
      Assert.Equal("COY", unit.UnitSize);
      Assert.Equal(1f, unit.SizeModificator);
    }

    [Fact]
    public void L6_EvaluationRatingIsChosenFromReliabilityAndCredibility()
    {
      Unit unit = new Unit();
      EditorContext editor = new EditorContext(unit, "EvaluationRating", (control, context) =>
      {
        ListBox ratings = (ListBox)control;
        Assert.Equal(36, ratings.Items.Count);
        ratings.SelectedItem = "B2";
      });

      editor.PropertyDescriptor.SetValue(unit, editor.Edit(unit.EvaluationRating));

      Assert.Equal("B2", unit["J"]);
    }
  }
}
