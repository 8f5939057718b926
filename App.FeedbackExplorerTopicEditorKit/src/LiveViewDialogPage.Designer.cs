using System.Windows.Forms;
using System.Drawing;
using TELTATRO.AppKit;

namespace App.FeedbackExplorerTopicEditorKit
  {
  partial class LiveViewDialogPage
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
      this.label3 = new System.Windows.Forms.Label();
      this.mWebBrowser = new TELTATRO.AppKit.CustomWebBrowser();
      this.SuspendLayout();
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(12, 9);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(98, 13);
      this.label3.TabIndex = 0;
      this.label3.Text = "Live View of Topic:";
      // 
      // mWebBrowser
      // 
      this.mWebBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mWebBrowser.BorderColor = System.Drawing.Color.DarkGray;
      this.mWebBrowser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.mWebBrowser.DocumentStream = null;
      this.mWebBrowser.DocumentText = "";
      this.mWebBrowser.Location = new System.Drawing.Point(15, 25);
      this.mWebBrowser.Name = "mWebBrowser";
      this.mWebBrowser.Padding = new System.Windows.Forms.Padding(1);
      this.mWebBrowser.Size = new System.Drawing.Size(477, 272);
      this.mWebBrowser.TabIndex = 1;
      this.mWebBrowser.Url = null;
      // 
      // LiveViewDialogPage
      // 
      this.ClientSize = new System.Drawing.Size(504, 309);
      this.Controls.Add(this.mWebBrowser);
      this.Controls.Add(this.label3);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(520, 347);
      this.Name = "LiveViewDialogPage";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "Live View";
      this.ResumeLayout(false);
      this.PerformLayout();

      }
    #endregion

    #region Controls

    private System.Windows.Forms.Label label3;
    private TELTATRO.AppKit.CustomWebBrowser mWebBrowser;
    #endregion
    }
  }
