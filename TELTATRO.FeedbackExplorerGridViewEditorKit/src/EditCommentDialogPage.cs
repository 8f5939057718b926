/*
 * A dialog for editing the subject, status and comment text of the comment behind the grid's
 * current selection, and for sending the change through a service URL. OnDialogInit fills the
 * status list and, outside preview mode, loads the selection into the controls through a
 * LazyPropertyBag. On the way in, NormalizeBagValue and SetControl1 convert date and status
 * values. OnValidateInput requires a non-empty subject and comment, and OnAcceptInput then runs an
 * UpdateCommentBackgroundWorker under a ThreadProgressDialog.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using TELTATRO.XmlKit;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.GridViewEditorKit;

using TELTATRO.LiveHelpCommonKit;

using Client.Service.FeedbackExplorer;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
  public partial class EditCommentDialogPage : TELTATRO.AppKit.Dialog
  {
    GridViewPaneView mGridView;
    public GridViewPaneView GridView
    {
      get { return mGridView; }
      set { mGridView = value; }
    }

    XmlNode mNode;
    public XmlNode Node
    {
      get { return mNode; }
      set { mNode = value; }
    }
    
    public EditCommentDialogPage()
      : base()
    {
      this.InitializeComponent();
      this.HelpSystemCSHID = "Edit_Comment_Dialog";
    }

    /// <summary>
    /// GridView must be set before this is called. A new bag is built on each call so the controls
    /// match the current selection.
    /// </summary>
    public void ReloadSelection()
    {
      PropertyBag = new LazyPropertyBag(GridView.Selection);
      LoadFromPropertyBag(PropertyBag);
    }

    protected override void OnAcceptInput(EventArgs e)
    {
      base.OnAcceptInput(e);

      FeedbackExplorerGridViewEditor editor = (FeedbackExplorerGridViewEditor) CommandRouter.FindEditor(this);
      if (editor == null)
        return;

      // Only the first selected row is used, so at least one row must be selected. A row without a
      // CommentID ends the method without an update.
      XmlNode node = GridView.SelectedRows[0].Tag as XmlNode;
      string commentId = XmlNodeWrapper.GetAttributeString(node, "CommentID", string.Empty);
      string subject = sync_attribute_Subject.Text;
      string comment = sync_attribute_Comment.Text;
      // The index follows the order in which OnDialogInit adds the items: Pending, Approved,
      // Rejected.
      byte status = (byte) sync_attribute_Status.SelectedIndex;

      if (string.IsNullOrEmpty(commentId))
        return;
      
      using (UpdateCommentBackgroundWorker worker = 
        new UpdateCommentBackgroundWorker(ExecContext, editor.Project.CreateServiceUrlSecure(), commentId, subject, comment, status))
      using (ThreadProgressDialog td = new ThreadProgressDialog())
      {
        td.BackgroundWorker = worker;
        // Run shows the progress dialog modally. The worker and the dialog are both disposed when
        // the using block ends.
        DialogResult r = td.Run(this);

        if (r == DialogResult.Cancel)
          return;
      }
    }

    protected override void OnDialogInit(EventArgs e)
    {
      base.OnDialogInit(e);

      // The items are added before ReloadSelection so that SetControl1 has entries to select.
      sync_attribute_Status.Items.Add(Comment.GetStatusName(CommentStatus.Pending));
      sync_attribute_Status.Items.Add(Comment.GetStatusName(CommentStatus.Approved));
      sync_attribute_Status.Items.Add(Comment.GetStatusName(CommentStatus.Rejected));

      if (!PreviewMode && GridView != null)
      {
        ReloadSelection();
      }

      sync_attribute_Comment.GotFocus += textFieldGotFocus;
      sync_attribute_Comment.LostFocus += textFieldLostFocus;

      sync_attribute_Subject.GotFocus += textFieldGotFocus;
      sync_attribute_Subject.LostFocus += textFieldLostFocus;
    }

    private void textFieldLostFocus(object sender, EventArgs e)
    {
      AcceptButton = mSave;
    }

    /// <summary>
    /// Clearing AcceptButton while a text field has focus stops Enter from pressing Save, and the
    /// multiline comment box then takes Enter as a new line.
    /// </summary>
    private void textFieldGotFocus(object sender, EventArgs e)
    {
      AcceptButton = null;
    }

    protected override void OnUpdateUI(Control c)
    {
      base.OnUpdateUI(c);
    }

    protected override object NormalizeBagValue(PropertyPath path, object val)
    {
      if (path != null && path.Last == "Date" && val != null)
      {
        DateTime dateTime = DateTime.MinValue;
        // A value that does not parse falls through to the base normalisation.
        if (DateTime.TryParse(val.ToString(), out dateTime))
          return dateTime;
      }
      
      return base.NormalizeBagValue(path, val);
    }

    public override void SetControl1(Control c, object val)
    {
      if (c == sync_attribute_Status)
      {
        int index = -1;
        // TryParse sets index to 0 when it fails, so a non-numeric value selects the first item;
        // for example, "2" selects Rejected.
        int.TryParse(val.ToString(), out index);
        sync_attribute_Status.SelectedIndex = index;
      }
      else
        base.SetControl1(c, val);
    }

    protected override void OnValidateInput(CancelEventArgs e)
    {
      // Subject is checked before Comment, and the first failure cancels. The base check runs only
      // when both fields pass.
      if (!ValidateNonEmpty(sync_attribute_Subject, "Subject"))
      {
        e.Cancel = true;
        return;
      }
      if (!ValidateNonEmpty(sync_attribute_Comment, "Comment"))
      {
        e.Cancel = true;
        return;
      }

      base.OnValidateInput(e);
    }
  }
}
