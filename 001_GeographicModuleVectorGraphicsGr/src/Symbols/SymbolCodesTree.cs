namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using System.Xml;

  /// <summary>
  /// Drop-down tree of the symbol codes of one symbol type, read from the items of the symbol
  /// document.
  /// </summary>
  public class SymbolCodesTree : TreeView
  {
    /// <summary>
    /// Editor service that shows this tree as a drop-down
    /// </summary>
    private IWindowsFormsEditorService service;

    /// <summary>
    /// The chosen code
    /// </summary>
    private string code;

    /// <summary>
    /// Gets the chosen code; the starting code until an item is chosen
    /// </summary>
    public string Code
    {
      get { return this.code; }
    }

    /// <summary>
    /// Constructs a new instance of the SymbolCodesTree class
    /// </summary>
    /// <param name="code">Current code</param>
    /// <param name="typeId">Symbol type whose codes are shown</param>
    /// <param name="service">Editor service that shows the tree</param>
    public SymbolCodesTree(string code, string typeId, IWindowsFormsEditorService service)
    {
      this.code = code;
      this.service = service;
      this.Height = 250;
      this.HideSelection = false;

      XmlNode typeNode = Symbol.Doc.SelectSingleNode("//type[@id='" + typeId + "']");
      if (typeNode != null)
        AddItems(typeNode, this.Nodes);

      // Only a click on a node's text chooses it; a click on its [+] or [-] only expands or collapses it.
      this.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e)
      {
        if (e.Node.Bounds.Contains(e.Location))
          Choose(e.Node);
      };
      this.KeyDown += delegate(object sender, KeyEventArgs e)
      {
        if (e.KeyCode == Keys.Enter && this.SelectedNode != null)
          Choose(this.SelectedNode);
      };
    }

    /// <summary>
    /// Adds the item nodes under the given xml node to the tree, selecting the current code
    /// </summary>
    private void AddItems(XmlNode parent, TreeNodeCollection nodes)
    {
      foreach (XmlNode item in parent.SelectNodes("item"))
      {
        TreeNode node = nodes.Add(item.Attributes["description"].Value);
        node.Tag = item.Attributes["id"].Value;
        if ((string)node.Tag == this.code)
        {
          this.SelectedNode = node;
          node.EnsureVisible();
        }
        AddItems(item, node.Nodes);
      }
    }

    /// <summary>
    /// Takes the code of the chosen node and closes the drop-down
    /// </summary>
    private void Choose(TreeNode node)
    {
      this.code = (string)node.Tag;
      this.service.CloseDropDown();
    }
  }
}
