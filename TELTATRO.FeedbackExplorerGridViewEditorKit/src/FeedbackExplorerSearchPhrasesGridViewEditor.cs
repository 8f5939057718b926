/*
 * Lists the search queries made to the help system, with the number of searches and results per
 * query, and supports charting and resetting counts for selected rows. LoadColumns builds the
 * Query, SearchCount and ResultCount columns, and LoadNode fills the count cells from XML
 * attributes. BeginLoadProject downloads the queries for the current project within the date
 * filters, and the opened grid is sorted by search count, highest first. The reset command asks
 * for confirmation and sends the selected queries and their result counts to the server behind a
 * progress dialog. It then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.XmlKit;

using Client.Service.FeedbackExplorer;
using TELTATRO.FeedbackExplorerMdiEditorApi;



namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{

public class FeedbackExplorerSearchPhrasesGridViewEditor :
              FeedbackExplorerGridViewEditor
{

/// <summary>
/// Only the reset command is handled here; all others go to the base editor.
/// </summary>
public override bool OnCommand(CommandContext cc)
{

  if (cc.Command is EditResetSearchCountsCommand)
    return OnEditResetSearchCountsCommand(cc);
  else
    return base.OnCommand(cc);

}

public override string RegistryRoot
{ get { return "FeedbackExplorerSearchPhrasesGridViewEditor"; }}

public override string TypeLabel
{ get { return S.Get(28, "Searches"); }}

public override bool CanSendToCharting { get { return true; }}

protected override string ChartAxisXTitle
{ get { return S.Get(26, "Search query"); }}

/// <summary>
/// If no legend column exists yet, "Query" is added so index 0 is valid, which means this getter
/// can change the grid's legend list.
/// </summary>
protected override string ChartAxisXValueColumn
{
  get
  {
    if (GridView.LegendColumns.Count == 0)
      GridView.LegendColumns.Add("Query");
    return GridView.LegendColumns[0];
  }
}

protected override double? ChartAxisXInterval
{ get { return 1; }}



public FeedbackExplorerSearchPhrasesGridViewEditor()
{
  HelpSystemCSHID = "Search_Phrases_Window";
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
  base.InfoBar.InfoText = S.Get(78,
         "This view lists all search queries made to the help system.");
}



public override void SetupPropertiesDialog(PropertiesDialog dialog,
                                           TELTATRO.GridViewEditorKit.Selection sel)
{
  dialog.AddPage(new SearchPhraseDialogPage());
  dialog.HelpSystemCSHID = "Properties_Dialog_Used_Search_Phrases";
}



/// <summary>
/// After the base loads the row, each count cell takes the attribute of the same name, and a
/// missing attribute gives -1. Only columns present in the grid are set.
/// </summary>
protected override void LoadNode(XmlNode node, DataGridViewRow row)
{
  base.LoadNode(node, row);

  foreach (DataGridViewColumn col in row.DataGridView.Columns)
  {
    if (col.Name == "SearchCount")
    {
      row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeInt(node, "SearchCount", -1);
    }
    else if (col.Name == "ResultCount")
    {
      row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeInt(node, "ResultCount", -1);
    }
  }

}

/// <summary>
/// Relies on the SearchCount column that LoadColumns adds.
/// </summary>
protected override void SortOnOpened()
{
  // sort the results grid by query count for the most interesting initial view
  //
  GridView.Sort(GridView.Columns["SearchCount"], 
                System.ComponentModel.ListSortDirection.Descending);
}

 // build grid view columns
//
protected override void LoadColumns(GridViewPaneView view)
{
  string legendColumnName = string.Empty;
  string chartColumnName = string.Empty;

  // COLUMN - Query
  //
  DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();

  DataGridViewCellStyle style = new DataGridViewCellStyle();
  col.DefaultCellStyle = style;
  col.HeaderText = S.Get(26, "Search query");
  col.Name = "Query";
  col.Resizable = DataGridViewTriState.True;
  col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
  col.ReadOnly = true;

  view.Columns.Add(col);

  // Query holds text, so it is marked as not graphable and serves as the legend.
  view.UnGraphableColumns.Add(col.Name);

  view.LegendColumns.Add(col.Name);
  legendColumnName = col.Name;

  // COLUMN - Number of Searches
  //
  style = new DataGridViewCellStyle();
  col = new DataGridViewTextBoxColumn();
  col.DefaultCellStyle = style;
  col.HeaderText = S.Get(27, "Number of searches");
  col.Name = "SearchCount";
  col.Resizable = DataGridViewTriState.True;
  col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
  // The cells hold the ints from LoadNode, so sorting on this column compares numbers.
  col.ValueType = typeof (int);
  col.ReadOnly = true;
  col.Width = 300;

  view.Columns.Add(col);
  // Count columns are non-legend, and SearchCount becomes the default chart column.
  view.NonLegendColumns.Add(col.Name);
  chartColumnName = col.Name;

  // COLUMN - Number of Results
  //
  style = new DataGridViewCellStyle();
  col = new DataGridViewTextBoxColumn();
  col.DefaultCellStyle = style;
  col.HeaderText = S.Get(32, "Number of results");
  col.Name = "ResultCount";
  col.Resizable = DataGridViewTriState.True;
  col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
  col.ValueType = typeof (int);
  col.ReadOnly = true;
  col.Width = 300;

  view.Columns.Add(col);
  view.NonLegendColumns.Add(col.Name);

  LoadFillerColumn(view);

  // Saved registry choices override the defaults; with nothing saved, the chart plots SearchCount
  // against Query. The lists filled above are then replaced by single-entry lists holding these
  // names.
  ChartColumn = Registry.GetString("ChartColumn", chartColumnName);
  ChartLegend = Registry.GetString("ChartLegend", legendColumnName);

  view.GraphColumns = new TELTATRO.CoreKit.StringList(ChartColumn);
  view.LegendColumns  = new TELTATRO.CoreKit.StringList(ChartLegend);

}

/// <summary>
/// When mProject is null after the base call, the grid is emptied instead of contacting the server.
/// </summary>
public override void BeginLoadProject()
{
  base.BeginLoadProject();

  // if no project in scope, no need to go out see if any are valid
  //
  if (mProject == null)
  {
    LoadEmpty();
    return;
  }

  IUrl url = mProject.CreateServiceUrlSecure();

  GetSearchQueriesCustomBackgroundWorker bkWorker =
    new GetSearchQueriesCustomBackgroundWorker(ExecContext,
                                      url,
                                      mProject.LiveHelpKey,
                                      -1, // any result count
                                      mFromDateTimeFilter,
                                      mToDateTimeFilter);

  // The date filters limit the downloaded queries to the chosen range.
  BeginDownloadDocument(bkWorker);

}

protected override void BuildStandardToolStripItems(ToolStrip strip)
{
  base.BuildStandardToolStripItems(strip);

  Command.AddSeparatorTo(strip);

  new EditResetSearchCountsCommand().AddTo(this, strip);

}

/// <summary>
/// Replaces the base context menu, and offers charting column selection only when charting is
/// supported and the brand matches.
/// </summary>
protected override void BuildContextMenu(ToolStrip strip)
{
  //
  // CHARTING OVERRIDE
  //

  // specialized for this custom editor
  //
  if (EnableInfoBar)
    new ViewToggleShowInfoBarCommand().AddTo(this, strip);

  new ViewRefreshCommand().AddTo(this, strip);

  new FileExportToCSVCommand().AddTo(this, strip);
  
  if (CanSendToCharting  &&  RootEditor.SupportsCharting &&  Branding.Name == Brand.B3Help)
  {

    Command.AddSeparatorTo(strip);

    new MiscSelectChartingColumnCommand().AddTo(this, strip);
  }

  if (CanRunProperties)
  {
    Command.AddSeparatorTo(strip);
    new EditPropertiesCommand().AddTo(this, strip);
  }

}

private bool OnEditResetSearchCountsCommand(CommandContext cc)
{

  if (cc.InUpdate)
  {
    // Enabled only with a project and at least one selected row, then disabled with a tooltip note
    // when the current server reports a version below 2. With no current file the first result
    // stands.
    cc.Enabled = (mProject != null &&
                  GridView.SelectedRows.Count > 0);

    // this command is currently supported only by version 2 Feedback Server
    //
    if (FeedbackExplorerFile.CurrentFile !=  null  &&
        FeedbackExplorerFile.CurrentFile.ServerVersion < 2)
    {
      cc.Enabled = false;
      cc.ToolTipText = cc.Command.ToolTipText +
        " " + S.Get(85, "(not supported by current Feedback Server)");
    }
      
    return true;
  }

  // Declining marks the command aborted but still reports it as handled.
  if (! UA.ConfirmYesNo(S.Get(89,
              "Are you sure you want to permanently reset the search count data for the selected search queries?")))
  {
    cc.Aborted = true;
    return true;
  }

  // ----------------------------------------------
  // Prepair arguments for the new background task
  // ----------------------------------------------

  var queries = new List<string>();
  var resultCounts = new List<int>();

  // Both lists are filled in step, so index i of each describes the same row.
  foreach (DataGridViewRow row in GridView.SelectedRows)
  {
    queries.Add((string) row.Cells["Query"].Value);
    resultCounts.Add((int) row.Cells["ResultCount"].Value);
  }
  
  //
  // Call the remote CPI to modify the selected search query

  IUrl url = mProject.CreateServiceUrlSecure();

  // The worker and the dialog are disposed once the dialog returns, and the reload below follows
  // whatever the dialog result is.
  using (var bkWorker = new ResetSearchCountsCustomBackgroundWorker(ExecContext,
                                             url,
                                             mProject.LiveHelpKey,
                                             queries,
                                             resultCounts
                                             ))
  {

    using (ThreadProgressDialog dlg = new ThreadProgressDialog())
    {
      dlg.InitLocalizedStrings();
      dlg.Text = S.Get(87, "Communicating with the Feedback Server...");
      dlg.BackgroundWorker = bkWorker;
      dlg.Run(this);
    }

  }

  // reload the list of search queries after the reset
  //
  BeginLoadProject();

  return true;

}

}
}
