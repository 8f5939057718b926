/*
 * A dialog page showing a read-only, single-select grid of notification e-mails kept in sync with
 * an 'EmailNotifications' XML element whose children are 'EmailNotification'. The constructor
 * builds the grid, then its columns, then hooks double-click. A double-click on a row raises
 * EditModifyEmailNotificationCommand, which OnCommand routes to a handler that in the update pass
 * enables the command for a single selected row and otherwise opens EditEmailDialog on the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;


namespace TELTATRO.FeedbackExplorerEditorKit
{
	/// <summary>
	/// Page listing the server's notification e-mails (servers 4 and later); Modify Email opens
	/// the selected one in the Customize Email Message dialog.
	/// </summary>
	public class EmailDialogPage : Dialog
	{
		private System.ComponentModel.IContainer components = null;
		private EmailDataGridView sync_outerXml_EmailNotifications;

		public EmailDialogPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the grid that LoadColumns fills.
			LoadColumns();
			sync_outerXml_EmailNotifications.CellDoubleClick += new DataGridViewCellEventHandler(sync_outerXml_EmailNotifications_CellDoubleClick);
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
			this.sync_outerXml_EmailNotifications = new EmailDataGridView();
			this.SuspendLayout();
			// 
			// sync_outerXml_EmailNotifications
			// 
			this.sync_outerXml_EmailNotifications.AllowUserToAddRows = false;
			this.sync_outerXml_EmailNotifications.AllowUserToDeleteRows = false;
			this.sync_outerXml_EmailNotifications.AllowUserToResizeRows = false;
			this.sync_outerXml_EmailNotifications.AutoSelectOnRightClick = true;
			this.sync_outerXml_EmailNotifications.BackgroundColor = Color.White;
			this.sync_outerXml_EmailNotifications.BorderColor = Color.DarkGray;
			this.sync_outerXml_EmailNotifications.BorderStyle = BorderStyle.Fixed3D;
			this.sync_outerXml_EmailNotifications.Dock = DockStyle.Fill;
			this.sync_outerXml_EmailNotifications.MultiSelect = false;
			this.sync_outerXml_EmailNotifications.Name = "sync_outerXml_EmailNotifications";
			this.sync_outerXml_EmailNotifications.ReadOnly = true;
			this.sync_outerXml_EmailNotifications.RowHeadersVisible = false;
			this.sync_outerXml_EmailNotifications.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.sync_outerXml_EmailNotifications.SyncXml = true;
			this.sync_outerXml_EmailNotifications.SyncXmlRoot = "EmailNotifications";
			this.sync_outerXml_EmailNotifications.SyncXmlChild = "EmailNotification";
			this.sync_outerXml_EmailNotifications.TabIndex = 0;
			// 
			// EmailDialogPage
			// 
			this.ClientSize = new Size(459, 300);
			this.Controls.Add(this.sync_outerXml_EmailNotifications);
			this.Name = "EmailDialogPage";
			this.Text = "Email";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The columns EditEmailDialog reads and writes: ID, Subject and Body. No filler column,
		/// because every column is saved as an attribute.
		/// </summary>
		void LoadColumns()
		{
			// Cleared first so a second call cannot add the columns twice.
			sync_outerXml_EmailNotifications.Columns.Clear();
			sync_outerXml_EmailNotifications.AddStandardTextColumn("ID", "ID").Visible = false;
			sync_outerXml_EmailNotifications.AddStandardTextColumn("Subject", "Subject").AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			sync_outerXml_EmailNotifications.AddStandardTextColumn("Body", "Body").Visible = false;
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			this.Text = S.Get(22, "Email");
		}

		void sync_outerXml_EmailNotifications_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Double-clicks on the column header report RowIndex -1 and are ignored.
			if (e.RowIndex >= 0)
				CommandRouter.TryInvoke(this, this, new EditModifyEmailNotificationCommand());
		}

		public override bool OnCommand(CommandContext cc)
		{
			if (cc.Command is EditModifyEmailNotificationCommand)
			{
				return OnEditModifyEmailNotificationCommand(cc);
			}
			return base.OnCommand(cc);
		}

		private bool OnEditModifyEmailNotificationCommand(CommandContext cc)
		{
			// The dialog edits the first selected row, so exactly one must be selected.
			if (cc.InUpdate)
			{
				cc.Enabled = sync_outerXml_EmailNotifications.SelectedRows.Count == 1;
				return true;
			}

			using (EditEmailDialog dialog = new EditEmailDialog())
			{
				// The dialog is handed the grid itself, not a copy of the selected row's values.
				dialog.View = sync_outerXml_EmailNotifications;
				dialog.Run(this);
			}
			return true;
		}
	}
}
