using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using TELTATRO;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.XmlKit;
using System.Xml;

namespace TELTATRO.FeedbackExplorerEditorKit {
	public class AddAdministratorDialog : Dialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox mNotifyCshCallEnabled;
		private System.Windows.Forms.CheckBox mNotifyCommentStatusChangedEnabled;
		private System.Windows.Forms.CheckBox mNotifyCommentSubmittedEnabled;
		private System.Windows.Forms.CheckBox mNotifyTopicRatedEnabled;
		private System.Windows.Forms.CheckBox mNotifySearchNoResultsEnabled;
		private System.Windows.Forms.Button mOk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox sync_property_Email;
		private System.Windows.Forms.Button mCancel;
		private System.Windows.Forms.CheckBox mSubscribeManifest;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.mNotifyCshCallEnabled = new System.Windows.Forms.CheckBox();
      this.mNotifyCommentStatusChangedEnabled = new System.Windows.Forms.CheckBox();
      this.mNotifyCommentSubmittedEnabled = new System.Windows.Forms.CheckBox();
      this.mNotifyTopicRatedEnabled = new System.Windows.Forms.CheckBox();
      this.mNotifySearchNoResultsEnabled = new System.Windows.Forms.CheckBox();
      this.mOk = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.sync_property_Email = new System.Windows.Forms.TextBox();
      this.mCancel = new System.Windows.Forms.Button();
      this.mSubscribeManifest = new System.Windows.Forms.CheckBox();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox2.Controls.Add(this.mNotifyCshCallEnabled);
      this.groupBox2.Controls.Add(this.mNotifyCommentStatusChangedEnabled);
      this.groupBox2.Controls.Add(this.mNotifyCommentSubmittedEnabled);
      this.groupBox2.Controls.Add(this.mNotifyTopicRatedEnabled);
      this.groupBox2.Controls.Add(this.mNotifySearchNoResultsEnabled);
      this.groupBox2.Location = new System.Drawing.Point(15, 88);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(366, 139);
      this.groupBox2.TabIndex = 3;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Notifications";
      // 
      // mNotifyCshCallEnabled
      // 
      this.mNotifyCshCallEnabled.AutoSize = true;
      this.mNotifyCshCallEnabled.Location = new System.Drawing.Point(12, 65);
      this.mNotifyCshCallEnabled.Name = "mNotifyCshCallEnabled";
      this.mNotifyCshCallEnabled.Size = new System.Drawing.Size(106, 17);
      this.mNotifyCshCallEnabled.TabIndex = 2;
      this.mNotifyCshCallEnabled.Text = "CSH call is made";
      this.mNotifyCshCallEnabled.UseVisualStyleBackColor = true;
      // 
      // mNotifyCommentStatusChangedEnabled
      // 
      this.mNotifyCommentStatusChangedEnabled.AutoSize = true;
      this.mNotifyCommentStatusChangedEnabled.Location = new System.Drawing.Point(12, 111);
      this.mNotifyCommentStatusChangedEnabled.Name = "mNotifyCommentStatusChangedEnabled";
      this.mNotifyCommentStatusChangedEnabled.Size = new System.Drawing.Size(175, 17);
      this.mNotifyCommentStatusChangedEnabled.TabIndex = 4;
      this.mNotifyCommentStatusChangedEnabled.Text = "Topic comment status changed";
      this.mNotifyCommentStatusChangedEnabled.UseVisualStyleBackColor = true;
      // 
      // mNotifyCommentSubmittedEnabled
      // 
      this.mNotifyCommentSubmittedEnabled.AutoSize = true;
      this.mNotifyCommentSubmittedEnabled.Location = new System.Drawing.Point(12, 88);
      this.mNotifyCommentSubmittedEnabled.Name = "mNotifyCommentSubmittedEnabled";
      this.mNotifyCommentSubmittedEnabled.Size = new System.Drawing.Size(184, 17);
      this.mNotifyCommentSubmittedEnabled.TabIndex = 3;
      this.mNotifyCommentSubmittedEnabled.Text = "Topic comment submitted by user";
      this.mNotifyCommentSubmittedEnabled.UseVisualStyleBackColor = true;
      // 
      // mNotifyTopicRatedEnabled
      // 
      this.mNotifyTopicRatedEnabled.AutoSize = true;
      this.mNotifyTopicRatedEnabled.Location = new System.Drawing.Point(12, 42);
      this.mNotifyTopicRatedEnabled.Name = "mNotifyTopicRatedEnabled";
      this.mNotifyTopicRatedEnabled.Size = new System.Drawing.Size(90, 17);
      this.mNotifyTopicRatedEnabled.TabIndex = 1;
      this.mNotifyTopicRatedEnabled.Text = "Topic is rated";
      this.mNotifyTopicRatedEnabled.UseVisualStyleBackColor = true;
      // 
      // mNotifySearchNoResultsEnabled
      // 
      this.mNotifySearchNoResultsEnabled.AutoSize = true;
      this.mNotifySearchNoResultsEnabled.Location = new System.Drawing.Point(12, 19);
      this.mNotifySearchNoResultsEnabled.Name = "mNotifySearchNoResultsEnabled";
      this.mNotifySearchNoResultsEnabled.Size = new System.Drawing.Size(234, 17);
      this.mNotifySearchNoResultsEnabled.TabIndex = 0;
      this.mNotifySearchNoResultsEnabled.Text = "Search is performed which returns no results";
      this.mNotifySearchNoResultsEnabled.UseVisualStyleBackColor = true;
      // 
      // mOk
      // 
      this.mOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.mOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.mOk.Location = new System.Drawing.Point(195, 238);
      this.mOk.Name = "mOk";
      this.mOk.Size = new System.Drawing.Size(90, 30);
      this.mOk.TabIndex = 4;
      this.mOk.Text = "OK";
      this.mOk.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(101, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Enter Email Address";
      // 
      // sync_property_Email
      // 
      this.sync_property_Email.Location = new System.Drawing.Point(15, 30);
      this.sync_property_Email.Name = "sync_property_Email";
      this.sync_property_Email.Size = new System.Drawing.Size(246, 20);
      this.sync_property_Email.TabIndex = 1;
      // 
      // mCancel
      // 
      this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.mCancel.Location = new System.Drawing.Point(291, 238);
      this.mCancel.Name = "mCancel";
      this.mCancel.Size = new System.Drawing.Size(90, 30);
      this.mCancel.TabIndex = 5;
      this.mCancel.Text = "Cancel";
      this.mCancel.UseVisualStyleBackColor = true;
      // 
      // mSubscribeManifest
      // 
      this.mSubscribeManifest.AutoSize = true;
      this.mSubscribeManifest.Location = new System.Drawing.Point(15, 59);
      this.mSubscribeManifest.Name = "mSubscribeManifest";
      this.mSubscribeManifest.Size = new System.Drawing.Size(159, 17);
      this.mSubscribeManifest.TabIndex = 2;
      this.mSubscribeManifest.Text = "Subscribe to server manifest";
      this.mSubscribeManifest.UseVisualStyleBackColor = true;
      // 
      // AddAdministratorDialog
      // 
      this.AcceptButton = this.mOk;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = this.mCancel;
      this.ClientSize = new System.Drawing.Size(393, 281);
      this.Controls.Add(this.mSubscribeManifest);
      this.Controls.Add(this.mCancel);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.mOk);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.sync_property_Email);
      this.MinimumSize = new System.Drawing.Size(409, 317);
      this.Name = "AddAdministratorDialog";
      this.Text = "Add Administrator";
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

		}
		#endregion
		
		public AddAdministratorDialog()
		{
			InitializeComponent();
      this.HelpSystemCSHID = "Add_Administrator_Dialog";
		}

    protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
    {
      if (!ValidateEmailAddress(this.sync_property_Email, false, "Email address"))
      {
        e.Cancel = true;
        return;
      }

      base.OnValidateInput(e);
    }

    public XmlNode ProjectUser
    {
      get
      {
        XmlNodeCreator creator = new XmlNodeCreator("ProjectUser");

        creator.SetAttribute("EmailAddress", this.sync_property_Email.Text);
        creator.SetAttribute("NotifySearchNoResultsEnabled", (this.mNotifySearchNoResultsEnabled.Checked ? "true" : "false"));
        creator.SetAttribute("NotifyTopicRatedEnabled", (this.mNotifyTopicRatedEnabled.Checked ? "true" : "false"));
        creator.SetAttribute("NotifyCshCallEnabled", (this.mNotifyCshCallEnabled.Checked ? "true" : "false"));
        creator.SetAttribute("NotifyCommentSubmittedEnabled", (this.mNotifyCommentSubmittedEnabled.Checked ? "true" : "false"));
        creator.SetAttribute("NotifyCommentStatusChangedEnabled", (this.mNotifyCommentStatusChangedEnabled.Checked ? "true" : "false"));
        creator.SetAttribute("NotifyManifest", (this.mSubscribeManifest.Checked ? "true" : "false"));

        return creator.Node;
      }
    }
	}
}
