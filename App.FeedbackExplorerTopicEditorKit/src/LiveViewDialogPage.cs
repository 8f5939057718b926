/*
 * Shows the topic's page on the project's live web site in an embedded browser, using the project
 * and current URL of the owning topic editor; when the project has no live web site set, the
 * browser is left without navigating.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TELTATRO.AppKit;

namespace App.FeedbackExplorerTopicEditorKit
  {
  public partial class LiveViewDialogPage : Dialog
    {
    public LiveViewDialogPage()
      {
      InitializeComponent();
      }

    public override void InitLocalizedStrings()
      {
      base.InitLocalizedStrings();
      Text = LocalStrings.Get(4, "Live View");
      label3.Text = LocalStrings.Get(12, "Live View of Topic:");
      }
    protected override void OnDialogInit(EventArgs e)
      {
      base.OnDialogInit(e);
      if (this.PreviewMode)
        return;

      FeedbackExplorerTopicEditor editor = (FeedbackExplorerTopicEditor)CommandRouter.FindEditor(this);
      if (!string.IsNullOrEmpty(editor.Project.LiveWebSite))
        {
        // The editor's current URL is turned into a file-system path, which the project maps to a
        // live site address before the browser navigates to it.
        mWebBrowser.Navigate(editor.Project.GetLiveWebSiteUrl(editor.CurrentUrl.ToFileSystemPath()).ToString());
        }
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
    }
  }
