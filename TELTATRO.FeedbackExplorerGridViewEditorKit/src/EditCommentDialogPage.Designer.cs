namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
  public partial class EditCommentDialogPage : TELTATRO.AppKit.Dialog
  {
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Visual Studio generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      this.sync_attribute_Date = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.sync_attribute_User = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.sync_attribute_Comment = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.sync_attribute_Subject = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.mSave = new System.Windows.Forms.Button();
      this.mCancel = new System.Windows.Forms.Button();
      this.sync_attribute_Status = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.SuspendLayout();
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
      // label6
      //
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(12, 67);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(33, 13);
      this.label6.TabIndex = 4;
      this.label6.Text = "Date:";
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
      // label4
      //
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(12, 41);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(32, 13);
      this.label4.TabIndex = 2;
      this.label4.Text = "User:";
      //
      // sync_attribute_Comment
      //
      this.sync_attribute_Comment.AcceptsReturn = true;
      this.sync_attribute_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_Comment.Location = new System.Drawing.Point(93, 123);
      this.sync_attribute_Comment.Multiline = true;
      this.sync_attribute_Comment.Name = "sync_attribute_Comment";
      this.sync_attribute_Comment.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.sync_attribute_Comment.Size = new System.Drawing.Size(349, 116);
      this.sync_attribute_Comment.TabIndex = 9;
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 131);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(54, 13);
      this.label1.TabIndex = 8;
      this.label1.Text = "Comment:";
      //
      // sync_attribute_Subject
      //
      this.sync_attribute_Subject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_Subject.Location = new System.Drawing.Point(93, 12);
      this.sync_attribute_Subject.Name = "sync_attribute_Subject";
      this.sync_attribute_Subject.Size = new System.Drawing.Size(349, 20);
      this.sync_attribute_Subject.TabIndex = 1;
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
      // mSave
      //
      this.mSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.mSave.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.mSave.Location = new System.Drawing.Point(268, 251);
      this.mSave.Name = "mSave";
      this.mSave.Size = new System.Drawing.Size(84, 25);
      this.mSave.TabIndex = 16;
      this.mSave.Text = "Save";
      this.mSave.UseVisualStyleBackColor = true;
      //
      // mCancel
      //
      this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.mCancel.Location = new System.Drawing.Point(358, 251);
      this.mCancel.Name = "mCancel";
      this.mCancel.Size = new System.Drawing.Size(84, 25);
      this.mCancel.TabIndex = 17;
      this.mCancel.Text = "Cancel";
      this.mCancel.UseVisualStyleBackColor = true;
      //
      // sync_attribute_Status
      //
      this.sync_attribute_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_Status.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.sync_attribute_Status.FormattingEnabled = true;
      this.sync_attribute_Status.Location = new System.Drawing.Point(93, 90);
      this.sync_attribute_Status.Name = "sync_attribute_Status";
      this.sync_attribute_Status.Size = new System.Drawing.Size(349, 21);
      this.sync_attribute_Status.TabIndex = 7;
      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 93);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(40, 13);
      this.label2.TabIndex = 6;
      this.label2.Text = "Status:";
      //
      // EditCommentDialogPage
      //
      this.AcceptButton = this.mSave;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = this.mCancel;
      this.ClientSize = new System.Drawing.Size(454, 288);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.sync_attribute_Status);
      this.Controls.Add(this.mCancel);
      this.Controls.Add(this.mSave);
      this.Controls.Add(this.sync_attribute_Date);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.sync_attribute_User);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.sync_attribute_Comment);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.sync_attribute_Subject);
      this.Controls.Add(this.label3);
      this.MinimumSize = new System.Drawing.Size(470, 301);
      this.Name = "EditCommentDialogPage";
      this.Text = "Edit Comment";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
    
    System.Windows.Forms.TextBox sync_attribute_Date;
    System.Windows.Forms.Label label6;
    System.Windows.Forms.TextBox sync_attribute_User;
    System.Windows.Forms.Label label4;
    System.Windows.Forms.TextBox sync_attribute_Comment;
    System.Windows.Forms.Label label1;
    System.Windows.Forms.TextBox sync_attribute_Subject;
    System.Windows.Forms.Label label3;
    System.Windows.Forms.Button mSave;
    System.Windows.Forms.Button mCancel;
    System.Windows.Forms.ComboBox sync_attribute_Status;
    System.Windows.Forms.Label label2;
  }
}
