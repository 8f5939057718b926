/*
 * Settings page of checkboxes choosing which events notify administrators; InitLocalizedStrings
 * replaces the designer's label texts, and OnUpdateUI shows a note when the connected server is
 * too old for the feature.
 */
using System.Windows.Forms;
using Client.Service.FeedbackExplorer;

namespace TELTATRO.FeedbackExplorerEditorKit
{
    public partial class NotificationsDialogPage : TELTATRO.AppKit.Dialog
    {
        public NotificationsDialogPage()
        {
            InitializeComponent();
        }

        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();

            // Each control's text is replaced with a numbered entry whose fallback repeats its
            // designer text, so the two should be kept in step.
            this.sync_attribute_NotifySearchNoResultsEnabled.Text = S.Get(23, "Search is performed which returns no results");
            this.label1.Text = S.Get(24, "Notify administrators of the following events:");
            this.sync_attribute_NotifyTopicRatedEnabled.Text = S.Get(25, "Topic is rated");
            this.sync_attribute_NotifyCommentSubmittedEnabled.Text = S.Get(26, "Topic comment submitted by user");
            this.sync_attribute_NotifyCommentStatusChangedEnabled.Text = S.Get(27, "Topic comment status changed by reviewer");
            this.sync_attribute_NotifyCshCallEnabled.Text = S.Get(28, "CSH call is made");  
        }

        protected override void OnUpdateUI(Control c)
        {
            // Version 2 sets the note and version 3 clears it; with no current file the note is
            // also cleared.
            if (FeedbackExplorerFile.CurrentFile != null &&
                FeedbackExplorerFile.CurrentFile.ServerVersion < 3)
                SetEmptyNote(S.Get(18, "The Feedback Server you are connecting to does not support this feature."));
            else
                ResetEmptyNote();

            // The base update runs after the note has been set or cleared.
            base.OnUpdateUI(c);
        }        
    }
}
