/*
 * Property page that shows the directional synonym grid beneath a label that explains it.
 * InitializeComponent builds the layout. InitLocalizedStrings then swaps the title, header and
 * label texts for looked-up strings. OnDialogInit calls the grid's Init, which clears the
 * designer's columns and adds its own. Most other overrides pass straight to the Dialog base class
 * and add no behavior of their own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using System.ComponentModel;

namespace TELTATRO.IndexingSynonymEditorKit
{
	public class DirectionalDialogPage : Dialog
	{

		/// <summary>
		/// The grid whose rows this page edits; its SyncXml settings tie it to the Directional XML
		/// section.
		/// </summary>
		private DirectionalDataGridView sync_outerXml_Directional;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private Label label3;
		///<summary>
		///	Required designer variable.
		///</summary>
		private System.ComponentModel.Container components = null;
		public DirectionalDialogPage()
		{
			InitializeComponent();
		}		

		public override void		InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			this.Text = StringLookup.Get(17, "Directional");
			dataGridViewCheckBoxColumn1.HeaderText = StringLookup.Get(25, "Stem");
			dataGridViewTextBoxColumn2.HeaderText = StringLookup.Get(24, "Synonym");
			dataGridViewTextBoxColumn1.HeaderText = StringLookup.Get(23, "Word");
			label3.Text =StringLookup.Get(26, "With directional synonyms, when a user searches for a term in the \"Word\" column, the help system\n" +
"will also include results for the term in the \"Synonym\" column. For example:\n\n" +
"Word: \"car\", synonym: \"ferrari\". A search for \"car\" will include all search results for the word \"ferrari\".\n\n" +
"If the stem box is checked, all forms of the word in the \"Word\" column will be included. For example, " +
"\"car\" and \"cars\".");
		}

		
		protected override void		OnDialogInit(System.EventArgs e)
		{
			base.OnDialogInit(e);	

			bool preview = PreviewMode;
			// Init must run after InitializeComponent has created the grid, because it clears and
			// rebuilds the grid's columns.
			sync_outerXml_Directional.Init();
			// Double-clicking any cell is routed to the base dialog's AcceptOnDoubleClick handler.
			sync_outerXml_Directional.CellDoubleClick += new DataGridViewCellEventHandler(this.AcceptOnDoubleClick);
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


		 protected override void LoadFromPropertyBag(PropertyBag bag)
		{
			base.LoadFromPropertyBag (bag);
		}

		protected override void OnSetPath(PropertyPath path, object val)
		{
			base.OnSetPath (path, val);
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer container is released here, and only on an explicit dispose; the
			// base call then disposes the form itself.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectionalDialogPage));
			this.label3 = new System.Windows.Forms.Label();
			this.sync_outerXml_Directional = new TELTATRO.IndexingSynonymEditorKit.DirectionalDataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sync_outerXml_Directional.BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(562, 78);
			this.label3.TabIndex = 36;
			this.label3.Text = "With directional synonyms, when a user searches for a term in the \"Word\" column, th" +
"e help system\nwill also include results for the term in the \"Synonym\" column. Fo" +
"r example:\n\nWord: \"car\", synonym: \"ferrari\". A search for \"car\" will include al" +
"l search results for the word \"ferrari\".\n\nIf the stem box is checked, all forms" +
" of the word in the \"Word\" column will be included. For example, \"car\" and \"cars" +
"\".";
			// 
			// sync_outerXml_Directional
			// 
			this.sync_outerXml_Directional.AllowUserToResizeColumns = false;
			this.sync_outerXml_Directional.AllowUserToResizeRows = false;
			this.sync_outerXml_Directional.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.sync_outerXml_Directional.BackgroundColor = System.Drawing.Color.White;
			this.sync_outerXml_Directional.BorderColor = System.Drawing.Color.DarkGray;
			this.sync_outerXml_Directional.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sync_outerXml_Directional.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.sync_outerXml_Directional.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn3});
			this.sync_outerXml_Directional.GridColor = System.Drawing.Color.White;
			this.sync_outerXml_Directional.Location = new System.Drawing.Point(12, 99);
			this.sync_outerXml_Directional.Name = "sync_outerXml_Directional";
			this.sync_outerXml_Directional.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.sync_outerXml_Directional.Size = new System.Drawing.Size(569, 198);
			this.sync_outerXml_Directional.SyncXml = true;
			this.sync_outerXml_Directional.SyncXmlChild = "DirectionalSynonym";
			this.sync_outerXml_Directional.SyncXmlRoot = "Directional";
			this.sync_outerXml_Directional.TabIndex = 37;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "Word";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.HeaderText = "Synonym";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// dataGridViewCheckBoxColumn1
			// 
			this.dataGridViewCheckBoxColumn1.HeaderText = "Stem";
			this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.HeaderText = "";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// DirectionalDialogPage
			// 
			this.ClientSize = new System.Drawing.Size(593, 309);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.sync_outerXml_Directional,
            this.label3});
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(609, 345);
			this.Name = "DirectionalDialogPage";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Directional";
			this.sync_outerXml_Directional.EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion
	}
}
