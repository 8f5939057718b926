using System.Windows.Forms;
using System.Drawing;
using TELTATRO.AppKit;

namespace App.FeedbackExplorerTopicEditorKit
  {
  partial class FeedbackDialogPage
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
      this.label1 = new System.Windows.Forms.Label();
      this.mAverage = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // mPanel
      // 
      this.mPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mPanel.Location = new System.Drawing.Point(12, 38);
      this.mPanel.Name = "mPanel";
      this.mPanel.Size = new System.Drawing.Size(409, 205);
      this.mPanel.TabIndex = 4;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 15);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(79, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Average rating:";
      // 
      // mAverage
      // 
      this.mAverage.Location = new System.Drawing.Point(124, 12);
      this.mAverage.Name = "mAverage";
      this.mAverage.ReadOnly = true;
      this.mAverage.Size = new System.Drawing.Size(93, 20);
      this.mAverage.TabIndex = 2;
      // 
      // FeedbackDialogPage
      // 
      this.ClientSize = new System.Drawing.Size(433, 255);
      this.Controls.Add(this.mAverage);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.mPanel);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(441, 289);
      this.Name = "FeedbackDialogPage";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "Ratings";
      this.ResumeLayout(false);
      this.PerformLayout();

      }
    #endregion

    #region Controls
    private System.Windows.Forms.Panel mPanel;

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox mAverage;
    #endregion
    }
  }
