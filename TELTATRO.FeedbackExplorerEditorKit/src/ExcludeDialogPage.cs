/*
 * A property page that lets the user edit the list of excluded IP addresses in a multiline text
 * box, one address per line, with its label and title text replaced at localization time. Its only
 * logic is in OnUpdateUI. It reads the shared FeedbackExplorerFile.CurrentFile that the editor
 * sets after each server download, and shows a "not supported" note while the connected server
 * reports version 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TELTATRO.AppKit;
using Client.Service.FeedbackExplorer;


namespace TELTATRO.FeedbackExplorerEditorKit
{
	public class ExcludeDialogPage : Dialog
	{
		private System.ComponentModel.IContainer components = null;
		private Label label3;
		private TextBox sync_attribute_ExcludedIPs;

		public ExcludeDialogPage()
		{
			InitializeComponent();

			// These control properties can only be set after InitializeComponent has created the
			// text box. The list uses ';' as its delimiter, and displayDelimiter and uniqueValues
			// are both set to "N".
			this.SetControlProperty(sync_attribute_ExcludedIPs, "valueList", true);
			this.SetControlProperty(sync_attribute_ExcludedIPs, "delimiter", ";");
			this.SetControlProperty(sync_attribute_ExcludedIPs, "displayDelimiter", "N");
			this.SetControlProperty(sync_attribute_ExcludedIPs, "uniqueValues", "N");
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			// This replaces the label text and window title that InitializeComponent loaded from
			// resources, so both must already exist when this runs.
			this.label3.Text = S.Get(19, "You can enter a list of IP addresses (one line per IP address) that should be excluded when logging topic views, CSH calls, and searches. Wildcards are supported with the '*' character.\r\nFor example:\r\n- 172.16.0.100 will exclude that exact IP address\r\n- 172.16.0.* will exclude 172.16.0.[0-255]\r\n- 172.16.*.* will exclude 172.16.[0-255].[0-255]\r\n");
			this.Text = S.Get(21, "Excluded IPs");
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

		protected override void OnUpdateUI(Control c)
		{
			// CurrentFile is null until a download has completed and again after the editor
			// closes. In that case the note is reset rather than set. Example: ServerVersion 1
			// shows the note, while ServerVersion 2 or higher clears it.
			if ( FeedbackExplorerFile.CurrentFile != null && FeedbackExplorerFile.CurrentFile.ServerVersion == 1 )
			{
				SetEmptyNote(S.Get(18, "The Feedback Server you are connecting to does not support this feature."));
			}
			else
			{
				ResetEmptyNote();
			}

			base.OnUpdateUI(c);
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ExcludeDialogPage));
			this.label3 = new Label();
			this.sync_attribute_ExcludedIPs = new TextBox();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.label3.Location = new Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new Size(456, 96);
			this.label3.TabIndex = 36;
			this.label3.Text = resources.GetString("label3.Text");
			// 
			// sync_attribute_ExcludedIPs
			// 
			this.sync_attribute_ExcludedIPs.AcceptsReturn = true;
			this.sync_attribute_ExcludedIPs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.sync_attribute_ExcludedIPs.Location = new Point(12, 108);
			this.sync_attribute_ExcludedIPs.Multiline = true;
			this.sync_attribute_ExcludedIPs.Name = "sync_attribute_ExcludedIPs";
			this.sync_attribute_ExcludedIPs.Size = new Size(456, 180);
			this.sync_attribute_ExcludedIPs.TabIndex = 37;
			// 
			// ExcludeDialogPage
			// 
			this.ClientSize = new Size(480, 300);
			this.Controls.Add(this.sync_attribute_ExcludedIPs);
			this.Controls.Add(this.label3);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(496, 336);
			this.Name = "ExcludeDialogPage";
			this.SizeGripStyle = SizeGripStyle.Show;
			this.Text = "Excluded IPs";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
