namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
  public partial class DateFilterDialog : TELTATRO.AppKit.Dialog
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
      this.mOK = new System.Windows.Forms.Button();
      this.mCancel = new System.Windows.Forms.Button();
      this.mRange = new System.Windows.Forms.RadioButton();
      this.mPreset = new System.Windows.Forms.RadioButton();
      this.mPresetList = new System.Windows.Forms.ListBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.mFromDateTime = new System.Windows.Forms.DateTimePicker();
      this.mToDateTime = new System.Windows.Forms.DateTimePicker();
      this.mEnabled = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      //
      // mOK
      //
      this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.mOK.AutoEllipsis = true;
      this.mOK.Location = new System.Drawing.Point(210, 252);
      this.mOK.Name = "mOK";
      this.mOK.Size = new System.Drawing.Size(75, 23);
      this.mOK.TabIndex = 100;
      this.mOK.Text = "OK";
      //
      // mCancel
      //
      this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.mCancel.AutoEllipsis = true;
      this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.mCancel.Location = new System.Drawing.Point(291, 252);
      this.mCancel.Name = "mCancel";
      this.mCancel.Size = new System.Drawing.Size(75, 23);
      this.mCancel.TabIndex = 101;
      this.mCancel.Text = "Cancel";
      //
      // mRange
      //
      this.mRange.AutoSize = true;
      this.mRange.Location = new System.Drawing.Point(15, 28);
      this.mRange.Name = "mRange";
      this.mRange.Size = new System.Drawing.Size(60, 17);
      this.mRange.TabIndex = 0;
      this.mRange.TabStop = true;
      this.mRange.Text = "Range:";
      this.mRange.UseVisualStyleBackColor = true;
      //
      // mPreset
      //
      this.mPreset.AutoSize = true;
      this.mPreset.Location = new System.Drawing.Point(15, 113);
      this.mPreset.Name = "mPreset";
      this.mPreset.Size = new System.Drawing.Size(58, 17);
      this.mPreset.TabIndex = 5;
      this.mPreset.TabStop = true;
      this.mPreset.Text = "Preset:";
      this.mPreset.UseVisualStyleBackColor = true;
      //
      // mPresetList
      //
      this.mPresetList.FormattingEnabled = true;
      this.mPresetList.Location = new System.Drawing.Point(52, 136);
      this.mPresetList.Name = "mPresetList";
      this.mPresetList.Size = new System.Drawing.Size(120, 56);
      this.mPresetList.TabIndex = 6;
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(49, 57);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(33, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "From:";
      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(49, 83);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(23, 13);
      this.label2.TabIndex = 3;
      this.label2.Text = "To:";
      //
      // mFromDateTime
      //
      this.mFromDateTime.CustomFormat = mDateTimeFormat;
      this.mFromDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.mFromDateTime.Location = new System.Drawing.Point(106, 51);
      this.mFromDateTime.Name = "mFromDateTime";
      this.mFromDateTime.ShowCheckBox = true;
      this.mFromDateTime.Size = new System.Drawing.Size(225, 20);
      this.mFromDateTime.TabIndex = 2;
      //
      // mToDateTime
      //
      this.mToDateTime.CustomFormat = mDateTimeFormat;
      this.mToDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.mToDateTime.Location = new System.Drawing.Point(106, 77);
      this.mToDateTime.Name = "mToDateTime";
      this.mToDateTime.ShowCheckBox = true;
      this.mToDateTime.Size = new System.Drawing.Size(225, 20);
      this.mToDateTime.TabIndex = 4;
      //
      // mEnabled
      //
      this.mEnabled.AutoSize = true;
      this.mEnabled.Location = new System.Drawing.Point(12, 12);
      this.mEnabled.Name = "mEnabled";
      this.mEnabled.Size = new System.Drawing.Size(81, 17);
      this.mEnabled.TabIndex = 0;
      this.mEnabled.Text = "Enable filter";
      this.mEnabled.UseVisualStyleBackColor = true;
      //
      // groupBox1
      //
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.mRange);
      this.groupBox1.Controls.Add(this.mPreset);
      this.groupBox1.Controls.Add(this.mToDateTime);
      this.groupBox1.Controls.Add(this.mPresetList);
      this.groupBox1.Controls.Add(this.mFromDateTime);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Location = new System.Drawing.Point(12, 35);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Padding = new System.Windows.Forms.Padding(12);
      this.groupBox1.Size = new System.Drawing.Size(354, 211);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Filter Settings";
      //
      // DateFilterDialog
      //
      this.ClientSize = new System.Drawing.Size(378, 287);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.mEnabled);
      this.Controls.Add(this.mCancel);
      this.Controls.Add(this.mOK);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(394, 323);
      this.Name = "DateFilterDialog";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "Date Filter";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    System.Windows.Forms.Button mOK;
    System.Windows.Forms.Button mCancel;
    System.Windows.Forms.RadioButton mRange;
    System.Windows.Forms.RadioButton mPreset;
    System.Windows.Forms.ListBox mPresetList;
    System.Windows.Forms.Label label1;
    System.Windows.Forms.Label label2;
    System.Windows.Forms.DateTimePicker mFromDateTime;
    System.Windows.Forms.DateTimePicker mToDateTime;
    System.Windows.Forms.CheckBox mEnabled;
    System.Windows.Forms.GroupBox groupBox1;
  }
}
