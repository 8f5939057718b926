using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;


namespace TELTATRO.FeedbackExplorerEditorKit
{
	/// <summary>
	/// Page editing the Administrators attribute (servers older than 4) as a list, one address
	/// per line.
	/// </summary>
	public class AdministratorsDialogPage : Dialog
	{
		private System.ComponentModel.IContainer components = null;
		private Label label3;
		private TextBox sync_attribute_Administrators;

		public AdministratorsDialogPage()
		{
			InitializeComponent();

			// Stored like the reviewers: one attribute value joined with ";".
			this.SetControlProperty(sync_attribute_Administrators, "valueList", true);
			this.SetControlProperty(sync_attribute_Administrators, "delimiter", ";");
			this.SetControlProperty(sync_attribute_Administrators, "displayDelimiter", "N");
			this.SetControlProperty(sync_attribute_Administrators, "uniqueValues", "N");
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
			this.sync_attribute_Administrators = new TextBox();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new Size(287, 13);
			this.label3.TabIndex = 36;
			this.label3.Text = "Enter list of administrators: (one line per email address)";
			// 
			// sync_attribute_Administrators
			// 
			this.sync_attribute_Administrators.AcceptsReturn = true;
			this.sync_attribute_Administrators.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.sync_attribute_Administrators.Location = new Point(12, 25);
			this.sync_attribute_Administrators.Multiline = true;
			this.sync_attribute_Administrators.Name = "sync_attribute_Administrators";
			this.sync_attribute_Administrators.Size = new Size(435, 263);
			this.sync_attribute_Administrators.TabIndex = 37;
			// 
			// AdministratorsDialogPage
			// 
			this.ClientSize = new Size(459, 300);
			this.Controls.Add(this.sync_attribute_Administrators);
			this.Controls.Add(this.label3);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(441, 130);
			this.Name = "AdministratorsDialogPage";
			this.SizeGripStyle = SizeGripStyle.Show;
			this.Text = "Administrators";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			this.label3.Text = S.Get(9, "Enter list of administrators: (one line per email address)");
			this.Text = S.Get(10, "Administrators");
		}
	}
}
