namespace TELTATRO.FeedbackExplorerEditorKit
{
    partial class NotificationsDialogPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.sync_attribute_NotifySearchNoResultsEnabled = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sync_attribute_NotifyTopicRatedEnabled = new System.Windows.Forms.CheckBox();
            this.sync_attribute_NotifyCommentSubmittedEnabled = new System.Windows.Forms.CheckBox();
            this.sync_attribute_NotifyCommentStatusChangedEnabled = new System.Windows.Forms.CheckBox();
            this.sync_attribute_NotifyCshCallEnabled = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // sync_attribute_NotifySearchNoResultsEnabled
            // 
            this.sync_attribute_NotifySearchNoResultsEnabled.AutoSize = true;
            this.sync_attribute_NotifySearchNoResultsEnabled.Location = new System.Drawing.Point(15, 31);
            this.sync_attribute_NotifySearchNoResultsEnabled.Name = "sync_attribute_NotifySearchNoResultsEnabled";
            this.sync_attribute_NotifySearchNoResultsEnabled.Size = new System.Drawing.Size(234, 17);
            this.sync_attribute_NotifySearchNoResultsEnabled.TabIndex = 1;
            this.sync_attribute_NotifySearchNoResultsEnabled.Text = "Search is performed which returns no results";
            this.sync_attribute_NotifySearchNoResultsEnabled.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(213, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Notify administrators of the following events:";
            // 
            // sync_attribute_NotifyTopicRatedEnabled
            // 
            this.sync_attribute_NotifyTopicRatedEnabled.AutoSize = true;
            this.sync_attribute_NotifyTopicRatedEnabled.Location = new System.Drawing.Point(15, 54);
            this.sync_attribute_NotifyTopicRatedEnabled.Name = "sync_attribute_NotifyTopicRatedEnabled";
            this.sync_attribute_NotifyTopicRatedEnabled.Size = new System.Drawing.Size(90, 17);
            this.sync_attribute_NotifyTopicRatedEnabled.TabIndex = 2;
            this.sync_attribute_NotifyTopicRatedEnabled.Text = "Topic is rated";
            this.sync_attribute_NotifyTopicRatedEnabled.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_NotifyCommentSubmittedEnabled
            // 
            this.sync_attribute_NotifyCommentSubmittedEnabled.AutoSize = true;
            this.sync_attribute_NotifyCommentSubmittedEnabled.Location = new System.Drawing.Point(15, 100);
            this.sync_attribute_NotifyCommentSubmittedEnabled.Name = "sync_attribute_NotifyCommentSubmittedEnabled";
            this.sync_attribute_NotifyCommentSubmittedEnabled.Size = new System.Drawing.Size(184, 17);
            this.sync_attribute_NotifyCommentSubmittedEnabled.TabIndex = 3;
            this.sync_attribute_NotifyCommentSubmittedEnabled.Text = "Topic comment submitted by user";
            this.sync_attribute_NotifyCommentSubmittedEnabled.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_NotifyCommentStatusChangedEnabled
            // 
            this.sync_attribute_NotifyCommentStatusChangedEnabled.AutoSize = true;
            this.sync_attribute_NotifyCommentStatusChangedEnabled.Location = new System.Drawing.Point(15, 123);
            this.sync_attribute_NotifyCommentStatusChangedEnabled.Name = "sync_attribute_NotifyCommentStatusChangedEnabled";
            this.sync_attribute_NotifyCommentStatusChangedEnabled.Size = new System.Drawing.Size(232, 17);
            this.sync_attribute_NotifyCommentStatusChangedEnabled.TabIndex = 4;
            this.sync_attribute_NotifyCommentStatusChangedEnabled.Text = "Topic comment status changed by reviewer";
            this.sync_attribute_NotifyCommentStatusChangedEnabled.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_NotifyCshCallEnabled
            // 
            this.sync_attribute_NotifyCshCallEnabled.AutoSize = true;
            this.sync_attribute_NotifyCshCallEnabled.Location = new System.Drawing.Point(15, 77);
            this.sync_attribute_NotifyCshCallEnabled.Name = "sync_attribute_NotifyCshCallEnabled";
            this.sync_attribute_NotifyCshCallEnabled.Size = new System.Drawing.Size(106, 17);
            this.sync_attribute_NotifyCshCallEnabled.TabIndex = 6;
            this.sync_attribute_NotifyCshCallEnabled.Text = "CSH call is made";
            this.sync_attribute_NotifyCshCallEnabled.UseVisualStyleBackColor = true;
            // 
            // NotificationsDialogPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 305);
            this.Controls.Add(this.sync_attribute_NotifyCshCallEnabled);
            this.Controls.Add(this.sync_attribute_NotifyCommentStatusChangedEnabled);
            this.Controls.Add(this.sync_attribute_NotifyCommentSubmittedEnabled);
            this.Controls.Add(this.sync_attribute_NotifyTopicRatedEnabled);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sync_attribute_NotifySearchNoResultsEnabled);
            this.Name = "NotificationsDialogPage";
            this.Text = "Notifications";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox sync_attribute_NotifySearchNoResultsEnabled;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox sync_attribute_NotifyTopicRatedEnabled;
        private System.Windows.Forms.CheckBox sync_attribute_NotifyCommentSubmittedEnabled;
        private System.Windows.Forms.CheckBox sync_attribute_NotifyCommentStatusChangedEnabled;
        private System.Windows.Forms.CheckBox sync_attribute_NotifyCshCallEnabled;
    }
}
