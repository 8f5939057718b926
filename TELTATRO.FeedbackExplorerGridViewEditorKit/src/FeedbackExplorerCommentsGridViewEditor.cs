/*
 * Lists feedback comments in a grid, with a preview pane and a status filter. Init splits the
 * editor body into the grid on top and a comment preview page below, and hooks the selection and
 * double-click events. BeginLoadProject starts a background download of comments for the current
 * status filter and date range. LoadNode then copies each downloaded XML node's body, status and
 * date into its row. Choosing a status in the toolbar stores it in the registry and starts the
 * load again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using TELTATRO.XmlKit;
using TELTATRO.AppKit;
using TELTATRO.GridViewEditorKit;
using Client.Service.FeedbackExplorer;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.LiveHelpCommonKit;
using System.Drawing;
using System.Data;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
	public class FeedbackExplorerCommentsGridViewEditor : FeedbackExplorerGridViewEditor
	{
		/// <summary>
		/// Shows the selected comment in the lower split panel; it shares GridView and is reloaded
		/// on every selection change.
		/// </summary>
		private CommentDialogPage mCommentPreview;

		/// <summary>
		/// Null means no status filter, so all comments are requested; the value is handed to the
		/// download worker in BeginLoadProject.
		/// </summary>
		private CommentStatus? CommentStatusFilter { get; set; }

		public override string RegistryRoot
		{
			get
			{
				return "FeedbackExplorerCommentsGridViewEditor";
			}
		}

		public override string TypeLabel
		{
			get { return S.Get(42, "Comments"); }
		}

		protected override string ChartAxisXTitle
		{
			get { return null; }
		}

		protected override string ChartAxisXValueColumn
		{
			get { return null; }
		}

		public override bool CanRunProperties
		{
			get
			{
				return false;
			}
		}

		public FeedbackExplorerCommentsGridViewEditor()
		{
			HelpSystemCSHID = "Comments_Window";
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public override void Init()
		{
			base.Init();

			// The filter is restored only when a status was saved; with no saved key or an empty one
			// (All Comments) it stays null, which means all comments are listed. A saved value that
			// does not parse falls back to Pending.
			if (!string.IsNullOrEmpty(this.Registry.GetString("CommentStatusFilter", null)))
			{
				CommentStatusFilter = this.Registry.GetEnumValue("CommentStatusFilter", CommentStatus.Pending);
			}

			Control bodyControl = EditorBody;
			SplitContainer splitContainer = new SplitContainer();
			splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			splitContainer.Dock = DockStyle.Fill;
			EditorBody.Controls.Add(splitContainer);
			// Moving the split container to index 0 puts it at the front of the z-order. It is
			// then docked last, so its Fill takes only the space other docked children leave.
			EditorBody.Controls.SetChildIndex(splitContainer, 0);

			bodyControl = splitContainer.Panel1;

			// When panes are not used, the grid goes straight into the top panel; otherwise this
			// method does not place it.
			if (!CanUsePanes)
				bodyControl.Controls.Add(GridView);

			mCommentPreview = new CommentDialogPage();
			mCommentPreview.HelpSystemCSHID = "Comments_Window";
			mCommentPreview.GridView = GridView;
			mCommentPreview.Visible = true;
			mCommentPreview.BackColor = Color.White;
			mCommentPreview.HideNavigation();
			mCommentPreview.InitAsPage();

			// The handlers are attached only after mCommentPreview exists, since the selection
			// handler calls it without a null check.
			GridView.SelectionChanged += new EventHandler(GridView_SelectionChanged);

			GridView.CellDoubleClick += new DataGridViewCellEventHandler(GridView_CellDoubleClick);

			splitContainer.Panel2.Controls.Add(mCommentPreview);
		}

		private void GridView_SelectionChanged(object sender, EventArgs e)
		{
			mCommentPreview.ReloadSelection();
		}

		void GridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Double-clicking any cell runs the same edit command that the toolbar and context
			// menu offer.
			CommandRouter.TryInvoke(this, this, new EditCommentEditCommand());
		}

		protected override void InitInfoBar()
		{
			InfoBar.InfoText = S.Get(46, "This view lists comments that have been submitted in the output. Use the filter field in the toolbar to see only comments that have a particular status (e.g., Accepted, Pending, Hidden).");
		}

		/// <summary>
		/// After the base items, adds the status filter, discard and status commands, then a
		/// separate group holding the edit command.
		/// </summary>
		protected override void BuildStandardToolStripItems(ToolStrip strip)
		{
			base.BuildStandardToolStripItems(strip);

			Command.AddSeparatorTo(strip);

			(new EditFilterCommentStatusCommand()).AddTo(this, strip);
			(new EditCommentDiscardCommand()).AddTo(this, strip);
			(new EditCommentStatusCommand()).AddTo(this, strip);

			Command.AddSeparatorTo(strip);

			(new EditCommentEditCommand()).AddTo(this, strip);
		}

		/// <summary>
		/// Does not start from the base menu but builds the whole list here; the info bar toggle is
		/// added only when EnableInfoBar is set.
		/// </summary>
		protected override void BuildContextMenu(ToolStrip strip)
		{
			if (EnableInfoBar)
				(new ViewToggleShowInfoBarCommand()).AddTo(this, strip);

			(new ViewRefreshCommand()).AddTo(this, strip);

			(new FileExportToCSVCommand()).AddTo(this, strip);

			Command.AddSeparatorTo(strip);

			(new EditCommentDiscardCommand()).AddTo(this, strip);

			Command.AddSeparatorTo(strip);

			(new EditCommentAcceptCommand()).AddTo(this, strip);
			(new EditCommentNeedsReviewCommand()).AddTo(this, strip);
			(new EditCommentHideCommand()).AddTo(this, strip);

			Command.AddSeparatorTo(strip);

			(new EditCommentEditCommand()).AddTo(this, strip);
		}

		protected override void LoadNode(XmlNode node, DataGridViewRow row)
		{
			// The base fills the row first; the loop then overwrites only the Comment, Status and
			// Date cells, skipping hidden columns.
			base.LoadNode(node, row);

			foreach (DataGridViewColumn col in row.DataGridView.Columns)
			{
				if (!col.Visible) continue;

				switch (col.Name)
				{
					case "Comment":
					{
						XmlNode n = node.LookupChild("Body");
						// With no Body child, the cell keeps whatever the base left in it.
						if (n != null)
							row.Cells[col.Name].Value = n.InnerText;
						break;
					}
					case "Status":
					{
						// A missing Status attribute reads as -1, which is cast to CommentStatus
						// before its name is looked up.
						row.Cells[col.Name].Value = Comment.GetStatusName((CommentStatus) node.GetAttributeInt("Status", -1));
						break;
					}
					case "Date":
					{
						row.Cells[col.Name].Value = node.GetAttributeDateTime("Date");
						break;
					}
				}
			}
		}

		protected override void SortOnOpened()
		{
			// Newest first; this compares the DateTime values that LoadNode stores, not their
			// text.
			GridView.Sort(GridView.Columns["Date"], ListSortDirection.Descending);
		}

		/// <summary>
		/// Adds eight read-only text columns, each with its own new cell style, followed by the
		/// filler column. Their names must match the ones LoadNode and SortOnOpened look up. Only
		/// Topic and User get a fixed width of 300 pixels.
		/// </summary>
		protected override void LoadColumns(GridViewPaneView view)
		{
			DataGridViewTextBoxColumn column;
			DataGridViewCellStyle cellStyle;

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(54, "Topic");
			column.Name = "TopicPath";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ReadOnly = true;
			column.Width = 300;
			view.Columns.Add(column);

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(44, "User");
			column.Name = "User";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ReadOnly = true;
			column.Width = 300;
			view.Columns.Add(column);

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(45, "Subject");
			column.Name = "Subject";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ReadOnly = true;
			view.Columns.Add(column);

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(16, "Comment");
			column.Name = "Comment";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ReadOnly = true;
			view.Columns.Add(column);

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(39, "Date");
			column.Name = "Date";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ValueType = typeof (DateTime);
			column.ReadOnly = true;
			view.Columns.Add(column);

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(38, "Status");
			column.Name = "Status";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ReadOnly = true;	
			view.Columns.Add(column);

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(48, "CommentID");
			column.Name = "CommentID";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ReadOnly = true;
			view.Columns.Add(column);

			cellStyle = new DataGridViewCellStyle();

			column = new DataGridViewTextBoxColumn();
			column.DefaultCellStyle = cellStyle;
			column.HeaderText = S.Get(49, "ParentID");
			column.Name = "ParentID";
			column.Resizable = DataGridViewTriState.True;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			column.ReadOnly = true;
			view.Columns.Add(column);

			LoadFillerColumn(view);
		}


		public override void BeginLoadProject()
		{
			base.BeginLoadProject();

			// Without a project, the grid is loaded empty and no download is started.
			if (mProject == null)
			{
				LoadEmpty();
				return;
			}

			// The worker receives the secure service URL, the project's key, the status filter
			// (null for all) and the from and to date filters; BeginDownloadDocument runs it.
			GetCommentsCustomBackgroundWorker worker = new GetCommentsCustomBackgroundWorker(this.ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, CommentStatusFilter, mFromDateTimeFilter, mToDateTimeFilter);
			BeginDownloadDocument(worker);
		}

		public override void SetupPropertiesDialog(PropertiesDialog dialog, Selection sel)
		{
			// Builds a fresh comment page for the properties dialog, separate from the preview
			// pane but bound to the same grid.
			CommentDialogPage commentPage = new CommentDialogPage();
			commentPage.GridView = this.GridView;
			dialog.AddPage(commentPage);
			dialog.HelpSystemCSHID = null;
		}

		protected virtual bool OnEditFilterCommentStatusCommand(CommandContext cc)
		{
			// During an update pass the command only refreshes its state. It is hidden when the
			// current file's ServerVersion is below 3, enabled only when a project is open, and
			// rebuilds its four items only when asked to.
			if (cc.InUpdate)
			{
				//If it is an old file don't show this command
				if ((FeedbackExplorerFile.CurrentFile != null) && (FeedbackExplorerFile.CurrentFile.ServerVersion < 3))
				{
					cc.Visible = false;
					return true;
				}

				cc.Enabled = (Project != null);

				if (cc.LoadNewItems)
				{
					DialogItemList list = new DialogItemList();
					list.Add(null, S.Get(47, "All Comments"));
					list.Add(CommentStatus.Pending, Comment.GetStatusName(CommentStatus.Pending));
					list.Add(CommentStatus.Accepted, Comment.GetStatusName(CommentStatus.Accepted));
					list.Add(CommentStatus.Hidden, Comment.GetStatusName(CommentStatus.Hidden));
					cc.Items = list;
				}

				// The toolbar value is read back from the registry, not from CommentStatusFilter,
				// so it follows the stored setting. With no key saved, or an empty one (All
				// Comments), Value is left as it was.
				if (!string.IsNullOrEmpty(this.Registry.GetString("CommentStatusFilter", null)))
					cc.Value = this.Registry.GetEnumValue("CommentStatusFilter", CommentStatus.Pending);

				return true;
			}

			// The argument is the value from the item list above: null or a CommentStatus. Null is
			// stored as an empty string, which Init reads back as all comments.
			CommentStatusFilter = (CommentStatus?)cc.Argument;
			// For example, picking Accepted stores "Accepted" and reloads with CommentStatusFilter
			// set to Accepted, so the grid follows the new filter at once.
			Registry.Set("CommentStatusFilter", CommentStatusFilter.ToString());
			BeginLoadProject();
			return true;
		}

		public override bool OnCommand(CommandContext cc)
		{
			// Handles the status filter and edit commands by type and passes every other command
			// to the base editor.
			if (cc.Command is EditFilterCommentStatusCommand)
			{
				return OnEditFilterCommentStatusCommand(cc);
			}
			else if (cc.Command is EditCommentEditCommand)
			{
				return OnEditCommentEditCommand(cc);
			}
			else
			{
				return base.OnCommand(cc);
			}
		}
	}
}
