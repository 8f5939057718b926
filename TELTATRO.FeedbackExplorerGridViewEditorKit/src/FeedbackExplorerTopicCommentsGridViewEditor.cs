/*
 * Shows the comments of one help topic in a read-only grid, one row per Comment element.
 * BeginLoadProject picks the topic, preferring an explicitly set mTopic over the file's current
 * topic held in mAutoTopic, and starts a background download of all its comments. The returned XML
 * is walked recursively by LoadData(XmlNode), which calls AddRow for each Comment. LoadNode then
 * fills each row by matching column names to attributes, so LoadColumns must name its columns
 * after the XML attributes, apart from Comment, Status, Date and LoadIndex, which LoadNode handles
 * specially. When loading finishes, the first row is selected.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.AppKit;
using TELTATRO.LiveHelpCommonKit;
using TELTATRO.LiveHelpKeyKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using Client.Service.FeedbackExplorer;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
public partial class FeedbackExplorerTopicCommentsGridViewEditor : FeedbackExplorerGridViewEditor
{
public override string RegistryRoot
{
        get
        {
                return "FeedbackExplorerTopicCommentsGridViewEditor";
        }
}

public override string TypeLabel
{
        get
        {
                return S.Get(43, "Topic Comments");
        }
}

public override bool UseRowNodes
{
        get
        {
                return true;
        }
}

public override bool DisplaysTopic
{
        get
        {
                return true;
        }
}

/// <summary>
/// Both chart axis properties return null, so this view sets up no chart axis, unlike the topics
/// list, which charts by path.
/// </summary>
protected override string ChartAxisXTitle
{
        get
        {
                return null;
        }
}

protected override string ChartAxisXValueColumn
{
        get
        {
                return null;
        }
}

/// <summary>
/// Ties this view to the topic view window entry of the help system; SetupPropertiesDialog clears
/// the dialog's own ID instead.
/// </summary>
public FeedbackExplorerTopicCommentsGridViewEditor() : base()
{
        HelpSystemCSHID = "Topic_View_Window";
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
/// Left empty, so this view sets no info text; the topics editor fills its info bar here.
/// </summary>
protected override void InitInfoBar()
{
}

/// <summary>
/// Depth-first walk: each node is checked and then its children are visited, including the children
/// of a Comment, so comments nested inside other comments are added too, each right after its
/// parent. Example: a root holding Comment A, which holds Comment B, gives row A and then row B.
/// Nodes with other names add no row but are still searched.
/// </summary>
protected override void LoadData(XmlNode parent)
{
        foreach (XmlNode node in parent) {
                if (node.Name == "Comment") {
                        AddRow(node);
                }
                LoadData(node);
        }
}

/// <summary>
/// The no-data note is used only when both mTopic and mAutoTopic are set; if either is null,
/// LoadNoTopicNote supplies the note instead.
/// </summary>
protected override void LoadEmptyNote()
{
        if (mTopic != null && mAutoTopic != null) {
                SetEmptyNote(S.Get(51, "(there is no data to display)"));
                return;
        }
        LoadNoTopicNote();
}

/// <summary>
/// Base items come first; the separators split the additions into export, discard, the
/// accept/needs-review/hide status group, and edit.
/// </summary>
protected override void BuildContextMenu(ToolStrip strip)
{
        base.BuildContextMenu(strip);
        new FileExportToCSVCommand().AddTo(this, strip);
        Command.AddSeparatorTo(strip);
        new EditCommentDiscardCommand().AddTo(this, strip);
        Command.AddSeparatorTo(strip);
        new EditCommentAcceptCommand().AddTo(this, strip);
        new EditCommentNeedsReviewCommand().AddTo(this, strip);
        new EditCommentHideCommand().AddTo(this, strip);
        Command.AddSeparatorTo(strip);
        new EditCommentEditCommand().AddTo(this, strip);
}

/// <summary>
/// Hidden columns are skipped and keep whatever their cells already held. Each visible column is
/// filled from the Comment node by name: Comment takes the text of the Body child and stays unset
/// when there is no Body, Status is converted from the numeric Status attribute, Date is read as a
/// DateTime, and any other column takes the attribute of the same name, or an empty string when
/// that attribute is absent.
/// </summary>
protected override void LoadNode(XmlNode node, DataGridViewRow row)
{
        XmlNode childNode;

        foreach (DataGridViewColumn col in row.DataGridView.Columns) {
                if (!col.Visible) {
                        continue;
                }
                if (col.Name == "Comment") {
                        childNode = XmlNodeWrapper.LookupChild(node, "Body");
                        if (childNode != null) {
                                row.Cells[col.Name].Value = childNode.InnerText;
                        }
                }
                else if (col.Name == "Status") {
                        // A missing Status attribute yields -1, which is cast to CommentStatus
                        // before GetStatusName turns it into the displayed value.
                        row.Cells[col.Name].Value = Comment.GetStatusName((CommentStatus)XmlNodeWrapper.GetAttributeInt(node, "Status", -1));
                }
                else if (col.Name == "Date") {
                        row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeDateTime(node, "Date");
                }
                else {
                        // User, Subject, CommentID, ParentID and a visible LoadIndex column all
                        // land here.
                        row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeString(node, col.Name, "");
                }
        }
        // Written after the loop and regardless of visibility, so it overwrites anything the
        // attribute branch stored. The number is 1-based: the row at index 0 shows 1. LoadColumns
        // must create a column named LoadIndex, or this lookup throws.
        row.Cells["LoadIndex"].Value = row.Index + 1;
}

/// <summary>
/// Only EditCommentEditCommand is handled here; every other command, including the other comment
/// status commands added to the context menu, goes to the base class.
/// </summary>
public override bool OnCommand(CommandContext cc)
{
        if (cc.Command is EditCommentEditCommand) {
                return OnEditCommentEditCommand(cc);
        }
        return base.OnCommand(cc);
}

/// <summary>
/// Adds eight read-only text columns in display order, then the filler column. Each column's Name
/// is the key LoadNode uses to find its value, so renaming a column changes which attribute fills
/// it. InLoadValue is raised before the columns are added and lowered after them, leaving it as it
/// was.
/// </summary>
protected override void LoadColumns(GridViewPaneView view)
{
        view.InLoadValue += 1;
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(44, "User");
                                col.Name = "User";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(45, "Subject");
                                col.Name = "Subject";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(16, "Comment");
                                col.Name = "Comment";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(39, "Date");
                                col.Name = "Date";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                // Typing the column as DateTime matches the DateTime values
                                // LoadNode stores in these cells.
                                col.ValueType = typeof(DateTime);
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(38, "Status");
                                col.Name = "Status";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(48, "CommentID");
                                col.Name = "CommentID";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(49, "ParentID");
                                col.Name = "ParentID";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }
        {
                DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
                DataGridViewTextBoxColumn col;
                col = new DataGridViewTextBoxColumn();
                {
                        {
                                col.DefaultCellStyle = cellStyle;
                                col.HeaderText = S.Get(50, "#");
                                // The header shows # but the column is named LoadIndex; LoadNode
                                // fills it with the row position rather than an attribute.
                                col.Name = "LoadIndex";
                                col.Resizable = DataGridViewTriState.True;
                                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                                col.ReadOnly = true;
                        }
                        view.Columns.Add(col);
                }
        }

        LoadFillerColumn(view);
    view.InLoadValue -= 1;
}

    /// <summary>
    /// Resolves the project and the topic, then starts the download. Without a project, or without
    /// any topic, the grid is emptied and no request is made.
    /// </summary>
    public override void BeginLoadProject()
    {
            mAutoTopic = FeedbackExplorerFile.CurrentTopic;
            if (mTopic == null) {
                    mProject = FeedbackExplorerFile.CurrentFile;
            }
            if (mProject == null) {
                    mProject = FeedbackExplorerFile.CurrentFile;
            }
            if (mProject == null) {
                    LoadEmpty();
                    return;
            }
            if (mTopic == null) {
                    if (FeedbackExplorerFile.CurrentTopic == null) {
                            LoadEmpty();
                            return;
                    }
            }

            // An explicitly set mTopic takes priority; otherwise the file's current topic captured
            // at the start of this method is used.
            string topicPath = mTopic != null ? mTopic : mAutoTopic;
            // The topic path is wrapped in LiveHelpTopicDecryptedId, and only its Topic value is
            // sent, together with the key and the secure service URL.
            LiveHelpTopicDecryptedId tid = new LiveHelpTopicDecryptedId(topicPath);
            IUrl url = mProject.CreateServiceUrlSecure();
            GetAllTopicCommentsCustomBackgroundWorker worker = new GetAllTopicCommentsCustomBackgroundWorker(ExecContext, url, Project.LiveHelpKey, tid.Topic);
            // The download runs in the background, so this method returns before any rows exist.
            BeginDownloadDocument(worker);
    }

    /// <summary>
    /// The properties dialog gets a single comment page bound to this grid, and its help ID is
    /// cleared.
    /// </summary>
    public override void SetupPropertiesDialog(PropertiesDialog dialog, Selection sel)
    {
                CommentDialogPage page = new CommentDialogPage();
                page.GridView = GridView;
                dialog.AddPage(page);
                dialog.HelpSystemCSHID = null;
    }

    /// <summary>
    /// After the base load, the first row is selected if the grid has any rows; the count check
    /// avoids indexing an empty grid.
    /// </summary>
    protected override void LoadData()
    {
        base.LoadData();

        if (GridView.RowCount > 0) {
                GridView.Rows[0].Selected = true;
        }
    }
}


} // end namespace
