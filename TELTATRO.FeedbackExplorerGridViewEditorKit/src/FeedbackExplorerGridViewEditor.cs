/*
 * Shared base for the feedback grid editors. It shows server feedback rows in a grid where rows
 * can't be added, deleted or pasted, can draw a chart above that grid, and routes toolbar commands
 * for refresh, date filtering, CSV export, comment status changes, topic rating deletion and chart
 * setup. A command reaches OnCommand, which passes it to a handler. The handler's update pass sets
 * the enabled state, items and captions. Its execute pass shows a dialog or runs a server worker
 * inside a progress dialog, and then calls BeginLoadProject. Downloaded XML arrives in
 * OpenDownloadedDocument, and LoadData then redraws the chart from the grid, so the chart always
 * follows the grid's current rows. Chart and date-filter choices are kept in Registry and read
 * back in Init and LoadSettings, and printing renders the chart into an HTML report opened in a
 * WebBrowser.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Data;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.AppKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.LiveHelpCommonKit;
using Client.Service.FeedbackExplorer;
using System.Windows.Forms.DataVisualization.Charting;
using Application = System.Windows.Forms.Application;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
	/// <summary>
	/// Subclasses must supply ChartAxisXTitle and ChartAxisXValueColumn, and they turn charting on
	/// by overriding CanSendToCharting; charting stays off unless a subclass does so.
	/// </summary>
	public abstract class FeedbackExplorerGridViewEditor : GridViewEditor, IUIUpdateConsumer
	{
		/// <summary>
		/// The date range last chosen in the date filter dialog. It is stored in Registry, read
		/// back in LoadSettings, and only used directly by BeginLoadProject when the preset is
		/// Custom.
		/// </summary>
		private DateTime? mFromDateTimeFilterSaved = null;
		private DateTime? mToDateTimeFilterSaved = null;
		/// <summary>
		/// The range the next load actually uses. BeginLoadProject recomputes it from the saved
		/// values or from the preset. A null end means that end is open, and both ends stay null
		/// while filtering is off.
		/// </summary>
		protected DateTime? mFromDateTimeFilter = null;
		protected DateTime? mToDateTimeFilter = null;

		/// <summary>
		/// BeginLoadProject resets this to FeedbackExplorerFile.CurrentFile, so the editor follows
		/// the global current file instead of keeping one of its own.
		/// </summary>
		protected FeedbackExplorerFile mProject;
		protected string mTopic;
		/// <summary>
		/// Compared with FeedbackExplorerFile.CurrentTopic in InitiateUpdate to decide whether an
		/// editor that displays a topic must reload.
		/// </summary>
		protected string mAutoTopic;
		protected XmlDocument mSourceDocument;

		protected XmlNodeList mNodes;

		/// <summary>
		/// Together with mDateFilterPreset, decides in BeginLoadProject whether the effective range
		/// comes from the saved dates, from a preset, or stays empty.
		/// </summary>
		private bool mFilterEnabled = false;
		private DateFilterPreset mDateFilterPreset = DateFilterPreset.Custom;
		/// <summary>
		/// Created lazily by PrintReport and reused by every later print or preview, so it is null
		/// until the first print.
		/// </summary>
		private WebBrowser mPreviewBrowser;

		/// <summary>
		/// These flags are set before Init runs. Adding, deleting and pasting are turned off, so
		/// the grid only reflects data that came from the server.
		/// </summary>
		public FeedbackExplorerGridViewEditor()
		{
			HideExtension = true;
			EnableInfoBar = true;
			SyncronizePaneImage = false;
			CanAdd = false;
			CanDelete = false;
			CanPaste = false;
		}

		protected override void Dispose(bool disposing)
		{
			// The browser exists only after a print, so it is released only when it was created
			// and only on the disposing path.
			if (disposing && mPreviewBrowser != null)
			{
				mPreviewBrowser.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Supplies computed values for four attribute names and hands every other name to the
		/// base. The three Parent columns read the row's ParentID and call FindNode to find the row
		/// whose CommentID equals it. They then return that row's User, Subject or Body text, or
		/// null when no loaded grid row carries that CommentID.
		/// </summary>
		public override object GetColumn(XmlNode node, string attribute)
		{
			if (attribute == "ParentUser")
			{
				string id = XmlNodeWrapper.GetAttributeString(node, "ParentID", null);
				XmlNode parentNode = FindNode("CommentID", id);
				if (parentNode != null)
				{
					return XmlNodeWrapper.GetAttributeString(parentNode, "User", null);
				}
				return null;
			}
			else if (attribute == "ParentSubject")
			{
				string id = XmlNodeWrapper.GetAttributeString(node, "ParentID", null);
				XmlNode parentNode = FindNode("CommentID", id);
				if (parentNode != null)
				{
					return XmlNodeWrapper.GetAttributeString(parentNode, "Subject", null);
				}
				return null;
			}
			else if (attribute == "ParentComment")
			{
				string id = XmlNodeWrapper.GetAttributeString(node, "ParentID", null);
				XmlNode parentNode = FindNode("CommentID", id);
				if (parentNode != null)
				{
					XmlNode bodyNode = XmlNodeWrapper.LookupChild(parentNode, "Body");
					if (bodyNode != null)
					{
						return bodyNode.InnerText;
					}
				}
				return null;
			}
			else if (attribute == "Comment")
			{
				// Prefers the inner text of a Body child element and falls back to a Comment
				// attribute. The result is null when neither is present.
				XmlNode commentNode = XmlNodeWrapper.LookupChild(node, "Body");
				if (commentNode != null)
				{
					return commentNode.InnerText;
				}
				else
				{
					string strippedBodyHtml = XmlNodeWrapper.GetAttributeString(node, "Comment", null);
					if (strippedBodyHtml != null)
					{
						return strippedBodyHtml;
					}
				}
				return null;
			}

			return base.GetColumn(node, attribute);
		}

		/// <summary>
		/// Scans the grid rows in order and compares the named attribute of each row's XmlNode tag
		/// with value by ordinal string equality. It returns the first match, or null when none
		/// matches. Rows whose Tag is not an XmlNode are skipped. Each call costs a pass over all
		/// rows, so every Parent cell in GetColumn costs one full scan.
		/// </summary>
		protected XmlNode FindNode(string column, string value)
		{
			foreach (DataGridViewRow row in GridView.Rows)
			{
				XmlNode node = row.Tag as XmlNode;
				if (node != null)
				{
					string columnData = XmlNodeWrapper.GetAttributeString(node, column, null);
					if (string.Equals(columnData, value))
					{
						return node;
					}
				}
			}
			return null;
		}

		//-- Commands -----------------------------------------------------------------

		protected override void BuildStandardToolStripItems(ToolStrip strip)
		{
			// Without a menu strip, the type label is placed on the toolbar instead so it remains
			// visible.
			if (!CanUseMenuStrip)
			{
				if (TypeLabel != null)
				{
					Command.AddLabelTo(strip, TypeLabel);
				}
			}

			if (EnableInfoBar)
			{
				ViewToggleShowInfoBarCommand cmdShowInfoBar = new ViewToggleShowInfoBarCommand();
				cmdShowInfoBar.AddTo(this, strip);
			}

			// Items appear on the strip in the order they are added here.
			ViewRefreshCommand cmdViewRefresh = new ViewRefreshCommand();
			cmdViewRefresh.AddTo(this, strip);

			EditDateFilterCommand cmdDateFilter = new EditDateFilterCommand();
			cmdDateFilter.AddTo(this, strip);

			FileExportToCSVCommand cmdExportToCSV = new FileExportToCSVCommand();
			cmdExportToCSV.AddTo(this, strip);

			// Chart, print and chart setup buttons are added only when this editor charts, the
			// root editor supports charting and the running application's product name equals the
			// fixed string. In every other case the strip ends with the export button.
			if (this.CanSendToCharting && RootEditor.SupportsCharting && Application.ProductName == "TorbeTra Feedback Explorer")
			{
				Command.AddSeparatorTo(strip);

				MiscSelectChartingColumnCommand cmdSelectChartingColumn = new MiscSelectChartingColumnCommand();
				cmdSelectChartingColumn.AddTo(this, strip);

				MiscChartOptionsCommand cmdChartOptions = new MiscChartOptionsCommand();
				cmdChartOptions.AddTo(this, strip);

				Command.AddSeparatorTo(strip);

				FilePrintPreviewCommand cmdFilePrintPreview = new FilePrintPreviewCommand();
				cmdFilePrintPreview.AddTo(this, strip);

				FilePrintCommand cmdFilePrint = new FilePrintCommand();
				cmdFilePrint.AddTo(this, strip);

				Command.AddSeparatorTo(strip);

				MiscSetChartTypeCommand cmdSetChartType = new MiscSetChartTypeCommand();
				cmdSetChartType.AddTo(this, strip);

				MiscSetChartDataFilterCommand cmdSetChartDataFilter = new MiscSetChartDataFilterCommand();
				cmdSetChartDataFilter.AddTo(this, strip);

				MiscSetChartDataCommand cmdSetChartData = new MiscSetChartDataCommand();
				cmdSetChartData.AddTo(this, strip);

				MiscSetChartLegendCommand cmdSetChartLegend = new MiscSetChartLegendCommand();
				cmdSetChartLegend.AddTo(this, strip);
			}
		}

		/// <summary>
		/// Brings the editor in line with global state. An editor opened on an explicit URL is left
		/// alone. Otherwise a reload starts when the global current file is not mProject. For
		/// editors that display a topic, a reload also starts when the current topic differs from
		/// mAutoTopic. string.Equals treats two nulls as equal, so having no topic on both sides
		/// does not reload.
		/// </summary>
		public void InitiateUpdate()
		{
			if (CurrentUrl != null)
			{
				return;
			}

			if (mProject != FeedbackExplorerFile.CurrentFile)
			{
				BeginLoadProject();
			}

			else if (DisplaysTopic)
			{
				if (!string.Equals(mAutoTopic, FeedbackExplorerFile.CurrentTopic))
				{
					BeginLoadProject();
				}
			}
		}

		/// <summary>
		/// Dispatches on the command type with is checks in sequence: the first match handles the
		/// command, and any other type falls through to the base. Each handler runs twice per
		/// command. First it runs with cc.InUpdate set, to report enabled state, items and
		/// captions, then it runs again to execute.
		/// </summary>
		public override bool OnCommand(CommandContext cc)
		{
			if (cc.Command is ViewRefreshCommand)
			{
				return OnViewRefreshCommand(cc);
			}
			else if (cc.Command is MiscSetChartTypeCommand)
			{
				return OnMiscSetChartTypeCommand(cc);
			}
			else if (cc.Command is MiscSetChartDataFilterCommand)
			{
				return OnMiscSetChartDataFilterCommand(cc);
			}
			else if (cc.Command is MiscSelectChartingColumnCommand)
			{
				return OnMiscSelectChartingColumnCommand(cc);
			}
			else if (cc.Command is EditCommentDiscardCommand)
			{
				return OnEditCommentDiscardCommand(cc);
			}
			else if (cc.Command is EditDeleteTopicRatingsCommand)
			{
				return OnEditDeleteTopicRatingsCommand(cc);
			}
			else if (cc.Command is EditDateFilterCommand)
			{
				return OnEditDateFilterCommand(cc);
			}
			else if (cc.Command is EditCommentAcceptCommand)
			{
				return OnEditCommentAcceptCommand(cc);
			}
			else if (cc.Command is EditCommentHideCommand)
			{
				return OnEditCommentHideCommand(cc);
			}
			else if (cc.Command is EditCommentNeedsReviewCommand)
			{
				return OnEditCommentNeedsReviewCommand(cc);
			}
			else if (cc.Command is EditCommentStatusCommand)
			{
				return OnEditCommentStatusCommand(cc);
			}
			else if (cc.Command is MiscSetChartLegendCommand)
			{
				return OnMiscSetChartLegendCommand(cc);
			}
			else if (cc.Command is MiscSetChartDataCommand)
			{
				return OnMiscSetChartDataCommand(cc);
			}
			else if (cc.Command is FileExportToCSVCommand)
			{
				return OnFileExportToCSVCommand(cc);
			}
			else if (cc.Command is MiscChartOptionsCommand)
			{
				return OnMiscChartOptionsCommand(cc);
			}
			else
			{
				return base.OnCommand(cc);
			}
		}

		protected virtual bool OnViewRefreshCommand(CommandContext cc)
		{
			// The command is enabled once a project is set; executing reloads in every case.
			if (cc.InUpdate)
			{
				cc.Enabled = mProject != null;
				return true;
			}

			// always
			BeginLoadProject();
			return true;
		}

		protected virtual bool OnMiscSelectChartingColumnCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			// The controller is loaded from the root editor on demand. The dialog gets the grid as
			// its source and the X value column as its reserved column. Cancel returns without
			// redrawing; any other result redraws the chart.
			IChartingController chartingController = RootEditor.LoadChartingController();

			using (IManageChartingColumnsDialog dlg = chartingController.CreateColumnsDialog())
			{
				dlg.SingleSelectChartColumn = true;
				dlg.SourceDataGridView = GridView;
				dlg.ReservedColumn = ChartAxisXValueColumn;
				DialogResult dr = dlg.Run(this);
				if (dr == DialogResult.Cancel)
				{
					return true;
				}
			}

			// Now perform the command...
			RefreshChart();

			return true;
		}

		protected virtual bool OnMiscSetChartTypeCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				// Every chart setup command uses the same enabled test: this editor charts, a
				// document is loaded, and the root editor supports charting.
				cc.Enabled = (this.CanSendToCharting && Document != null && RootEditor.SupportsCharting);
				if (cc.LoadNewItems)
				{
					// Fifteen types, matching the list's capacity. The list is built only when the
					// router asks for new items, and each enum name goes through
					// CamelToCaptilizedUIString to get its caption.
					List<SeriesChartType> chartTypes = new List<SeriesChartType>(15);
					chartTypes.Add(SeriesChartType.Area);
					chartTypes.Add(SeriesChartType.Bar);
					chartTypes.Add(SeriesChartType.BoxPlot);
					chartTypes.Add(SeriesChartType.Bubble);
					chartTypes.Add(SeriesChartType.Column);
					chartTypes.Add(SeriesChartType.Doughnut);
					chartTypes.Add(SeriesChartType.Line);
					chartTypes.Add(SeriesChartType.Pie);
					chartTypes.Add(SeriesChartType.Point);
					chartTypes.Add(SeriesChartType.Spline);
					chartTypes.Add(SeriesChartType.SplineArea);
					chartTypes.Add(SeriesChartType.StackedArea);
					chartTypes.Add(SeriesChartType.StackedBar);
					chartTypes.Add(SeriesChartType.StackedColumn);
					chartTypes.Add(SeriesChartType.StepLine);

					DialogItemList chartTypesList = new DialogItemList();
					foreach (SeriesChartType chartType in chartTypes)
					{
						chartTypesList.Add(chartType, StringHelpers.CamelToCaptilizedUIString(chartType.ToString()));
					}
					cc.Items = chartTypesList;
				}

				// The shown value comes from Registry, and the in-memory ChartType is used when
				// nothing is stored there.
				cc.Value = Registry.GetEnumValue<SeriesChartType>("ChartType", this.ChartType);

				return true;
			}

			// The chosen type is kept in memory and also written to Registry by enum name, which
			// is where Init reads it from on the next open.
			this.ChartType = (SeriesChartType)cc.Argument;
			Registry.Set("ChartType", ChartType.ToString());

			RefreshChart();
			return true;
		}

		protected virtual bool OnMiscSetChartDataFilterCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = (this.CanSendToCharting && Document != null && RootEditor.SupportsCharting);
				if (cc.LoadNewItems)
				{
					// The filter entries come from the command class itself, so the dropdown and
					// the enum stay in one place.
					cc.Items = MiscSetChartDataFilterCommand.GetFilterDialogItems();
				}

				cc.Value = Registry.GetEnumValue<MiscSetChartDataFilterCommand.ChartDataFilterType>("ChartDataFilter", this.ChartDataFilter);

				// Change the display name of the "Custom" entry to include the custom value
				if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Custom)
				{
					// Example: with a custom count of 10, the tooltip carries "Custom (Top 10)";
					// every other filter keeps the command's own tooltip.
					cc.ToolTipText = string.Format(S.Get(57, "Custom (Top {0})"), ChartDataFilterCustomValue);
				}
				else
				{
					cc.ToolTipText = cc.Command.ToolTipText;
				}
				return true;
			}

			// Kept so that a cancelled custom dialog can restore the filter. Example: Top25 is
			// active, the user picks Custom and cancels. Top25 stays in place, nothing is written
			// to Registry, and the chart is not redrawn.
			MiscSetChartDataFilterCommand.ChartDataFilterType previousChartDataFilter = ChartDataFilter;

			ChartDataFilter = (MiscSetChartDataFilterCommand.ChartDataFilterType)cc.Argument;
			if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Custom)
			{
				using (ChartDataFilterDialog dlg = new ChartDataFilterDialog())
				{
					// The dialog opens with the current custom count (10 unless Registry holds
					// another), and a new count is taken only on OK.
					dlg.NumItems = ChartDataFilterCustomValue;
					DialogResult dr = dlg.Run(this);
					if (dr == DialogResult.OK)
					{
						ChartDataFilterCustomValue = dlg.NumItems;
					}
					else
					{
						ChartDataFilter = previousChartDataFilter;
						return true;
					}
				}
			}
			// The count is saved even when the filter is not Custom, so a later choice of Custom
			// starts from the last count used.
			Registry.Set("ChartDataFilter", ChartDataFilter.ToString());
			Registry.Set("ChartDataFilterCustomValue", ChartDataFilterCustomValue);

			RefreshChart();
			return true;
		}

		protected virtual bool OnEditCommentDiscardCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				// The command is enabled only in the two comment editors and only while at least
				// one row is selected.
				cc.Enabled = (this is FeedbackExplorerTopicCommentsGridViewEditor || this is FeedbackExplorerCommentsGridViewEditor) &&
					GridView.SelectedRows.Count > 0;
				return true;
			}

			UA.Format(S.Get(97, "Are you sure you want to permanently discard the selected comments?"));
			// If ConfirmYesNo returns false, cc.Aborted is set and nothing is sent to the server.
			if (!UA.ConfirmYesNo())
			{
				cc.Aborted = true;
				return true;
			}

			// The IDs are taken from the CommentID cell of every selected row and sent as strings.
			List<string> commentIds = new List<string>();
			foreach (DataGridViewRow row in GridView.SelectedRows)
			{
				commentIds.Add(row.Cells["CommentID"].Value.ToString());
			}

			// The discard reuses the status worker with CommentStatus.Discarded. The progress
			// dialog runs the worker modally, so execution waits here until it returns. Both
			// objects are disposed, and after that the grid is reloaded.
			using (SetCommentStatusCustomBackgroundWorker worker = new SetCommentStatusCustomBackgroundWorker(ExecContext,
				mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, commentIds, CommentStatus.Discarded))
			{
				using (ThreadProgressDialog dlg = new ThreadProgressDialog())
				{
					dlg.InitLocalizedStrings();
					dlg.Text = S.Get(87, "Communicating with the Feedback Server...");
					dlg.BackgroundWorker = worker;
					dlg.Run(this);
				}
			}

			BeginLoadProject();
			return true;
		}

		protected virtual bool OnEditDeleteTopicRatingsCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = (this is FeedbackExplorerTopicRatingsGridViewEditor) && GridView.SelectedRows.Count > 0;
				// For a current file whose server version is below 2, the command is disabled and
				// the tooltip gets the unsupported note appended. The check is skipped when there
				// is no current file.
				if (FeedbackExplorerFile.CurrentFile != null && FeedbackExplorerFile.CurrentFile.ServerVersion < 2)
				{
					cc.Enabled = false;
					cc.ToolTipText = cc.Command.ToolTipText + " " + S.Get(85, "(not supported by current Feedback Server)");
				}
				return true;
			}

			if (!UA.ConfirmYesNo(S.Get(123, "Are you sure you want to permanently delete the selected topic ratings?")))
			{
				cc.Aborted = true;
				return true;
			}

			List<int> ratingIds = new List<int>();
			foreach (DataGridViewRow row in GridView.SelectedRows)
			{
				// The ID cell is unboxed straight to int, so it must hold an int value.
				ratingIds.Add((int)row.Cells["ID"].Value);
			}

			using (DeleteTopicRatingsCustomBackgroundWorker worker = new DeleteTopicRatingsCustomBackgroundWorker(ExecContext,
				mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, ratingIds))
			{
				using (ThreadProgressDialog dlg = new ThreadProgressDialog())
				{
					dlg.InitLocalizedStrings();
					dlg.Text = S.Get(87, "Communicating with the Feedback Server...");
					dlg.BackgroundWorker = worker;
					dlg.Run(this);
				}
			}

			BeginLoadProject();
			return true;
		}

		/// <summary>
		/// The update pass builds the caption from the saved settings. A disabled filter reads
		/// "(None)". A preset shows its UI name. A Custom filter shows both dates joined by a dash,
		/// or "Through" plus the To date when only that end is set, or "Since" plus the From date
		/// when only that end is set, or "(None)" when neither is set.
		/// </summary>
		private bool OnEditDateFilterCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = (mProject != null);
				string filterDescription = null;
				if (mFilterEnabled)
				{
					if (mDateFilterPreset == DateFilterPreset.Custom)
					{
						if (mFromDateTimeFilterSaved != null && mToDateTimeFilterSaved != null)
						{
							filterDescription = string.Format("{0} - {1}", mFromDateTimeFilterSaved.Value.ToShortDateString(), mToDateTimeFilterSaved.Value.ToShortDateString());
						}
						else if (mFromDateTimeFilterSaved != null || mToDateTimeFilterSaved != null)
						{
							if (mFromDateTimeFilterSaved == null)
							{
								filterDescription = S.Get(58, "Through ") + mToDateTimeFilterSaved.Value.ToShortDateString();
							}
							if (mToDateTimeFilterSaved == null)
							{
								filterDescription = S.Get(59, "Since ") + mFromDateTimeFilterSaved.Value.ToShortDateString();
							}
						}
						else
						{
							filterDescription = S.Get(60, "(None)");
						}
					}
					else
					{
						filterDescription = DateFilterDialogItemList.GetUIFromPreset(mDateFilterPreset);
					}
				}
				else
				{
					filterDescription = S.Get(60, "(None)");
				}
				cc.Caption = string.Format(S.Get(69, "Date Filter: {0}"), filterDescription);
				// The command is disabled when the server version is below
				// DateFilterServerVersion, which is 3 unless a subclass overrides it; the caption
				// is still built first. The check mark mirrors whether filtering is enabled.
				if (FeedbackExplorerFile.CurrentFile != null && FeedbackExplorerFile.CurrentFile.ServerVersion < DateFilterServerVersion)
				{
					cc.Enabled = false;
					cc.ToolTipText = cc.Command.ToolTipText + " " + S.Get(85, "(not supported by current Feedback Server)");
				}
				cc.Checked = mFilterEnabled;
				return true;
			}

			// The dialog starts from the saved values rather than the effective range. A preset's
			// computed dates therefore never replace the custom dates the user typed.
			using (DateFilterDialog dlg = new DateFilterDialog())
			{
				dlg.FilterEnabled = mFilterEnabled;
				dlg.InitialDateFilterPreset = mDateFilterPreset;
				dlg.InitialFromDateTime = mFromDateTimeFilterSaved;
				dlg.InitialToDateTime = mToDateTimeFilterSaved;
				DialogResult dr = dlg.Run(this);
				if (dr == DialogResult.Cancel)
				{
					cc.Aborted = true;
					return true;
				}

				mFilterEnabled = dlg.FilterEnabled;
				mDateFilterPreset = dlg.DateFilterPreset;
				mFromDateTimeFilterSaved = dlg.FromDateTime;
				mToDateTimeFilterSaved = dlg.ToDateTime;

				// The four settings are stored as strings. A null date is written as an empty
				// string, because Nullable ToString returns "" when there is no value.
				Registry.Set("Filter/FilterEnabled", mFilterEnabled.ToString());
				Registry.Set("Filter/DateFilterPreset", mDateFilterPreset.ToString());
				Registry.Set("Filter/FromDateTimeFilter", mFromDateTimeFilterSaved.ToString());
				Registry.Set("Filter/ToDateTimeFilter", mToDateTimeFilterSaved.ToString());
			}

			// The reload makes BeginLoadProject turn the new settings into mFromDateTimeFilter and
			// mToDateTimeFilter.
			BeginLoadProject();
			return true;
		}

		protected virtual bool OnEditCommentNeedsReviewCommand(CommandContext cc)
		{
			// This handler and the hide and accept handlers below are enabled unconditionally.
			// When executed, each puts its status into cc.Argument and hands off to
			// OnEditCommentStatusCommand. That call runs the confirmation, the selection check and
			// the server call.
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			cc.Argument = CommentStatus.NeedsReview;
			return OnEditCommentStatusCommand(cc);
		}

		protected virtual bool OnEditCommentHideCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			cc.Argument = CommentStatus.Hidden;
			return OnEditCommentStatusCommand(cc);
		}

		protected virtual bool OnEditCommentAcceptCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			// Accepting maps to CommentStatus.Unreviewed, which is also the status whose
			// confirmation text speaks of accepting.
			cc.Argument = CommentStatus.Unreviewed;
			return OnEditCommentStatusCommand(cc);
		}

		protected virtual bool OnEditCommentStatusCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				// Same enabled test as the discard command. The update pass offers the status list
				// and shows a parenthesised placeholder as its value instead of any current
				// status.
				cc.Enabled = (this is FeedbackExplorerTopicCommentsGridViewEditor || this is FeedbackExplorerCommentsGridViewEditor) &&
					GridView.SelectedRows.Count > 0;

				cc.Items = CommentStatusDialogItems.GetStatusDialogItems();
				cc.Value = string.Format("({0})", S.Get(95, "Set comment status"));
				return true;
			}

			// An argument that isn't a CommentStatus counts as handled and does nothing.
			if (!(cc.Argument is CommentStatus))
			{
				return true;
			}

			CommentStatus status = (CommentStatus)cc.Argument;
			// Unreviewed and Discarded have their own confirmation texts, and every other status
			// puts its name from Comment.GetStatusName into a generic text. In every branch, a
			// false from ConfirmYesNo sets cc.Aborted and returns before anything is sent.
			switch (status)
			{
				case CommentStatus.Unreviewed:
					UA.Format(S.Get(96, "Are you sure you want to accept the selected comments?"));
					if (!UA.ConfirmYesNo())
					{
						cc.Aborted = true;
						return true;
					}
					break;
				case CommentStatus.Discarded:
					UA.Format(S.Get(97, "Are you sure you want to permanently discard the selected comments?"));
					if (!UA.ConfirmYesNo())
					{
						cc.Aborted = true;
						return true;
					}
					break;
				default:
					UA.Format(S.Get(98, "Are you sure you want to set the status to '{0}'?"), Comment.GetStatusName(status));
					if (!UA.ConfirmYesNo())
					{
						cc.Aborted = true;
						return true;
					}
					break;
			}

			List<string> commentIds = new List<string>();
			foreach (DataGridViewRow row in GridView.SelectedRows)
			{
				commentIds.Add(row.Cells["CommentID"].Value.ToString());
			}

			// Same modal worker and reload sequence as the discard path, carrying the chosen
			// status.
			using (SetCommentStatusCustomBackgroundWorker worker = new SetCommentStatusCustomBackgroundWorker(ExecContext,
				mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, commentIds, status))
			{
				using (ThreadProgressDialog dlg = new ThreadProgressDialog())
				{
					dlg.InitLocalizedStrings();
					dlg.Text = S.Get(87, "Communicating with the Feedback Server...");
					dlg.BackgroundWorker = worker;
					dlg.Run(this);
				}
			}

			BeginLoadProject();
			return true;
		}

		/// <summary>
		/// For servers below version 4, the command is hidden, not just disabled. Otherwise it
		/// needs a project and exactly one selected row. The grid is reloaded only when the dialog
		/// returns OK.
		/// </summary>
		protected virtual bool OnEditCommentEditCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				// older feedback servers don't support editing comments
				if (FeedbackExplorerFile.CurrentFile != null && FeedbackExplorerFile.CurrentFile.ServerVersion < 4)
				{
					cc.Visible = false;
					return true;
				}

				cc.Enabled = Project != null && GridView.SelectedRows.Count == 1;
				return true;
			}

			using (EditCommentDialogPage dlg = new EditCommentDialogPage())
			{
				dlg.GridView = GridView;
				if (dlg.Run(this) == DialogResult.OK)
				{
					BeginLoadProject();
				}
			}
			return true;
		}

		public override bool OnFilePrintCommand(CommandContext cc)
		{
			// Returning false while printing is off reports the command as unhandled. CanPrint
			// follows CanSendToCharting, so only charting editors print, and only when the grid
			// has at least one row.
			if (!CanPrint)
			{
				return false;
			}

			if (cc.InUpdate)
			{
				cc.Enabled = (CanPrint && GridView.RowCount > 0);
				return true;
			}

			PrintReport(false);
			return true;
		}

		protected override bool OnFilePrintPreviewCommand(CommandContext cc)
		{
			if (!CanPrint)
			{
				return false;
			}

			if (cc.InUpdate)
			{
				// The enabled state uses CanPrintPreview, but the early return still tests
				// CanPrint. Both are set from CanSendToCharting.
				cc.Enabled = (CanPrintPreview && GridView.RowCount > 0);
				return true;
			}

			PrintReport(true);
			return true;
		}

		protected virtual bool OnMiscSetChartLegendCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = (this.CanSendToCharting && Document != null && RootEditor.SupportsCharting);
				if (cc.LoadNewItems)
				{
					DialogItemList columns = new DialogItemList();

					// The list holds the visible columns, minus Filler, SourceNode and every
					// column that GridView.NonLegendColumns lists.
					foreach (DataGridViewColumn column in GridView.Columns)
					{
						if (column.Name == "Filler" || column.Name == "SourceNode")
						{
							continue;
						}

						if (!column.Visible)
						{
							continue;
						}

						if (GridView.NonLegendColumns.Contains(column.Name))
						{
							continue;
						}

						columns.Add(column.Name, column.HeaderText);
					}
					cc.Items = columns;
				}

				cc.Value = Registry.GetString("ChartLegend", ChartLegend);
				return true;
			}

			ChartLegend = (string)cc.Argument;
			Registry.Set("ChartLegend", ChartLegend);

			// LegendColumns is cut down to the single chosen column before the chart is redrawn.
			GridView.LegendColumns.Clear();
			GridView.LegendColumns.Add(ChartLegend);

			RefreshChart();

			return true;
		}

		protected virtual bool OnMiscSetChartDataCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = (this.CanSendToCharting && Document != null && RootEditor.SupportsCharting);
				if (cc.LoadNewItems)
				{
					DialogItemList columns = new DialogItemList();

					// The same filtering as the legend list, except that
					// GridView.UnGraphableColumns decides which columns are excluded.
					foreach (DataGridViewColumn column in GridView.Columns)
					{
						if (column.Name == "Filler" || column.Name == "SourceNode")
						{
							continue;
						}

						if (!column.Visible)
						{
							continue;
						}

						if (GridView.UnGraphableColumns.Contains(column.Name))
						{
							continue;
						}

						columns.Add(column.Name, column.HeaderText);
					}
					cc.Items = columns;
				}

				cc.Value = Registry.GetString("ChartColumn", ChartColumn);
				return true;
			}

			ChartColumn = (string)cc.Argument;
			Registry.Set("ChartColumn", ChartColumn);

			// GraphColumns is cut down to the chosen column, so the next RefreshChart draws at
			// most one series.
			GridView.GraphColumns.Clear();
			GridView.GraphColumns.Add(ChartColumn);

			RefreshChart();

			return true;
		}

		protected virtual bool OnFileExportToCSVCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = (GridView.RowCount > 0);
				return true;
			}

			// Export goes through the save-to command. The router uses the dialog set up by
			// InitSaveFileDialog, and SaveToMemory produces the content for the chosen extension.
			CommandRouter.TryInvoke(this, this, new FileSaveToCommand());
			return true;
		}

		protected virtual bool OnMiscChartOptionsCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = CanSendToCharting;
				return true;
			}

			using (ChartOptionsDialog dlg = new ChartOptionsDialog())
			{
				// The chart is redrawn only when the options dialog closes with OK.
				if (dlg.Run(this) == DialogResult.OK)
				{
					RefreshChart();
				}
			}

			return true;
		}

		/// <summary>
		/// Returns false at the first graph column that exists and is hidden. A name whose lookup
		/// throws is skipped, and an empty GraphColumns list returns true.
		/// </summary>
		private bool AreGraphableColumnsVisible()
		{
			foreach (string columnName in GridView.GraphColumns)
			{
				try
				{
					DataGridViewColumn column = GridView.Columns[columnName];
					if (!column.Visible)
					{
						return false;
					}
				}
				catch
				{
					// do nothing
				}
			}
			return true;
		}

		protected override bool OnEditPropertiesCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				// Only the enabled test differs from the base: properties need at least one
				// selected row. Execution is left to the base.
				cc.Enabled = CanRunProperties && GridView.SelectedRows.Count > 0;
				return true;
			}
			return base.OnEditPropertiesCommand(cc);
		}

		protected override void InitSaveFileDialog(SaveFileDialog dlg)
		{
			// The CSV entry is listed before the tab-delimited one, and the dialog returns to its
			// starting folder after closing.
			dlg.Filter = "";
			dlg.Filter += "Comma Delimited Text File (*.csv)|*.csv";
			dlg.Filter = dlg.Filter + "|" + S.Get(25, "Tab Delimited Text File (*.txt)|*.txt");
			dlg.FilterIndex = 0;
			dlg.RestoreDirectory = true;
		}

		public override MemoryStream SaveToMemory(IUrl url)
		{
			// The extension picks the separator. Example: a name ending in .txt exports
			// tab-separated text, .csv exports comma-separated text, and any other extension goes
			// to the base.
			if (url.HasExtensionIn("txt"))
			{
				return GridView.ExportText(true, "\t");
			}
			else if (url.HasExtensionIn("csv"))
			{
				return GridView.ExportText(true, ",");
			}
			else
			{
				return base.SaveToMemory(url);
			}
		}

		public static Editor CreateEditor(IUrl url)
		{
			// Factory: a URL with no OpenAs, or with OpenAs equal to the feedback extension, opens
			// in the topics editor, but only if the URL also has that extension. Every other URL
			// gets null.
			if (String.IsNullOrEmpty(url.OpenAs) || url.OpenAs == FeedbackExplorerFile.Extension)
			{
				if (url.HasExtensionIn(FeedbackExplorerFile.Extension))
				{
					return new FeedbackExplorerTopicsGridViewEditor();
				}
			}
			return null;
		}

		//-- Properties ---------------------------------------------------------------

		public FeedbackExplorerFile Project
		{
			get
			{
				return mProject;
			}
			set
			{
				mProject = value;
			}
		}

		public string Topic
		{
			get
			{
				return mTopic;
			}
			set
			{
				mTopic = value;
			}
		}

		public XmlDocument SourceDocument
		{
			get { return mSourceDocument; }
		}

		/// <summary>
		/// False here, so InitiateUpdate compares topics only for editors that override this.
		/// </summary>
		public virtual bool DisplaysTopic
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The single switch for charting. Init, PostInitCapabilities, RefreshChart and the
		/// empty-chart note helpers all check it, and with false no Chart is ever created.
		/// </summary>
		public virtual bool CanSendToCharting
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Created the first time a chart message is needed, by SetEmptyChartNote, and reused
		/// afterwards.
		/// </summary>
		EmptyEditorNoteControl EmptyChartNoteControl { get; set; }

		public override bool CanRunProperties
		{
			get { return true; }
		}

		public override bool UseRowNodes
		{
			get { return false; }
		}

		protected Chart Chart { get; set; }

		/// <summary>
		/// ChartType, ChartDataFilter and ChartDataFilterCustomValue are read from Registry in Init
		/// and changed only by the chart commands.
		/// </summary>
		SeriesChartType ChartType { get; set; }

		protected string ChartLegend { get; set; }

		protected string ChartColumn { get; set; }

		MiscSetChartDataFilterCommand.ChartDataFilterType ChartDataFilter { get; set; }

		/// <summary>
		/// Row count for the Custom filter; Init defaults it to 10 when Registry holds no value.
		/// </summary>
		int ChartDataFilterCustomValue { get; set; }

		protected virtual MiscSetChartDataFilterCommand.ChartDataFilterType ChartDefaultDataFilter
		{
			get
			{
				return MiscSetChartDataFilterCommand.ChartDataFilterType.All;
			}
		}

		protected virtual SeriesChartType ChartDefaultType
		{
			get
			{
				return SeriesChartType.Column;
			}
		}

		/// <summary>
		/// This value and the minimum and maximum below default to null. Init assigns only non-null
		/// values, so null leaves the chart's own axis setting in place.
		/// </summary>
		protected virtual double? ChartAxisXInterval
		{
			get
			{
				return null;
			}
		}

		protected virtual double? ChartAxisXMinimum
		{
			get
			{
				return null;
			}
		}

		protected virtual double? ChartAxisXMaximum
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Minimum server version at which the date filter command is enabled.
		/// </summary>
		protected virtual int DateFilterServerVersion
		{
			get
			{
				return 3;
			}
		}

		//-- Methods ------------------------------------------------------------------

		public override void Init()
		{
			base.Init();

			// Charting layout is built only for charting editors; the others keep the base body
			// unchanged.
			if (CanSendToCharting)
			{
				Control pControl = this.EditorBody;

				// The horizontal splitter fills the body and is moved to child index 0. The chart
				// goes into the top panel and the grid into the bottom one.
				SplitContainer chartSplitter = new SplitContainer();
				chartSplitter.Orientation = Orientation.Horizontal;
				chartSplitter.Dock = DockStyle.Fill;
				this.EditorBody.Controls.Add(chartSplitter);
				this.EditorBody.Controls.SetChildIndex(chartSplitter, 0);

				pControl = chartSplitter.Panel2;
				// When panes are in use, the grid stays where the base put it. Otherwise it moves
				// into the lower panel.
				if (!CanUsePanes)
				{
					pControl.Controls.Add(GridView);
				}

				Chart = new Chart();
				Chart.Dock = DockStyle.Fill;
				Chart.BackColor = System.Drawing.Color.LightSteelBlue;
				Chart.BackSecondaryColor = System.Drawing.Color.White;
				Chart.BackGradientStyle = GradientStyle.TopBottom;
				chartSplitter.Panel1.Controls.Add(Chart);

				ChartArea area = new ChartArea();
				area.AxisX.Title = ChartAxisXTitle;
				area.AxisX.TitleFont = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, 14, System.Drawing.FontStyle.Bold);
				area.AxisY.TitleFont = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, 14, System.Drawing.FontStyle.Bold);
				area.Name = "chart";
				// Each of these is applied only when the subclass returns a value.
				if (ChartAxisXInterval != null)
				{
					area.AxisX.Interval = (double)ChartAxisXInterval;
				}
				if (ChartAxisXMinimum != null)
				{
					area.AxisX.Minimum = (double)ChartAxisXMinimum;
				}
				if (ChartAxisXMaximum != null)
				{
					area.AxisX.Maximum = (double)ChartAxisXMaximum;
				}
				Chart.ChartAreas.Add(area);

				// Title 0 is the computed title that RefreshChart rewrites on every redraw, and
				// title 1 is the fixed credit line docked bottom right. The first computation
				// happens before the filter is read from Registry below, so the persisted filter
				// shows in the title only from the first redraw.
				Chart.Titles.Add(ComputeChartTitle());

				Chart.Titles[0].Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, 18, System.Drawing.FontStyle.Bold);
				Chart.Titles[0].TextStyle = TextStyle.Shadow;

				Chart.Titles.Add("powered by TorbeTra Software");
				Chart.Titles[1].Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, 10, System.Drawing.FontStyle.Bold);
				Chart.Titles[1].Alignment = System.Drawing.ContentAlignment.BottomRight;
				Chart.Titles[1].Docking = Docking.Bottom;

				// Sorting redraws the chart, so a top-N filter follows the new row order. A
				// selection change redraws only in SelectedRows mode.
				GridView.Sorted += new EventHandler(GridView_Sorted);

				GridView.SelectionChanged += new EventHandler(GridView_SelectionChanged);

				// Defaults used when Registry holds nothing are the subclass's type and filter,
				// and 10 rows for Custom.
				ChartType = Registry.GetEnumValue<SeriesChartType>("ChartType", this.ChartDefaultType);
				ChartDataFilter = Registry.GetEnumValue<MiscSetChartDataFilterCommand.ChartDataFilterType>("ChartDataFilter", this.ChartDefaultDataFilter);
				ChartDataFilterCustomValue = Registry.GetInt("ChartDataFilterCustomValue", 10);
			}
		}

		private void GridView_Sorted(object sender, EventArgs e)
		{
			RefreshChart();
		}

		private void GridView_SelectionChanged(object sender, EventArgs e)
		{
			if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.SelectedRows)
			{
				RefreshChart();
			}
		}

		protected override void PostInitCapabilities()
		{
			// Applied after the base so these values win. The editor cannot open files or save in
			// place; it can reload and save to a new file, which is the export. The print commands
			// follow CanSendToCharting.
			base.PostInitCapabilities();
			CanOpenFiles = false;
			CanReload = true;
			CanSaveAs = false;
			CanSaveTo = true;
			CanSave = false;
			CanPrint = CanSendToCharting;
			CanPrintPageSetup = CanSendToCharting;
			CanPrintPreview = CanSendToCharting;
		}

		/// <summary>
		/// Rebuilds the chart from the grid's current data: it shows or clears the empty note,
		/// drops the old series and data, extracts the rows the filter selects, makes one series
		/// per graph column, binds, and then sets legends, labels and point colors. It does nothing
		/// for editors that don't chart.
		/// </summary>
		private void RefreshChart()
		{
			if (!CanSendToCharting)
			{
				return;
			}

			// With no rows or no graph columns, a note is shown and the rebuild below still runs.
			// Only the hidden-columns case returns early, and that leaves the previous series on
			// screen.
			if (GridView.Rows.Count == 0)
			{
				LoadEmptyChartNote(S.Get(55, "(no data to chart)"));
			}
			else if (GridView.GraphColumns.Count == 0)
			{
				LoadEmptyChartNote(S.Get(56, "(no columns are selected to chart)"));
			}
			else
			{
				if (GridView.GraphColumns.Count > 0 && !AreGraphableColumnsVisible())
				{
					LoadEmptyChartNote("(no visible columns are selected to chart)");
					return;
				}

				ResetEmptyChartNote();
			}

			// The old series and the previous DataTable are disposed before rebuilding. DataSource
			// is cast to DataTable because this method is where it gets assigned.
			foreach (Series series in Chart.Series)
			{
				series.Dispose();
			}
			Chart.Series.Clear();
			if (Chart.DataSource != null)
			{
				((DataTable)Chart.DataSource).Dispose();
			}

			// The filter maps onto the extraction: All and SelectedRows pass false or true, and
			// the top filters pass a row count. Example: Top25 passes 25, and Custom with a count
			// of 15 passes 15. If no branch matches, DataSource becomes null.
			DataTable extractedData = null;
			if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.All)
			{
				extractedData = GridView.ExtractDataTable(false);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.SelectedRows)
			{
				extractedData = GridView.ExtractDataTable(true);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top10)
			{
				extractedData = GridView.ExtractDataTable(10);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top25)
			{
				extractedData = GridView.ExtractDataTable(25);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top50)
			{
				extractedData = GridView.ExtractDataTable(50);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Custom)
			{
				extractedData = GridView.ExtractDataTable(ChartDataFilterCustomValue);
			}
			Chart.DataSource = extractedData;

			Chart.Titles[0].Text = ComputeChartTitle();
			// The X axis title becomes the value column name on every redraw, replacing the
			// ChartAxisXTitle set in Init.
			Chart.ChartAreas[0].AxisX.Title = this.ChartAxisXValueColumn;

			// One series is created per graph column the grid holds. The shared X value member is
			// the subclass's ChartAxisXValueColumn, and the series name is the column's header
			// text, so legends show user-facing captions.
			foreach (string columnName in GridView.GraphColumns)
			{
				// Graph column names that the grid no longer has are skipped rather than charted.
				if (GridView.Columns[columnName] == null)
					continue;
				Series series = new Series();
				series.Name = GridView.Columns[columnName].HeaderText;
				series.XValueMember = this.ChartAxisXValueColumn;
				series.YValueMembers = columnName;
				series.Font = new System.Drawing.Font(series.Font, System.Drawing.FontStyle.Bold);
				series.SetCustomProperty("DrawingStyle", "Cylinder");
				Chart.Series.Add(series);
			}

			// Every series gets its type before binding.
			SetChartType();

			// DataBind creates the points from the data table. The legend text and the point
			// colors below need those points, so they must follow this call.
			Chart.DataBind();

			foreach (Legend legend in Chart.Legends)
			{
				legend.Dispose();
			}
			Chart.Legends.Clear();
			// A legend is shown for a pie or for more than one series, and then the Y axis has no
			// title. A single series on any other type uses its name as the Y axis title.
			if (ChartType == SeriesChartType.Pie || Chart.Series.Count > 1)
			{
				Legend legend = new Legend();
				legend.ShadowOffset = 3;
				Chart.Legends.Add(legend);

				Chart.ChartAreas[0].AxisY.Title = "";

				if (ChartType == SeriesChartType.Pie)
				{
					foreach (Series series in Chart.Series)
					{
						// The grid column's Tag decides the pie labels. A column tagged "percent"
						// shows each slice's share with one decimal; any other column shows the
						// raw value.
						if ((string)GridView.Columns[series.YValueMembers].Tag == "percent")
						{
							series.Label = ("#PERCENT{P1}");
						}
						else
						{
							series.IsValueShownAsLabel = true;
						}

						// Each slice's legend text is the X value of the table row at the same
						// index. This relies on DataBind having created one point per row, in row
						// order.
						for (int pi = 0; pi < series.Points.Count; ++pi)
						{
							DataRow row = extractedData.Rows[pi];
							series.Points[pi].LegendText = row[this.ChartAxisXValueColumn].ToString();
						}
					}
				}
			}
			else if (Chart.Series.Count == 1)
			{
				Chart.ChartAreas[0].AxisY.Title = Chart.Series[0].Name;
			}

			// Set Chart Colors
			CustomColors colors = new CustomColors(Registry.GetString("ChartColors", null));
			// The colors come from the ChartColors Registry string through CustomColors. The i-th
			// color goes to the i-th point of every series. Example: with three colors and five
			// points, points 0 to 2 are colored and points 3 and 4 keep the chart's default.
			List<System.Drawing.Color> colorSequence = new List<System.Drawing.Color>();
			foreach (System.Drawing.Color color in colors.Colors)
			{
				colorSequence.Add(color);
			}
			foreach (Series series in Chart.Series)
			{
				for (int i = 0; i < colorSequence.Count; ++i)
				{
					if (series.Points.Count <= i)
					{
						break;
					}
					series.Points[i].Color = colorSequence[i];
				}
			}
		}

		/// <summary>
		/// Prefixes the type label with the top-N filter. Example: Custom with a count of 15 gives
		/// "Top 15 " followed by TypeLabel, while All and SelectedRows give TypeLabel alone. The
		/// three fixed top filters take their prefix from GetUIForFilterType.
		/// </summary>
		protected virtual string ComputeChartTitle()
		{
			StringBuilder builder = new StringBuilder();
			if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.All || ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.SelectedRows)
			{
				// if we are filtering on "All" or "Selected" then don't put anything in the title
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top10)
			{
				builder.Append(MiscSetChartDataFilterCommand.GetUIForFilterType(MiscSetChartDataFilterCommand.ChartDataFilterType.Top10) + " ");
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top25)
			{
				builder.Append(MiscSetChartDataFilterCommand.GetUIForFilterType(MiscSetChartDataFilterCommand.ChartDataFilterType.Top25) + " ");
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top50)
			{
				builder.Append(MiscSetChartDataFilterCommand.GetUIForFilterType(MiscSetChartDataFilterCommand.ChartDataFilterType.Top50) + " ");
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Custom)
			{
				builder.Append(string.Format("Top {0} ", ChartDataFilterCustomValue));
			}
			builder.Append(TypeLabel);
			return builder.ToString();
		}

		private void SetChartType()
		{
			// Every series gets the same type, so a chart never mixes types.
			foreach (Series series in Chart.Series)
			{
				series.ChartType = ChartType;
			}
			
			// A pie gets a fully transparent area and 3D on. Every other type gets a
			// half-transparent light grey area (alpha 128) and is drawn flat.
			if (ChartType == SeriesChartType.Pie)
			{
				Chart.ChartAreas[0].BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
				Chart.ChartAreas[0].Area3DStyle.Enable3D = true;
			}
			else
			{
				Chart.ChartAreas[0].BackColor = System.Drawing.Color.FromArgb(128, 245, 245, 245);
				Chart.ChartAreas[0].Area3DStyle.Enable3D = false;
			}
		}

		/// <summary>
		/// Maps a DataTable column name back to the grid's header text, and falls back to the name
		/// itself when no grid column has it.
		/// </summary>
		protected virtual string GetColumnHeaderText(string dataColumnName)
		{
			foreach (DataGridViewColumn column in GridView.Columns)
			{
				if (column.Name == dataColumnName)
				{
					return column.HeaderText;
				}
			}
			return dataColumnName;
		}

		/// <summary>
		/// Uses the same filter-to-extraction mapping as RefreshChart, so the table in the report
		/// matches the rows charted. The report is a PNG of the chart followed by an HTML table of
		/// the extracted rows; it is written to a temporary file and loaded into mPreviewBrowser.
		/// Nothing happens when extraction yields null.
		/// </summary>
		protected void PrintReport(bool isPreview)
		{
			DataTable extractedData = null;
			if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.All)
			{
				extractedData = GridView.ExtractDataTable(false);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.SelectedRows)
			{
				extractedData = GridView.ExtractDataTable(true);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top10)
			{
				extractedData = GridView.ExtractDataTable(10);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top25)
			{
				extractedData = GridView.ExtractDataTable(25);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Top50)
			{
				extractedData = GridView.ExtractDataTable(50);
			}
			else if (ChartDataFilter == MiscSetChartDataFilterCommand.ChartDataFilterType.Custom)
			{
				extractedData = GridView.ExtractDataTable(ChartDataFilterCustomValue);
			}

			if (extractedData != null)
			{
				Url imgPath = Url.GenerateTemporary("png");

				// The chart is painted through its printing API into a fixed 720 by 576 bitmap,
				// whatever the size on screen, and then saved as a temporary PNG that the HTML
				// references.
				using (System.Drawing.Bitmap imgBitmap = new System.Drawing.Bitmap(720, 576))
				{
					using (System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(imgBitmap))
					{
						Chart.Printing.PrintPaint(graph, new System.Drawing.Rectangle(0, 0, imgBitmap.Width, imgBitmap.Height));
					}
					imgBitmap.Save(imgPath.ToFileSystemPath(), System.Drawing.Imaging.ImageFormat.Png);
				}

				string title = ComputeChartTitle();

				StringBuilder body = new StringBuilder();
				body.Append("<html xmlns='http://www.w3.org/1999/xhtml'>");
					body.Append("<head>");
					body.Append("<title>");
					body.Append(title);
					body.Append("</title>");
					body.Append("<style type=\"text/css\">");
					AddTableStyle(body);
					body.Append("</style>");
					body.Append("</head>");
					body.Append("<body>");

						// The image is linked by the temporary file's plain path, so the HTML only
						// renders while that file exists.
						body.AppendFormat("<p><img src=\"{0}\" /></p>", imgPath.NormalizedPlainPath);
						body.Append("<table style=\"width: 100%;caption-side: top;\" class=\"TableStyle-Rows\" cellspacing=\"0\">");
							StringBuilder thead = new StringBuilder();
							StringBuilder cols = new StringBuilder();
							thead.Append("<thead>");
								thead.Append("<tr class=\"Head-Header1\">");
									foreach (DataColumn column in extractedData.Columns)
									{
										// A header cell gets class HeadD in the last column and
										// HeadE elsewhere; the style sheet gives E a right
										// separator and D none. The <col> entries are built
										// alongside and written before the header.
										bool lastColumn = (extractedData.Columns[extractedData.Columns.Count - 1] == column);
										cols.Append("<col class=\"Column-Column1\" />");
										thead.AppendFormat("<th align=\"left\" class=\"Head{0}-Column1-Header1\">{1}</th>", (lastColumn ? "D" : "E"), GetColumnHeaderText(column.ColumnName));
									}
								thead.Append("</tr>");
							thead.Append("</thead>");
							body.Append(cols.ToString());
							body.Append(thead.ToString());
							body.Append("<tbody>");
								// Rows alternate between Body1 (shaded) and Body2 (unshaded),
								// starting with Body1.
								bool odd = false;
								foreach (DataRow row in extractedData.Rows)
								{
									bool lastRow = (extractedData.Rows[extractedData.Rows.Count - 1] == row);
									body.AppendFormat("<tr class=\"Body-Body{0}\">", odd ? "2" : "1");
										foreach (DataColumn column in extractedData.Columns)
										{
											bool lastColumn = (extractedData.Columns[extractedData.Columns.Count - 1] == column);
											// The letter encodes the cell's place in the table. A
											// is the last row and last column, B the last row
											// elsewhere, D the last column of other rows, and E
											// all other cells. In AddTableStyle, E has bottom and
											// right separators, D bottom only, B right only and A
											// neither, so the outer table border isn't doubled.
											body.AppendFormat("<td class=\"Body{0}-Column1-Body{1}\">", (lastRow ? (lastColumn ? "A" : "B") : (lastColumn ? "D" : "E")), (odd ? "2" : "1"));
												// Cell text is HTML-encoded, so values containing <
												// or & show literally.
												body.Append(System.Net.WebUtility.HtmlEncode(row[column.ColumnName].ToString()));
											body.Append("</td>");
										}
									body.Append("</tr>");
									odd = !odd;
								}
							body.Append("</tbody>");
						body.Append("</table>");
					body.Append("</body>");
				body.Append("</html>");

				Url printPath = Url.GenerateTemporary("html");
				// The temporary HTML file is named after the chart title, which becomes the file
				// name the browser uses.
				printPath.SetFileName(title);
				FileSystem.Shared.TryWriteToDisk(body.ToString(), printPath);

				// A single browser is created on first use, parented to this editor, and kept for
				// later prints.
				if (mPreviewBrowser == null)
				{
					mPreviewBrowser = new WebBrowser();
					mPreviewBrowser.Parent = this;
				}

				// The handler is attached on every call and detaches itself after firing once.
				// Without that, a later print after a preview would open both dialogs.
				if (isPreview)
				{
					mPreviewBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_PrintPreview_DocumentCompleted);
				}
				else
				{
					mPreviewBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_Print_DocumentCompleted);
				}
				mPreviewBrowser.Navigate(printPath.ToSystemUri());
			}
		}

		private void AddTableStyle(StringBuilder builder)
		{	
			// Writes the style sheet into the report's <style> block. PrintReport's class names
			// select rules here: TableStyle-Rows for the table, HeadD and HeadE for header cells,
			// and the A, B, D and E variants of Body1 and Body2 for data cells. The Body1 variants
			// carry the shaded background.
			builder.Append(@"mcTableStyle
			{
			name: Rows;
			border-collapse: collapse;
			border-left-style: solid;
			border-left-width: 1px;
			border-left-color: #000000;
			border-right-style: solid;
			border-right-width: 1px;
			border-right-color: #000000;
			border-top-style: solid;
			border-top-width: 1px;
			border-top-color: #000000;
			border-bottom-style: solid;
			border-bottom-width: 1px;
			border-bottom-color: #000000;
			max-id: 4;
			}

			mcTableColumnStyle
			{
			span: 1;
			separator-style: solid;
			separator-width: 1px;
			separator-color: #000000;
			name: Column1;
			id: 0;
			}

			mcTableHeadStyle
			{
			span: 1;
			separator-style: solid;
			separator-width: 2px;
			separator-color: #000000;
			background-color: #696969;
			color: #ffffff;
			name: Header1;
			id: 3;
			}

			mcTableBodyStyle
			{
			span: 1;
			separator-style: solid;
			separator-width: 1px;
			separator-color: #000000;
			background-color: #f5f5f5;
			name: Body1;
			id: 1;
			}

			mcTableBodyStyle
			{
			span: 1;
			separator-style: solid;
			separator-width: 1px;
			separator-color: #000000;
			name: Body2;
			id: 2;
			}

			mcTableFootStyle
			{
			span: 1;
			separator-style: solid;
			separator-width: 2px;
			separator-color: #000000;
			background-color: #c0c0c0;
			name: Footer1;
			id: 4;
			}


			/* Cell Styles: */
 
			.TableStyle-Rows
			{
			border-collapse: collapse;
			border-left-style: solid;
			border-left-color: #000000;
			border-left-width: 1px;
			border-right-style: solid;
			border-right-color: #000000;
			border-right-width: 1px;
			border-top-style: solid;
			border-top-color: #000000;
			border-top-width: 1px;
			border-bottom-style: solid;
			border-bottom-color: #000000;
			border-bottom-width: 1px;
			border-spacing: 0px 0px;
			}

			.TableStyle-Rows .Column-Column1
			{
	
			}

			.TableStyle-Rows .Head-Header1
			{
	
			}

			.TableStyle-Rows .HeadI-Column1-Header1
			{
			color: #ffffff;
			background-color: #696969;
			}

			.TableStyle-Rows .HeadI-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadE-Column1-Header1
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			color: #ffffff;
			background-color: #696969;
			border-bottom-width: 2px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			}

			.TableStyle-Rows .HeadE-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadF-Column1-Header1
			{
			color: #ffffff;
			background-color: #696969;
			border-bottom-width: 2px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			}

			.TableStyle-Rows .HeadF-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadH-Column1-Header1
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			color: #ffffff;
			background-color: #696969;
			}

			.TableStyle-Rows .HeadH-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadD-Column1-Header1
			{
			color: #ffffff;
			background-color: #696969;
			border-bottom-width: 2px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			}

			.TableStyle-Rows .HeadD-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadC-Column1-Header1
			{
			color: #ffffff;
			background-color: #696969;
			}

			.TableStyle-Rows .HeadC-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadB-Column1-Header1
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			color: #ffffff;
			background-color: #696969;
			}

			.TableStyle-Rows .HeadB-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadA-Column1-Header1
			{
			color: #ffffff;
			background-color: #696969;
			}

			.TableStyle-Rows .HeadA-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .HeadG-Column1-Header1
			{
			color: #ffffff;
			background-color: #696969;
			}

			.TableStyle-Rows .HeadG-Column1-Header1 p
			{
			color: #ffffff;
			}

			.TableStyle-Rows .Foot-Footer1
			{
	
			}

			.TableStyle-Rows .FootI-Column1-Footer1
			{
			background-color: #c0c0c0;
			}

			.TableStyle-Rows .FootI-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootE-Column1-Footer1
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			background-color: #c0c0c0;
			border-top-width: 2px;
			border-top-color: #000000;
			border-top-style: solid;
			}

			.TableStyle-Rows .FootE-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootF-Column1-Footer1
			{
			background-color: #c0c0c0;
			border-top-width: 2px;
			border-top-color: #000000;
			border-top-style: solid;
			}

			.TableStyle-Rows .FootF-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootH-Column1-Footer1
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			background-color: #c0c0c0;
			}

			.TableStyle-Rows .FootH-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootD-Column1-Footer1
			{
			background-color: #c0c0c0;
			border-top-width: 2px;
			border-top-color: #000000;
			border-top-style: solid;
			}

			.TableStyle-Rows .FootD-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootC-Column1-Footer1
			{
			background-color: #c0c0c0;
			}

			.TableStyle-Rows .FootC-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootB-Column1-Footer1
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			background-color: #c0c0c0;
			}

			.TableStyle-Rows .FootB-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootA-Column1-Footer1
			{
			background-color: #c0c0c0;
			}

			.TableStyle-Rows .FootA-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .FootG-Column1-Footer1
			{
			background-color: #c0c0c0;
			}

			.TableStyle-Rows .FootG-Column1-Footer1 p
			{
	
			}

			.TableStyle-Rows .Body-Body1
			{
	
			}

			.TableStyle-Rows .BodyI-Column1-Body1
			{
			background-color: #f5f5f5;
			}

			.TableStyle-Rows .BodyI-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyE-Column1-Body1
			{
			background-color: #f5f5f5;
			border-bottom-width: 1px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			}

			.TableStyle-Rows .BodyE-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyF-Column1-Body1
			{
			background-color: #f5f5f5;
			border-bottom-width: 1px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			}

			.TableStyle-Rows .BodyF-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyH-Column1-Body1
			{
			background-color: #f5f5f5;
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			}

			.TableStyle-Rows .BodyH-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyD-Column1-Body1
			{
			background-color: #f5f5f5;
			border-bottom-width: 1px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			}

			.TableStyle-Rows .BodyD-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyC-Column1-Body1
			{
			background-color: #f5f5f5;
			}

			.TableStyle-Rows .BodyC-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyB-Column1-Body1
			{
			background-color: #f5f5f5;
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			}

			.TableStyle-Rows .BodyB-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyA-Column1-Body1
			{
			background-color: #f5f5f5;
			}

			.TableStyle-Rows .BodyA-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .BodyG-Column1-Body1
			{
			background-color: #f5f5f5;
			}

			.TableStyle-Rows .BodyG-Column1-Body1 p
			{
	
			}

			.TableStyle-Rows .Body-Body2
			{
	
			}

			.TableStyle-Rows .BodyI-Column1-Body2
			{
	
			}

			.TableStyle-Rows .BodyI-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyE-Column1-Body2
			{
			border-bottom-width: 1px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			}

			.TableStyle-Rows .BodyE-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyF-Column1-Body2
			{
			border-bottom-width: 1px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			}

			.TableStyle-Rows .BodyF-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyH-Column1-Body2
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			}

			.TableStyle-Rows .BodyH-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyD-Column1-Body2
			{
			border-bottom-width: 1px;
			border-bottom-color: #000000;
			border-bottom-style: solid;
			}

			.TableStyle-Rows .BodyD-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyC-Column1-Body2
			{
	
			}

			.TableStyle-Rows .BodyC-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyB-Column1-Body2
			{
			border-right-width: 1px;
			border-right-color: #000000;
			border-right-style: solid;
			}

			.TableStyle-Rows .BodyB-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyA-Column1-Body2
			{
	
			}

			.TableStyle-Rows .BodyA-Column1-Body2 p
			{
	
			}

			.TableStyle-Rows .BodyG-Column1-Body2
			{
	
			}

			.TableStyle-Rows .BodyG-Column1-Body2 p
			{
	
			}");
		}

		private void browser_Print_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Opens the browser's print dialog once the report has loaded, then detaches so the
			// next load doesn't print again.
			WebBrowser browser = sender as WebBrowser;
			if (browser != null)
			{
				browser.ShowPrintDialog();
				mPreviewBrowser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(browser_Print_DocumentCompleted);
			}
		}

		private void browser_PrintPreview_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Same pattern as the print handler, but it opens the print preview dialog.
			WebBrowser browser = sender as WebBrowser;
			if (browser != null)
			{
				browser.ShowPrintPreviewDialog();
				mPreviewBrowser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(browser_PrintPreview_DocumentCompleted);
			}
		}

		//-- Event routers ------------------------------------------------------------

		protected override void OnOpened()
		{
			base.OnOpened();
		}

		protected override void LoadData()
		{
			// The chart is redrawn after every grid load, which keeps it in step with each new
			// download.
			base.LoadData();
			RefreshChart();
		}

		protected override void LoadColumns(GridViewPaneView view)
		{
			// We have to override so that the GridView doesn't load default columns at the start
		}

		protected override void Open1(IUrl url)
		{
			// The project is loaded from the URL and becomes the global current file before the
			// load starts, because BeginLoadProject reads it back from
			// FeedbackExplorerFile.CurrentFile.
			this.mProject = new FeedbackExplorerFile();
			this.mProject.Load(url);

			FeedbackExplorerFile.CurrentFile = mProject;

			BeginLoadProject();
		}

		protected override void OnAutoDownload()
		{
			// Automatic downloads use the same path as a manual refresh.
			BeginLoadProject();
		}

		protected override void OpenDownloadedDocument(CustomBackgroundWorker w)
		{
			// The previous document tells a reload apart from the first open. A reload re-applies
			// the user's current sort with Resort, while the first open applies the initial sort.
			// UpdateUI then refreshes every command's enabled state for the new data.
			XmlDocument oldDocument = this.Document;
			this.Document = ((OpenXmlDocumentCustomBackgroundWorker)w).Document;

			LoadData();
			if (oldDocument != null)
			{
				GridView.Resort();
			}
			else
			{
				this.SortOnOpened();
			}
			CommandRouter.UpdateUI(this);
		}

		//-- IUIUpdateConsumer Implementation -----------------------------------------

		public virtual void BeginLoadProject()
		{
			// Resets the effective range, then fills it only when filtering is on. Custom copies
			// the saved dates; any other preset has its range computed by
			// DateFilterDialogItemList.GetDateTimeRangeFromPreset. The base version only prepares
			// this state and starts no download itself.
			this.mProject = FeedbackExplorerFile.CurrentFile;
			this.mFromDateTimeFilter = null;
			this.mToDateTimeFilter = null;
			if (mFilterEnabled)
			{
				if (mDateFilterPreset == DateFilterPreset.Custom)
				{
					this.mFromDateTimeFilter = this.mFromDateTimeFilterSaved;
					this.mToDateTimeFilter = this.mToDateTimeFilterSaved;
				}
				else
				{
					DateFilterDialogItemList.GetDateTimeRangeFromPreset(mDateFilterPreset, out mFromDateTimeFilter, out mToDateTimeFilter);
				}
			}
		}

		/// <summary>
		/// Filter settings are read before base.LoadSettings. The DateFilterPreset string must
		/// match an enum name, otherwise Enum.Parse throws. A missing value keeps the default Custom.
		/// </summary>
		protected override void LoadSettings()
		{
			mFilterEnabled = Registry.GetBool("Filter/FilterEnabled", false);

			string dateFilterPreset = Registry.GetString("Filter/DateFilterPreset", null);
			if (dateFilterPreset != null)
			{
				mDateFilterPreset = (DateFilterPreset)Enum.Parse(typeof(DateFilterPreset), dateFilterPreset);
			}

			// A missing date stays null, which means that end of the range is open.
			mFromDateTimeFilterSaved = Registry.GetDateTime("Filter/FromDateTimeFilter", null);
			mToDateTimeFilterSaved = Registry.GetDateTime("Filter/ToDateTimeFilter", null);

			base.LoadSettings();
		}

		/// <summary>
		/// Clears the document and runs the opened path so the editor shows its empty state.
		/// </summary>
		protected virtual void LoadEmpty()
		{
			Document = null;
			OnOpened();
		}

		protected void LoadNoTopicNote()
		{
			SetEmptyNote(S.Get(75, "(there is no current topic)"));
		}

		protected override void LoadEmptyNote()
		{
			// With a current file, the note says there is no data. Without one, it says either
			// that no project is loaded or that the primary target has no feedback, depending on
			// whether the owning editor has a current project.
			if (FeedbackExplorerFile.CurrentFile != null)
			{
				SetEmptyNote(S.Get(51, "(there is no data to display)"));
			}
			else
			{
				Editor owningEditor = CommandRouter.FindEditor(this);
				if (owningEditor == null || owningEditor.GetCurrentProject() == null)
				{
					SetEmptyNote(S.Get(77, "(no project is loaded)"));
				}
				else
				{
					SetEmptyNote(S.Get(92, "(primary target doesn't have Feedback enabled)"));
				}
			}
		}

		private void LoadEmptyChartNote(string message)
		{
			// Non-charting editors have no Chart, so the note is skipped.
			if (!CanSendToCharting)
			{
				return;
			}

			SetEmptyChartNote(message);
		}

		private void SetEmptyChartNote(string message)
		{
			// The note control is created once and added to the chart's parent at child index 0.
			// Later calls only restart it with the new message.
			if (EmptyChartNoteControl == null)
			{
				EmptyChartNoteControl = new EmptyEditorNoteControl();
				Chart.Parent.Controls.Add(EmptyChartNoteControl);
				Chart.Parent.Controls.SetChildIndex(EmptyChartNoteControl, 0);
			}

			EmptyChartNoteControl.Start(message);
		}

		private void ResetEmptyChartNote()
		{
			if (!CanSendToCharting)
			{
				return;
			}

			// Stopping happens only if the note was ever created.
			if (EmptyChartNoteControl != null)
			{
				EmptyChartNoteControl.Stop();
			}
		}

		protected abstract string ChartAxisXTitle { get; }

		/// <summary>
		/// The data column used for X values: it is each series' X member, the axis title after
		/// every redraw, the column reserved in the charting columns dialog, and the source of pie
		/// slice legend text.
		/// </summary>
		protected abstract string ChartAxisXValueColumn { get; }
	}
}
