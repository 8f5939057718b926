using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TELTATRO.AppKit;
using TELTATRO.FeedbackExplorerGridViewEditorKit;
using TELTATRO.GridViewEditorKit;


namespace App.FeedbackExplorerTopicEditorKit
  {
  public partial class CommentsDialogPage : Dialog
    {
    public CommentsDialogPage()
      {
      InitializeComponent();
      }

    public override void InitLocalizedStrings()
      {
      base.InitLocalizedStrings();
      Text = LocalStrings.Get(2, "Comments");
      }

    FeedbackExplorerTopicCommentsGridViewEditor mCommentsDialog;
    public FeedbackExplorerTopicCommentsGridViewEditor CommentsDialog
      {
      get { return mCommentsDialog; }
      }
    protected override void OnDialogInit(EventArgs e)
      {
      base.OnDialogInit(e);
      // In preview mode nothing below runs, so mCommentsDialog stays null and GetFirstResponder
      // returns null.
      if (this.PreviewMode)
        return;

      //// replace the mPanel control with the split container control
      SplitContainer sc = new SplitContainer();
      // Horizontal orientation puts Panel1 above Panel2.
      sc.Orientation = Orientation.Horizontal;
      sc.Dock = DockStyle.Fill;
      this.ReplaceControl(mPanel, sc);

      FeedbackExplorerTopicCommentsGridViewEditor dlg = new FeedbackExplorerTopicCommentsGridViewEditor();
      // The field is set before initialization so that CommentsDialog and GetFirstResponder return
      // this editor.
      mCommentsDialog = dlg;
      dlg.PreInitAsComponent();
        dlg.CanUsePanes = false;
        dlg.CanUseToolStrips = false;
        dlg.EnableInfoBar = false;
        dlg.ParentEditor = FindCallerEditor();
        // Fill docking is set before the editor is added, so it sizes to Panel1 from the start.
        dlg.Dock = DockStyle.Fill;

      // put the grid view editor into the top half of the split control
      sc.Panel1.Controls.Add(dlg);
      dlg.Init();
      dlg.Run();
      dlg.GridView.BorderStyle = BorderStyle.Fixed3D;

        // disable Save, SaveAs, File->Open & Reload commands (doesn't make sense in this context)
        dlg.CanSave = false;
        dlg.CanSaveAs = false;
        dlg.CanSaveTo = true;
        dlg.CanOpenFiles = false;
        dlg.CanReload = false;
        dlg.CanAutoReload = false;
      // The owning editor must be a FeedbackExplorerTopicEditor, or this cast throws
      // InvalidCastException.
      FeedbackExplorerTopicEditor editor = (FeedbackExplorerTopicEditor)CommandRouter.FindEditor(this);
      dlg.Project = editor.Project;
      dlg.Topic = editor.Topic;
      dlg.BeginLoadProject();

      // the bottom half of the split control is the comment preview pane
      mCommentPreview = new CommentDialogPage();
      mCommentPreview.HelpSystemCSHID = "Topic_View_Window";
      // The preview shares the editor's own GridView, so the rows it shows are the ones selected
      // there.
      mCommentPreview.GridView = dlg.GridView; // connect this preview page to the grid view editor dialog
      mCommentPreview.Visible = true;
      mCommentPreview.BackColor = Color.White;

      // hide the "navigation" buttons
      mCommentPreview.HideNavigation();

      // now "init" the preview page
      mCommentPreview.InitAsPage();

      // hook the SelectionChanged event, so that the mCommentPreview can update itself 
      // every time a new row is selected in the mCommentDialog
      dlg.GridView.SelectionChanged += new EventHandler(GridView_SelectionChanged);

      // put the comment preview dialog page into the bottom half of the split control
      sc.Panel2.Controls.Add(mCommentPreview);
      }
    CommentDialogPage mCommentPreview;
    void GridView_SelectionChanged(object sender, EventArgs e)
      {
      // The handler is hooked only after mCommentPreview exists, so it is never null here.
      mCommentPreview.ReloadSelection();
      }
    protected override void OnDialogVisible(EventArgs e)
      {
      base.OnDialogVisible(e);
      }

    protected override void OnAcceptInput(EventArgs e)
      {
      base.OnAcceptInput(e);
      }

    protected override void OnValidateInput(CancelEventArgs e)
      {
      base.OnValidateInput(e);
      }

    protected override bool OnControlClicked(Control c)
      {
      return base.OnControlClicked(c);
      }

    // return our inner grid view editor for the comments page
    public override IResponder GetFirstResponder()
      {
      // This is null when the page was initialized in preview mode.
      return mCommentsDialog;
      }
    }
  }
