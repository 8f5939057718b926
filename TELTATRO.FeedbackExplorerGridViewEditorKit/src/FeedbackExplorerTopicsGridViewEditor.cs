/*
 * Lists the help topics that have recorded views, with their view, comment and rating counts, in a
 * grid that can also feed a chart. BeginLoadProject lets the base class prepare and then downloads
 * the topic list for the current date range in the background. LoadNode fills each row by reading
 * the attribute named after each column, converted to that column's value type. LoadColumns also
 * picks the chart's data and legend columns from saved settings, defaulting to ViewCount and Path.
 * Two toolbar commands reset view or rating data on the server for the selected topics and then
 * reload the list. The properties command opens each selected topic in its own editor.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using TELTATRO;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.AppKit;
using TELTATRO.LiveHelpKeyKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using Client.Service.FeedbackExplorer;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
public class FeedbackExplorerTopicsGridViewEditor : FeedbackExplorerGridViewEditor
{

/// <summary>
/// Base toolbar items come first, then a separator and the two reset commands, which OnCommand
/// routes to their handlers.
/// </summary>
protected override void BuildStandardToolStripItems(ToolStrip strip)
{
        base.BuildStandardToolStripItems(strip);
        Command.AddSeparatorTo(strip);
        new EditResetTopicViewsCommand().AddTo(this, strip);
        new EditResetTopicRatingsCommand().AddTo(this, strip);
}

/// <summary>
/// Builds the whole menu itself without calling the base version. The chart column selector appears
/// only when charting is allowed here, the root editor supports charting and Branding.Name is
/// Brand.ProSource. CanSendToCharting is always true in this class, so the other two conditions
/// decide.
/// </summary>
protected override void BuildContextMenu(ToolStrip strip)
{
        if (EnableInfoBar) {
                new ViewToggleShowInfoBarCommand().AddTo(this, strip);
        }
        new ViewRefreshCommand().AddTo(this, strip);
        new FileExportToCSVCommand().AddTo(this, strip);
        if (CanSendToCharting && RootEditor.SupportsCharting && Branding.Name == Brand.ProSource) {
                Command.AddSeparatorTo(strip);
                new MiscSelectChartingColumnCommand().AddTo(this, strip);
        }
        if (CanRunProperties) {
                Command.AddSeparatorTo(strip);
                new EditPropertiesCommand().AddTo(this, strip);
        }
}

public override string RegistryRoot
{
        get
        {
                return "FeedbackExplorerTopicsGridViewEditor";
        }
}

public override string TypeLabel
{
        get
        {
                return S.Get(61, "Topics");
        }
}

public override bool CanSendToCharting
{
        get
        {
                return true;
        }
}

/// <summary>
/// The chart starts with the Top10 data filter.
/// </summary>
protected override MiscSetChartDataFilterCommand.ChartDataFilterType ChartDefaultDataFilter
{
        get
        {
                return MiscSetChartDataFilterCommand.ChartDataFilterType.Top10;
        }
}

protected override string ChartAxisXTitle
{
        get
        {
                return S.Get(63, "Path");
        }
}

/// <summary>
/// This getter has a side effect: when no legend column is set, Path is added to
/// GridView.LegendColumns before the first entry is returned. Example: a saved legend of Title
/// returns Title, while an empty list becomes [Path] and returns Path.
/// </summary>
protected override string ChartAxisXValueColumn
{
        get
        {
                if (GridView.LegendColumns.Count == 0) {
                        GridView.LegendColumns.Add("Path");
                }
                return GridView.LegendColumns[0];
        }
}

protected override double? ChartAxisXInterval
{
        get
        {
                return 1.0;
        }
}

/// <summary>
/// Returns 2, the same server version the reset commands require before they are enabled.
/// </summary>
protected override int DateFilterServerVersion
{
        get
        {
                return 2;
        }
}


public FeedbackExplorerTopicsGridViewEditor() : base()
{
        HelpSystemCSHID = "Topics_Window";
}
    protected override void Dispose(bool disposing)
    {
        base.Dispose (disposing);
    }
    
    // ********************************************************************
    // Initialization
    // ********************************************************************

public override void Init()
{
        base.Init();
}

/// <summary>
/// Unlike the comments view, this view sets an info text describing what it lists.
/// </summary>
protected override void InitInfoBar()
{
        InfoBar.InfoText = S.Get(90, "This view lists all topics in the help system that have been viewed at least once.");
}

/// <summary>
/// Every column is filled, hidden ones included, with no special cases by name. Each value comes
/// from the attribute named after the column and is converted according to the column's ValueType.
/// A missing attribute gives -1 for int, 0 for double, float and decimal, DateTime.MinValue for
/// dates, and an empty string otherwise. Example: ViewCount="12" gives 12, while a node without
/// CommentCount shows -1.
/// </summary>
protected override void LoadNode(XmlNode node, DataGridViewRow row)
{
        foreach (DataGridViewColumn col in row.DataGridView.Columns) {
                if (col.ValueType == typeof(int)) {
                        row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeInt(node, col.Name, -1);
                }
                else if (col.ValueType == typeof(double)) {
                        row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeDouble(node, col.Name, 0.0);
                }
                else if (col.ValueType == typeof(float)) {
                        // Float and decimal values are read as double and then cast; no column
                        // built in LoadColumns uses either type.
                        row.Cells[col.Name].Value = (float)XmlNodeWrapper.GetAttributeDouble(node, col.Name, 0.0);
                }
                else if (col.ValueType == typeof(decimal)) {
                        row.Cells[col.Name].Value = (decimal)XmlNodeWrapper.GetAttributeDouble(node, col.Name, 0.0);
                }
                else if (col.ValueType == typeof(DateTime)) {
                        row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeDateTime(node, col.Name, DateTime.MinValue);
                }
                else {
                        // Path and Title set no ValueType, so they are read here as strings.
                        row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeString(node, col.Name, "");
                }
        }
}

/// <summary>
/// Opens with the most viewed topics first; this depends on LoadColumns creating a column named
/// ViewCount.
/// </summary>
protected override void SortOnOpened()
{
        GridView.Sort(GridView.Columns["ViewCount"], System.ComponentModel.ListSortDirection.Descending);
}

/// <summary>
/// Adds six read-only columns and then the filler. Path and Title are kept out of the chart data
/// through UnGraphableColumns, and the four numeric columns are kept out of the legend through
/// NonLegendColumns. The names of Path and ViewCount are captured as the defaults for the saved
/// chart settings.
/// </summary>
protected override void LoadColumns(GridViewPaneView view)
{
        string viewCountColumnName = string.Empty;
        string pathColumnName = string.Empty;

        {
                DataGridViewTextBoxColumn col;
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(63, "Path");
                                col.Name = "Path";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                                col.Width = 300;
                        }
                        view.Columns.Add(col);
                        view.UnGraphableColumns.Add(col.Name);
                        pathColumnName = col.Name;
                }
        }

        {
                DataGridViewTextBoxColumn col;
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = "Title";
                                col.Name = "Title";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                                col.Width = 200;
                        }
                        view.Columns.Add(col);
                        view.UnGraphableColumns.Add(col.Name);
                }
        }

        {
                DataGridViewTextBoxColumn col;
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(64, "View Count");
                                col.Name = "ViewCount";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ValueType = typeof(int);
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                        view.NonLegendColumns.Add(col.Name);
                        viewCountColumnName = col.Name;
                }
        }

        {
                DataGridViewTextBoxColumn col;
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(65, "Comment Count");
                                col.Name = "CommentCount";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ValueType = typeof(int);
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                        view.NonLegendColumns.Add(col.Name);
                }
        }

        {
                DataGridViewTextBoxColumn col;
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                // The header reads Avg Rating, but the column name, and so the
                                // attribute LoadNode reads, is Rating; likewise the Rating Count
                                // column below reads FeedbackCount.
                                col.HeaderText = S.Get(66, "Avg Rating");
                                col.Name = "Rating";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ValueType = typeof(double);
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                        view.NonLegendColumns.Add(col.Name);
                }
        }

        {
                DataGridViewTextBoxColumn col;
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(94, "Rating Count");
                                col.Name = "FeedbackCount";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ValueType = typeof(int);
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                        view.NonLegendColumns.Add(col.Name);
                }
        }

        LoadFillerColumn(view);

        // Saved chart settings override the defaults. Each list is built from a single name, so
        // exactly one data column and one legend column are set.
        ChartColumn = Registry.GetString("ChartColumn", viewCountColumnName);
        ChartLegend = Registry.GetString("ChartLegend", pathColumnName);
        view.GraphColumns = new StringList(ChartColumn);
        view.LegendColumns = new StringList(ChartLegend);
}

    /// <summary>
    /// The base class runs first, and mProject is checked afterwards; if it is still null, the grid
    /// is emptied and nothing is requested.
    /// </summary>
    public override void BeginLoadProject()
    {
        base.BeginLoadProject();

            if (mProject == null) {
                    LoadEmpty();
                    return;
            }

            IUrl url = mProject.CreateServiceUrlSecure();
            // The request carries the current from/to date filter fields, so a changed range takes
            // effect only on the next call to this method.
            GetTopicsCustomBackgroundWorker worker = new GetTopicsCustomBackgroundWorker(ExecContext, url, mProject.LiveHelpKey, mFromDateTimeFilter, mToDateTimeFilter);
            BeginDownloadDocument(worker);
    }

/// <summary>
/// In the update pass, the command is enabled only with a project and at least one selected row.
/// When run, each selected row opens its own contained editor: the row's Path becomes a Url opened
/// as lhtopic, with the project attached in Tag. Selecting three rows opens three editors.
/// </summary>
protected override bool OnEditPropertiesCommand(CommandContext cc)
{
        if (cc.InUpdate) {
                cc.Enabled = mProject != null && GridView.Selection.Count > 0;
                return true;
        }

        foreach (XmlNode node in GridView.Selection.Rows) {
                string path = XmlNodeWrapper.GetAttributeString(node, "Path");
            Url url = new Url(path);
            url.OpenAs = "lhtopic";
            url.Tag = mProject;
                RootEditor.OpenContainedEditor(url);
        }

        return true;
}

protected override void LoadSettings()
{
        base.LoadSettings();
}

// FEEDBACK SERVER

private bool OnEditResetTopicViewsCommand(CommandContext cc)
{
        // Update pass: the command is enabled only with a project and selected rows. Nothing is
        // sent to the server during this pass.
        if (cc.InUpdate) {
                cc.Enabled = mProject != null && GridView.SelectedRows.Count > 0;
                // Server support
                {
                        // A null current file counts as supported; only a known ServerVersion
                        // below 2 disables the command and appends a note to its tooltip.
                        bool supportedByServer = FeedbackExplorerFile.CurrentFile == null || FeedbackExplorerFile.CurrentFile.ServerVersion >= 2;
                        if (!supportedByServer) {
                                cc.Enabled = false;
                                cc.ToolTipText = cc.Command.ToolTipText + " " + S.Get(85, "(not supported by current Feedback Server)");
                        }
                }
                return true;
        }

        // Declining the confirmation marks the command aborted but still returns true, so it
        // counts as handled and nothing is sent.
        if (!UA.ConfirmYesNo(S.Get(107, "Are you sure you want to permanently reset the topic view data for the selected topics?"))) {
                cc.Aborted = true;
                return true;
        }

        // The topics to reset are identified by the Path cell of each selected row.
        List<string> paths = new List<string>();
        foreach (DataGridViewRow row in GridView.SelectedRows) {
                paths.Add(row.Cells["Path"].Value.ToString());
        }

                // The worker runs while the progress dialog is shown, and the finally block
                // disposes it even if the dialog throws. The grid is then reloaded so the reset
                // figures appear.
                ResetTopicViewsCustomBackgroundWorker worker = new ResetTopicViewsCustomBackgroundWorker(ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, paths);
                try {
                        using (ThreadProgressDialog dialog = new ThreadProgressDialog()) {
                                dialog.InitLocalizedStrings();
                                dialog.Text = S.Get(87, "Communicating with the Feedback Server...");
                                dialog.BackgroundWorker = worker;
                                dialog.Run(this);
                        }
                }
                finally {
                        worker.Dispose();
                }

                // reload
                BeginLoadProject();

                return true;
}

/// <summary>
/// Follows the same flow as the view reset but sends the selected paths to the rating-reset worker.
/// Unlike that handler, this one is protected virtual, so a subclass can replace it.
/// </summary>
protected virtual bool OnEditResetTopicRatingsCommand(CommandContext cc)
{
        if (cc.InUpdate) {
                cc.Enabled = mProject != null && GridView.SelectedRows.Count > 0;
                // Server support
                {
                        // As with the view reset, a null current file counts as supported, and a
                        // ServerVersion below 2 disables the command with a tooltip note.
                        bool supportedByServer = FeedbackExplorerFile.CurrentFile == null || FeedbackExplorerFile.CurrentFile.ServerVersion >= 2;
                        if (!supportedByServer) {
                                cc.Enabled = false;
                                cc.ToolTipText = cc.Command.ToolTipText + " " + S.Get(85, "(not supported by current Feedback Server)");
                        }
                }
                return true;
        }

        if (!UA.ConfirmYesNo(S.Get(68, "Are you sure you want to permanently reset the topic rating data for the selected topics?"))) {
                cc.Aborted = true;
                return true;
        }

        List<string> paths = new List<string>();
        foreach (DataGridViewRow row in GridView.SelectedRows) {
                paths.Add(row.Cells["Path"].Value.ToString());
        }

                ResetTopicRatingsCustomBackgroundWorker worker = new ResetTopicRatingsCustomBackgroundWorker(ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, paths);
                try {
                        using (ThreadProgressDialog dialog = new ThreadProgressDialog()) {
                                dialog.InitLocalizedStrings();
                                dialog.Text = S.Get(87, "Communicating with the Feedback Server...");
                                dialog.BackgroundWorker = worker;
                                dialog.Run(this);
                        }
                }
                finally {
                        worker.Dispose();
                }

                // reload
                BeginLoadProject();

                return true;
}

    /// <summary>
    /// Routes both reset commands to their handlers; every other command goes to the base class.
    /// </summary>
    public override bool OnCommand(CommandContext cc)
    {
            if (cc.Command is EditResetTopicViewsCommand) {
                    return OnEditResetTopicViewsCommand(cc);
            }
            if (cc.Command is EditResetTopicRatingsCommand) {
                    return OnEditResetTopicRatingsCommand(cc);
            }
            return base.OnCommand(cc);
    }
}


} // end namespace
