namespace TELTATRO.FeedbackExplorerEditorKit
{
    partial class ManifestDialogPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount = new System.Windows.Forms.NumericUpDown();
            this.sync_attribute_ManifestSettings_TopicViewShowTop = new System.Windows.Forms.CheckBox();
            this.sync_attribute_ManifestSettings_TopicViewShowTotal = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount = new System.Windows.Forms.NumericUpDown();
            this.sync_attribute_ManifestSettings_SearchResultsTopCount = new System.Windows.Forms.NumericUpDown();
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop = new System.Windows.Forms.CheckBox();
            this.sync_attribute_ManifestSettings_SearchResultsShowTop = new System.Windows.Forms.CheckBox();
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ManifestSettings_CSHCallsTopCount = new System.Windows.Forms.NumericUpDown();
            this.sync_attribute_ManifestSettings_CSHCallsShowTop = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount = new System.Windows.Forms.NumericUpDown();
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount = new System.Windows.Forms.NumericUpDown();
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ManifestSettings_CommentsShowPending = new System.Windows.Forms.CheckBox();
            this.sync_attribute_ManifestSettings_CommentsShowHidden = new System.Windows.Forms.CheckBox();
            this.sync_attribute_ManifestSettings_CommentsShowAccepted = new System.Windows.Forms.CheckBox();
            this.sync_attribute_ManifestSettings_CommentsShowTotal = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.customDataGridView1 = new TELTATRO.AppKit.CustomDataGridView();
            this.customToolStrip1 = new TELTATRO.AppKit.CustomToolStrip();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_TopicViewShowTopCount)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_NonResultSearchesTopCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_SearchResultsTopCount)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_CSHCallsTopCount)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_BrowserStatsTopCount)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.sync_attribute_ManifestSettings_TopicViewShowTopCount);
            this.groupBox1.Controls.Add(this.sync_attribute_ManifestSettings_TopicViewShowTop);
            this.groupBox1.Controls.Add(this.sync_attribute_ManifestSettings_TopicViewShowTotal);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(241, 101);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Topic View";
            // 
            // sync_attribute_ManifestSettings_TopicViewShowTopCount
            // 
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.Location = new System.Drawing.Point(15, 69);
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.Name = "sync_attribute_ManifestSettings_TopicViewShowTopCount";
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.Size = new System.Drawing.Size(69, 20);
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.TabIndex = 2;
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sync_attribute_ManifestSettings_TopicViewShowTop
            // 
            this.sync_attribute_ManifestSettings_TopicViewShowTop.AutoSize = true;
            this.sync_attribute_ManifestSettings_TopicViewShowTop.Location = new System.Drawing.Point(15, 46);
            this.sync_attribute_ManifestSettings_TopicViewShowTop.Name = "sync_attribute_ManifestSettings_TopicViewShowTop";
            this.sync_attribute_ManifestSettings_TopicViewShowTop.Size = new System.Drawing.Size(105, 17);
            this.sync_attribute_ManifestSettings_TopicViewShowTop.TabIndex = 1;
            this.sync_attribute_ManifestSettings_TopicViewShowTop.Text = "Show Top views";
            this.sync_attribute_ManifestSettings_TopicViewShowTop.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_ManifestSettings_TopicViewShowTotal
            // 
            this.sync_attribute_ManifestSettings_TopicViewShowTotal.AutoSize = true;
            this.sync_attribute_ManifestSettings_TopicViewShowTotal.Location = new System.Drawing.Point(15, 23);
            this.sync_attribute_ManifestSettings_TopicViewShowTotal.Name = "sync_attribute_ManifestSettings_TopicViewShowTotal";
            this.sync_attribute_ManifestSettings_TopicViewShowTotal.Size = new System.Drawing.Size(132, 17);
            this.sync_attribute_ManifestSettings_TopicViewShowTotal.TabIndex = 0;
            this.sync_attribute_ManifestSettings_TopicViewShowTotal.Text = "Show total topic views";
            this.sync_attribute_ManifestSettings_TopicViewShowTotal.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.sync_attribute_ManifestSettings_NonResultSearchesTopCount);
            this.groupBox2.Controls.Add(this.sync_attribute_ManifestSettings_SearchResultsTopCount);
            this.groupBox2.Controls.Add(this.sync_attribute_ManifestSettings_NonResultSearchesShowTop);
            this.groupBox2.Controls.Add(this.sync_attribute_ManifestSettings_SearchResultsShowTop);
            this.groupBox2.Controls.Add(this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal);
            this.groupBox2.Location = new System.Drawing.Point(259, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(488, 101);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Search Results";
            // 
            // sync_attribute_ManifestSettings_NonResultSearchesTopCount
            // 
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.Location = new System.Drawing.Point(15, 69);
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.Name = "sync_attribute_ManifestSettings_NonResultSearchesTopCount";
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.Size = new System.Drawing.Size(69, 20);
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.TabIndex = 2;
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sync_attribute_ManifestSettings_SearchResultsTopCount
            // 
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.Location = new System.Drawing.Point(262, 46);
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.Name = "sync_attribute_ManifestSettings_SearchResultsTopCount";
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.Size = new System.Drawing.Size(69, 20);
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.TabIndex = 2;
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sync_attribute_ManifestSettings_NonResultSearchesShowTop
            // 
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.AutoSize = true;
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.Location = new System.Drawing.Point(15, 46);
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.Name = "sync_attribute_ManifestSettings_NonResultSearchesShowTop";
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.Size = new System.Drawing.Size(182, 17);
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.TabIndex = 1;
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.Text = "Show top searches with no result";
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_ManifestSettings_SearchResultsShowTop
            // 
            this.sync_attribute_ManifestSettings_SearchResultsShowTop.AutoSize = true;
            this.sync_attribute_ManifestSettings_SearchResultsShowTop.Location = new System.Drawing.Point(262, 23);
            this.sync_attribute_ManifestSettings_SearchResultsShowTop.Name = "sync_attribute_ManifestSettings_SearchResultsShowTop";
            this.sync_attribute_ManifestSettings_SearchResultsShowTop.Size = new System.Drawing.Size(117, 17);
            this.sync_attribute_ManifestSettings_SearchResultsShowTop.TabIndex = 1;
            this.sync_attribute_ManifestSettings_SearchResultsShowTop.Text = "Show top searches";
            this.sync_attribute_ManifestSettings_SearchResultsShowTop.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_ManifestSettings_NonResultSearchesShowTotal
            // 
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal.AutoSize = true;
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal.Location = new System.Drawing.Point(15, 23);
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal.Name = "sync_attribute_ManifestSettings_NonResultSearchesShowTotal";
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal.Size = new System.Drawing.Size(172, 17);
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal.TabIndex = 0;
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal.Text = "Show no result searches count";
            this.sync_attribute_ManifestSettings_NonResultSearchesShowTotal.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.sync_attribute_ManifestSettings_CSHCallsTopCount);
            this.groupBox4.Controls.Add(this.sync_attribute_ManifestSettings_CSHCallsShowTop);
            this.groupBox4.Location = new System.Drawing.Point(12, 119);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(241, 81);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "CSH Calls";
            // 
            // sync_attribute_ManifestSettings_CSHCallsTopCount
            // 
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.Location = new System.Drawing.Point(15, 46);
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.Name = "sync_attribute_ManifestSettings_CSHCallsTopCount";
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.Size = new System.Drawing.Size(69, 20);
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.TabIndex = 2;
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sync_attribute_ManifestSettings_CSHCallsShowTop
            // 
            this.sync_attribute_ManifestSettings_CSHCallsShowTop.AutoSize = true;
            this.sync_attribute_ManifestSettings_CSHCallsShowTop.Location = new System.Drawing.Point(15, 23);
            this.sync_attribute_ManifestSettings_CSHCallsShowTop.Name = "sync_attribute_ManifestSettings_CSHCallsShowTop";
            this.sync_attribute_ManifestSettings_CSHCallsShowTop.Size = new System.Drawing.Size(120, 17);
            this.sync_attribute_ManifestSettings_CSHCallsShowTop.TabIndex = 1;
            this.sync_attribute_ManifestSettings_CSHCallsShowTop.Text = "Show top CSH calls";
            this.sync_attribute_ManifestSettings_CSHCallsShowTop.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.sync_attribute_ManifestSettings_BrowserStatsTopCount);
            this.groupBox5.Controls.Add(this.sync_attribute_ManifestSettings_BrowserStatsShowTop);
            this.groupBox5.Location = new System.Drawing.Point(259, 119);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(241, 81);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Browser Statistics";
            // 
            // sync_attribute_ManifestSettings_BrowserStatsTopCount
            // 
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.Location = new System.Drawing.Point(15, 46);
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.Name = "sync_attribute_ManifestSettings_BrowserStatsTopCount";
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.Size = new System.Drawing.Size(69, 20);
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.TabIndex = 2;
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sync_attribute_ManifestSettings_BrowserStatsShowTop
            // 
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop.AutoSize = true;
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop.Location = new System.Drawing.Point(15, 23);
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop.Name = "sync_attribute_ManifestSettings_BrowserStatsShowTop";
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop.Size = new System.Drawing.Size(116, 17);
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop.TabIndex = 1;
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop.Text = "Show top browsers";
            this.sync_attribute_ManifestSettings_BrowserStatsShowTop.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount);
            this.groupBox6.Controls.Add(this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop);
            this.groupBox6.Location = new System.Drawing.Point(506, 119);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(241, 81);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Operating System Statistics";
            // 
            // sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount
            // 
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.Location = new System.Drawing.Point(15, 46);
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.Name = "sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount";
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.Size = new System.Drawing.Size(69, 20);
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.TabIndex = 2;
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop
            // 
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.AutoSize = true;
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.Location = new System.Drawing.Point(15, 23);
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.Name = "sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop";
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.Size = new System.Drawing.Size(158, 17);
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.TabIndex = 1;
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.Text = "Show top operating systems";
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.sync_attribute_ManifestSettings_CommentsShowPending);
            this.groupBox7.Controls.Add(this.sync_attribute_ManifestSettings_CommentsShowHidden);
            this.groupBox7.Controls.Add(this.sync_attribute_ManifestSettings_CommentsShowAccepted);
            this.groupBox7.Controls.Add(this.sync_attribute_ManifestSettings_CommentsShowTotal);
            this.groupBox7.Location = new System.Drawing.Point(12, 206);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(488, 81);
            this.groupBox7.TabIndex = 5;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Comments";
            // 
            // sync_attribute_ManifestSettings_CommentsShowPending
            // 
            this.sync_attribute_ManifestSettings_CommentsShowPending.AutoSize = true;
            this.sync_attribute_ManifestSettings_CommentsShowPending.Location = new System.Drawing.Point(235, 46);
            this.sync_attribute_ManifestSettings_CommentsShowPending.Name = "sync_attribute_ManifestSettings_CommentsShowPending";
            this.sync_attribute_ManifestSettings_CommentsShowPending.Size = new System.Drawing.Size(209, 17);
            this.sync_attribute_ManifestSettings_CommentsShowPending.TabIndex = 3;
            this.sync_attribute_ManifestSettings_CommentsShowPending.Text = "Show comments pending review count";
            this.sync_attribute_ManifestSettings_CommentsShowPending.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_ManifestSettings_CommentsShowHidden
            // 
            this.sync_attribute_ManifestSettings_CommentsShowHidden.AutoSize = true;
            this.sync_attribute_ManifestSettings_CommentsShowHidden.Location = new System.Drawing.Point(235, 23);
            this.sync_attribute_ManifestSettings_CommentsShowHidden.Name = "sync_attribute_ManifestSettings_CommentsShowHidden";
            this.sync_attribute_ManifestSettings_CommentsShowHidden.Size = new System.Drawing.Size(164, 17);
            this.sync_attribute_ManifestSettings_CommentsShowHidden.TabIndex = 2;
            this.sync_attribute_ManifestSettings_CommentsShowHidden.Text = "Show hidden comment count";
            this.sync_attribute_ManifestSettings_CommentsShowHidden.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_ManifestSettings_CommentsShowAccepted
            // 
            this.sync_attribute_ManifestSettings_CommentsShowAccepted.AutoSize = true;
            this.sync_attribute_ManifestSettings_CommentsShowAccepted.Location = new System.Drawing.Point(15, 46);
            this.sync_attribute_ManifestSettings_CommentsShowAccepted.Name = "sync_attribute_ManifestSettings_CommentsShowAccepted";
            this.sync_attribute_ManifestSettings_CommentsShowAccepted.Size = new System.Drawing.Size(177, 17);
            this.sync_attribute_ManifestSettings_CommentsShowAccepted.TabIndex = 1;
            this.sync_attribute_ManifestSettings_CommentsShowAccepted.Text = "Show accepted comment count";
            this.sync_attribute_ManifestSettings_CommentsShowAccepted.UseVisualStyleBackColor = true;
            // 
            // sync_attribute_ManifestSettings_CommentsShowTotal
            // 
            this.sync_attribute_ManifestSettings_CommentsShowTotal.AutoSize = true;
            this.sync_attribute_ManifestSettings_CommentsShowTotal.Location = new System.Drawing.Point(15, 23);
            this.sync_attribute_ManifestSettings_CommentsShowTotal.Name = "sync_attribute_ManifestSettings_CommentsShowTotal";
            this.sync_attribute_ManifestSettings_CommentsShowTotal.Size = new System.Drawing.Size(129, 17);
            this.sync_attribute_ManifestSettings_CommentsShowTotal.TabIndex = 0;
            this.sync_attribute_ManifestSettings_CommentsShowTotal.Text = "Show comment count";
            this.sync_attribute_ManifestSettings_CommentsShowTotal.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.sync_attribute_ManifestSettings_ActiveUsersShowTotal);
            this.groupBox8.Location = new System.Drawing.Point(506, 206);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(241, 81);
            this.groupBox8.TabIndex = 6;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Active Users";
            // 
            // sync_attribute_ManifestSettings_ActiveUsersShowTotal
            // 
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal.AutoSize = true;
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal.Location = new System.Drawing.Point(15, 23);
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal.Name = "sync_attribute_ManifestSettings_ActiveUsersShowTotal";
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal.Size = new System.Drawing.Size(136, 17);
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal.TabIndex = 0;
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal.Text = "Show total active users";
            this.sync_attribute_ManifestSettings_ActiveUsersShowTotal.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.customDataGridView1);
            this.groupBox3.Controls.Add(this.customToolStrip1);
            this.groupBox3.Location = new System.Drawing.Point(12, 293);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(734, 218);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Frequency";
            // 
            // customDataGridView1
            // 
            this.customDataGridView1.AllowUserToAddRows = false;
            this.customDataGridView1.AllowUserToDeleteRows = false;
            this.customDataGridView1.AutoCommitCheckBoxes = false;
            this.customDataGridView1.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
            this.customDataGridView1.AutoSaveSettings = true;
            this.customDataGridView1.AutoSelectOnRightClick = true;
            this.customDataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.customDataGridView1.BorderColor = System.Drawing.Color.DarkGray;
            this.customDataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.customDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.customDataGridView1.DisplayRowIndeces = false;
            this.customDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customDataGridView1.FindAndReplaceStartCell = null;
            this.customDataGridView1.HandleClipboardCommands = true;
            this.customDataGridView1.ListValueColumn = null;
            this.customDataGridView1.Location = new System.Drawing.Point(3, 41);
            this.customDataGridView1.Name = "customDataGridView1";
            this.customDataGridView1.NextFindAndReplaceable = null;
            this.customDataGridView1.ReadOnly = true;
            this.customDataGridView1.RemoveRowsOnDelete = false;
            this.customDataGridView1.RemoveSelectedRowsOnDelete = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Far;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.customDataGridView1.RowIndexFormat = stringFormat1;
            this.customDataGridView1.RowIndexFormatRightMargin = 5;
            this.customDataGridView1.SaveColumnOrder = true;
            this.customDataGridView1.SaveUniqueColumnOrder = true;
            this.customDataGridView1.ShowColumnHeaderContextMenu = false;
            this.customDataGridView1.Size = new System.Drawing.Size(728, 174);
            this.customDataGridView1.SupportsFind = false;
            this.customDataGridView1.SupportsReplace = false;
            this.customDataGridView1.SyncXml = false;
            this.customDataGridView1.SyncXmlChild = "Node";
            this.customDataGridView1.SyncXmlFromChildValues = false;
            this.customDataGridView1.SyncXmlRoot = "Root";
            this.customDataGridView1.TabIndex = 1;
            this.customDataGridView1.UpdateSelectedCheckBoxesInBulk = false;
            this.customDataGridView1.WithinInit = false;
            // 
            // customToolStrip1
            // 
            this.customToolStrip1.Closeable = true;
            this.customToolStrip1.ForceButtonLabels = false;
            this.customToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.customToolStrip1.Location = new System.Drawing.Point(3, 16);
            this.customToolStrip1.Name = "customToolStrip1";
            this.customToolStrip1.PreferredItemDisplayStyle = null;
            this.customToolStrip1.Size = new System.Drawing.Size(728, 25);
            this.customToolStrip1.StretchLastCombo = false;
            this.customToolStrip1.TabIndex = 0;
            this.customToolStrip1.Text = "customToolStrip1";
            // 
            // ManifestDialogPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(759, 530);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(775, 566);
            this.Name = "ManifestDialogPage";
            this.Text = "Manifest";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_TopicViewShowTopCount)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_NonResultSearchesTopCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_SearchResultsTopCount)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_CSHCallsTopCount)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_BrowserStatsTopCount)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customDataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown sync_attribute_ManifestSettings_TopicViewShowTopCount;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_TopicViewShowTop;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_TopicViewShowTotal;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown sync_attribute_ManifestSettings_NonResultSearchesTopCount;
        private System.Windows.Forms.NumericUpDown sync_attribute_ManifestSettings_SearchResultsTopCount;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_NonResultSearchesShowTop;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_SearchResultsShowTop;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_NonResultSearchesShowTotal;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.NumericUpDown sync_attribute_ManifestSettings_CSHCallsTopCount;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_CSHCallsShowTop;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.NumericUpDown sync_attribute_ManifestSettings_BrowserStatsTopCount;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_BrowserStatsShowTop;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.NumericUpDown sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_CommentsShowPending;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_CommentsShowHidden;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_CommentsShowAccepted;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_CommentsShowTotal;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox sync_attribute_ManifestSettings_ActiveUsersShowTotal;
        private System.Windows.Forms.GroupBox groupBox3;
        private TELTATRO.AppKit.CustomToolStrip customToolStrip1;
        private TELTATRO.AppKit.CustomDataGridView customDataGridView1;
        private TELTATRO.FeedbackExplorerEditorKit.ManifestTaskDataGridView sync_outerXml_ManifestTasks;
    }
}
