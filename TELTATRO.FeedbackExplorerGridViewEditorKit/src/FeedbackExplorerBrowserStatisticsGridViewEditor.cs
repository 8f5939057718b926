/*
 * Shows how often each browser was used to view online help output, as a grid and a pie chart,
 * from data downloaded from a Feedback Server. BeginLoadProject starts a background download for
 * the project and the current date range, or shows an empty view when there is no project.
 * LoadData then merges the downloaded per-version rows into one row per major.minor browser ID,
 * with a recomputed percentage, before the base class loads the grid, and LoadNode converts each
 * XML attribute to its column's value type. LoadColumns sets the default chart value and legend
 * columns, which registry settings can override. A reset command clears the data on the server and
 * reloads.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlStylesKit;
using TELTATRO.LiveHelpKeyKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

using Client.Service.FeedbackExplorer;


namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
	/// <summary>
	/// Grid editor for browser statistics; the base class drives loading, charting and command
	/// dispatch through the overrides below.
	/// </summary>
	public class FeedbackExplorerBrowserStatisticsGridViewEditor : FeedbackExplorerGridViewEditor
	{
		public FeedbackExplorerBrowserStatisticsGridViewEditor()
			: base()
		{
			HelpSystemCSHID = "Browser_Statistics_Window";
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
			InfoBar.InfoText = S.Get(37, "This view lets you see which browsers are being used to view your online output.");
		}

		/// <summary>
		/// Handles the browser reset command here and passes every other command to the base class.
		/// </summary>
		public override bool OnCommand(CommandContext cc)
		{
			if (cc.Command is EditResetBrowserStatisticsCommand)
				return OnEditResetBrowserStatisticsCommand(cc);

			return base.OnCommand(cc);
		}

		/// <summary>
		/// Fills each cell from the node attribute of the same name as its column, parsed by the
		/// column's ValueType: a missing Int32 becomes -1, a missing Double, Single or Decimal
		/// becomes 0, a missing DateTime becomes DateTime.MinValue, and any other column is read as
		/// a string defaulting to empty. Single and Decimal are read as double and then cast.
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

		protected override SeriesChartType ChartDefaultType
		{
			get { return SeriesChartType.Pie; }
		}

		protected override string ChartAxisXTitle
		{
			get { return S.Get(35, "Browser Name"); }
		}

		protected override string ChartAxisXValueColumn
		{
			get
			{
				// Seeds the legend with BrowserID when it is empty, so index 0 below always
				// exists; note that this getter changes GridView.LegendColumns.
				if (GridView.LegendColumns.Count == 0)
					GridView.LegendColumns.Add("BrowserID");

				return GridView.LegendColumns[0];
			}
		}

		public override string RegistryRoot
		{
			get { return "FeedbackExplorerBrowserStatisticsGridViewEditor"; }
		}

		public override string TypeLabel
		{
			get { return S.Get(10, "Browsers"); }
		}

		public override bool CanSendToCharting
		{
			get { return true; }
		}

		protected override void SortOnOpened()
		{
			// Puts the most-viewed browsers first; it depends on the "ViewCount" column added in
			// LoadColumns.
			GridView.Sort(GridView.Columns["ViewCount"], ListSortDirection.Descending);
		}

		protected override void LoadColumns(GridViewPaneView view)
		{
			string chartingColumn = string.Empty;
			string chartingLegend = string.Empty;

			// Grid view columns
			DataGridViewColumn column;

			DataGridViewCellStyle browserIDCellStyle = new DataGridViewCellStyle();
			column = new DataGridViewTextBoxColumn() 
			{
				DefaultCellStyle = browserIDCellStyle,
				HeaderText = S.Get(35, "Browser Name"),
				Name = "BrowserID", 
				Resizable = DataGridViewTriState.True, 
				AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
				ReadOnly = true,
			};

			view.Columns.Add(column);

			// Exclude from charting and graphing
			view.UnGraphableColumns.Add(column.Name);
			// BrowserID is the default legend, so chart slices are labelled by browser.
			chartingLegend = column.Name;

			DataGridViewCellStyle viewCountCellStyle = new DataGridViewCellStyle();
			column = new DataGridViewTextBoxColumn() 
			{
				DefaultCellStyle = viewCountCellStyle, 
				HeaderText = S.Get(64, "View Count"),
				Name = "ViewCount", 
				Resizable = DataGridViewTriState.True, 
				AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
				ValueType = typeof(System.Int32),
				ReadOnly = true,
			};
		
			view.Columns.Add(column);

			// Exclude from legend
			view.NonLegendColumns.Add(column.Name);

			DataGridViewCellStyle viewPercentageCellStyle = new DataGridViewCellStyle();
			column = new DataGridViewTextBoxColumn() 
			{
				DefaultCellStyle = viewPercentageCellStyle, 
				HeaderText = S.Get(41, "View Percentage"),
				Name = "ViewPercentage", 
				Resizable = DataGridViewTriState.True, 
				AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
				ValueType = typeof(float),
				ReadOnly = true,
				Tag = "percent"
			};

			view.Columns.Add(column);

			// Exclude from legend
			view.NonLegendColumns.Add(column.Name);

            // ViewPercentage is the default charted value, which suits the pie chart type set
            // above.
            chartingColumn = column.Name;

			LoadFillerColumn(view);

			// Pull the charting columns from the registry
			ChartColumn = Registry.GetString("ChartColumn", chartingColumn);
			// The registry values win over these defaults, so a user's chosen chart columns
			// persist between sessions.
			ChartLegend = Registry.GetString("ChartLegend", chartingLegend);

			// Add the columns to the view
			view.GraphColumns = new StringList(ChartColumn);
			view.LegendColumns = new StringList(ChartLegend);
		}

		public override void BeginLoadProject()
		{
			base.BeginLoadProject();

			// With no project there is nothing to download, so the view is cleared and no worker
			// is started.
			if (mProject == null)
			{
				LoadEmpty();
				return;
			}

            IUrl url = mProject.CreateServiceUrlSecure();

			// The worker sends the project's help key and the from/to filters, so the download
			// covers only that date range.
			BeginDownloadDocument(new GetBrowserStatisticsCustomBackgroundWorker(ExecContext, url, mProject.LiveHelpKey, mFromDateTimeFilter, mToDateTimeFilter));
		}

		/// <summary>
		/// Reports the properties command as handled in both the update and execute passes without
		/// doing anything, so the base handling never runs.
		/// </summary>
		protected override bool OnEditPropertiesCommand(CommandContext cc)
		{
			return true;
		}

		public bool OnEditResetBrowserStatisticsCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				// In the update pass the command needs a project and at least one selected row.
				cc.Enabled = (mProject != null && GridView.SelectedRows.Count > 0);

				// A server older than API version 4 disables the command and adds a note to its
				// tooltip; when no current file is set, only the rule above applies.
				if (FeedbackExplorerFile.CurrentFile != null
					&& FeedbackExplorerFile.CurrentFile.ServerVersion < 4) // API version 4 required
				{
					cc.Enabled = false;
					cc.ToolTipText = cc.Command.ToolTipText + " " + S.Get(85, "(not supported by current Feedback Server)");
				}

				return true;
			}

			if (!UA.ConfirmYesNo("Are you sure you want to permanently reset the browser data for your help system?"))
			{
				// Declining the confirmation marks the command as aborted but still reports it as
				// handled.
				cc.Aborted = true;
				return true;
			}

            // The progress dialog runs the reset worker against the secure service URL; both
            // objects are disposed once Run returns.
            using (EditResetBrowserStatisticsBackgroundWorker worker = new EditResetBrowserStatisticsBackgroundWorker(ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey))
            {
                using (ThreadProgressDialog pd = new ThreadProgressDialog())
                {
                    pd.InitLocalizedStrings();
                    pd.Text = S.Get(87, "Communicating with the Feedback Server...");
                    pd.BackgroundWorker = worker;
                    pd.Run(this);
                }
            }

			// Reloads from the server so the grid shows the data after the reset.
			BeginLoadProject();
			return true;
		}

		protected override void LoadSettings()
		{
			base.LoadSettings();
		}

		protected override void LoadData()
		{
			if (RootDataElement != null)
			{
				// Consolidation is skipped when the root carries FilteredData="true"; otherwise
				// every child row is replaced by merged rows.
				if (!XmlNodeWrapper.GetAttributeBool(RootDataElement, "FilteredData", false))
				{
					int totalBrowserViewCount = 0;
					Dictionary<string, int> consolidatedBrowserList = new Dictionary<string, int>();

					// Walks the children backwards because each one is removed inside the loop;
					// walking forwards would skip the node after each removal.
					for (int i = RootDataElement.ChildNodes.Count - 1; i > -1; i--)
					{
						XmlNode node = RootDataElement.ChildNodes[i];

						string browserID = XmlNodeWrapper.GetAttributeString(node, "BrowserID", string.Empty);
						int viewCount = XmlNodeWrapper.GetAttributeInt(node, "ViewCount", 0);
						// Every node's count goes into the total, including nodes with an empty
						// BrowserID, which add to the denominator but get no row of their own.
						totalBrowserViewCount += viewCount;

						var consolidatedBrowserID = string.Empty;

						if (!string.IsNullOrEmpty(browserID))
						{
							// Keeps only the first two dot-separated parts, so "X.12.3" and
							// "X.12.7" both become "X.12" and their counts are summed; an ID with
							// no dot is kept as it is.
							var browserIDVersionArray = browserID.Split('.');
							if (browserIDVersionArray.Length >= 2)
								consolidatedBrowserID = string.Format("{0}.{1}", browserIDVersionArray[0], browserIDVersionArray[1]);
							else
								consolidatedBrowserID = browserID;

							if (!consolidatedBrowserList.ContainsKey(consolidatedBrowserID))
								consolidatedBrowserList.Add(consolidatedBrowserID, viewCount);
							else
								consolidatedBrowserList[consolidatedBrowserID] += viewCount;
						}

						// Remove the node from the grid, since we don't want a break down for browser versions
						RootDataElement.RemoveChild(node);
					}

					foreach (var consolidatedBrowser in consolidatedBrowserList)
					{
						// Add a consolidated browser node
						var consolidatedNode = XmlDocumentWrapper.CreateElement(Document, "BrowserStat");
						XmlNodeWrapper.SetAttribute(consolidatedNode, "BrowserID", consolidatedBrowser.Key);
						XmlNodeWrapper.SetAttribute(consolidatedNode, "ViewCount", consolidatedBrowser.Value);
						// Percentage of all views, rounded to two places: 30 views out of 120
						// gives 30 / 120 * 100 = 25.0.
						XmlNodeWrapper.SetAttribute(consolidatedNode, "ViewPercentage", Math.Round((double)consolidatedBrowser.Value / totalBrowserViewCount * 100.0, 2));
						// Each merged node is inserted at index 0, so the nodes end up in the
						// reverse of the dictionary's enumeration order.
						XmlNodeWrapper.InsertChildAt(Document.DocumentElement, 0, consolidatedNode);
					}
				}
			}

			// Runs after the merge, so the base loading sees only the consolidated nodes.
			base.LoadData();
		}

		protected override void BuildStandardToolStripItems(ToolStrip strip)
		{
			base.BuildStandardToolStripItems(strip);
			Command.AddSeparatorTo(strip);
			// Adds the reset command after the standard toolbar items, behind a separator.
			new EditResetBrowserStatisticsCommand().AddTo(this, strip);
		}

		protected override void BuildContextMenu(ToolStrip strip)
		{
			if (EnableInfoBar)
				new ViewToggleShowInfoBarCommand().AddTo(this, strip);   // All editors have these two commands

			new ViewRefreshCommand().AddTo(this, strip);	
			
			// The charting column picker appears only when this editor and the root editor support
			// charting and the brand is the CE edition.
			if (CanSendToCharting && RootEditor.SupportsCharting && Branding.Name == Brand.FeedbackExplorerCE)
			{
				Command.AddSeparatorTo(strip);
				new MiscSelectChartingColumnCommand().AddTo(this, strip);
			}

            new FileExportToCSVCommand().AddTo(this, strip);
		}
	}
}
