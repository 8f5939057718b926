/*
 * Shows one comment read-only (subject, user, date, text) with the user and text of the comment it
 * replies to, and offers previous/next buttons that step through an attached grid. The buttons
 * move the grid's selection, then ReloadSelection wraps the grid's selection in a LazyPropertyBag
 * and reloads the fields from it. The GridView property must be set before any navigation or
 * reload, since those paths read it directly. OnUpdateUI enables each button only when a row
 * exists in that direction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.GridViewEditorKit;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
	/// <summary>
	/// Dialog page showing a single comment and the comment it replies to.
	/// </summary>
	public class CommentDialogPage : Dialog
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Releases the resources used by the class instance.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox sync_attribute_Subject;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox sync_attribute_Comment;
		private System.Windows.Forms.TextBox sync_prop_ParentComment;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox sync_attribute_User;
		private System.Windows.Forms.TextBox sync_prop_ParentUser;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox sync_attribute_Date;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button mPreviousComment;
		private System.Windows.Forms.Button mNextComment;

		private void InitializeComponent()
		{
			this.label3 = new System.Windows.Forms.Label();
			this.sync_attribute_Subject = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.sync_attribute_Comment = new System.Windows.Forms.TextBox();
			this.sync_prop_ParentComment = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.sync_attribute_User = new System.Windows.Forms.TextBox();
			this.sync_prop_ParentUser = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.sync_attribute_Date = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.mPreviousComment = new System.Windows.Forms.Button();
			this.mNextComment = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Subject:";
			// 
			// sync_attribute_Subject
			// 
			this.sync_attribute_Subject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sync_attribute_Subject.Location = new System.Drawing.Point(93, 12);
			this.sync_attribute_Subject.Name = "sync_attribute_Subject";
			this.sync_attribute_Subject.ReadOnly = true;
			this.sync_attribute_Subject.Size = new System.Drawing.Size(349, 20);
			this.sync_attribute_Subject.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 93);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Comment:";
			// 
			// sync_attribute_Comment
			// 
			this.sync_attribute_Comment.AcceptsReturn = true;
			this.sync_attribute_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sync_attribute_Comment.Location = new System.Drawing.Point(93, 90);
			this.sync_attribute_Comment.Multiline = true;
			this.sync_attribute_Comment.Name = "sync_attribute_Comment";
			this.sync_attribute_Comment.ReadOnly = true;
			this.sync_attribute_Comment.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.sync_attribute_Comment.Size = new System.Drawing.Size(349, 126);
			this.sync_attribute_Comment.TabIndex = 7;
			// 
			// sync_prop_ParentComment
			// 
			this.sync_prop_ParentComment.AcceptsReturn = true;
			this.sync_prop_ParentComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sync_prop_ParentComment.Location = new System.Drawing.Point(81, 45);
			this.sync_prop_ParentComment.Multiline = true;
			this.sync_prop_ParentComment.Name = "sync_prop_ParentComment";
			this.sync_prop_ParentComment.ReadOnly = true;
			this.sync_prop_ParentComment.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.sync_prop_ParentComment.Size = new System.Drawing.Size(343, 94);
			this.sync_prop_ParentComment.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 41);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "User:";
			// 
			// sync_attribute_User
			// 
			this.sync_attribute_User.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sync_attribute_User.Location = new System.Drawing.Point(93, 38);
			this.sync_attribute_User.Name = "sync_attribute_User";
			this.sync_attribute_User.ReadOnly = true;
			this.sync_attribute_User.Size = new System.Drawing.Size(349, 20);
			this.sync_attribute_User.TabIndex = 3;
			// 
			// sync_prop_ParentUser
			// 
			this.sync_prop_ParentUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sync_prop_ParentUser.Location = new System.Drawing.Point(81, 19);
			this.sync_prop_ParentUser.Name = "sync_prop_ParentUser";
			this.sync_prop_ParentUser.ReadOnly = true;
			this.sync_prop_ParentUser.Size = new System.Drawing.Size(343, 20);
			this.sync_prop_ParentUser.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 22);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "User:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 67);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(33, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Date:";
			// 
			// sync_attribute_Date
			// 
			this.sync_attribute_Date.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sync_attribute_Date.Location = new System.Drawing.Point(93, 64);
			this.sync_attribute_Date.Name = "sync_attribute_Date";
			this.sync_attribute_Date.ReadOnly = true;
			this.sync_attribute_Date.Size = new System.Drawing.Size(349, 20);
			this.sync_attribute_Date.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(54, 13);
			this.label7.TabIndex = 2;
			this.label7.Text = "Comment:";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.sync_prop_ParentComment);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.sync_prop_ParentUser);
			this.groupBox1.Location = new System.Drawing.Point(12, 232);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(430, 155);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "In reply to";
			// 
			// mPreviousComment
			// 
			this.mPreviousComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mPreviousComment.Location = new System.Drawing.Point(12, 399);
			this.mPreviousComment.Name = "mPreviousComment";
			this.mPreviousComment.Size = new System.Drawing.Size(32, 25);
			this.mPreviousComment.TabIndex = 9;
			this.mPreviousComment.Text = "<<";
			this.mPreviousComment.UseVisualStyleBackColor = true;
			// 
			// mNextComment
			// 
			this.mNextComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mNextComment.Location = new System.Drawing.Point(50, 399);
			this.mNextComment.Name = "mNextComment";
			this.mNextComment.Size = new System.Drawing.Size(32, 25);
			this.mNextComment.TabIndex = 10;
			this.mNextComment.Text = ">>";
			this.mNextComment.UseVisualStyleBackColor = true;
			// 
			// CommentDialogPage
			// 
			this.ClientSize = new System.Drawing.Size(454, 436);
			this.Controls.Add(this.mNextComment);
			this.Controls.Add(this.mPreviousComment);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.sync_attribute_Date);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.sync_attribute_User);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.sync_attribute_Comment);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.sync_attribute_Subject);
			this.Controls.Add(this.label3);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(470, 472);
			this.Name = "CommentDialogPage";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Comment";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Construction and Destruction

		public CommentDialogPage()
		{
			InitializeComponent();
			// The help topic ID is cleared, so this page has none.
			HelpSystemCSHID = null;
		}

		#endregion

		#region Core Implementation

		/// <summary>
		/// Init strings.
		/// </summary>
		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			label3.Text = S.Get(1, "Subject:");
			label1.Text = S.Get(2, "Comment:");
			label4.Text = S.Get(3, "User:");
			// Both user labels share string ID 3, and both comment labels share ID 2, so each pair
			// stays identical after localization.
			label5.Text = S.Get(3, "User:");
			label6.Text = S.Get(5, "Date:");
			label7.Text = S.Get(2, "Comment:");
			groupBox1.Text = S.Get(7, "In reply to");
			Text = S.Get(16, "Comment");
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit (e);
		}

		protected override void OnDialogVisible(EventArgs e)
		{
			base.OnDialogVisible(e);
		}

		protected override void OnAcceptInput(EventArgs e)
		{
			base.OnAcceptInput (e);
		}

		protected override void OnValidateInput(CancelEventArgs e)
		{
			base.OnValidateInput (e);
		}

		/// <summary>
		/// When a control is clicked.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		protected override bool OnControlClicked(Control c)
		{
			// Returning true marks the click as handled here, so the base class does not process
			// the navigation buttons.
			if (c == mNextComment)
			{
				NextComment();
				return true;
			}
			else if (c == mPreviousComment)
			{
				PreviousComment();
				return true;
			}
			return base.OnControlClicked(c);
		}

		/// <summary>
		/// Used to normalize the incoming value.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		protected override object NormalizeBagValue(PropertyPath path, object val)
		{
			// Only values whose path ends in "Date" are reparsed; a value that fails to parse, or
			// any other path, falls through to the base normalization unchanged.
			if (path != null && path.Last == "Date" && val != null)
			{
				//in case of 5/1/2012 3:54 AM the string is displayed as 5/1/2012, don't want to show warning
				DateTime dateTime = DateTime.MinValue;
				// A value that parses, such as a full date and time string, is returned as a
				// DateTime rather than as its text.
				if (DateTime.TryParse(val.ToString(), out dateTime))
				{
					return dateTime;
				}
			}

			return base.NormalizeBagValue(path, val);
		}

		/// <summary>
		/// Update the UI.
		/// </summary>
		/// <param name="c">Optional control.  Typically not used.</param>
		protected override void OnUpdateUI(Control c)
		{
			base.OnUpdateUI(c);
			// With 5 rows and row 4 (the last) selected, 4 < 4 is false so next is disabled, while
			// 4 > 0 leaves previous enabled.
			mNextComment.Enabled = GridView != null && GridView.SelectedRows.Count > 0 && GridView.SelectedRows[0].Index < GridView.Rows.Count - 1; 
			mPreviousComment.Enabled = GridView != null && GridView.SelectedRows.Count > 0 && GridView.SelectedRows[0].Index > 0;
		}

		/// <summary>
		/// Show next comment.
		/// </summary>
		private void NextComment()
		{
			if (GridView != null && GridView.SelectedRows.Count > 0)
			{
				int index = GridView.SelectedRows[0].Index + 1;
				// Past the last row this does nothing, so pressing next at the end leaves the
				// selection unchanged.
				if (GridView.Rows.Count > index)
				{
					SelectRow(index);
				}
			}
		}

		/// <summary>
		/// Show previous comment.
		/// </summary>
		private void PreviousComment()
		{
			if (GridView != null && GridView.SelectedRows.Count > 0)
			{
				int index = GridView.SelectedRows[0].Index - 1;
				// An index of -1 means row 0 was already selected, so the selection stays put.
				if (index > -1 && GridView.Rows.Count > 0)
				{
					SelectRow(index);
				}
			}
		}

		/// <summary>
		/// Update the Grid's Selection
		/// </summary>
		/// <param name="index">The index to select.</param>
		private void SelectRow(int index)
		{
			// Clearing first makes the target the only selected row, so SelectedRows[0] refers to
			// it on the next navigation step.
			GridView.ClearSelection();
			GridView.Rows[index].Selected = true;
			ReloadSelection();
		}

		/// <summary>
		/// Refresh the data display.
		/// </summary>
		public void ReloadSelection()
		{
			// A new bag is built on every reload, so the fields always reflect the grid's current
			// selection.
			PropertyBag = new LazyPropertyBag(GridView.Selection);
			LoadFromPropertyBag(PropertyBag);
		}

		/// <summary>
		/// Hide the navigation buttons.
		/// </summary>
		public void HideNavigation()
		{
			mNextComment.Visible = false;
			mPreviousComment.Visible = false;
		}

		public GridViewPaneView GridView
		{
			get { return mGridView; }
			set { mGridView = value; }
		}
		private GridViewPaneView mGridView;

		#endregion
	}
}
