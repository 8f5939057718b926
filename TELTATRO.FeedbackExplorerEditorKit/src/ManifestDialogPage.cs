/*
 * Lets the user edit manifest report settings and a list of schedules inside a properties dialog.
 * The constructor puts four commands on the toolbar and swaps the designer's placeholder grid for
 * a ManifestTaskDataGridView whose rows sync to a ManifestTasks element with one Task child per
 * row. Toolbar actions and a row double-click reach OnCommand, whose handlers answer enable
 * queries when cc.InUpdate is set and otherwise run the edit. Each new or edited row keeps its
 * StartableTrigger in Tag, so a later modify opens with that trigger. OnUpdateUI ties each
 * top-count box to its checkbox, and LoadFromPropertyBag skips loading when the document lacks
 * either element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.TaskSchedulerKit;
using TELTATRO.FeedbackExplorerGridViewEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

namespace TELTATRO.FeedbackExplorerEditorKit
{
    public partial class ManifestDialogPage : Dialog
    {
        #region Methods-Constructors
        /// <summary>
        /// The designer layout must exist before the commands attach to customToolStrip1 and before
        /// the placeholder grid is replaced.
        /// </summary>
        public ManifestDialogPage()
        {
            InitializeComponent();

            new EditNewManifestScheduleCommand().AddTo(
                this,
                this.customToolStrip1);
            new EditModifyManifestScheduleCommand().AddTo(
                this,
                this.customToolStrip1);
            new EditDeleteManifestScheduleCommand().AddTo(
                this,
                this.customToolStrip1);
            // The separator sets the date filter button apart from the three schedule edit
            // buttons.
            Command.AddSeparatorTo(this.customToolStrip1);
            new EditManifestDateFilterCommand().AddTo(
                this,
                this.customToolStrip1);

            // Runs last because it replaces customDataGridView1, which InitializeComponent creates
            // and places in the Frequency group.
            CreateManifestTaskGridView();
        }

        /// <summary>
        /// Double-clicking any cell asks the command router to run the modify command on this
        /// dialog, the same action as the modify toolbar button.
        /// </summary>
        void sync_outerXml_ManifestTasks_CellDoubleClick(
            object sender,
            DataGridViewCellEventArgs e)
        {
            CommandRouter.TryInvoke(
                this,
                this,
                new EditModifyManifestScheduleCommand());
        }

        /// <summary>
        /// Builds the schedule grid in code, copying the placeholder's settings and adding XML
        /// sync, where SyncXmlRoot and SyncXmlChild give the ManifestTasks element and the Task
        /// element for each row.
        /// </summary>
        private void CreateManifestTaskGridView()
        {
            this.sync_outerXml_ManifestTasks = new ManifestTaskDataGridView();

            this.sync_outerXml_ManifestTasks.AllowUserToAddRows = false;
            this.sync_outerXml_ManifestTasks.AllowUserToDeleteRows = false;
            this.sync_outerXml_ManifestTasks.AutoCommitCheckBoxes = false;
            this.sync_outerXml_ManifestTasks.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
            this.sync_outerXml_ManifestTasks.AutoSaveSettings = true;
            this.sync_outerXml_ManifestTasks.AutoSelectOnRightClick = true;
            this.sync_outerXml_ManifestTasks.BackgroundColor = System.Drawing.Color.White;
            this.sync_outerXml_ManifestTasks.BorderColor = System.Drawing.Color.DarkGray;
            this.sync_outerXml_ManifestTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sync_outerXml_ManifestTasks.ColumnHeadersHeightSizeMode =
                DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sync_outerXml_ManifestTasks.DisplayRowIndeces = false;
            this.sync_outerXml_ManifestTasks.Dock = DockStyle.Fill;
            this.sync_outerXml_ManifestTasks.FindAndReplaceStartCell = null;
            this.sync_outerXml_ManifestTasks.HandleClipboardCommands = true;
            this.sync_outerXml_ManifestTasks.ListValueColumn = null;
            this.sync_outerXml_ManifestTasks.NextFindAndReplaceable = null;
            // Users cannot type into, add or delete rows directly, so rows change only through the
            // commands below.
            this.sync_outerXml_ManifestTasks.ReadOnly = true;
            this.sync_outerXml_ManifestTasks.RemoveRowsOnDelete = false;
            this.sync_outerXml_ManifestTasks.RemoveSelectedRowsOnDelete = false;
            this.sync_outerXml_ManifestTasks.RowHeadersVisible = false;
            this.sync_outerXml_ManifestTasks.TabIndex = 0;
            this.sync_outerXml_ManifestTasks.UpdateSelectedCheckBoxesInBulk = false;
            this.sync_outerXml_ManifestTasks.WithinInit = false;
            this.sync_outerXml_ManifestTasks.SupportsFind = false;
            this.sync_outerXml_ManifestTasks.SupportsReplace = false;
            this.sync_outerXml_ManifestTasks.RowIndexFormatRightMargin = 5;
            this.sync_outerXml_ManifestTasks.SaveColumnOrder = true;
            this.sync_outerXml_ManifestTasks.SaveUniqueColumnOrder = true;
            // Full-row selection fills SelectedRows, which the modify, delete and date filter
            // commands count and act on.
            this.sync_outerXml_ManifestTasks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.sync_outerXml_ManifestTasks.ShowColumnHeaderContextMenu = false;
            this.sync_outerXml_ManifestTasks.SyncXml = true;
            this.sync_outerXml_ManifestTasks.SyncXmlFromChildValues = false;
            this.sync_outerXml_ManifestTasks.SyncXmlRoot = "ManifestTasks";
            this.sync_outerXml_ManifestTasks.SyncXmlChild = "Task";
            // Init is called only after all the settings above are in place.
            this.sync_outerXml_ManifestTasks.Init();

            this.sync_outerXml_ManifestTasks.CellDoubleClick +=
                new DataGridViewCellEventHandler(
                    sync_outerXml_ManifestTasks_CellDoubleClick);

            ReplaceControl(customDataGridView1, sync_outerXml_ManifestTasks);
            // The Name is set after ReplaceControl and matches the field name, as the
            // designer-made controls' Names do.
            this.sync_outerXml_ManifestTasks.Name = "sync_outerXml_ManifestTasks";
        }
        #endregion
        #region Methods-Commands
        /// <summary>
        /// Shows a TaskDialog, and on OK with a non-empty serialized trigger adds one row built
        /// from a new Task node. Cancel or an empty serialization leaves the grid unchanged.
        /// </summary>
        private bool OnEditNewManifestScheduleCommand(CommandContext cc)
        {
            // During the enable query this command is always available, even with an empty grid.
            if (cc.InUpdate)
            {
                cc.Enabled = true;
            }
            else
            {
                using (TaskDialog td = new TaskDialog())
                {
                    if (td.Run(this) == DialogResult.OK)
                    {
                        // The serialized trigger becomes the Task node's inner XML, which
                        // LoadRowXml then reads into the new row.
                        string innerTask = StartableTrigger.Serialize(td.Trigger);

                        if (!string.IsNullOrEmpty(innerTask))
                        {
                            // This node is what makes a row of the data grid
                            XmlNodeCreator task = new XmlNodeCreator("Task");
                            task.AppendInnerXml(innerTask);

                            // The ID of the row is its UUID
                            // A new GUID gives every schedule row a distinct id, even when two
                            // schedules share the same trigger.
                            task.SetAttribute("id", Guid.NewGuid().ToString());

                            // Add a new row to the grid
                            int index = sync_outerXml_ManifestTasks.Rows.Add();
                            DataGridViewRow row = sync_outerXml_ManifestTasks.Rows[index];

                            // Tag this row for editing later...
                            row.Tag = td.Trigger;

                            // Load the row with attributes from the task node
                            sync_outerXml_ManifestTasks.LoadRowXml(row, task.Node);
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Edits the trigger of the single selected row and writes the result back to its Tag, its
        /// InnerTask cell and its description.
        /// </summary>
        private bool OnEditModifyManifestScheduleCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                // Enabled only for exactly one selected row, so the SelectedRows[0] reads below
                // have a row to use.
                cc.Enabled = (sync_outerXml_ManifestTasks.SelectedRows.Count == 1);
            }
            else
            {
                using (TaskDialog td = new TaskDialog())
                {
                    // The as cast yields null when the Tag holds no StartableTrigger.
                    td.EditTrigger = sync_outerXml_ManifestTasks.SelectedRows[0].Tag as StartableTrigger;
                    if (td.Run(this) == DialogResult.OK)
                    {
                        // We have to reset the tag...
                        sync_outerXml_ManifestTasks.SelectedRows[0].Tag = td.Trigger;

                        // And reset the inner task value
                        // The grid must have a column named "InnerTask". The serialized trigger is
                        // written there so the row's XML matches the edited schedule.
                        sync_outerXml_ManifestTasks.SelectedRows[0].Cells["InnerTask"].Value = StartableTrigger.Serialize(td.Trigger);

                        // Update the description
                        sync_outerXml_ManifestTasks.UpdateRowDescription(
                            sync_outerXml_ManifestTasks.SelectedRows[0]);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Removes every selected row after a yes/no confirmation, and answering no removes
        /// nothing.
        /// </summary>
        private bool OnEditDeleteManifestScheduleCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                // With two rows selected, for example, the command is enabled and both rows are
                // removed after confirmation.
                cc.Enabled = sync_outerXml_ManifestTasks.SelectedRows.Count > 0;
            }
            else
            {
                if (UA.ConfirmYesNo("Delete the selected schedules?"))
                {
                    foreach (DataGridViewRow row in sync_outerXml_ManifestTasks.SelectedRows)
                    {
                        sync_outerXml_ManifestTasks.Rows.Remove(row);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Opens ManifestDateFilterDialog on the selected row. The Run result is ignored, and this
        /// method makes no change to the grid itself.
        /// </summary>
        private bool OnEditManifestDateFilterCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                // Like modify, it needs exactly one selected row for the SelectedRows[0] read
                // below.
                cc.Enabled = sync_outerXml_ManifestTasks.SelectedRows.Count == 1;
            }
            else
            {
                using (ManifestDateFilterDialog ftd = new ManifestDateFilterDialog())
                {
                    ftd.SelectedRow = sync_outerXml_ManifestTasks.SelectedRows[0];
                    ftd.Run(this);
                }
            }
            return true;
        }
        /// <summary>
        /// Dispatches by command type to the four handlers, and each handler returns true for both
        /// the enable query and the run.
        /// </summary>
        public override bool OnCommand(CommandContext cc)
        {
            if (cc.Command is EditNewManifestScheduleCommand)
            {
                return OnEditNewManifestScheduleCommand(cc);
            }
            else if (cc.Command is EditModifyManifestScheduleCommand)
            {
                return OnEditModifyManifestScheduleCommand(cc);
            }
            else if (cc.Command is EditDeleteManifestScheduleCommand)
            {
                return OnEditDeleteManifestScheduleCommand(cc);
            }
            else if (cc.Command is EditManifestDateFilterCommand)
            {
                return OnEditManifestDateFilterCommand(cc);
            }

            // Any other command type goes to the base dialog.
            return base.OnCommand(cc);
        }
        #endregion

        #region Methods-Protected
        /// <summary>
        /// Each of the six top-count boxes is enabled only while its show-top checkbox is ticked,
        /// and a disabled box keeps its value. For example, unticking "Show top browsers" greys out
        /// the browser count box.
        /// </summary>
        protected override void OnUpdateUI(Control c)
        {
            this.sync_attribute_ManifestSettings_BrowserStatsTopCount.Enabled =
                this.sync_attribute_ManifestSettings_BrowserStatsShowTop.Checked;
            this.sync_attribute_ManifestSettings_CSHCallsTopCount.Enabled =
                this.sync_attribute_ManifestSettings_CSHCallsShowTop.Checked;
            this.sync_attribute_ManifestSettings_NonResultSearchesTopCount.Enabled =
                this.sync_attribute_ManifestSettings_NonResultSearchesShowTop.Checked;
            this.sync_attribute_ManifestSettings_OperatingSystemsStatsTopCount.Enabled =
                this.sync_attribute_ManifestSettings_OperatingSystemsStatsShowTop.Checked;
            this.sync_attribute_ManifestSettings_SearchResultsTopCount.Enabled =
                this.sync_attribute_ManifestSettings_SearchResultsShowTop.Checked;
            this.sync_attribute_ManifestSettings_TopicViewShowTopCount.Enabled =
                this.sync_attribute_ManifestSettings_TopicViewShowTop.Checked;

            base.OnUpdateUI(c);
        }
        protected override void LoadFromPropertyBag(PropertyBag bag)
        {
            // When the document lacks the settings or the tasks,
            // there is nothing to load.
            PropertiesEditor pe = this.FindCallerEditor() as PropertiesEditor;
            // With no PropertiesEditor found, or with an editor that has no document, the check is
            // skipped and base loading runs.
            if ((pe != null) && (pe.Document != null))
            {
                // Either child missing is enough to return. For example, a document with
                // ManifestSettings but no ManifestTasks loads nothing into the controls.
                if ((XmlNodeWrapper.LookupChild(pe.RootElement, "ManifestSettings") == null)
                    || (XmlNodeWrapper.LookupChild(pe.RootElement, "ManifestTasks") == null))
                {
                    return;
                }
            }

            // Reached only when the editor or document is absent or both elements exist.
            base.LoadFromPropertyBag(bag);
        }
        #endregion
    }
}
