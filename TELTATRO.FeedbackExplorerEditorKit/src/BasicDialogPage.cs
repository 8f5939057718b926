/*
 * Shows a settings page, built on Dialog, for a feedback server connection. It holds server URL
 * and key combo boxes, an optional published output URL and help system name, and options for
 * anonymous comments, reviewing new comments and hiding comments after a number of days. The
 * constructor builds the controls, and InitLocalizedStrings then swaps most designer texts for
 * localized ones. OnDialogInit disables expiry for servers below version 4 and fills the server
 * list, and OnUpdateUI keeps the day count enabled only alongside a checked, enabled expiry box.
 * The remaining overrides only forward to the base class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using Client.Service.FeedbackExplorer;

namespace TELTATRO.FeedbackExplorerEditorKit
{
	/// <summary>
	/// Summary description for BasicDialogPage.
	/// </summary>
	public class BasicDialogPage : Dialog
	{
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.ComboBox sync_attribute_LiveHelpKey;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.ComboBox sync_attribute_LiveHelpServer;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.CheckBox sync_attribute_AnonymousCommentsEnabled;
      private System.Windows.Forms.CheckBox sync_attribute_FilteredCommentsEnabled;
      /// <summary>
      /// Carries the SSL hint text, which InitLocalizedStrings leaves as the designer wrote it.
      /// </summary>
      private System.Windows.Forms.Label mLabel;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.TextBox sync_attribute_LiveWebSite;
      private System.Windows.Forms.CheckBox sync_attribute_ExpireComments;
      private NumericUpDown sync_attribute_ExpireCommentsAfterDays;
      private TextBox sync_attribute_HelpSystemName;
      private Label label4;

        /// <summary>
        /// InitializeComponent must run first, since the combo box fields are null until it creates
        /// them.
        /// </summary>
        public BasicDialogPage()
		{
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();
         // Both server and key combo boxes keep the entries typed into them, so earlier values can
         // be picked again.
         SetControlProperty(sync_attribute_LiveHelpServer, "saveitems", true);
         SetControlProperty(sync_attribute_LiveHelpKey, "saveitems", true);
        }
        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();
            // label4, mLabel and the expiry checkbox are not set here, so they keep their designer
            // texts.
            label3.Text = S.Get(1, "Feedback Key:");
            label1.Text = S.Get(2, "Feedback Server URL:");
            groupBox1.Text = S.Get(4, "Options");
            sync_attribute_FilteredCommentsEnabled.Text = S.Get(6, "Require new comments to be reviewed");
            sync_attribute_AnonymousCommentsEnabled.Text = S.Get(5, "Enable anonymous comments");
            // String ids 1, 2, 4, 5, 6 and 30 must match the entries in the localized string
            // table; the designer texts are only fallbacks.
            this.label2.Text = S.Get(30, "Published Output URL (optional):");
        }


        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
            // In preview mode no file checks are made, so the expiry option stays enabled whatever
            // server the current file names.
            if (!PreviewMode)
            {
                // With no current file the version check is skipped and the expiry checkbox stays
                // enabled.
                if ( FeedbackExplorerFile.CurrentFile != null )
                {
                    // A server at version 4 or higher leaves the checkbox as the designer set it,
                    // enabled.
                    if (FeedbackExplorerFile.CurrentFile.ServerVersion < 4)
                    {
                        // Servers older than version 4 get no comment expiry option, so the
                        // checkbox is disabled rather than hidden; the day count stays tied to it
                        // through OnUpdateUI.
                        sync_attribute_ExpireComments.Enabled = false;
                    }
                }
            }

            // Fills the server combo box from the list stored under this key.
            AddList(sync_attribute_LiveHelpServer, "torbetra");
        }

        /// <summary>
        /// This override and the next three only call the base class and add nothing of their own.
        /// </summary>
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

        protected override void OnUpdateUI(Control c)
        {
            // The day count (range 1 to 2000) is editable only while expiry is offered and
            // checked; this runs on every UI update, so the two never drift apart.
            sync_attribute_ExpireCommentsAfterDays.Enabled = sync_attribute_ExpireComments.Enabled && sync_attribute_ExpireComments.Checked;
            base.OnUpdateUI(c);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
         if ( disposing )
         {
            // The null check keeps Dispose from failing when no container was assigned.
            if (components != null) 
            {
               components.Dispose();
            }
         }
			// Runs whether or not disposing is true, so the base dialog always releases its own
			// resources.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.sync_attribute_LiveHelpKey = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.sync_attribute_LiveHelpServer = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ExpireCommentsAfterDays = new System.Windows.Forms.NumericUpDown();
            this.sync_attribute_ExpireComments = new System.Windows.Forms.CheckBox();
            this.sync_attribute_FilteredCommentsEnabled = new System.Windows.Forms.CheckBox();
            this.sync_attribute_AnonymousCommentsEnabled = new System.Windows.Forms.CheckBox();
            this.mLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.sync_attribute_LiveWebSite = new System.Windows.Forms.TextBox();
            this.sync_attribute_HelpSystemName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ExpireCommentsAfterDays)).BeginInit();
            this.SuspendLayout();
            // 
            // sync_attribute_LiveHelpKey
            // 
            this.sync_attribute_LiveHelpKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sync_attribute_LiveHelpKey.FormattingEnabled = true;
            this.sync_attribute_LiveHelpKey.Location = new System.Drawing.Point(15, 113);
            this.sync_attribute_LiveHelpKey.Name = "sync_attribute_LiveHelpKey";
            this.sync_attribute_LiveHelpKey.Size = new System.Drawing.Size(533, 21);
            this.sync_attribute_LiveHelpKey.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Feedback Key:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Feedback Server URL:";
            // 
            // sync_attribute_LiveHelpServer
            // 
            this.sync_attribute_LiveHelpServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sync_attribute_LiveHelpServer.FormattingEnabled = true;
            this.sync_attribute_LiveHelpServer.Location = new System.Drawing.Point(15, 73);
            this.sync_attribute_LiveHelpServer.Name = "sync_attribute_LiveHelpServer";
            this.sync_attribute_LiveHelpServer.Size = new System.Drawing.Size(533, 21);
            this.sync_attribute_LiveHelpServer.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.sync_attribute_ExpireCommentsAfterDays);
            this.groupBox1.Controls.Add(this.sync_attribute_ExpireComments);
            this.groupBox1.Controls.Add(this.sync_attribute_FilteredCommentsEnabled);
            this.groupBox1.Controls.Add(this.sync_attribute_AnonymousCommentsEnabled);
            this.groupBox1.Location = new System.Drawing.Point(15, 218);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(533, 133);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Options";
            // 
            // sync_attribute_ExpireCommentsAfterDays
            // 
            this.sync_attribute_ExpireCommentsAfterDays.Location = new System.Drawing.Point(15, 97);
            this.sync_attribute_ExpireCommentsAfterDays.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.sync_attribute_ExpireCommentsAfterDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sync_attribute_ExpireCommentsAfterDays.Name = "sync_attribute_ExpireCommentsAfterDays";
            this.sync_attribute_ExpireCommentsAfterDays.Size = new System.Drawing.Size(144, 20);
            this.sync_attribute_ExpireCommentsAfterDays.TabIndex = 3;
            this.sync_attribute_ExpireCommentsAfterDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sync_attribute_ExpireComments
            // 
            this.sync_attribute_ExpireComments.AutoSize = true;
            this.sync_attribute_ExpireComments.Location = new System.Drawing.Point(15, 74);
            this.sync_attribute_ExpireComments.Name = "sync_attribute_ExpireComments";
            this.sync_attribute_ExpireComments.Size = new System.Drawing.Size(231, 17);
            this.sync_attribute_ExpireComments.TabIndex = 2;
            this.sync_attribute_ExpireComments.Text = "Hide comments after the following number of days";
            this.sync_attribute_ExpireComments.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_FilteredCommentsEnabled
            // 
            this.sync_attribute_FilteredCommentsEnabled.AutoSize = true;
            this.sync_attribute_FilteredCommentsEnabled.Location = new System.Drawing.Point(15, 51);
            this.sync_attribute_FilteredCommentsEnabled.Name = "sync_attribute_FilteredCommentsEnabled";
            this.sync_attribute_FilteredCommentsEnabled.Size = new System.Drawing.Size(210, 17);
            this.sync_attribute_FilteredCommentsEnabled.TabIndex = 1;
            this.sync_attribute_FilteredCommentsEnabled.Text = "Require new comments to be reviewed";
            this.sync_attribute_FilteredCommentsEnabled.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_AnonymousCommentsEnabled
            // 
            this.sync_attribute_AnonymousCommentsEnabled.AutoSize = true;
            this.sync_attribute_AnonymousCommentsEnabled.Location = new System.Drawing.Point(15, 28);
            this.sync_attribute_AnonymousCommentsEnabled.Name = "sync_attribute_AnonymousCommentsEnabled";
            this.sync_attribute_AnonymousCommentsEnabled.Size = new System.Drawing.Size(167, 17);
            this.sync_attribute_AnonymousCommentsEnabled.TabIndex = 0;
            this.sync_attribute_AnonymousCommentsEnabled.Text = "Enable anonymous comments";
            this.sync_attribute_AnonymousCommentsEnabled.UseVisualStyleBackColor = true;
            // 
            // mLabel
            // 
            this.mLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabel.Location = new System.Drawing.Point(12, 9);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(536, 42);
            this.mLabel.TabIndex = 0;
            this.mLabel.Text = "If your Feedback Server supports secure transactions (SSL), make sure to include h" +
    "ttps:// in front of the URL. For example, https://myfeedbackserver.mycompany.com." +
    "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 137);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(162, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Published Output URL (optional):";
            // 
            // sync_attribute_LiveWebSite
            // 
            this.sync_attribute_LiveWebSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sync_attribute_LiveWebSite.Location = new System.Drawing.Point(15, 153);
            this.sync_attribute_LiveWebSite.Name = "sync_attribute_LiveWebSite";
            this.sync_attribute_LiveWebSite.Size = new System.Drawing.Size(533, 20);
            this.sync_attribute_LiveWebSite.TabIndex = 6;
            // 
            // sync_attribute_HelpSystemName
            // 
            this.sync_attribute_HelpSystemName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sync_attribute_HelpSystemName.Location = new System.Drawing.Point(15, 192);
            this.sync_attribute_HelpSystemName.Name = "sync_attribute_HelpSystemName";
            this.sync_attribute_HelpSystemName.Size = new System.Drawing.Size(533, 20);
            this.sync_attribute_HelpSystemName.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 176);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(146, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Help System Name (optional):";
            // 
            // BasicDialogPage
            // 
            this.ClientSize = new System.Drawing.Size(560, 373);
            this.Controls.Add(this.sync_attribute_HelpSystemName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.sync_attribute_LiveWebSite);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.sync_attribute_LiveHelpServer);
            this.Controls.Add(this.sync_attribute_LiveHelpKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(576, 374);
            this.Name = "BasicDialogPage";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "General";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ExpireCommentsAfterDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
