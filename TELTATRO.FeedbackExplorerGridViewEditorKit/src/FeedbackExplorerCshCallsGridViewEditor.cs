/*
 * Lists the context-sensitive help IDs that have been called, with their topic path, title and
 * call count, from data downloaded from a Feedback Server. BeginLoadProject downloads the counts
 * for the project and the current date range, LoadNode converts each XML attribute to its column's
 * value type, and LoadColumns makes the call count the default chart value and the CSH ID the
 * default legend, both overridable from the registry. The properties command opens the topic at
 * each selected row's Path. A reset command, which needs server API version 2, resets the counts
 * for the selected IDs and then reloads.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlStylesKit;
using TELTATRO.LiveHelpKeyKit;
using TELTATRO.IndexingKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

using Client.Service.FeedbackExplorer;


namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
	/// <summary>
	/// Grid editor for CSH call counts; it plugs into the base editor's load, chart and command
	/// flow through the overrides below.
	/// </summary>
	public class FeedbackExplorerCshCallsGridViewEditor : FeedbackExplorerGridViewEditor
	{
		public FeedbackExplorerCshCallsGridViewEditor()
			: base()
		{
			HelpSystemCSHID = "CSH_Help_Calls_Window";
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public override void Init()
		{
			base.Init();
		}

		protected override void InitInfoBar()
		{
			InfoBar.InfoText = S.Get(113, "This view lists all context-sensitive help identifiers in the help system that have been invoked at least once.");
		}

		/// <summary>
		/// Same conversion as the browser statistics grid: each cell is read from the attribute
		/// named after its column, with -1, 0, DateTime.MinValue or an empty string when the
		/// attribute is missing.
		/// </summary>
		protected override void LoadNode(XmlNode node, DataGridViewRow row)
		{
			foreach (DataGridViewColumn col in row.DataGridView.Columns)
			{
				if (col.ValueType == typeof(System.Int32))
					row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeInt(node, col.Name, -1);
				else if (col.ValueType == typeof(System.Double))
					row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeDouble(node, col.Name, 0.0);
				else if (col.ValueType == typeof(System.Single))
					row.Cells[col.Name].Value = (float)XmlNodeWrapper.GetAttributeDouble(node, col.Name, 0.0);
				else if (col.ValueType == typeof(System.Decimal))
					row.Cells[col.Name].Value = (decimal)XmlNodeWrapper.GetAttributeDouble(node, col.Name, 0.0);
				else if (col.ValueType == typeof(System.DateTime))
					row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeDateTime(node, col.Name, DateTime.MinValue);
				else
					row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeString(node, col.Name, "");
			}
		}

		protected override string ChartAxisXTitle
		{
			get { return S.Get(114, "CSH ID"); }
		}

		protected override string ChartAxisXValueColumn
		{
			get
			{
				// Falls back to the CSHID column as legend so index 0 always exists; this getter
				// changes the grid's legend list when it is empty.
				if (GridView.LegendColumns.Count == 0)
					GridView.LegendColumns.Add("CSHID");

				return GridView.LegendColumns[0];
			}
		}

		public override string RegistryRoot
		{
			get { return "FeedbackExplorerCshCallsGridViewEditor"; }
		}

		public override string TypeLabel
		{
			get { return S.Get(112, "CSH Calls"); }
		}

		public override bool CanSendToCharting
		{
			get { return true; }
		}

		protected override void SortOnOpened()
		{
			// Puts the most-called IDs first; it depends on the "CshCallCount" column created in
			// LoadColumns.
			GridView.Sort(GridView.Columns["CshCallCount"], ListSortDirection.Descending);
		}

		protected override void LoadColumns(GridViewPaneView view)
		{
			string chartingColumn = string.Empty;
			string chartingLegend = string.Empty;

			// Grid view columns
			DataGridViewColumn column;

			DataGridViewCellStyle cshidCellStyle = new DataGridViewCellStyle();
			column = new DataGridViewTextBoxColumn() 
			{
				DefaultCellStyle = cshidCellStyle,
				HeaderText = S.Get(114, "CSH ID"),
				Name = "CSHID", 
				Resizable = DataGridViewTriState.True, 
				AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
				ReadOnly = true,
			};

			view.Columns.Add(column);

			// Exclude from charting and graphing
			view.UnGraphableColumns.Add(column.Name);
			// CSHID is the default legend, labelling chart entries by help ID.
			chartingLegend = column.Name;

            DataGridViewCellStyle pathCellStyle = new DataGridViewCellStyle();
			column = new DataGridViewTextBoxColumn() 
			{
				DefaultCellStyle = pathCellStyle,
				HeaderText = S.Get(63, "Path"),
				Name = "Path",
				Resizable = DataGridViewTriState.True,
				AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
				ReadOnly = true,
				Width = 300
			};

			view.Columns.Add(column);

			// Exclude from charting and graphing
			view.UnGraphableColumns.Add(column.Name);

			DataGridViewCellStyle titleCellStyle = new DataGridViewCellStyle();
			column = new DataGridViewTextBoxColumn() 
			{
				DefaultCellStyle = titleCellStyle,
				HeaderText = "Title",
				Name = "Title",
				Resizable = DataGridViewTriState.True,
				AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
				ReadOnly = true,
				Width = 200
			};

			view.Columns.Add(column);

			// Exclude from charting and graphing
			view.UnGraphableColumns.Add(column.Name);

			DataGridViewCellStyle cshcallsCellStyle = new DataGridViewCellStyle();
			column = new DataGridViewTextBoxColumn() 
			{
				DefaultCellStyle = cshcallsCellStyle,
				HeaderText = S.Get(116, "Call Count"),
				Name = "CshCallCount", 
				Resizable = DataGridViewTriState.True, 
				AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
				ValueType = typeof(System.Int32),
				ReadOnly = true,
			};

			view.Columns.Add(column);

			// Exclude from legend
			view.NonLegendColumns.Add(column.Name);

			// The call count is the only column not marked ungraphable, and it is the default
			// charted value.
			chartingColumn = column.Name;

			LoadFillerColumn(view);

			// Pull the charting columns from the registry
			ChartColumn = Registry.GetString("ChartColumn", chartingColumn);
			// Registry settings override the defaults chosen above.
			ChartLegend = Registry.GetString("ChartLegend", chartingLegend);

			// Add the columns to the view
			view.GraphColumns = new StringList(ChartColumn);
			view.LegendColumns = new StringList(ChartLegend);
		}

		public override void BeginLoadProject()
		{
			base.BeginLoadProject();

			// Without a project the view is emptied and no download is started.
			if (mProject == null)
			{
				LoadEmpty();
				return;
			}

            IUrl url = mProject.CreateServiceUrlSecure();

			// The download covers only the from/to date range currently set on the editor.
			BeginDownloadDocument(new GetCshCallsCustomBackgroundWorker(ExecContext, url, mProject.LiveHelpKey, mFromDateTimeFilter, mToDateTimeFilter));
		}

		protected override bool OnEditPropertiesCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                // Enabled only when a project is loaded and the selection is not empty.
                cc.Enabled = mProject != null && GridView.Selection.Count > 0;
                return true;
            }

			// The selection rows here are XML nodes, so the topic path is read from each node's
			// Path attribute, not from a grid cell.
			foreach (XmlNode row in GridView.Selection.Rows)
			{
                string path = XmlNodeWrapper.GetAttributeString(row, "Path", null);

                // Display properties for selected node, but we need to change the openas type
                // so that the properties display is correct.  If we don't the call logs display will
                // open.
                Url url = new Url(path);
                url.OpenAs = "lhtopic";
                // The project travels in the URL's Tag so the opened topic editor knows which
                // project it belongs to.
                url.Tag = mProject;
                // One contained editor is opened for each selected row.
                RootEditor.OpenContainedEditor(url);
			}

			return true;
		}

        protected override void BuildStandardToolStripItems(ToolStrip strip)
        {
            base.BuildStandardToolStripItems(strip);
            Command.AddSeparatorTo(strip);
            // Adds the CSH reset command after the standard toolbar items, behind a separator.
            new EditResetCshCallCountsCommand().AddTo(this, strip);
        }

		protected override void BuildContextMenu(ToolStrip strip)
		{
			if (EnableInfoBar)
				new ViewToggleShowInfoBarCommand().AddTo(this, strip);   // All editors have these two commands

			new ViewRefreshCommand().AddTo(this, strip);
            new FileExportToCSVCommand().AddTo(this, strip);			
			
			// The charting picker appears only when charting is supported here and in the root
			// editor and the brand is the CE edition.
			if (CanSendToCharting && RootEditor.SupportsCharting && Branding.Name == Brand.FeedbackExplorerCE)
			{
				Command.AddSeparatorTo(strip);
				new MiscSelectChartingColumnCommand().AddTo(this, strip);
			}
			
			// Properties comes last and only when CanRunProperties allows it.
			if (CanRunProperties)
			{
				Command.AddSeparatorTo(strip);
				new EditPropertiesCommand().AddTo(this, strip);
			}
		}

        #region EditResetCshCallCountsCommand


        private bool OnEditResetCshCallCountsCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                // In the update pass the command needs a project and at least one selected grid
                // row.
                cc.Enabled = (mProject != null && GridView.SelectedRows.Count > 0);

                // A server older than API version 2 disables the reset and explains why in the
                // tooltip; with no current file only the rule above applies.
                if (FeedbackExplorerFile.CurrentFile != null
                    && FeedbackExplorerFile.CurrentFile.ServerVersion < 2) // API version 2 required
                {
                    cc.Enabled = false;
                    cc.ToolTipText = cc.Command.ToolTipText + " " + S.Get(85, "(not supported by current Feedback Server)");
                }

                return true;
            }

            if (!UA.ConfirmYesNo(S.Get(86, "Are you sure you want to permanently reset the CSH call count data for the selected CSH IDs?")))
            {
                // A "no" answer aborts the command but still reports it as handled.
                cc.Aborted = true;
                return true;
            }

            // The text of each selected row's CSHID cell is collected, so only the selected IDs
            // are sent for reset.
            List<string> cshIDs = new List<string>();
            foreach (DataGridViewRow row in GridView.SelectedRows)
            {
				cshIDs.Add(row.Cells["CSHID"].Value.ToString());
			}

            // The worker sends the ID list with the project's help key while the progress dialog
            // runs it; both are disposed afterwards.
            using (ResetCshCallCountsCustomBackgroundWorker worker = new ResetCshCallCountsCustomBackgroundWorker(ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, cshIDs))
            {
                using (ThreadProgressDialog pd = new ThreadProgressDialog())
                {
                    pd.InitLocalizedStrings();
                    pd.Text = S.Get(87, "Communicating with the Feedback Server...");
                    pd.BackgroundWorker = worker;
                    pd.Run(this);
                }
            }

            // Reloads so the reset counts show in the grid.
            BeginLoadProject();
            return true;
        }

 
		public override bool OnCommand(CommandContext cc)
		{
			// The reset command is routed to the private handler above; all other commands go to
			// the base class.
			if (cc.Command is EditResetCshCallCountsCommand)
				return OnEditResetCshCallCountsCommand(cc);

			return base.OnCommand(cc);
		}

        #endregion
	}
}
