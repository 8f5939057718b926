/*
 * Shows per-operating-system view statistics from the Feedback Server in a read-only grid that can
 * be charted as a pie. LoadColumns builds the OperatingSystem, ViewCount and ViewPercentage
 * columns and picks the chart and legend columns. BeginLoadProject downloads the data with the
 * current date filters, LoadNode fills each row from an XML node by column type, and SortOnOpened
 * orders the rows by view count. A reset command asks for confirmation, clears the statistics on
 * the server inside a progress dialog and then reloads.
 */
namespace TELTATRO.FeedbackExplorerGridViewEditorKit {
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using TELTATRO.AppKit;
	using TELTATRO.CoreKit;
	using TELTATRO.GridViewEditorKit;
	using TELTATRO.FeedbackExplorerMdiEditorApi;
	using System.Xml;
	using TELTATRO.XmlKit;
	using Client.Service.FeedbackExplorer;
	using System.Windows.Forms.DataVisualization.Charting;
	using System.Data;

	/// <summary>
	/// Summary description for FeedbackExplorerOSStatisticsGridViewEditor.
	/// </summary>
	public class FeedbackExplorerOSStatisticsGridViewEditor : FeedbackExplorerGridViewEditor {

		#region Construction

		public FeedbackExplorerOSStatisticsGridViewEditor()
			: base() {
			this.HelpSystemCSHID = "Operating_System_Statistics_Window";
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		public override void Init() {
			base.Init();
		}

		#endregion

		#region Overrides

		protected override void InitInfoBar() {
			base.InfoBar.InfoText = S.Get(73, "This view lets you see which operating systems are being used to view your online output.");
		}

		public override string RegistryRoot {
			get {
				return "FeedbackExplorerOSStatisticsGridViewEditor";
			}
		}

		public override string TypeLabel {
			get {
				return S.Get(31, "Operating Systems");
			}
		}

		public override bool CanSendToCharting {
			get {
				return true;
			}
		}

		protected override SeriesChartType ChartDefaultType {
			get {
				return SeriesChartType.Pie;
			}
		}

		protected override string ChartAxisXTitle {
			get { return S.Get(72, "Operating System Name"); }
		}

		protected override string ChartAxisXValueColumn {
			get {
				// Falls back to the OperatingSystem column when no legend column is set. The
				// getter adds that column to LegendColumns as a side effect, so later reads see it
				// too.
				if (GridView.LegendColumns.Count == 0) {
					GridView.LegendColumns.Add("OperatingSystem");
				}
				return GridView.LegendColumns[0];
			}
		}

		public override bool CanRunProperties {
			get {
				return false;
			}
		}

		/// <summary>
		/// Load a row from a data node.
		/// </summary>
		/// <param name="node">The data node.</param>
		/// <param name="row">The row to fill.</param>
		protected override void LoadNode(XmlNode node, DataGridViewRow row) {
			// Each cell is read from the node attribute with the same name as its column and
			// parsed by the column's ValueType. Missing ints become -1, missing numbers 0 and
			// missing dates DateTime.MinValue. OperatingSystem sets no ValueType, so it takes the
			// string branch with an empty-string default.
			foreach (DataGridViewColumn c in row.DataGridView.Columns) {
				if (c.ValueType == typeof(int)) {
					row.Cells[c.Name].Value = node.GetAttributeInt(c.Name, -1);
				} else if (c.ValueType == typeof(double)) {
					row.Cells[c.Name].Value = node.GetAttributeDouble(c.Name, 0);
				} else if (c.ValueType == typeof(float)) {
					// ViewPercentage is a float column, so the double is narrowed to match its
					// ValueType.
					row.Cells[c.Name].Value = (float) node.GetAttributeDouble(c.Name, 0);
				} else if (c.ValueType == typeof(decimal)) {
					row.Cells[c.Name].Value = (decimal) node.GetAttributeDouble(c.Name, 0);
				} else if (c.ValueType == typeof(DateTime)) {
					row.Cells[c.Name].Value = node.GetAttributeDateTime(c.Name, DateTime.MinValue);
				} else {
					row.Cells[c.Name].Value = node.GetAttributeString(c.Name, "");
				}
			}
		}

		/// <summary>
		/// Gets the column or columns the view should be sorted on when the data is first loaded.
		/// </summary>
		protected override void SortOnOpened() {
			// Depends on LoadColumns having created the ViewCount column.
			GridView.Sort(GridView.Columns["ViewCount"], ListSortDirection.Descending);
		}

		/// <summary>
		/// Loads and initializes columns and sets some general formatting for the data view.
		/// </summary>
		/// <param name="view">The view to initialize</param>
		protected override void LoadColumns(GridViewPaneView view) {
			string chartColumnName;
			string legendColumnName;

			chartColumnName = string.Empty;
			legendColumnName = string.Empty;

			//
			// Common
			//

			DataGridViewCellStyle osCellStyle;
			DataGridViewTextBoxColumn osCol;
			osCellStyle = new DataGridViewCellStyle();
			osCol = new DataGridViewTextBoxColumn();
			osCol.DefaultCellStyle = osCellStyle;
			osCol.HeaderText = S.Get(74, "Operating System");
			osCol.Name = "OperatingSystem";
			osCol.Resizable = DataGridViewTriState.True;
			osCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			osCol.ReadOnly = true;
			view.Columns.Add(osCol);
			// The OS name is text, so it serves as a legend entry and is excluded from the
			// graphable columns.
			view.UnGraphableColumns.Add(osCol.Name);
			view.LegendColumns.Add(osCol.Name);
			legendColumnName = osCol.Name;

			DataGridViewCellStyle totalCountCellStyle;
			DataGridViewTextBoxColumn totalCountCol;
			totalCountCellStyle = new DataGridViewCellStyle();
			totalCountCol = new DataGridViewTextBoxColumn();
			totalCountCol.DefaultCellStyle = totalCountCellStyle;
			totalCountCol.HeaderText = S.Get(64, "View Count");
			totalCountCol.Name = "ViewCount";
			totalCountCol.Resizable = DataGridViewTriState.True;
			totalCountCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			totalCountCol.ValueType = typeof(int);
			totalCountCol.ReadOnly = true;
			view.Columns.Add(totalCountCol);
			view.NonLegendColumns.Add(totalCountCol.Name);

			DataGridViewCellStyle percentCellStyle;
			DataGridViewTextBoxColumn percentCol;
			percentCellStyle = new DataGridViewCellStyle();
			percentCol = new DataGridViewTextBoxColumn();
			percentCol.DefaultCellStyle = percentCellStyle;
			percentCol.HeaderText = S.Get(41, "View Percentage");
			percentCol.Name = "ViewPercentage";
			percentCol.Resizable = DataGridViewTriState.True;
			percentCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			percentCol.ValueType = typeof(float);
			percentCol.ReadOnly = true;
			percentCol.Tag = "percent";
			view.Columns.Add(percentCol);
			view.NonLegendColumns.Add(percentCol.Name);
			// ViewPercentage is the default value charted against the OS legend.
			chartColumnName = percentCol.Name;

			//
			// Fill
			//

			LoadFillerColumn(view);

			//
			// chartColumnName is for the graph column, if any is saved in the registry
			// legendColumnName is for the legend column, if any is saved in the registry
			//

			ChartColumn = Registry.GetString("ChartColumn", chartColumnName);
			ChartLegend = Registry.GetString("ChartLegend", legendColumnName);
			// Both lists are replaced with a single entry each, which discards the LegendColumns
			// entry added above.
			view.GraphColumns = new StringList(ChartColumn);
			view.LegendColumns = new StringList(ChartLegend);
		}

		/// <summary>
		/// Requests that the project load itself into this file
		/// </summary>
		public override void BeginLoadProject() {
			base.BeginLoadProject();

			// Without a project there is nothing to query, so an empty view is shown and no
			// download starts.
			if (this.mProject == null) {
				LoadEmpty();
				return;
			}

			// The worker gets the secure service URL, the project's key and both date filter
			// bounds, either of which may be null.
			BeginDownloadDocument(new GetOSStatisticsCustomBackgroundWorker(ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, this.mFromDateTimeFilter, this.mToDateTimeFilter));
		}

		#endregion

		/// <summary>
		/// Reports the properties command as handled without doing anything, which matches
		/// CanRunProperties returning false.
		/// </summary>
		protected override bool OnEditPropertiesCommand(CommandContext cc) {
			return true;
		}

		protected override void BuildStandardToolStripItems(ToolStrip strip) {
			base.BuildStandardToolStripItems(strip);

			Command.AddSeparatorTo(strip);

			new EditResetOperatingSystemStatisticsCommand().AddTo(this, strip);
		}

		protected override void BuildContextMenu(ToolStrip strip) {
			// The context menu does not call the base builder, so every entry it offers is added
			// here.
			if (base.EnableInfoBar) {
				new ViewToggleShowInfoBarCommand().AddTo(this, strip);
			}

			new ViewRefreshCommand().AddTo(this, strip);

			//
			// Export to CSV
			//

			new FileExportToCSVCommand().AddTo(this, strip);

			//
			// Select Graph Column
			//

			if (this.CanSendToCharting && this.RootEditor.SupportsCharting && Branding.Name == Brand.FeedbackExplorer) {
				// Column selection for charting appears only when this view, its root editor and
				// the Feedback Explorer brand all allow charting.
				Command.AddSeparatorTo(strip);
				new MiscSelectChartingColumnCommand().AddTo(this, strip);
			}

			//
			// Properties
			//

			if (this.CanRunProperties) {
				Command.AddSeparatorTo(strip);
				new EditPropertiesCommand().AddTo(this, strip);
			}
		}

		public override bool OnCommand(CommandContext cc) {
			// Only the reset command is handled here, and every other command goes to the base
			// editor.
			if (cc.Command is EditResetOperatingSystemStatisticsCommand) {
				return this.OnEditResetOperatingSystemStatisticsCommand(cc);
			} else {
				return base.OnCommand(cc);
			}
		}

		private bool OnEditResetOperatingSystemStatisticsCommand(CommandContext cc) {
			// During the update pass the command is enabled only with a loaded project and at
			// least one selected row. It is disabled, with an explanatory tooltip, when the server
			// reports a version below 4.
			if (cc.InUpdate) {
				cc.Enabled = this.mProject != null && GridView.SelectedRows.Count > 0;

				if (FeedbackExplorerFile.CurrentFile != null && FeedbackExplorerFile.CurrentFile.ServerVersion < 4) {
					cc.Enabled = false;
					cc.ToolTipText = cc.Command.ToolTipText + " " + S.Get(85, "(not supported by current Feedback Server)");
				}

				return true;
			}

			// Declining marks the command aborted but still returns true, so the command counts as
			// handled.
			if (this.UA.ConfirmYesNo("Are you sure you want to permanently reset the operating system data for your help system?") == false) {
				cc.Aborted = true;
				return true;
			}

			// The progress dialog runs the reset worker, and the using blocks dispose both once
			// Run returns.
			using (var w = new EditResetOperatingSystemStatisticsBackgroundWorker(ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey)) {
				using (ThreadProgressDialog d = new ThreadProgressDialog()) {
					d.InitLocalizedStrings();
					d.Text = S.Get(87, "Communicating with the Feedback Server...");
					d.BackgroundWorker = w;
					d.Run(this);
				}
			}

			// Reloads so the grid shows the server's data after the reset.
			BeginLoadProject();

			return true;
		}
	}
}
