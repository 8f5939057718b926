/*
 * Shows a topic's ratings inside a dialog page: a ratings grid view editor takes the place of the
 * designer placeholder panel, and a read-only box shows the average rating. OnDialogInit builds
 * and configures the grid editor, then starts its load from the project and topic of the owning
 * topic editor. Each activation of the page starts a background worker that fetches the average
 * rating from the project's service URL, and its completion handler writes the result into the
 * text box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerGridViewEditorKit;
using Client.Service.FeedbackExplorer;

namespace App.FeedbackExplorerTopicEditorKit
  {
  public partial class FeedbackDialogPage : Dialog
    {
    public FeedbackDialogPage()
      {
      InitializeComponent();
      }

    public override void InitLocalizedStrings()
      {
      base.InitLocalizedStrings();
      label1.Text = LocalStrings.Get(6, "Average rating:");
      }
    /// <summary>
    /// Created in OnDialogInit, so it stays null in preview mode and before init.
    /// </summary>
    public FeedbackExplorerTopicRatingsGridViewEditor RatingGridView { get; private set; }

    protected override void OnDialogInit(EventArgs e)
      {
      base.OnDialogInit(e);
      if (this.PreviewMode)
        return;

      this.RatingGridView = new FeedbackExplorerTopicRatingsGridViewEditor();
      RatingGridView.PreInitAsComponent();
      RatingGridView.CanUsePanes = false;
      RatingGridView.CanUseToolStrips = false;
      RatingGridView.EnableInfoBar = false;
      RatingGridView.ParentEditor = FindCallerEditor();

      ReplaceControl(mPanel, RatingGridView);
      RatingGridView.Init();
      RatingGridView.Run();
      RatingGridView.GridView.BorderStyle = BorderStyle.Fixed3D;

      // disable Save, SaveAs, File->Open & Reload commands (doesn't make sense in this context)
      RatingGridView.CanSave = false;
      RatingGridView.CanSaveAs = false;
      // SaveTo and the three print commands are left available.
      RatingGridView.CanSaveTo = true;
      RatingGridView.CanOpenFiles = false;
      RatingGridView.CanReload = false;
      RatingGridView.CanAutoReload = false;
      RatingGridView.CanPrint = true;
      RatingGridView.CanPrintPageSetup = true;
      RatingGridView.CanPrintPreview = true;

      // The cast assumes the page is hosted by a FeedbackExplorerTopicEditor; any other editor
      // type makes it throw.
      FeedbackExplorerTopicEditor editor = (FeedbackExplorerTopicEditor)CommandRouter.FindEditor(this);
      RatingGridView.Project = editor.Project;
      RatingGridView.Topic = editor.Topic;
      // Project and Topic are assigned first so the load targets the owning editor's topic.
      RatingGridView.BeginLoadProject();
      }

    protected override void OnDialogVisible(EventArgs e)
      {
      base.OnDialogVisible(e);
      }

    protected override void OnDialogActivated(EventArgs e)
      {
      base.OnDialogActivated(e);
      // Unlike OnDialogInit, this has no preview-mode check, and each activation requests the
      // average again.
      FeedbackExplorerTopicEditor editor = (FeedbackExplorerTopicEditor)CommandRouter.FindEditor(this);
      IUrl url = editor.Project.CreateServiceUrl();
      GetRatingCustomBackgroundWorker w = new GetRatingCustomBackgroundWorker(ExecContext, url, editor.Topic);
      w.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
      StartBackgroundWorker(w);     
      }

    void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
      GetRatingCustomBackgroundWorker w = (GetRatingCustomBackgroundWorker)sender;
      // A failed request leaves the average as it was; the ratings grid reports the failure.
      if (e.Error != null)
        {
        return;
        }
      // A rating of -1 marks a topic with no ratings yet.
      if (w.Rating == -1)
        {
        mAverage.Text = LocalStrings.Get(9, "Not yet rated");
        }
      else
        {
        // Any other value is written with no decimal places.
        mAverage.Text = string.Format("{0:F0}", w.Rating);
        }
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
    }
  }
