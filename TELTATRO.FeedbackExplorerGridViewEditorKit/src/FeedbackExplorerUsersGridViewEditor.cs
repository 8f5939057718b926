using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlStylesKit;
using TELTATRO.IndexingKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.GridViewEditorKit;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
	/// <summary>
	/// Replacement for UsersEditor to support potentially dynamic 'fields'
	/// from the markup
	/// </summary>
	public class FeedbackExplorerUsersGridViewEditor : FeedbackExplorerGridViewEditor
	{
		#region Construction Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="FeedbackExplorerUsersGridViewEditor"/> class.
		/// </summary>
		public FeedbackExplorerUsersGridViewEditor()
		{
			HelpSystemCSHID = "Registered_Users_Window";
		}

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Initialize the info bar.
		/// </summary>
		protected override void InitInfoBar()
		{
			InfoBar.InfoText = S.Get(93, "This view lists all active, registered users of the help system.");
		}

		#endregion

		#region Core Implementation

		public override string RegistryRoot
		{
			get { return "FeedbackExplorerUsersGridViewEditor"; }
		}

		/// <summary>
		/// Loads the collection of nodes for display.
		/// </summary>
		/// <param name="root"></param>
		protected override void LoadData(XmlNode root)
		{
			// The map is rebuilt on every load, so columns that had values in a previous date
			// range do not stay visible once that range is replaced.
			mColToHasValueMap.Clear();

			// LoadNode runs for each row during the base load and records which columns received a
			// value; visibility is only decided after this call returns.
			base.LoadData(root);

			// For existing v1 projects, don't hide columns of data that we may show.
			if (Project.ServerVersion == 1)
			{
				mColToHasValueMap["Timestamp"] = true;
				mColToHasValueMap["Status"] = true;
				mColToHasValueMap["Username"] = true;
				mColToHasValueMap["EmailAddress"] = true;
				mColToHasValueMap["FirstName"] = true;
				mColToHasValueMap["LastName"] = true;
				mColToHasValueMap["Country"] = true;
				mColToHasValueMap["Zip"] = true;
				mColToHasValueMap["Gender"] = true;
			}

			// Indicate which columns have actual values in them.
			bool hasValue;
			foreach (DataGridViewColumn c in GridView.Columns)
			{
				// The filler column only takes up the remaining width and must stay visible
				// whatever the data holds.
				if (c.Name == "Filler")
					continue;

				hasValue = false;
				// TryGetValue sets hasValue to false when the name is missing, so a column that no
				// row filled is hidden.
				mColToHasValueMap.TryGetValue(c.Name, out hasValue);
				c.Visible = hasValue;
			}


		}

		/// <summary>
		///  Loads a single node row.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="row"></param>
		protected override void LoadNode(XmlNode node, DataGridViewRow row)
		{
			base.LoadNode(node, row);

			// Use attributes of base class
			Object val;
			foreach (DataGridViewColumn c in row.DataGridView.Columns)
			{
				// On the first load every column is still visible; on later loads a hidden column
				// is skipped and stays hidden unless the custom field pass below marks it.
				if (!c.Visible)
					continue;

				if (c.Name == "Timestamp") // hack
				{
					// The base load leaves this cell as text; it is replaced with a DateTime read
					// from the attribute, so the column holds date values.
					row.Cells[c.Name].Value = node.GetAttributeDateTime("Timestamp");
				}

				val = row.Cells[c.Name].Value;
				// Null and empty strings do not count as a value; any other value, including a
				// DateTime, marks the column as used.
				if (val != null && !(val is string && String.IsNullOrEmpty((string)val)))
					mColToHasValueMap[c.Name] = true;
			}

			// Use custom fields
			if (Project.ServerVersion >= 2)
			{
				foreach (XmlAttribute a in node.Attributes)
					mColToHasValueMap[a.Name] = true; // contains full node, but typically does not contain data

				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver stops the parser from fetching external entities or DTDs named
				// in the service response.
				xmlDoc.XmlResolver = null;
				// The inner XML has to have a single root element, or LoadXml throws and the row
				// load fails.
				xmlDoc.LoadXml(node.InnerXml);
			
				foreach (XmlNode child in xmlDoc.DocumentElement.ChildNodes)
				{
					String name = child.GetAttributeString("Name", null);
					String value = child.GetAttributeString("Value", null);

					// Fields without a value are skipped, so a field that is blank in every row
					// keeps its column hidden unless an attribute marked it.
					if (String.IsNullOrEmpty(value))
						continue;

					// The field Name has to match a column made from a stylesheet class in
					// LoadColumns; if no column has that name, the cell lookup throws.
					row.Cells[name].Value = value;
					mColToHasValueMap[name] = true;
				}
			}
		}

		/// <summary>
		/// Load the columns into the current view.
		/// Meant to be overridden.
		/// </summary>
		protected override void LoadColumns(GridViewPaneView view)
		{
			// Add a column for each custom fields.
			IUrl url = new Url("resources:Stylesheets/MasterSkin.xmlstylesdef");
			XmlComputedStylesDocument stylesDocument = new XmlComputedStylesDocument();
			stylesDocument.Load(url);
			StringList list = new StringList();
			// Each class collected under this name becomes one column, and the class name serves
			// as both header and column key, so it has to match the field Name sent by the
			// service.
			stylesDocument.CollectClasses("FeedbackUserProfileItem", list);
			foreach (String field in list)
			{
				DataGridViewCellStyle viewCellStyle = new DataGridViewCellStyle();
				DataGridViewTextBoxColumn viewColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
				viewColumn.DefaultCellStyle = viewCellStyle;
				viewColumn.HeaderText = field;
				viewColumn.Name = field;
				viewColumn.Resizable = DataGridViewTriState.True;
				viewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
				viewColumn.ReadOnly = true;
				viewColumn.Width = 75;

				view.Columns.Add(viewColumn);
			}

			// Add timestamp column.
			DataGridViewCellStyle timestampCellStyle = new DataGridViewCellStyle();
			DataGridViewTextBoxColumn timestampColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			timestampColumn.DefaultCellStyle = timestampCellStyle;
			timestampColumn.HeaderText = S.Get(83, "Registered since");
			timestampColumn.Name = "Timestamp";
			timestampColumn.Resizable = DataGridViewTriState.True;
			timestampColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			timestampColumn.ReadOnly = true;
			timestampColumn.Width = 75;
			view.Columns.Add(timestampColumn);

			// Add status column.
			DataGridViewCellStyle statusCellStyle = new DataGridViewCellStyle();
			DataGridViewTextBoxColumn statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			statusColumn.DefaultCellStyle = statusCellStyle;
			statusColumn.HeaderText = S.Get(38, "Status");
			statusColumn.Name = "Status";
			statusColumn.Resizable = DataGridViewTriState.True;
			statusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			statusColumn.ReadOnly = true;
			statusColumn.Width = 75;
			view.Columns.Add(statusColumn);


			// Add filler column.
			LoadFillerColumn(view);
		}

		#endregion

		#region Project loading methods

		/// <summary>
		/// Begin loading a project.
		/// </summary>
		public override void BeginLoadProject()
		{
			base.BeginLoadProject();

			// With no project there is nothing to download, so auto download is stopped and the
			// grid is shown empty.
			if (mProject == null)
			{
				EndAutoDownload();
				LoadEmpty();
				return;
			}

			// Rows are fetched in the background for the current from and to date filter, so a
			// change to the range is only seen on the next load.
			Client.Service.FeedbackExplorer.GetRegisteredUsersCustomBackgroundWorker downloader =
				new Client.Service.FeedbackExplorer.GetRegisteredUsersCustomBackgroundWorker(ExecContext,
																							mProject.CreateServiceUrlSecure(),
																							mProject.LiveHelpKey,
																							mFromDateTimeFilter,
																							mToDateTimeFilter);
			BeginDownloadDocument(downloader);
		}

		#endregion

		#region Fields

		Dictionary<string, bool> mColToHasValueMap = new Dictionary<string, bool>();

		#endregion

		/// <summary>
		/// Don't show the properties command, it is useless.
		/// </summary>
		public override bool CanRunProperties
		{
			get { return false; }
		}

		/// <summary>
		/// No chart axis title.
		/// </summary>
		protected override string ChartAxisXTitle
		{
			get { return null; }
		}

		/// <summary>
		/// No chart axis value.
		/// </summary>
		protected override string ChartAxisXValueColumn
		{
			get { return null; }
		}

		/// <summary>
		/// Build the context menu for this control.
		/// </summary>
		/// <param name="strip">The strip to add the commands to.</param>
		protected override void BuildContextMenu(ToolStrip strip)
		{
			base.BuildContextMenu(strip);

			// Remove the last seperator from the menu.
			if (strip.Items[strip.Items.Count - 1] is ToolStripSeparator)
				strip.Items.RemoveAt(strip.Items.Count - 1);
			new ViewRefreshCommand().AddTo(this, strip);
			new FileExportToCSVCommand().AddTo(this, strip);
		}

		/// <value>
		/// Gets the display label for this kind of view.
		/// </value>
		public override string TypeLabel
		{
			get { return S.Get(79, "Users"); }
		}
	}
}
