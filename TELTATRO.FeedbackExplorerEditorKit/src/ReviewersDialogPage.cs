/*
 * A property page for editing the list of comment reviewer email addresses, one per line, in a
 * multiline text box. It uses the same list control settings as the excluded-IPs page. The editor
 * removes this page when the server reports version 4 or higher.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;


namespace TELTATRO.FeedbackExplorerEditorKit
{
	public class ReviewersDialogPage : Dialog
	{
		private System.ComponentModel.IContainer components = null;
		private Label label3;
		private TextBox sync_attribute_Reviewers;

		public ReviewersDialogPage()
		{
			InitializeComponent();

			// These can only be set once InitializeComponent has created the text box. Entries use
			// ';' as the delimiter, and displayDelimiter and uniqueValues are set to "N".
			this.SetControlProperty(sync_attribute_Reviewers, "valueList", true);
			this.SetControlProperty(sync_attribute_Reviewers, "delimiter", ";");
			this.SetControlProperty(sync_attribute_Reviewers, "displayDelimiter", "N");
			this.SetControlProperty(sync_attribute_Reviewers, "uniqueValues", "N");
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label3 = new Label();
			this.sync_attribute_Reviewers = new TextBox();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new Size(287, 13);
			this.label3.TabIndex = 36;
			this.label3.Text = "Enter list of comment reviewers: (one line per email address)";
			// 
			// sync_attribute_Reviewers
			// 
			this.sync_attribute_Reviewers.AcceptsReturn = true;
			this.sync_attribute_Reviewers.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.sync_attribute_Reviewers.Location = new Point(12, 25);
			this.sync_attribute_Reviewers.Multiline = true;
			this.sync_attribute_Reviewers.Name = "sync_attribute_Reviewers";
			this.sync_attribute_Reviewers.Size = new Size(435, 263);
			this.sync_attribute_Reviewers.TabIndex = 37;
			// 
			// ReviewersDialogPage
			// 
			this.ClientSize = new Size(459, 300);
			this.Controls.Add(this.sync_attribute_Reviewers);
			this.Controls.Add(this.label3);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(441, 130);
			this.Name = "ReviewersDialogPage";
			this.SizeGripStyle = SizeGripStyle.Show;
			this.Text = "Reviewers";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			// This overwrites the designer's fixed label text and window title with the values
			// returned by S.Get.
			this.label3.Text = S.Get(11, "Enter list of comment reviewers: (one line per email address)");
			this.Text = S.Get(12, "Reviewers");
		}

		protected override void OnDialogInit(System.EventArgs e)
		{
			base.OnDialogInit(e);
		}


		protected override void OnDialogVisible(System.EventArgs e)
		{
			base.OnDialogVisible(e);
		}

		protected override void OnAcceptInput(System.EventArgs e)
		{
			base.OnAcceptInput(e);
		}

		protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidateInput(e);
		}

		protected override bool OnControlClicked(Control c)
		{
			return base.OnControlClicked(c);
		}

		protected override void OnValueChanged(Control c)
		{
			base.OnValueChanged(c);
		}
	}
}
