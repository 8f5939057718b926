namespace TELTATRO.FeedbackExplorerGridViewEditorKit {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;
	using System.Xml;
	using TELTATRO.AppKit;
	using TELTATRO.CoreKit;
	using TELTATRO.FeedbackExplorerMdiEditorApi;
	using TELTATRO.GridViewEditorKit;
	using TELTATRO.LiveHelpKeyKit;
	using TELTATRO.XmlKit;
	using Client.Service.FeedbackExplorer;

	/// <summary>
	/// Summary description for FeedbackExplorerTopicRatingsGridViewEditor.
	/// </summary>
	public class FeedbackExplorerTopicRatingsGridViewEditor : FeedbackExplorerGridViewEditor {

		#region Construction

		/// <summary>
		/// Topic ratings view: the rating values form the X axis and the per-rating counts form the
		/// plotted series.
		/// </summary>
		public FeedbackExplorerTopicRatingsGridViewEditor()
			: base() {
			this.HelpSystemCSHID = "Topic_View_Window";
			this.SupportsCharting = true;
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
		}

		public override string RegistryRoot {
			get {
				return "FeedbackExplorerTopicRatingsGridViewEditor";
			}
		}

		public override string TypeLabel {
			get {
				return S.Get(36, "Topic Ratings");
			}
		}

		public override bool DisplaysTopic {
			get {
				return true;
			}
		}

		public override bool CanRunProperties {
			get {
				return false;
			}
		}

		public override bool CanSendToCharting {
			get {
				return true;
			}
		}

		/// <summary>
		/// Load a row from a data node.
		/// </summary>
		/// <param name="node">The data node.</param>
		/// <param name="row">The row to fill.</param>
		protected override void LoadNode(XmlNode node, DataGridViewRow row) {
			foreach (DataGridViewColumn c in row.DataGridView.Columns) {
				if (c.Name == "Rating" || c.Name == "RatingCount") {
					// Rating and its count are read as ints with -1 when missing, so the integer
					// sort and chart axis keep working. Every other column is read as a string.
					row.Cells[c.Name].Value = node.GetAttributeInt(c.Name, -1);
				} else {
					row.Cells[c.Name].Value = node.GetAttributeString(c.Name, "");
				}
			}
		}

		/// <summary>
		/// Gets the column or columns the view should be sorted on when the data is first loaded.
		/// </summary>
		protected override void SortOnOpened() {
			GridView.Sort(GridView.Columns["Rating"], ListSortDirection.Descending);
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

			DataGridViewCellStyle ratingCellStyle;
			DataGridViewTextBoxColumn ratingCol;
			ratingCellStyle = new DataGridViewCellStyle();
			ratingCol = new DataGridViewTextBoxColumn();
			ratingCol.DefaultCellStyle = ratingCellStyle;
			ratingCol.HeaderText = S.Get(11, "Rating");
			ratingCol.Name = "Rating";
			ratingCol.Resizable = DataGridViewTriState.True;
			ratingCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			ratingCol.ValueType = typeof(int);
			ratingCol.ReadOnly = true;
			view.Columns.Add(ratingCol);
			// The rating is the legend and X value, so it is kept out of the graphable columns;
			// RatingCount is the default graph column.
			view.UnGraphableColumns.Add(ratingCol.Name);
			legendColumnName = ratingCol.Name;

			DataGridViewCellStyle ratingCountCellStyle;
			DataGridViewTextBoxColumn ratingCountCol;
			ratingCountCellStyle = new DataGridViewCellStyle();
			ratingCountCol = new DataGridViewTextBoxColumn();
			ratingCountCol.DefaultCellStyle = ratingCountCellStyle;
			ratingCountCol.HeaderText = S.Get(94, "Rating Count");
			ratingCountCol.Name = "RatingCount";
			ratingCountCol.Resizable = DataGridViewTriState.True;
			ratingCountCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			ratingCountCol.ValueType = typeof(int);
			ratingCountCol.ReadOnly = true;
			view.Columns.Add(ratingCountCol);
			view.NonLegendColumns.Add(ratingCountCol.Name);
			chartColumnName = ratingCountCol.Name;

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
			view.GraphColumns = new StringList(ChartColumn);
			view.LegendColumns = new StringList(ChartLegend);
		}

		/// <summary>
		/// Requests that the project load itself into this file
		/// </summary>
		public override void BeginLoadProject() {
			base.BeginLoadProject();

			if (this.mProject == null) {
				LoadEmpty();
				return;
			}

			// The current topic is taken on every load, but an explicitly set mTopic still wins
			// below.
			this.mAutoTopic = FeedbackExplorerFile.CurrentTopic;
			// With neither an explicit nor a current topic there is nothing to query, so the empty
			// note is shown instead.
			if (this.mTopic == null && FeedbackExplorerFile.CurrentTopic == null) {
				LoadEmpty();
				return;
			}

			string topic;
			topic = this.mTopic ?? this.mAutoTopic;

			BeginDownloadDocument(new GetTopicRatingsCustomBackgroundWorker(ExecContext, mProject.CreateServiceUrl(), topic, this.mFromDateTimeFilter, this.mToDateTimeFilter));
		}

		/// <summary>
		/// Actually swap the document.
		/// </summary>
		/// <param name="w">The worker holding the downloaded document</param>
		protected override void OpenDownloadedDocument(CustomBackgroundWorker w) {
			// Servers at version 3 or later send one node per rating value with its count already
			// set, so the base loader is enough.
			if (FeedbackExplorerFile.CurrentFile.ServerVersion >= 3) {
				base.OpenDownloadedDocument(w);
				return;
			}

			//
			// Open the old doc
			//

			XmlDocument old;
			// Kept only to decide below whether to keep the user's current sort or to apply the
			// default one.
			old = this.Document;

			this.Document = ((OpenXmlDocumentCustomBackgroundWorker)w).Document;

			Dictionary<int, int> rateDic;
			rateDic = new Dictionary<int, int>();

			int rating;
			// Older servers send one node per individual rating, so they are tallied here by
			// value. A node with no Rating attribute is counted under -1.
			foreach (XmlNode n in this.Document.DocumentElement.ChildNodes) {
				rating = n.GetAttributeInt("Rating", -1);
				if (rateDic.ContainsKey(rating)) {
					rateDic[rating] += 1;
				} else {
					rateDic[rating] = 1;
				}
			}

			XmlDocument nwDoc;
			nwDoc = new XmlDocument();
			nwDoc.InnerXml = "<LiveHelpTopicRatings />";
			XmlNode nwDocElement;
			nwDocElement = nwDoc.DocumentElement;

			XmlNode nwNode;
			// Builds the same shape a newer server would send, one Rating node per distinct value
			// with its RatingCount. For example, raw ratings 100, 100 and 40 become (100, 2) and
			// (40, 1). The order follows the dictionary, so sorting is left to the grid.
			foreach (KeyValuePair<int, int> c in rateDic) {
				nwNode = nwDocElement.AddChild("Rating");
				nwNode.SetAttribute("Rating", c.Key);
				nwNode.SetAttribute("RatingCount", c.Value);
			}

			// The tallied document replaces the downloaded one before LoadData, so the rows read
			// RatingCount instead of raw ratings.
			this.Document = nwDoc;
			this.LoadData();

			// A reload keeps the sort the user chose; the first load falls back to SortOnOpened.
			if (old != null) {
				GridView.Resort();
			} else {
				this.SortOnOpened();
			}

			CommandRouter.UpdateUI(this);
		}

		protected override void LoadEmptyNote() {
			this.LoadNoTopicNote();
		}

		protected override bool OnFileCloseCommand(CommandContext cc) {
			if (this.ParentEditor == null) {
				return false;
			} else if (cc.InUpdate) {
				cc.Enabled = this.CanClose;
				return true;
			} else {
				// A refused close aborts the command, and the command still counts as handled.
				cc.Aborted = this.ParentEditor.PerformClose() == false;
				return true;
			}
		}

		protected override string ChartAxisXTitle {
			get { return S.Get(11, "Rating"); }
		}
		protected override string ChartAxisXValueColumn {
			get { return "Rating"; }
		}
		/// <summary>
		/// The axis is fixed at 0 to 120 with ticks every 20, so ratings outside that range fall
		/// off the chart.
		/// </summary>
		protected override double? ChartAxisXInterval {
			get { return 20; }
		}
		protected override double? ChartAxisXMinimum {
			get { return 0; }
		}
		protected override double? ChartAxisXMaximum {
			get { return 120; }
		}

		protected override string ComputeChartTitle() {
			if (this.ParentEditor != null) {
				// The title names the file open in the parent editor when there is one.
				return string.Format("{0} for {1}", base.ComputeChartTitle(), this.ParentEditor.CurrentUrl.GetFileNameAndExtension());
			} else {
				return base.ComputeChartTitle();
			}
		}

		#endregion
		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			this.GridView.Focus();
		}

		protected override void BuildStandardToolStripItems(ToolStrip strip) {
			base.BuildStandardToolStripItems(strip);

			new FileExportToCSVCommand().AddTo(this, strip);

			Command.AddSeparatorTo(strip);

			new EditDeleteTopicRatingsCommand().AddTo(this, strip);
		}
	}
}
