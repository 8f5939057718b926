/*
 * Property page that hosts the synonym-group grid under a label showing the expected "word = word"
 * format. InitializeComponent lays out the controls. InitLocalizedStrings replaces the title,
 * header and label texts with looked-up strings. OnDialogInit calls the grid's Init to rebuild its
 * columns. The remaining overrides delegate to the Dialog base class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using System.ComponentModel;

namespace TELTATRO.IndexingSynonymEditorKit
{
	public class GroupsDialogPage : Dialog
	{

		/// <summary>
		/// The grid edited on this page; its own GetXml writes a Groups root and does not read the
		/// SyncXmlRoot or SyncXmlChild values set in the designer.
		/// </summary>
		private GroupsDataGridView sync_outerXml_Groups;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private Label label3;
		///<summary>
		///	Required designer variable.
		///</summary>
		private System.ComponentModel.Container components = null;
		public GroupsDialogPage()
		{
			InitializeComponent();
		}		

		public override void		InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			Text = StringLookup.Get(9, "Groups");
			dataGridViewCheckBoxColumn1.HeaderText = StringLookup.Get(22, "Stem");
			dataGridViewTextBoxColumn1.HeaderText = StringLookup.Get(21, "Group");
			label3.Text = StringLookup.Get(27, "Enter synonym groups in the following format:\n" + 
"car = automobile\n" +
"bicycle = tricycle = bike = trike\n" +
"\n" +
"If the stem box is checked, all forms of each word will be included. For example, \"bike\", \"bikes\", and \"biking\".");
		}

		
		protected override void		OnDialogInit(System.EventArgs e)
		{
			base.OnDialogInit(e);	

			bool preview = PreviewMode;
			// Unlike the directional page, no double-click handler is attached here.
			sync_outerXml_Groups.Init();
		}

		protected override void		OnDialogVisible(System.EventArgs e)
		{
			base.OnDialogVisible(e);	
		}

		protected override void		OnAcceptInput(System.EventArgs e)
		{
			base.OnAcceptInput(e);
		}

		

		protected override void		OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidateInput(e);
		}
		

		protected override bool		OnControlClicked(Control c)
		{
			return base.OnControlClicked(c);
		}


		protected override void		OnValueChanged(Control c)
		{
			base.OnValueChanged(c);
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer container only on an explicit dispose, before the base class
			// disposes the form.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupsDialogPage));
			this.label3 = new System.Windows.Forms.Label();
			this.sync_outerXml_Groups = new TELTATRO.IndexingSynonymEditorKit.GroupsDataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sync_outerXml_Groups.BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(523, 65);
			this.label3.TabIndex = 36;
			this.label3.Text = "Enter synonym groups in the following format:\n" + 
"car = automobile\n" + 
"bicycle = tricycle = bike = trike\n" + 
"\n" + 
"If the stem box is checked, all forms of each word will be included. For example, " + 
"\"bike\", \"bikes\", and \"biking\".";
			// 
			// sync_outerXml_Groups
			// 
			this.sync_outerXml_Groups.AllowUserToResizeColumns = false;
			this.sync_outerXml_Groups.AllowUserToResizeRows = false;
			this.sync_outerXml_Groups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.sync_outerXml_Groups.BackgroundColor = System.Drawing.Color.White;
			this.sync_outerXml_Groups.BorderColor = System.Drawing.Color.DarkGray;
			this.sync_outerXml_Groups.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sync_outerXml_Groups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.sync_outerXml_Groups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn2});
			this.sync_outerXml_Groups.GridColor = System.Drawing.Color.White;
			this.sync_outerXml_Groups.Location = new System.Drawing.Point(12, 86);
			this.sync_outerXml_Groups.Name = "sync_outerXml_Groups";
			this.sync_outerXml_Groups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.sync_outerXml_Groups.Size = new System.Drawing.Size(569, 211);
			this.sync_outerXml_Groups.SyncXml = true;
			this.sync_outerXml_Groups.SyncXmlChild = "Node";
			this.sync_outerXml_Groups.SyncXmlRoot = "Root";
			this.sync_outerXml_Groups.TabIndex = 37;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "Group";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewCheckBoxColumn1
			// 
			this.dataGridViewCheckBoxColumn1.HeaderText = "Stem";
			this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.HeaderText = "";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// GroupsDialogPage
			// 
			this.ClientSize = new System.Drawing.Size(593, 309);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.sync_outerXml_Groups,
            this.label3});
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(609, 345);
			this.Name = "GroupsDialogPage";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Groups";
			this.sync_outerXml_Groups.EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion
	}
}
