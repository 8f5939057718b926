/*
 * Edits the chart colours stored as a ';'-separated string under 'ChartColors' in the calling
 * editor's registry. OnDialogInit builds the two grid columns and then, outside preview mode, adds
 * one row per stored colour. The add and delete toolbar commands reach their handlers through
 * OnCommand, both for enabling in the update pass and for running. Each row holds a 'Row n' label
 * and the colour as text, and OnAcceptInput turns the rows back into a CustomColors string,
 * reverses it and writes it under the same key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
    /// <summary>
    /// Dialog that edits the ordered list of chart row colours stored under "ChartColors" in the
    /// calling editor's registry.
    /// </summary>
    public class ChartOptionsDialog : TELTATRO.AppKit.Dialog
    {
        private System.ComponentModel.IContainer components = null;
        private CustomDataGridView mColors;
        private System.Windows.Forms.GroupBox groupBox1;
        private CustomToolStrip customToolStrip1;
        private System.Windows.Forms.Button mCancel;
        private System.Windows.Forms.Button mOK;

        /// <summary>
        /// Column indexes are -1 until SetupGridView runs, so row-building methods must not run
        /// before OnDialogInit.
        /// </summary>
        private int mRowNameIndex = -1;
        private int mColorIndex = -1;

        public ChartOptionsDialog()
        {
            InitializeComponent();
            HelpSystemCSHID = "Chart_Options_Dialog";

            ( new EditAddChartColorCommand() ).AddTo( this, customToolStrip1 );
            ( new EditDeleteChartColorCommand() ).AddTo( this, customToolStrip1 );
        }

        private void SetupGridView()
        {
            // No blank new-row at the bottom, so Rows and RowCount count only colours; the 'Row n'
            // labels and OnAcceptInput both rely on that.
            mColors.AllowUserToAddRows = false;
            mColors.AllowUserToDeleteRows = false;
            mColors.AllowUserToOrderColumns = false;
            mColors.AllowUserToResizeColumns = true;
            mColors.AllowUserToResizeRows = false;
            // With full-row selection and multi-select, several rows can be removed by one delete.
            mColors.MultiSelect = true;
            mColors.RowHeadersVisible = false;
            mColors.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            DataGridViewTextBoxColumn rowColumn = new DataGridViewTextBoxColumn();
            rowColumn.Name = "RowNumber";
            rowColumn.HeaderText = "Row Number";
            rowColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            rowColumn.Resizable = DataGridViewTriState.True;
            // Cells are read-only, so rows change only through the add and delete commands.
            rowColumn.ReadOnly = true;
            mColors.Columns.Add( rowColumn );
            // Read after Add, because a column has its index only once it is in the collection.
            mRowNameIndex = rowColumn.Index;

            DataGridViewColorColumn colorColumn = new DataGridViewColorColumn();
            colorColumn.Name = "Color";
            colorColumn.HeaderText = "Color";
            colorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colorColumn.Resizable = DataGridViewTriState.False;
            // A fixed 48-pixel colour column; only the label column can be resized.
            colorColumn.Width = 48;
            colorColumn.ReadOnly = true;
            mColors.Columns.Add( colorColumn );
            mColorIndex = colorColumn.Index;

            mColors.AddFillerColumn();
        }

        /// <summary>
        /// Caller must be an Editor; otherwise editor is null and the registry read throws.
        /// </summary>
        private void LoadColors()
        {
            Editor editor = Caller as Editor;
            // The stored string, or null when the key is missing, is handed to CustomColors, whose
            // Colors then gives one row each.
            CustomColors customColors = new CustomColors( editor.Registry.GetString( "ChartColors", null ) );
            List<DataGridViewRow> newRows = new List<DataGridViewRow>();

            foreach( Color c in customColors.Colors )
            {
                DataGridViewRow row = new DataGridViewRow();
                // CreateCells gives the row one cell per grid column, so both indexes are valid on
                // it.
                row.CreateCells( mColors );
                // These rows are not in the grid yet, so the label counts from newRows: the third
                // colour reads 'Row 3'.
                row.Cells[mRowNameIndex].Value = string.Format( "Row {0}", newRows.Count + 1 );
                row.Cells[mColorIndex].Value = FormatColor( c );
                newRows.Add( row );
            }

            if( newRows.Count > 0 )
            {
                // All rows go in with one AddRange; with no stored colours the grid stays empty.
                mColors.Rows.AddRange( newRows.ToArray() );
            }
        }

        private void UpdateRowText()
        {
            foreach( DataGridViewRow row in mColors.Rows )
            {
                // Labels follow the current position, so after deleting 'Row 2' of three, the old
                // 'Row 3' reads 'Row 2'.
                row.Cells[mRowNameIndex].Value = String.Format( "Row {0}", row.Index + 1 );
            }
        }

        /// <summary>
        /// Returns Control.DefaultBackColor when the picker is cancelled, so callers treat that
        /// colour as "no choice" and it can never be added itself.
        /// </summary>
        private Color PickColor()
        {
            using( PickColorDialog pickColorDialog = new PickColorDialog() )
            {
                // Only an OK result returns the chosen colour; any other result falls through.
                if( pickColorDialog.Run( this ) == DialogResult.OK )
                {
                    return pickColorDialog.Color;
                }
            }

            return Control.DefaultBackColor;
        }

        #region Command Handlers

        private bool OnEditAddChartColorCommand( CommandContext cc )
        {
            if( cc.InUpdate )
            {
                // Adding is always enabled.
                cc.Enabled = true;
                return true;
            }

            Color c = PickColor();
            if( c != Control.DefaultBackColor )
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells( mColors );
                // The label is counted from 1, so with 3 rows the new one reads "Row 4".
                row.Cells[mRowNameIndex].Value = string.Format( "Row {0}", mColors.RowCount + 1 );
                // Stored as text from FormatColor; OnAcceptInput parses it back with ParseColor.
                row.Cells[mColorIndex].Value = FormatColor( c );
                mColors.Rows.Add( row );
            }
            return true;
        }

        private bool OnEditDeleteChartColorCommand( CommandContext cc )
        {
            if( cc.InUpdate )
            {
                // Delete is enabled only while at least one row is selected.
                cc.Enabled = ( mColors.SelectedRows.Count > 0 );
                return true;
            }

            if( UA.ConfirmYesNo( "Are you sure you want to remove the selected colors?" ) )
            {
                // Rows are removed after the confirm only, but labels are renumbered either way,
                // so remaining rows stay numbered 1..n without gaps.
                foreach( DataGridViewRow row in mColors.SelectedRows )
                {
                    mColors.Rows.Remove( row );
                }
            }
            UpdateRowText();

            return true;
        }
        #endregion Command Handlers

        /// <summary>
        /// Rebuilds the colour list from the grid in row order; a cell that does not parse becomes
        /// Color.Transparent rather than being dropped.
        /// </summary>
        protected override void OnAcceptInput( EventArgs e )
        {
            CustomColors colors = new CustomColors();
            foreach( DataGridViewRow row in mColors.Rows )
            {
                // A cell value that is not a string becomes null through 'as' and is passed to
                // ParseColor with Transparent as fallback.
                colors.Add( ParseColor( row.Cells[mColorIndex].Value as string, Color.Transparent ) );
            }

            Editor editor = Caller as Editor;
            // The ';'-separated string is reversed before saving so that a later load, which
            // inserts in reverse, shows the rows in the same order.
            StringList colorList = new StringList( colors.ToString(), ';' );

            // insertion is reversed so we need to reverse the list of strings before saving to the registry
            colorList.Reverse();

            // Written under the same key that LoadColors reads.
            editor.Registry.Set( "ChartColors", colorList.ToString() );
        }

        /// <summary>
        /// Both the update pass and the run reach the handlers through here; other commands go to
        /// the base dialog.
        /// </summary>
        public override bool OnCommand( CommandContext cc )
        {
            if( cc.Command is EditAddChartColorCommand )
            {
                return OnEditAddChartColorCommand( cc );
            }
            else if( cc.Command is EditDeleteChartColorCommand )
            {
                return OnEditDeleteChartColorCommand( cc );
            }
            return base.OnCommand( cc );
        }

        protected override void OnDialogInit( EventArgs e )
        {
            base.OnDialogInit( e );
            // Must run before LoadColors, which creates cells from the grid's columns and writes
            // to them by the two indexes.
            SetupGridView();

            // In preview mode only the empty grid is built and no registry colours are loaded.
            if( !PreviewMode )
            {
                LoadColors();
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// OK and Cancel carry DialogResult values and are set as AcceptButton and CancelButton, so
        /// Enter and Escape act as those buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.mColors = new CustomDataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.customToolStrip1 = new CustomToolStrip();
            this.mCancel = new System.Windows.Forms.Button();
            this.mOK = new System.Windows.Forms.Button();
            ( (System.ComponentModel.ISupportInitialize)( this.mColors ) ).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mColors
            // 
            this.mColors.AllowUserToAddRows = false;
            this.mColors.AllowUserToDeleteRows = false;
            this.mColors.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left )
                | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.mColors.AutoCommitCheckBoxes = false;
            this.mColors.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
            this.mColors.AutoSaveSettings = true;
            this.mColors.AutoSelectOnRightClick = true;
            this.mColors.BackgroundColor = System.Drawing.Color.White;
            this.mColors.BorderColor = System.Drawing.Color.DarkGray;
            this.mColors.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mColors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mColors.DisplayRowIndeces = false;
            this.mColors.FindAndReplaceStartCell = null;
            this.mColors.HandleClipboardCommands = true;
            this.mColors.ListValueColumn = null;
            this.mColors.Location = new System.Drawing.Point( 6, 50 );
            this.mColors.Name = "mColors";
            this.mColors.NextFindAndReplaceable = null;
            this.mColors.ReadOnly = true;
            this.mColors.RemoveRowsOnDelete = false;
            this.mColors.RemoveSelectedRowsOnDelete = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Far;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.mColors.RowIndexFormat = stringFormat1;
            this.mColors.RowIndexFormatRightMargin = 5;
            this.mColors.SaveColumnOrder = true;
            this.mColors.SaveUniqueColumnOrder = true;
            this.mColors.ShowColumnHeaderContextMenu = false;
            this.mColors.Size = new System.Drawing.Size( 432, 159 );
            this.mColors.SupportsFind = false;
            this.mColors.SupportsReplace = false;
            this.mColors.SyncXml = false;
            this.mColors.SyncXmlChild = "Node";
            this.mColors.SyncXmlFromChildValues = false;
            this.mColors.SyncXmlRoot = "Root";
            this.mColors.TabIndex = 0;
            this.mColors.UpdateSelectedCheckBoxesInBulk = false;
            this.mColors.WithinInit = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left )
                | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBox1.Controls.Add( this.customToolStrip1 );
            this.groupBox1.Controls.Add( this.mColors );
            this.groupBox1.Location = new System.Drawing.Point( 12, 12 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 444, 215 );
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Colors";
            // 
            // customToolStrip1
            // 
            this.customToolStrip1.Closeable = true;
            this.customToolStrip1.ForceButtonLabels = false;
            this.customToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.customToolStrip1.Location = new System.Drawing.Point( 3, 16 );
            this.customToolStrip1.Name = "customToolStrip1";
            this.customToolStrip1.PreferredItemDisplayStyle = null;
            this.customToolStrip1.Size = new System.Drawing.Size( 438, 25 );
            this.customToolStrip1.StretchLastCombo = false;
            this.customToolStrip1.TabIndex = 1;
            this.customToolStrip1.Text = "customToolStrip1";
            // 
            // mCancel
            // 
            this.mCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.mCancel.AutoEllipsis = true;
            this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancel.Location = new System.Drawing.Point( 381, 246 );
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size( 75, 23 );
            this.mCancel.TabIndex = 103;
            this.mCancel.Text = "Cancel";
            // 
            // mOK
            // 
            this.mOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.mOK.AutoEllipsis = true;
            this.mOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOK.Location = new System.Drawing.Point( 300, 246 );
            this.mOK.Name = "mOK";
            this.mOK.Size = new System.Drawing.Size( 75, 23 );
            this.mOK.TabIndex = 102;
            this.mOK.Text = "OK";
            // 
            // ChartOptionsDialog
            // 
            this.AcceptButton = this.mOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.mCancel;
            this.ClientSize = new System.Drawing.Size( 468, 281 );
            this.Controls.Add( this.mCancel );
            this.Controls.Add( this.mOK );
            this.Controls.Add( this.groupBox1 );
            this.MinimumSize = new System.Drawing.Size( 484, 319 );
            this.Name = "ChartOptionsDialog";
            this.Text = "Chart Options";
            ( (System.ComponentModel.ISupportInitialize)( this.mColors ) ).EndInit();
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            this.ResumeLayout( false );
        }

        #endregion
    }
}
