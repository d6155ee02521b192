/*
 * Runs the Code, ConfigureSymbol and EvaluationRating editors through EditorContext and plays the
 * user's part inside them. The drop-down cases act in the callback that DropDownControl calls. The
 * modal settings dialog is worked from a timer that acts once the dialog is open. Each editor's
 * result is compared with what the user chose, or with the starting value when nothing was chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
      // xUnit builds the class anew for each test, so the configuration is loaded before every
      // one.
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

    // Presses and releases the left button on the tree at the point, as the mouse does.
    private static void Click(TreeView tree, Point point)
    {
      // OnMouseDown and OnMouseUp are protected, so they are reached by reflection and the tree
      // handles the click through its own mouse code.
      foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
        typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
    }

    // With the tree collapsed, a click on each [+] above the chosen code only opens that branch;
    // a click on the code's text chooses it.
    [Theory]
    [InlineData("SFGPUCI--------", "GUCI", "GUSM")]
    [InlineData("SFGPEWM--------", "GEWM", "GEVAT")]
    [InlineData("SFGPIR---------", "GIR", "GIX")]
    [InlineData("SFAPMF---------", "AMF", "AMH")]
    [InlineData("GFOPV----------", "OV", "OLB")]
    public void L4_CodeIsChosenFromTheTreeOfItsType(string id, string code, string chosen)
    {
      Symbol symbol = Symbol.FromApp6SymbolId(id);
      EditorContext editor = new EditorContext(symbol, "Code", (control, context) =>
      {
        SymbolCodesTree tree = (SymbolCodesTree)control;
        // The tree opens with the symbol's current code selected, and its first root shares the
        // code's first letter.
        Assert.Equal(code, tree.SelectedNode.Tag);
        Assert.Equal(symbol.Code.Substring(0, 1), ((string)tree.Nodes[0].Tag).Substring(0, 1));
        using (Form form = new Form { ClientSize = new Size(300, 250) })
        {
          form.Controls.Add(tree);
          form.Show();
          // Once the tree is collapsed, every ancestor of the chosen node must be opened by a
          // click, outermost first, hence inserting each parent at the front.
          tree.CollapseAll();
          TreeNode node = Node(tree.Nodes, chosen);
          List<TreeNode> branches = new List<TreeNode>();
          for (TreeNode branch = node.Parent; branch != null; branch = branch.Parent)
            branches.Insert(0, branch);
          foreach (TreeNode branch in branches)
          {
            // The [+] sits half an indent left of the node's text at mid height; Left 40 with
            // Indent 19 gives x = 40 - 9 = 31.
            Point expander = new Point(branch.Bounds.Left - tree.Indent / 2, branch.Bounds.Top + branch.Bounds.Height / 2);
            Assert.Equal(TreeViewHitTestLocations.PlusMinus, tree.HitTest(expander).Location);
            Click(tree, expander);
            Assert.True(branch.IsExpanded);
          }
          // Opening branches must neither close the drop-down nor change Code; only the click on
          // the text below does.
          Assert.False(context.Closed);
          Assert.Equal(code, tree.Code);
          Click(tree, new Point(node.Bounds.Left + 4, node.Bounds.Top + node.Bounds.Height / 2));
        }
      });

      // Edit returns after the callback, so the last click decides the result.
      Assert.Equal(chosen, editor.Edit(symbol.Code));
      Assert.True(editor.Closed);
    }

    [Fact]
    public void DismissedTreeGivesTheCodeItStartedWith()
    {
      Unit unit = new Unit();
      // The callback does nothing, so Edit gives back the code it was handed, GU for a new Unit.
      Assert.Equal("GU", new EditorContext(unit, "Code", (control, context) => { }).Edit(unit.Code));
    }

    // Opens the settings dialog on the unit, chooses a code in each named list and closes the
    // dialog with the button.
    private static object Settings(Unit unit, string button, params string[] listsAndCodes)
    {
      // Ticks until the dialog is among the open forms, then stops so the choices are made only
      // once.
      Timer timer = new Timer { Interval = 50 };
      timer.Tick += delegate
      {
        SymbolConfiguratorForm form = Application.OpenForms.OfType<SymbolConfiguratorForm>().FirstOrDefault();
        if (form == null)
          return;
        timer.Stop();
        for (int i = 0; i < listsAndCodes.Length; i += 2)
        {
          ComboBox list = (ComboBox)form.Controls.Find(listsAndCodes[i], true)[0];
          // The strings come in pairs: a ComboBox name at the even index, then the Code of the
          // item to choose in it.
          list.SelectedItem = list.Items.Cast<SymbolBindingDataObject>().First(item => item.Code == listsAndCodes[i + 1]);
        }
        ((Button)form.Controls.Find(button, true)[0]).PerformClick();
      };
      timer.Start();
      // Edit blocks on the modal dialog while the timer's ticks run inside its message loop.
      return new EditorContext(unit, "ConfigureSymbol").Edit(unit);
    }

    [Fact]
    public void L5_SettingsDialogAppliesOnOkAndLeavesTheSymbolOnCancel()
    {
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SFGPUCI---DA---");

      Assert.Same(unit, Settings(unit, "cancel", "Affiliation", "HO", "HQ", "NO"));
      Assert.Equal(new[] { "FR", "YES" }, new[] { unit.Affiliation, unit.Hq });

      Assert.Same(unit, Settings(unit, "ok", "Affiliation", "HO"));
      // OK changes only Affiliation; Hq, Dummy and UnitSize keep what modifier D with size A gave
      // (YES, YES, TSKEL), and the zoom stays 1.
      Assert.Equal(new[] { "HO", "YES", "YES", "TSKEL" }, new[] { unit.Affiliation, unit.Hq, unit.Dummy, unit.UnitSize });
      Assert.Equal(1f, unit.SizeModificator);

      // Fields turned off in the dialog are off in the symbol after OK.
      Settings(unit, "ok", "HQ", "NO", "Dummy", "NO", "Size", "NOS");
      Assert.Equal(new[] { "NO", "NO", "NOS" }, new[] { unit.Hq, unit.Dummy, unit.UnitSize });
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

      // Edit only returns the choice; SetValue stores it, and it is read back as field J.
      editor.PropertyDescriptor.SetValue(unit, editor.Edit(unit.EvaluationRating));

      Assert.Equal("B2", unit["J"]);
    }
  }
}
