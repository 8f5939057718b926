using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TELTATRO;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

namespace TELTATRO.FeedbackExplorerEditorKit {
    public class UserDialogPage : Dialog
    {
        private System.ComponentModel.IContainer components;
        private UserDataGridView sync_outerXml_ProjectUsers;
        private System.Windows.Forms.ToolStrip toolStrip1;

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
        private void InitializeComponent() {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.sync_outerXml_ProjectUsers = new TELTATRO.FeedbackExplorerEditorKit.UserDataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            ((System.ComponentModel.ISupportInitialize)(this.sync_outerXml_ProjectUsers)).BeginInit();
            this.SuspendLayout();
            // 
            // sync_outerXml_ProjectUsers
            // 
            this.sync_outerXml_ProjectUsers.AllowUserToAddRows = false;
            this.sync_outerXml_ProjectUsers.AllowUserToDeleteRows = false;
            this.sync_outerXml_ProjectUsers.AutoCommitCheckBoxes = false;
            this.sync_outerXml_ProjectUsers.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
            this.sync_outerXml_ProjectUsers.AutoSaveSettings = true;
            this.sync_outerXml_ProjectUsers.AutoSelectOnRightClick = true;
            this.sync_outerXml_ProjectUsers.BackgroundColor = System.Drawing.Color.White;
            this.sync_outerXml_ProjectUsers.BorderColor = System.Drawing.Color.DarkGray;
            this.sync_outerXml_ProjectUsers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sync_outerXml_ProjectUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sync_outerXml_ProjectUsers.DisplayRowIndeces = false;
            this.sync_outerXml_ProjectUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sync_outerXml_ProjectUsers.FindAndReplaceStartCell = null;
            this.sync_outerXml_ProjectUsers.HandleClipboardCommands = true;
            this.sync_outerXml_ProjectUsers.ListValueColumn = null;
            this.sync_outerXml_ProjectUsers.Location = new System.Drawing.Point(0, 25);
            this.sync_outerXml_ProjectUsers.Name = "sync_outerXml_ProjectUsers";
            this.sync_outerXml_ProjectUsers.NextFindAndReplaceable = null;
            this.sync_outerXml_ProjectUsers.ReadOnly = true;
            this.sync_outerXml_ProjectUsers.RemoveRowsOnDelete = false;
            this.sync_outerXml_ProjectUsers.RemoveSelectedRowsOnDelete = false;
            this.sync_outerXml_ProjectUsers.RowHeadersVisible = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Far;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.sync_outerXml_ProjectUsers.RowIndexFormat = stringFormat1;
            this.sync_outerXml_ProjectUsers.RowIndexFormatRightMargin = 5;
            this.sync_outerXml_ProjectUsers.SaveColumnOrder = true;
            this.sync_outerXml_ProjectUsers.SaveUniqueColumnOrder = true;
            this.sync_outerXml_ProjectUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sync_outerXml_ProjectUsers.ShowColumnHeaderContextMenu = false;
            this.sync_outerXml_ProjectUsers.Size = new System.Drawing.Size(459, 275);
            this.sync_outerXml_ProjectUsers.SupportsFind = false;
            this.sync_outerXml_ProjectUsers.SupportsReplace = false;
            this.sync_outerXml_ProjectUsers.SyncXml = true;
            this.sync_outerXml_ProjectUsers.SyncXmlChild = "ProjectUser";
            this.sync_outerXml_ProjectUsers.SyncXmlFromChildValues = false;
            this.sync_outerXml_ProjectUsers.SyncXmlRoot = "ProjectUsers";
            this.sync_outerXml_ProjectUsers.TabIndex = 0;
            this.sync_outerXml_ProjectUsers.UpdateSelectedCheckBoxesInBulk = false;
            this.sync_outerXml_ProjectUsers.WithinInit = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(459, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // UsersDialogPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(459, 300);
            this.Controls.Add(this.sync_outerXml_ProjectUsers);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UsersDialogPage";
            this.Text = "Administrators";
            ((System.ComponentModel.ISupportInitialize)(this.sync_outerXml_ProjectUsers)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
		#endregion
		
		public UserDialogPage()
		{
			InitializeComponent();

			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			new ViewRefreshCommand().AddTo(this, toolStrip1);
			Command.AddSeparatorTo(toolStrip1);
      new EditCreateAdministratorCommand().AddTo(this, this.toolStrip1);
      new EditDeleteAdministratorCommand().AddTo(this, this.toolStrip1);
      new EditModifyAdministratorCommand().AddTo(this, this.toolStrip1);

			this.sync_outerXml_ProjectUsers.Init();
			sync_outerXml_ProjectUsers.CellDoubleClick += new DataGridViewCellEventHandler(sync_outerXml_ProjectUsers_CellDoubleClick);
    }
		
		void sync_outerXml_ProjectUsers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
      CommandRouter.TryInvoke(this, this, new EditModifyAdministratorCommand());
		}

    private bool OnEditCreateAdministratorCommand(CommandContext cc)
    {
      if (cc.InUpdate)
      {
        cc.Enabled = true;
        return true;
      }

      using (AddAdministratorDialog dialog = new AddAdministratorDialog())
      {
        if (dialog.Run(this) == DialogResult.OK)
        {
          int rowAdded = this.sync_outerXml_ProjectUsers.Rows.Add();
          DataGridViewRow row = this.sync_outerXml_ProjectUsers.Rows[rowAdded];

          this.sync_outerXml_ProjectUsers.LoadRowXml(row, dialog.ProjectUser);
        }
      }

      return true;
    }

    private bool OnEditModifyAdministratorCommand(CommandContext cc)
    {
      if (cc.InUpdate)
      {
        cc.Enabled = this.sync_outerXml_ProjectUsers.SelectedRows.Count == 1;
        return true;
      }

      using (EditUserDialog dialog = new EditUserDialog())
      {
        dialog.DataGrid = this.sync_outerXml_ProjectUsers;
        dialog.Run(this);        
      }

      return true;
    }

    private bool OnEditDeleteAdministratorCommand(CommandContext cc)
    {
      if (cc.InUpdate)
      {
        cc.Enabled = this.sync_outerXml_ProjectUsers.SelectedRows.Count > 0;
        return true;
      }

      if (UA.ConfirmYesNo("Delete the selected administrators?"))
      {
        foreach (DataGridViewRow row in this.sync_outerXml_ProjectUsers.SelectedRows)
        {
          this.sync_outerXml_ProjectUsers.Rows.Remove(row);
        }
      }

      return true;
    }

    public override bool OnCommand(CommandContext cc)
    {
      if (cc.Command is EditCreateAdministratorCommand)
      {
        return this.OnEditCreateAdministratorCommand(cc);
      }
      else if (cc.Command is EditDeleteAdministratorCommand)
      {
        return this.OnEditDeleteAdministratorCommand(cc);
      }
      else if (cc.Command is EditModifyAdministratorCommand)
      {
        return this.OnEditModifyAdministratorCommand(cc);
      }
      return base.OnCommand(cc);
    }

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
		}

    protected override void LoadFromPropertyBag(PropertyBag bag)
    {
      PropertiesEditor editor = this.FindCallerEditor() as PropertiesEditor;

      if (editor != null && editor.Document != null)
      {
        if (XmlNodeWrapper.LookupChild(editor.RootElement, "ProjectUsers") == null)
        {
          return;
        }
      }

      base.LoadFromPropertyBag(bag);
    }
  }
}
