namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  /// <summary>
  /// Provides the ability to choose an evaluation rating: the reliability of the source (A-F)
  /// with the credibility of the information (1-6), as in "B2".
  /// </summary>
  public class EvaluationRatingEditor : UITypeEditor
  {
    /// <summary>
    /// Gets the editing style used for the EvaluationRating property
    /// </summary>
    /// <param name="context">Type descriptor context</param>
    /// <returns>DropDown edit style</returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    /// <summary>
    /// Edits the specified object’s value using the editor style indicated by GetEditStyle.
    /// </summary>
    /// <param name="context">Type descriptor context</param>
    /// <param name="provider">Service provider</param>
    /// <param name="value">Value to edit</param>
    /// <returns>New value</returns>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

      if (editorService == null)
        return value;

      ListBox ratings = new ListBox();
      ratings.Height = 200;
      foreach (char reliability in "ABCDEF")
        for (char credibility = '1'; credibility <= '6'; credibility++)
          ratings.Items.Add("" + reliability + credibility);
      ratings.SelectedItem = value;
      ratings.Click += delegate { editorService.CloseDropDown(); };

      editorService.DropDownControl(ratings);

      if (ratings.SelectedItem != null)
        return ratings.SelectedItem;
      return value;
    }
  }
}
