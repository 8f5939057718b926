/*
 * Lets the user edit one user row of a UserDataGridView: an email address plus six on/off
 * notification settings. The caller assigns DataGrid before the dialog is shown. OnDialogInit
 * copies the first selected row into the controls, and OnAcceptInput copies them back. In each
 * notification cell the Tag holds the bool and the Value holds the matching grid image. After
 * writing, the code refreshes the row's tooltips from those Tags, so Tag and Value stay paired.
 */
using TELTATRO.AppKit;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.FeedbackExplorerEditorKit
{
	public class EditUserDialog : Dialog
	{
		#region Controls
		/// <summary>
		/// Grid whose first selected row is read and written. When it is null, both OnDialogInit
		/// and OnAcceptInput leave the controls and the grid alone.
		/// </summary>
		private UserDataGridView mDataGrid;
		#endregion

		#region Construction / Destruction
		public EditUserDialog()
			: base()
		{
			// Builds the controls first, so the overrides below find every field non-null.
			InitializeComponent();
			HelpSystemCSHID = "Administrator_Properties_Dialog";
		}
		#endregion

		#region Properties
		/// <summary>
		/// Must be set before the dialog initializes; otherwise the controls keep their designer
		/// defaults.
		/// </summary>
		public UserDataGridView DataGrid
		{
			get
			{
				return mDataGrid;
			}
			set
			{
				mDataGrid = value;
			}
		}
		#endregion

		#region Internal Helpers
		/// <summary>
		/// Maps a count of items against a total to a three-way state. For example, 0 of 5 gives
		/// Unchecked, 5 of 5 gives Checked and 2 of 5 gives Indeterminate. With max 0 and count 0,
		/// the first branch wins and the box is Unchecked.
		/// </summary>
		private void SetCheckboxStatus(CheckBox box, int count, int max)
		{
			if (count == 0)
			{
				box.CheckState = CheckState.Unchecked;
			}
			else if (count == max)
			{
				box.CheckState = CheckState.Checked;
			}
			else
			{
				box.CheckState = CheckState.Indeterminate;
			}
		}
		#endregion

		#region Event Overrides
		/// <summary>
		/// Writes the controls back into SelectedRows[0], so the grid needs at least one selected
		/// row. The email is always overwritten. Each notification cell changes only when its
		/// checkbox gives a definite answer.
		/// </summary>
		protected override void OnAcceptInput(EventArgs e)
		{
			base.OnAcceptInput(e);

			if (mDataGrid != null)
			{
				mDataGrid.SelectedRows[0].Cells["EmailAddress"].Value = mEmail.Text;

				// The manifest checkbox has no Indeterminate test, so its Checked value is always
				// applied.
				Image manifestValue = (mSubscribeManifest.Checked ? mDataGrid.AssignedImage : mDataGrid.UnassignedImage);
				// This compares object references: the cell is rewritten only when it does not
				// already hold the same image instance. Tag is assigned together with Value so the
				// two never disagree.
				if (mDataGrid.SelectedRows[0].Cells["NotifyManifest"].Value != manifestValue)
				{
					mDataGrid.SelectedRows[0].Cells["NotifyManifest"].Tag = mSubscribeManifest.Checked;
					mDataGrid.SelectedRows[0].Cells["NotifyManifest"].Value = manifestValue;
				}

				// An Indeterminate box leaves this cell's Tag and Value as they were.
				if (mNotifySearchNoResultsEnabled.CheckState != CheckState.Indeterminate)
				{
					Image searchEnabledValue = (mNotifySearchNoResultsEnabled.Checked ? mDataGrid.AssignedImage : mDataGrid.UnassignedImage);
					if (mDataGrid.SelectedRows[0].Cells["NotifySearchNoResultsEnabled"].Value != searchEnabledValue)
					{
						mDataGrid.SelectedRows[0].Cells["NotifySearchNoResultsEnabled"].Tag = mNotifySearchNoResultsEnabled.Checked;
						mDataGrid.SelectedRows[0].Cells["NotifySearchNoResultsEnabled"].Value = searchEnabledValue;
					}
				}

				if (mNotifyTopicRatedEnabled.CheckState != CheckState.Indeterminate)
				{
					Image topicRatedEnabledValue = (mNotifyTopicRatedEnabled.Checked ? mDataGrid.AssignedImage : mDataGrid.UnassignedImage);
					if (mDataGrid.SelectedRows[0].Cells["NotifyTopicRatedEnabled"].Value != topicRatedEnabledValue)
					{
						mDataGrid.SelectedRows[0].Cells["NotifyTopicRatedEnabled"].Tag = mNotifyTopicRatedEnabled.Checked;
						mDataGrid.SelectedRows[0].Cells["NotifyTopicRatedEnabled"].Value = topicRatedEnabledValue;
					}
				}

				if (mNotifyCshCallEnabled.CheckState != CheckState.Indeterminate)
				{
					Image notifyCshCallEnabledValue = (mNotifyCshCallEnabled.Checked ? mDataGrid.AssignedImage : mDataGrid.UnassignedImage);
					if (mDataGrid.SelectedRows[0].Cells["NotifyCshCallEnabled"].Value != notifyCshCallEnabledValue)
					{
						mDataGrid.SelectedRows[0].Cells["NotifyCshCallEnabled"].Tag = mNotifyCshCallEnabled.Checked;
						mDataGrid.SelectedRows[0].Cells["NotifyCshCallEnabled"].Value = notifyCshCallEnabledValue;
					}
				}

				if (mNotifyCommentSubmittedEnabled.CheckState != CheckState.Indeterminate)
				{
					Image notifyCommentSubmittedEnabledValue = (mNotifyCommentSubmittedEnabled.Checked ? mDataGrid.AssignedImage : mDataGrid.UnassignedImage);
					if (mDataGrid.SelectedRows[0].Cells["NotifyCommentSubmittedEnabled"].Value != notifyCommentSubmittedEnabledValue)
					{
						mDataGrid.SelectedRows[0].Cells["NotifyCommentSubmittedEnabled"].Tag = mNotifyCommentSubmittedEnabled.Checked;
						mDataGrid.SelectedRows[0].Cells["NotifyCommentSubmittedEnabled"].Value = notifyCommentSubmittedEnabledValue;
					}
				}

				if (mNotifyCommentStatusChangedEnabled.CheckState != CheckState.Indeterminate)
				{
					Image notifyCommentStatusChangedEnabledValue = (mNotifyCommentStatusChangedEnabled.Checked ? mDataGrid.AssignedImage : mDataGrid.UnassignedImage);
					if (mDataGrid.SelectedRows[0].Cells["NotifyCommentStatusChangedEnabled"].Value != notifyCommentStatusChangedEnabledValue)
					{
						mDataGrid.SelectedRows[0].Cells["NotifyCommentStatusChangedEnabled"].Tag = mNotifyCommentStatusChangedEnabled.Checked;
						mDataGrid.SelectedRows[0].Cells["NotifyCommentStatusChangedEnabled"].Value = notifyCommentStatusChangedEnabledValue;
					}
				}

				// Every cell whose Tag is a bool gets an "Enabled" or "Disabled" tooltip. This
				// includes cells this pass did not change.
				foreach (DataGridViewCell cell in mDataGrid.SelectedRows[0].Cells)
				{
					if (cell.Tag is bool)
					{
						cell.ToolTipText = ((bool)cell.Tag ? "Enabled" : "Disabled");
					}
				}
			}
		}

		/// <summary>
		/// Fills the controls from SelectedRows[0]. Each notification cell's Tag must already hold
		/// a bool: unboxing a null or non-bool Tag throws. The email is read with "as string", so a
		/// non-string value yields null.
		/// </summary>
		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);

			if (mDataGrid != null)
			{
				mEmail.Text = mDataGrid.SelectedRows[0].Cells["EmailAddress"].Value as string;
				mSubscribeManifest.Checked = (bool)mDataGrid.SelectedRows[0].Cells["NotifyManifest"].Tag;
				mNotifySearchNoResultsEnabled.Checked = (bool)mDataGrid.SelectedRows[0].Cells["NotifySearchNoResultsEnabled"].Tag;
				mNotifyTopicRatedEnabled.Checked = (bool)mDataGrid.SelectedRows[0].Cells["NotifyTopicRatedEnabled"].Tag;
				mNotifyCshCallEnabled.Checked = (bool)mDataGrid.SelectedRows[0].Cells["NotifyCshCallEnabled"].Tag;
				mNotifyCommentSubmittedEnabled.Checked = (bool)mDataGrid.SelectedRows[0].Cells["NotifyCommentSubmittedEnabled"].Tag;
				mNotifyCommentStatusChangedEnabled.Checked = (bool)mDataGrid.SelectedRows[0].Cells["NotifyCommentStatusChangedEnabled"].Tag;
			}
		}
		#endregion

		#region Dispose / InitializeComponent
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a managed dispose releases the designer container; the base class always runs
			// afterwards.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.mNotifyCshCallEnabled = new System.Windows.Forms.CheckBox();
			this.mNotifyCommentStatusChangedEnabled = new System.Windows.Forms.CheckBox();
			this.mNotifyCommentSubmittedEnabled = new System.Windows.Forms.CheckBox();
			this.mNotifyTopicRatedEnabled = new System.Windows.Forms.CheckBox();
			this.mNotifySearchNoResultsEnabled = new System.Windows.Forms.CheckBox();
			this.mOk = new System.Windows.Forms.Button();
			this.mCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.mEmail = new System.Windows.Forms.TextBox();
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
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Notifications";
			// 
			// mNotifyCshCallEnabled
			// 
			this.mNotifyCshCallEnabled.AutoSize = true;
			this.mNotifyCshCallEnabled.Location = new System.Drawing.Point(12, 66);
			this.mNotifyCshCallEnabled.Name = "mNotifyCshCallEnabled";
			this.mNotifyCshCallEnabled.Size = new System.Drawing.Size(106, 17);
			this.mNotifyCshCallEnabled.TabIndex = 2;
			this.mNotifyCshCallEnabled.Text = "CSH call is made";
			this.mNotifyCshCallEnabled.UseVisualStyleBackColor = true;
			// 
			// mNotifyCommentStatusChangedEnabled
			// 
			this.mNotifyCommentStatusChangedEnabled.AutoSize = true;
			this.mNotifyCommentStatusChangedEnabled.Location = new System.Drawing.Point(12, 112);
			this.mNotifyCommentStatusChangedEnabled.Name = "mNotifyCommentStatusChangedEnabled";
			this.mNotifyCommentStatusChangedEnabled.Size = new System.Drawing.Size(175, 17);
			this.mNotifyCommentStatusChangedEnabled.TabIndex = 4;
			this.mNotifyCommentStatusChangedEnabled.Text = "Topic comment status changed";
			this.mNotifyCommentStatusChangedEnabled.UseVisualStyleBackColor = true;
			// 
			// mNotifyCommentSubmittedEnabled
			// 
			this.mNotifyCommentSubmittedEnabled.AutoSize = true;
			this.mNotifyCommentSubmittedEnabled.Location = new System.Drawing.Point(12, 89);
			this.mNotifyCommentSubmittedEnabled.Name = "mNotifyCommentSubmittedEnabled";
			this.mNotifyCommentSubmittedEnabled.Size = new System.Drawing.Size(184, 17);
			this.mNotifyCommentSubmittedEnabled.TabIndex = 3;
			this.mNotifyCommentSubmittedEnabled.Text = "Topic comment submitted by user";
			this.mNotifyCommentSubmittedEnabled.UseVisualStyleBackColor = true;
			// 
			// mNotifyTopicRatedEnabled
			// 
			this.mNotifyTopicRatedEnabled.AutoSize = true;
			this.mNotifyTopicRatedEnabled.Location = new System.Drawing.Point(12, 43);
			this.mNotifyTopicRatedEnabled.Name = "mNotifyTopicRatedEnabled";
			this.mNotifyTopicRatedEnabled.Size = new System.Drawing.Size(90, 17);
			this.mNotifyTopicRatedEnabled.TabIndex = 1;
			this.mNotifyTopicRatedEnabled.Text = "Topic is rated";
			this.mNotifyTopicRatedEnabled.UseVisualStyleBackColor = true;
			// 
			// mNotifySearchNoResultsEnabled
			// 
			this.mNotifySearchNoResultsEnabled.AutoSize = true;
			this.mNotifySearchNoResultsEnabled.Location = new System.Drawing.Point(12, 20);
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
			this.mOk.Location = new System.Drawing.Point(189, 238);
			this.mOk.Name = "mOk";
			this.mOk.Size = new System.Drawing.Size(90, 30);
			this.mOk.TabIndex = 3;
			this.mOk.Text = "OK";
			this.mOk.UseVisualStyleBackColor = true;
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(285, 238);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(90, 30);
			this.mCancel.TabIndex = 4;
			this.mCancel.Text = "Cancel";
			this.mCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Email Address";
			// 
			// mEmail
			// 
			this.mEmail.Location = new System.Drawing.Point(15, 30);
			this.mEmail.Name = "mEmail";
			this.mEmail.Size = new System.Drawing.Size(246, 20);
			this.mEmail.TabIndex = 1;
			// 
			// mSubscribeManifest
			// 
			this.mSubscribeManifest.AutoSize = true;
			this.mSubscribeManifest.Location = new System.Drawing.Point(15, 59);
			this.mSubscribeManifest.Name = "mSubscribeManifest";
			this.mSubscribeManifest.Size = new System.Drawing.Size(159, 17);
			this.mSubscribeManifest.TabIndex = 5;
			this.mSubscribeManifest.Text = "Subscribe to server manifest";
			this.mSubscribeManifest.UseVisualStyleBackColor = true;
			// 
			// EditUserDialog
			// 
			this.AcceptButton = this.mOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.mCancel;
			this.ClientSize = new System.Drawing.Size(393, 281);
			this.Controls.Add(this.mSubscribeManifest);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mEmail);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.mOk);
			this.MinimumSize = new System.Drawing.Size(409, 317);
			this.Name = "EditUserDialog";
			this.Text = "Administrator Properties";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

		#region Controls
		/// <summary>
		/// Designer-created controls. They are assigned only in InitializeComponent, so any use
		/// before the constructor finishes would see null.
		/// </summary>
		private GroupBox groupBox2;
		private CheckBox mNotifyCshCallEnabled;
		private CheckBox mNotifyCommentStatusChangedEnabled;
		private CheckBox mNotifyCommentSubmittedEnabled;
		private CheckBox mNotifyTopicRatedEnabled;
		private CheckBox mNotifySearchNoResultsEnabled;
		private Button mOk;
		private Button mCancel;
		private Label label1;
		private TextBox mEmail;
		private CheckBox mSubscribeManifest;
		#endregion
	}
}
