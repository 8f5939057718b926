using System.Windows.Forms;
using System.Drawing;
using TELTATRO.AppKit;

namespace App.FeedbackExplorerTopicEditorKit
  {
  partial class CommentsDialogPage
    {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
    private void InitializeComponent()
      {
      this.mPanel = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // mPanel
      // 
      this.mPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mPanel.Location = new System.Drawing.Point(12, 12);
      this.mPanel.Name = "mPanel";
      this.mPanel.Size = new System.Drawing.Size(409, 231);
      this.mPanel.TabIndex = 37;
      // 
      // CommentsDialogPage
      // 
      this.ClientSize = new System.Drawing.Size(433, 255);
      this.Controls.Add(this.mPanel);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(441, 289);
      this.Name = "CommentsDialogPage";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "Comments";
      this.ResumeLayout(false);

      }
    #endregion

    #region Controls
    private System.Windows.Forms.Panel mPanel;


    #endregion
    }
  }
