/*
 * Shows the element children of an XML data root as grid rows, with cells drawn from attributes,
 * child-element text or InnerText, and writes edits back into the same nodes. The data comes from
 * an XML document loaded by Open1, or from a database wrapper passed as the URL tag, whose search
 * result document then becomes the data root. OnOpened builds the columns, runs the search and
 * fills the rows. SetProperty and TryGetProperty address cells through paths of the form row.N
 * attribute.Name. Saving in database mode uploads the search document on a background worker,
 * while subclasses shape rows and columns through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.SqlKit;

using ExecContext = TELTATRO.AppKit.ExecContext;
using Application = TELTATRO.AppKit.Application;
using System.Windows.Forms;

namespace TELTATRO.GridViewEditorKit {

/// <summary>
/// Edits data within XML doc.
/// </summary>
public class GridViewEditor : TELTATRO.AppKit.Editor, IPropertyHolder {

	
	/// <summary>
	/// During the update pass the command is enabled only when both a wrapper and a search document
	/// exist. When run, it asks for two separate OK/Cancel confirmations, and cancelling either one
	/// aborts before the database is touched. SearchAndLoad afterwards replaces the search document
	/// and rebuilds the rows.
	/// </summary>
	protected virtual bool OnFileEmptyDatabaseCommand(CommandContext cc) {
		if (cc.InUpdate) {
			cc.Enabled = DatabaseWrapper != null && DatabaseDocument != null;
			return true;
		}
		UA.Format( S.Get(16, "Do you really want to empty the database?") );
		if (!UA.ConfirmOKCancel()) {
			cc.Aborted = true;
			return true;
		}
		UA.Format( S.Get(17, "Are you really sure you want to empty the database?") );
		if (!UA.ConfirmOKCancel()) {
			cc.Aborted = true;
			return true;
		}
		DatabaseWrapper.Empty();
		SearchAndLoad();
		return true;
	}

	/// <summary>
	/// Search must run first because LoadData reads RootDataElement, which prefers the
	/// DatabaseDocument that Search replaces.
	/// </summary>
	protected virtual void SearchAndLoad() {
		Search();
		LoadData();
	}
	
	/// <summary>
	/// The counts are zeroed first, so with no wrapper or a null result the view-count command
	/// shows 0 rather than the previous numbers. FullCount and Count come from root attributes and
	/// default to 0; for example FullCount=250 with Count=100 means 250 matches, of which 100 were
	/// returned.
	/// </summary>
	protected virtual void Search() {
		SearchResultFullCount = 0;
		SearchResultCount = 0;
		if (DatabaseWrapper != null) {
			string filter = Registry.GetString("Filter", "*");
			DatabaseDocument = DatabaseWrapper.Search( filter );
			if (DatabaseDocument != null) {
				SearchResultFullCount = XmlNodeWrapper.GetAttributeInt( DatabaseDocument.DocumentElement, "FullCount", 0 );
				SearchResultCount = XmlNodeWrapper.GetAttributeInt( DatabaseDocument.DocumentElement, "Count", 0 );
			}
		}
	}
	/// <summary>
	/// Opening the url through the base editor loads it into this grid, and FindAll then searches
	/// the grid cells for the context.
	/// </summary>
	protected override void FindInFile(Url url, FindAndReplaceContext context, ref bool done) {
		base.Open(url);
		GridView.FindAll(url, context);
	}
		
	protected override void LoadSettings() {
		base.LoadSettings();
	}
	
	protected override void SaveSettings() {
		base.SaveSettings();
		// Saved under the "Columns" subkey, which is the same key that OnOpened reads back with
		// GridView.LoadSettings.
		GridView.SaveSettings(Registry, "Columns");
	}

	/// <summary>
	/// When true, Dispose also disposes the wrapper; Open1 sets it false for a wrapper handed in
	/// through a URL tag.
	/// </summary>
	bool mOwnsDatabaseWrapper = false;
	
	public bool OwnsDatabaseWrapper {
		get { return mOwnsDatabaseWrapper; }
		set { mOwnsDatabaseWrapper = value; }
	}

	IDatabaseWrapper mDatabaseWrapper = null;
	
	public IDatabaseWrapper DatabaseWrapper {
		get { return mDatabaseWrapper; }
		set { mDatabaseWrapper = value; }
	}

	/// <summary>
	/// Search result document from the wrapper. When non-null it replaces Document as the row
	/// source through RootDataElement, and SaveTo uploads it.
	/// </summary>
	XmlDocument mDatabaseDocument;
	
	public XmlDocument DatabaseDocument {
		get { return mDatabaseDocument; }
		set { mDatabaseDocument = value; }
	}
	
	string mSearchResultMessage = null;
	
	public string SearchResultMessage {
		get { return mSearchResultMessage; }
		set { mSearchResultMessage = value; }
	}

	int mSearchResultFullCount = 0;
	
	public int SearchResultFullCount {
		get { return mSearchResultFullCount; }
		set { mSearchResultFullCount = value; }
	}
	
	int mSearchResultCount = 0;
	
	public int SearchResultCount {
		get { return mSearchResultCount; }
		set { mSearchResultCount = value; }
	}
	

	/// <summary>
	/// When true, LoadRowStyles draws rows whose node has Deleted set to true in red italic
	/// strikeout.
	/// </summary>
	bool mMarkDeleted = false;
	
	public bool MarkDeleted {
		get { return mMarkDeleted; }
		set { mMarkDeleted = value; }
	}
	
	/// <summary>
	/// CanPaste gates both the Copy and Paste items in the toolbar and context menu; CanDelete
	/// gates Cut and Delete.
	/// </summary>
	bool mCanPaste = true;
	
	public bool CanPaste {
		get { return mCanPaste; }
		set { mCanPaste = value; }
	}

	bool mCanDelete = true;
	
	public bool CanDelete {
		get { return mCanDelete; }
		set { mCanDelete = value; }
	}

	bool mCanAdd = true;
	
	public bool CanAdd {
		get { return mCanAdd; }
		set { mCanAdd = value; }
	}

	/// <summary>
	/// Nodes in the order AddRow was called. With UseRowNodes this list is the index space for
	/// GetNodeAt and GetRowIndex; LoadData and OnOpened clear it together with the grid rows.
	/// </summary>
	List<object> mRows = new List<object>();

	XmlDocument mDocument;

	public XmlDocument Document {
		get { return mDocument; }
		set { mDocument = value; }
	}
	
	public virtual XmlNode RootElement {
		get {
			if (mDocument == null) 
				return null;
			return mDocument.DocumentElement;
		}
	}

	/// <summary>
	/// The search document's root wins when present, so in database mode every row index and
	/// attribute path resolves against the search results, not against Document.
	/// </summary>
	public virtual XmlNode RootDataElement {
		get {
			if (DatabaseDocument != null)
				return DatabaseDocument.DocumentElement;
			return RootElement;
		}
	}

	GridViewPaneView mPaneView;
	
	public GridViewPaneView GridView {
		get { return mPaneView; }
		protected set { mPaneView = value; }
	}
	
	/// <summary>
	/// Nesting counter rather than a flag, because OnOpened raises it and then calls LoadData,
	/// which raises it again; both decrement in finally blocks.
	/// </summary>
	int mLoading = 0;
	
	public int Loading {
		get { return mLoading; }
		protected set { mLoading = value; }
	}

	public List<object> Rows {
	    get { return mRows; }
	}

	/// <summary>
	/// Regex built from the wildcard text stored under the registry "Filter" value; the constructor
	/// and the search filter command rebuild it.
	/// </summary>
	public Regex mFilter;
	
	public Regex Filter {
		get { return mFilter; }
		protected set { mFilter = value; }
	}
	
	public virtual bool CanRunProperties {
		get { return false; }
	}

	/// <summary>
	/// When true, rows are addressed by their position in mRows; when false, by their position
	/// among the non-whitespace children of RootDataElement.
	/// </summary>
	public virtual bool UseRowNodes {
		get { return false; }
	}

	public override string RegistryRoot {
		get { return "GridViewEditor"; }
	}

	/// <summary>
	/// Reads the persisted filter so that Filter holds a regex before any document is opened.
	/// </summary>
	public GridViewEditor() {
		string filter = Registry.GetString("Filter", "*");
		Filter = StringHelpers.GetRegexFromWildcard(filter,false);
	}
	
	/// <summary>
	/// The row list is released only when disposing, and the wrapper is disposed only when this
	/// editor owns it.
	/// </summary>
	protected override void Dispose(bool disposing) {
		base.Dispose(disposing);
		if (disposing) {
			mRows = null;
		}
		if (DatabaseWrapper != null && OwnsDatabaseWrapper) {
			DatabaseWrapper.Dispose();
		}		
	}

	public override void EndEditing() {
		// Commits a pending cell edit into the grid, so a value still being typed reaches the node
		// before saving or validation.
		GridView.EndEdit(DataGridViewDataErrorContexts.Commit);	
	}
	
	public override IFindAndReplaceable GetFindAndReplaceable() {
		return GridView;
	}
	
	/// <summary>
	/// CreateGridView is virtual, so a subclass's view type is used. Without panes the view goes
	/// straight into EditorBody at child index 0; with panes, NewPaneView hands out the same
	/// instance for "_MainView". The context menu is built last because it attaches to the grid's
	/// own strip.
	/// </summary>
	public override void Init() {
		// This should go first or main pane controls get control event routing
		base.Init();
		// must "created" in init or subclasses don't get overrided version of control like tied to mouse down
		mPaneView = CreateGridView();
		
		mPaneView.Dock = DockStyle.Fill;
		mPaneView.Visible = true;
		mPaneView.CutNodeImage = ExternalImageManager.Shared.GetImage( new Url("resources:Images/CutNode.bmp") );
		mPaneView.CutNodeAltImage = ExternalImageManager.Shared.GetImage( new Url("resources:Images/CutNodeAlt.bmp") );
		if (!CanUsePanes) {
			EditorBody.Controls.Add(mPaneView);
			EditorBody.Controls.SetChildIndex(mPaneView, 0);			
		}

		mPaneView.ContextMenuStrip = Command.NewContextMenuStrip(this);
		BuildContextMenu(mPaneView.ContextMenuStrip);
	}
	
	protected override IPaneView NewPaneView(Pane pane) {
		if (pane.Name == "_MainView") {
			return mPaneView;
		}
		return base.NewPaneView(pane);
	}

	public override void SelectPrimary() {
		mPaneView.SelectPrimary();
	}
	
	public override IResponder GetFirstResponder() {
		return CommandRouter.GetCurrentResponder(this, mPaneView );
	}

	protected override SaveLinkedDocumentAction CheckSaveLinkedDocument() {
		return CheckSaveLinkedDocument( Document.DocumentElement );
	}
	
	protected override bool IsLinkedDocument() {
		return IsLinkedDocument( Document.DocumentElement );
	}
	
	public override IPropertyHolder SelectionAsPropertyHolder {
		get { return GridView.Selection; }
	}
	
	/// <summary>
	/// Stores a copy of the current selection so undo can restore it; a copy is needed because the
	/// grid's live selection keeps changing after the operation starts.
	/// </summary>
	public override Operation StartOperation(string name) {
		Operation op = base.StartOperation(name);
		
		op.SelectionAfterUndo = GridView.Selection.Duplicate();
		
		return op;
	}
	
	/// <summary>
	/// Copies the stored selection again so later grid changes cannot alter the operation's record.
	/// Row styles reload because the change may have set or cleared a Deleted flag.
	/// </summary>
	public override void OnAfterDoOperation(Operation op) {
		base.OnAfterDoOperation(op);
		
		if (op.SelectionAfterDo != null)
			GridView.Selection = (op.SelectionAfterDo as Selection).Duplicate();
		LoadRowStyles();
	}
	
	public override void OnAfterUndoOperation(Operation op) {
		base.OnAfterUndoOperation(op);

		if (op.SelectionAfterUndo != null) 
			GridView.Selection = (op.SelectionAfterUndo as Selection).Duplicate();
		LoadRowStyles();
	}
	
	/// <summary>
	/// Creates one PropertyChange per selected row, each wrapping a one-row Selection, so the bag
	/// is applied to every selected row within a single operation.
	/// </summary>
	public override void AddPropertyBagChanges(Operation op, PropertyBag bag) {
		foreach (XmlNode node in GridView.Selection.Rows) {
			IPropertyHolder holder = new Selection(GridView, node );
			op.AddChange( new PropertyChange( holder, bag) );
		}
	}
	/// <summary>
	/// The "attribute" form drops the first and last segments to get a node path under
	/// RootDataElement, which CreateSimplePath builds if missing; the last segment is the column.
	/// In the "row" form, row.3 attribute.Name gives rowIndex 3, then rootpath is attribute.Name,
	/// column Name and an empty row subpath. A non-numeric index makes int.Parse throw, and any
	/// other shape throws ArgumentException.
	/// </summary>
	public override void SetProperty(PropertyPath path, object value) {
		if (path.TryGetAt(0) == "attribute") {
			string attribute = path.Last;
			PropertyPath rootpath = path.Subpath(1,path.Count-2);
			XmlNode source = XmlNodeWrapper.CreateSimplePath(RootDataElement, rootpath);
			
			SetColumn(source, attribute, value == null ? null : value.ToString());
			GridView.SetPath(path, value);
			return;
		}
		if (path.TryGetAt(0) == "row") {
			// path is $row.1 $attribute.Name or $row.1 $item.System.Name
			int rowIndex = int.Parse(path.TryGetAt(1));
			
			PropertyPath rootpath = path.Subpath(2,path.Count-2);
			if (rootpath.TryGetAt(0) == "attribute") {
				if (value is string)
					value = value.ToString().Trim();
				string attribute = rootpath.Last;
				PropertyPath rowrootpath = rootpath.Subpath(1,rootpath.Count-2);
				
				object display = SetRowColumn(rowIndex, attribute, rowrootpath, value);
				// Written after the node so the grid cell shows the formatted display value, not
				// the raw input.
				GridView.SetPath(path, display); // Reloads any formatted values
				return;
			} 
		}
		throw new ArgumentException( S.Get(4, "SetProperty:Unsupported property path type ") + path );
	}
	
	/// <summary>
	/// With UseRowNodes the node comes straight from mRows and rootpath is ignored. Otherwise the
	/// index-th non-whitespace child of RootDataElement is taken and the subpath is created under
	/// it. A null value reaches SetColumn as null, which removes child-element columns.
	/// </summary>
	protected virtual object SetRowColumn(int index, string attribute, PropertyPath rootpath, object value) {
		XmlNode source = null;
		if (UseRowNodes) {
			source = (XmlNode)GetNodeAt(index); 
		} else {
			source = XmlNodeWrapper.GetNonWhiteChildAt(RootDataElement, index);
			source = XmlNodeWrapper.CreateSimplePath( source, rootpath);
		}
		if (value != null) {
			SetColumn(source, attribute, value.ToString());
		} else {
			SetColumn(source, attribute, null);
		}
		return GetDisplayColumn(source, attribute);
	}
	
	/// <summary>
	/// Read-only counterpart of SetProperty. It uses LookupSimplePath, which does not create nodes;
	/// a missing node or a null value yields defValue. Unrecognised paths go to the base editor
	/// instead of throwing.
	/// </summary>
	public override object TryGetProperty(PropertyPath path, object defValue) {
		if (path.TryGetAt(0) == "attribute") {
			// Find "Name" portion of path
			string attribute = path.Last;
			PropertyPath rootpath = path.Subpath(1,path.Count-2);
			XmlNode source = XmlNodeWrapper.LookupSimplePath( RootDataElement, rootpath );
			if (source == null) return defValue;
			object val = GetColumn(source, attribute);
			
			if (val != null)
				return val;
			return defValue;
		}
		if (path.TryGetAt(0) == "row") {
			// path is $row.1 $attribute.Name or $row.1 $item.System.Name
			int rowIndex = int.Parse(path.TryGetAt(1));
			
			PropertyPath rootpath = path.Subpath(2,path.Count-2);
			if (rootpath.TryGetAt(0) == "attribute") {
				string attribute = rootpath.Last;
				rootpath = rootpath.Subpath(1,rootpath.Count-2);
				
				object val = GetRowColumn(rowIndex, attribute, rootpath);
				if (val != null)
					return val;
				return defValue; 	
			}
		}
		return base.TryGetProperty(path, defValue);
	}
	
	/// <summary>
	/// Returns null when the row or its subpath is absent, and TryGetProperty turns that null into
	/// defValue.
	/// </summary>
	protected virtual object GetRowColumn(int index, string attribute, PropertyPath rootpath) {
		XmlNode source = null;
		if (UseRowNodes) {
			source = (XmlNode)GetNodeAt(index); 
		} else {
			source = XmlNodeWrapper.GetNonWhiteChildAt(RootDataElement, index);
			if (source == null) return null;
			source = XmlNodeWrapper.LookupSimplePath( source, rootpath);
			if (source == null) return null;
		}
		object val = GetColumn(source, attribute);
		if (val != null)
			return val;
		return null;
	}

	public virtual void AddRow(XmlNode node, int index = -1) {
		// Raising DisableOperations and InSetSelection keeps cell filling from being recorded as
		// undoable edits or handled as selection changes; finally lowers both even if LoadNode
		// throws.
		GridView.DisableOperations++;
		GridView.InSetSelection++;
		try {
			DataGridViewRow row = SpawnNewRow(index);
			row.HeaderCell = CreateHeaderCell();
			row.Tag = node;
			// The node is kept both in Tag, which ReloadColumn and LoadRowStyles read, and in the
			// hidden SourceNode cell that LoadNode skips.
			row.Cells["SourceNode"].Value = node;
			mRows.Add( node );
			LoadNode(node, row);
		} finally {
			GridView.DisableOperations--;
			GridView.InSetSelection--;
		}
	}
	
	public virtual void RemoveRow(int displayIndex) {
		GridView.Rows.RemoveAt( displayIndex );
	}

	/// <summary>
	/// An index of -1 appends. Otherwise a row is inserted at that position, so index 2 in a
	/// five-row grid yields Rows[2] and shifts the old rows 2 to 4 down to 3 to 5.
	/// </summary>
	protected virtual DataGridViewRow SpawnNewRow(int index) {
		int newIndex = index;
		if (index > -1) {
			GridView.Rows.Insert(index, 1);
		} else {
			newIndex = GridView.Rows.Add();
		}
		return GridView.Rows[newIndex];
	}
	
	/// <summary>
	/// Both mRows and the grid are cleared before refilling, so indices match the fresh data.
	/// Whether the empty note shows depends on Document being null, not on how many rows were
	/// added.
	/// </summary>
	protected virtual void LoadData() {
		try {
			mLoading++;
			mRows.Clear();
			GridView.Rows.Clear();
			if (RootDataElement != null)
				LoadData(RootDataElement);
			if (Document == null) {
				LoadEmptyNote();
			} else { 
				ResetEmptyNote();
			}
		} finally {
			mLoading--;
		}
	}
	
	/// <summary>
	/// Only element children that pass IsRow become rows, appended in document order; text,
	/// whitespace and comment nodes are skipped.
	/// </summary>
	protected virtual void LoadData(XmlNode root) {
		foreach (XmlNode node in root.ChildNodes) {
			if (node.NodeType != XmlNodeType.Element) continue;
			if (!IsRow(node)) continue;
			AddRow(node, -1);
		}
	}
	
	protected virtual void LoadNode(XmlNode node, DataGridViewRow row) {
		// Hidden "SourceNode" expects this to not get set when fed null
		foreach (DataGridViewColumn col in GridView.Columns) {
			// Column 0 is the hidden SourceNode column that LoadSystemColumns adds first, and
			// AddRow has already filled it.
			if (col.Index == 0) continue;
			row.Cells[col.Name].Value = GetDisplayColumn(node, col.Name);
 		}
	}
	
	/// <summary>
	/// Recomputes one named column for every row from the node in its Tag; EndLoad sits in finally
	/// so the grid leaves load mode even on error.
	/// </summary>
	public virtual void ReloadColumn(string name) {
		try {
			GridView.BeginLoad();
			foreach (DataGridViewRow row in GridView.Rows) {
				XmlNode node = (row.Tag as XmlNode);
				row.Cells[name].Value = GetDisplayColumn(node, name);
 			}
	 	} finally { 
			GridView.EndLoad();
		}
	}
	
	/// <summary>
	/// Must be added before LoadColumns so that SourceNode lands at index 0, which LoadNode relies
	/// on to skip it.
	/// </summary>
	protected void LoadSystemColumns(GridViewPaneView view) {
		DataGridViewColumn col = new DataGridViewTextBoxColumn();
		col.Name = "SourceNode";
		col.Visible = false;
		col.CellTemplate = new DataGridViewTextBoxCell();
		col.CellTemplate.ValueType = typeof(XmlNode);
		view.Columns.Add(col);
	}
	
	protected void LoadFillerColumn(GridViewPaneView view) {
		view.AddFillerColumn();
	}

	/// <summary>
	/// For each unique-key column, an empty value or one already held by any child of
	/// RootDataElement is replaced with "Copy of X", then "Copy (1) of X", "Copy (2) of X", and so
	/// on. With Foo and Copy of Foo taken, the first try hits Copy of Foo, and Copy (1) of Foo is
	/// free and is written. A missing attribute uses "New" as the base, and the attribute is
	/// written only when it changed.
	/// </summary>
	protected virtual void MakeUnique(XmlNode node) {
		// Make it unique by unique key values.
		foreach (string key in GridView.UniqueKeyColumns) {
			string attr = XmlNodeWrapper.GetAttributeString(node, key);
			string orig = attr;
			if (orig == null) orig = "New";
			// find it's uniqueness in the root
			int count = 0;
			while (String.IsNullOrEmpty(attr) || XmlNodeWrapper.LookupChildWithAttribute(RootDataElement, "*", key, attr) != null) {
				if (count == 0) {
					attr = String.Format( S.Get(11, "Copy of {0}"), orig);
				} else {
			 		attr = String.Format( S.Get(12, "Copy ({0}) of {1}"), count, orig);
				}
				count++;
			}
			if (count > 0) {
				XmlNodeWrapper.SetAttribute(node, key, attr);
			}
		}
	}
	
	protected override void OnClosed(EventArgs e) {
		// Detaches the find-in-files controller from this grid before the base close runs.
		Application.Shared.PrimaryMdiEditor.FindReplaceController.ResetCurrentInFilesController(GridView);
		base.OnClosed(e);
	}
	
	public override bool Opens(string openAs) {
		// A "find-replace" request is accepted only when find or find-in-files is supported.
		if (openAs != null && openAs.Equals("find-replace")) {
			return SupportsFind || SupportsFindInFiles;
		}
		return base.Opens(openAs);
	}
	
	protected override void OnOpened() {
		base.OnOpened();		
		// The wrapper connects before loading because Search queries it.
		if (DatabaseWrapper != null)
			DatabaseWrapper.Connect();

		try {
			mLoading++;
			GridView.DisableOperations++;
			GridView.Rows.Clear();
			GridView.Columns.Clear();
			mRows.Clear();
			GridView.SuspendLayout();
			// The order matters: system columns first, then subclass columns, then rows, so every
			// cell has a column when LoadNode fills it. The counters keep this bulk load out of
			// the operation history.
			LoadSystemColumns(GridView);
			LoadColumns(GridView);
			SearchAndLoad();
			GridView.ResumeLayout();

			// Sorts ascending on the first unique-key column before saved settings and the
			// SortOnOpened hook apply, so either can change the order.
			if (GridView.UniqueKeyColumns.Count > 0) {
				string key = GridView.UniqueKeyColumns[0];
				DataGridViewColumn col = GridView.Columns[key];
				GridView.Sort(col, ListSortDirection.Ascending);
			}
			
			GridView.LoadSettings(Registry, "Columns");
		
			GridView.StretchColumns();
		
			LoadRowStyles();
			SortOnOpened();	
			CommandRouter.HookupControls(this);
		} finally {
			GridView.DisableOperations--;
			mLoading--;
		}
	
		// A non-string URL tag is treated as a find selection to highlight; otherwise the first
		// row is selected in a fresh Selection.
		if (GridView.Rows.Count > 0) {
			if (CurrentUrl != null && CurrentUrl.Tag != null && 
				 !(CurrentUrl.Tag is string)) {
				// the find opens with a .XmlSelection.
				SelectFromUrl(CurrentUrl);
			} else {
				GridView.Selection = new Selection(GridView);
				GridView.Rows[0].Selected = true;
			}
		}
	}
	
	protected override void OnReopened(IUrl url) {
		base.OnReopened(url);
		if (GridView.Rows.Count > 0 && url != null && url.Tag != null && 
			 !(url.Tag is string)) {
			// the find opens with a .XmlSelection.
			SelectFromUrl(url);
		}
	}

	public override bool Select(IUrl url) {
		return SelectFromUrl(url);
	}
	
	/// <summary>
	/// Only FindSelection tags are handled; any other tag returns false without changing the grid.
	/// </summary>
	protected virtual bool SelectFromUrl(IUrl url) {
		// Get the textbox from the cell as if this implementation was
		// responsible for setting it.
		if (url.Tag is FindSelection) {
			FindSelection sel = url.Tag as FindSelection;
			DataGridViewCell cell = GridView.CellFromSelection(sel);
			return GridView.HighlightFindSelection(cell, sel);
		}
		return false;
	}
	
	/// <summary>
	/// Each row gets a new style, so a row whose Deleted flag was cleared loses its earlier red
	/// strikeout. The font is derived from the editor's font.
	/// </summary>
	protected virtual void LoadRowStyles() {
		if (!MarkDeleted) return;

		foreach (DataGridViewRow row in GridView.Rows) {
			row.DefaultCellStyle = new DataGridViewCellStyle();
			if (XmlNodeWrapper.GetAttributeBool(row.Tag as XmlNode, "Deleted", false))
			{
				row.DefaultCellStyle.ForeColor = Color.Red;
				row.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Italic | FontStyle.Strikeout);
			}
		}
	}
	
	protected virtual void SortOnOpened() {

	}

	/// <summary>
	/// A wrapper tag puts the editor in database mode without owning the wrapper and without
	/// loading Document; any other tag loads the url's XML into a new Document.
	/// </summary>
	protected override void Open1(IUrl url) {
		if (url.Tag is IDatabaseWrapper) {
			DatabaseWrapper = url.Tag as IDatabaseWrapper;
			OwnsDatabaseWrapper = false;
		} else {
			// Document must be here for edit to run 
			XmlDocument doc = new XmlDocument();
			XmlDocumentWrapper.Load(doc, url);
			mDocument = doc;
		}
	}

	/// <summary>
	/// The fragment is created in RootDataElement's owner document so its nodes can be inserted
	/// there. Each top-level element is made unique against the existing rows, while non-element
	/// nodes pass through unchanged. Malformed XML makes InnerXml throw.
	/// </summary>
	public XmlDocumentFragment Parse(string src) {
		XmlDocumentFragment frag = RootDataElement.OwnerDocument.CreateDocumentFragment();
		frag.InnerXml = src;
		foreach (XmlNode node in frag.ChildNodes) {
			if (node.NodeType != XmlNodeType.Element) continue;
			MakeUnique( node );
		} 
		return frag;
	}

	public override MemoryStream SaveToMemory(IUrl url) {
		// Serialises Document as UTF-8; the search document is saved through SaveTo's upload path
		// instead.
		return XmlDocumentWrapper.SaveToMemory( mDocument, Encoding.UTF8);
	}
	protected override void OnSaved() {
		base.OnSaved();
		// Rerunning the search lets a newly saved item appear or vanish according to the current
		// filter.
		if (DatabaseWrapper != null) {
			// The possibly new item is removed or not based on filter
			SearchAndLoad();
		}
	}

	/// <summary>
	/// In database mode the search document is uploaded by a worker inside a progress dialog.
	/// mWithinUpload rejects a nested save with false and is reset in finally. Undo history is
	/// cleared whatever the result, and any result other than Cancel counts as success. Without a
	/// wrapper and search document, the base save runs.
	/// </summary>
	public override bool SaveTo(IUrl url) {
		if (DatabaseWrapper != null && DatabaseDocument != null) {
			if (mWithinUpload) return false;
			using (var dialog = new ThreadProgressDialog()) {
				using (var worker = new UploadBackgroundWorker(dialog.ExecContext, DatabaseWrapper, DatabaseDocument)) {
				
					dialog.BackgroundWorker = worker;
					mWithinUpload = true;
					DialogResult result = DialogResult.Cancel;
					try {
						result = dialog.Run(this);
					} finally {
						mWithinUpload = false;
					}
					OperationManager.Clear();
					
					return result != DialogResult.Cancel;
				}
			}
		}
		return base.SaveTo(url);
	}
	protected override bool ValidateInput() {
		EndEditing();
		return true;
	}

	/// Append a header cell based on row
	protected virtual CustomDataGridViewRowHeaderCell CreateHeaderCell() {
		return new CustomDataGridViewRowHeaderCell();
	}

	/// <summary>
	/// Set only while the upload dialog runs, so a save triggered from within it returns false.
	/// </summary>
	private bool mWithinUpload = false;

	protected override void BuildStandardToolStripItems(ToolStrip strip) {
		// Edit items appear on the toolbar only when there is no menu strip; the info-bar toggle
		// depends only on EnableInfoBar.
		if (!CanUseMenuStrip && TypeLabel != null) {
			Command.AddLabelTo(strip, TypeLabel);
		}
		if (EnableInfoBar) {
			new ViewToggleShowInfoBarCommand().AddTo(this, strip);
		}
		if (!CanUseMenuStrip) {
			if (EnableInfoBar) Command.AddSeparatorTo(strip);
			new EditNewCommand().AddTo(this,strip);
			Command.AddSeparatorTo(strip);
			if (CanDelete) {
				new EditCutCommand().AddTo(this, strip);
			}
			if (CanPaste) {
				new EditCopyCommand().AddTo(this, strip);
			}
			if (CanPaste) {
				new EditPasteCommand().AddTo(this, strip);
			}
			if (CanDelete) {
				new EditDeleteCommand().AddTo(this, strip);
			}
		}
	}

	/// <summary>
	/// Separators follow only groups that were actually added, so disabled groups leave no empty
	/// dividers.
	/// </summary>
	protected virtual void BuildContextMenu(ToolStrip strip) {
		if (EnableInfoBar) {
			new ViewToggleShowInfoBarCommand().AddTo(this, strip);
			Command.AddSeparatorTo(strip);
		}
		if (CanAdd) {
			new EditNewCommand().AddTo(this,strip);
			Command.AddSeparatorTo(strip);
		}
		if (CanDelete) {
			new TELTATRO.AppKit.EditCutCommand().AddTo(this, strip);
		}
		if (CanPaste) {
			new EditCopyCommand().AddTo(this, strip);
		}
		if (CanPaste) {
			new EditPasteCommand().AddTo(this, strip);
		}
		if (CanDelete) {
			new EditDeleteCommand().AddTo(this, strip);
		}
		if (CanRunProperties) {
			Command.AddSeparatorTo(strip);
			new TELTATRO.AppKit.EditPropertiesCommand().AddTo(this, strip);
		}
	}
	
	public virtual string ClipboardFormat {
		// The runtime type name, so each subclass gets its own clipboard format.
		get { return this.GetType().ToString();}
	}

	protected virtual GridViewPaneView CreateGridView() {
		return new GridViewPaneView();
	}

	public virtual string CreateNewItemSource() {
		// Default XML for a new row; the parameterised overload ignores its argument unless a
		// subclass overrides it.
		return "<item Name='NewItem' Comment='' Type='a' Color='' />";
	}

	public virtual string CreateNewItemSource(object param) {
		return  CreateNewItemSource();
	}


	public virtual object GetDisplayColumn(XmlNode root, string attribute) {
		return GetColumn(root, attribute);
	}

	public virtual bool IsChildNodeAttribute(XmlNode root,string attribute) {
		return false;
	}
	
	/// <summary>
	/// "InnerText" returns the node's whole text. Child-node columns return the named child's text,
	/// or null when the child is absent. Every other column reads the attribute of that name.
	/// </summary>
	public virtual object GetColumn(XmlNode root, string attribute) {
		if (attribute == "InnerText")
			return root.InnerText;
		if (IsChildNodeAttribute(root, attribute)) {
			XmlNode child = XmlNodeWrapper.LookupChild(root, attribute);
			if (child == null) return null;
			return child.InnerText;
		}
		return XmlNodeWrapper.GetAttributeString(root, attribute);
	}
	
	/// <summary>
	/// The first column whose string Tag matches prop gives its name; with no match the property
	/// name is used as the column name. MapColumnToProperty does the reverse lookup.
	/// </summary>
	public virtual string MapPropertyToColumn(string prop) {
		foreach (DataGridViewColumn col in GridView.Columns) {
			if (col.Tag is string && Value.EqualStringValue(prop, col.Tag)) 
				return col.Name;
		}
		return prop;
	}
	
	public virtual string MapColumnToProperty(string col) {
		DataGridViewColumn column = GridView.Columns[col]; 
		if (column.Tag is string) {
			return (string)column.Tag;
		}
		return col;
	}
	
	public virtual int GetRowIndex(XmlNode node) {
		// With UseRowNodes, List.IndexOf gives -1 for a node that was never loaded.
		if (UseRowNodes) return mRows.IndexOf(node);
		return XmlNodeWrapper.GetChildIndex(node);
	}
	
	public virtual object GetNodeAt(int index) {
		if (UseRowNodes) return mRows[index]; 
		return XmlNodeWrapper.GetNonWhiteChildAt(RootDataElement, index);
	}
	
	public virtual bool IsRow(XmlNode root) {
		return true;
	}

	protected virtual void LoadColumns(GridViewPaneView view) {
		
	}
	
	/// <summary>
	/// Child-node columns treat null as removal of the named child and otherwise set the text of
	/// the existing or newly acquired child. "InnerText" replaces the node's text, and every other
	/// column is set as an attribute.
	/// </summary>
	public virtual void SetColumn(XmlNode root, string attribute, string value) {
		if (IsChildNodeAttribute(root,attribute)) {
			if (value == null) {
				// unset the node if exists.
				XmlNode child = XmlNodeWrapper.LookupChild(root,attribute);
				if (child == null) return;
				child.ParentNode.RemoveChild(child);				
				return;
			}
			// Else it's a sub-element, whose InnerText is the value
			XmlNodeWrapper.AcquireChild(root, attribute).InnerText = value;
			return;
		}
		if (attribute == "InnerText") {
			root.InnerText = value;
			return;
		}
		XmlNodeWrapper.SetAttribute(root, attribute, value);
	}

	public virtual Dialog CreatePropertiesDialog() {
		PropertiesDialog dialog = new PropertiesDialog();
		SetupPropertiesDialog(dialog, GridView.Selection);
		return dialog;
	}

	public virtual void SetupPropertiesDialog(PropertiesDialog dialog, Selection sel) {
	}
	
	public virtual void OnAfterNewAdded(CommandContext cc) {
		
	}
	
	protected virtual void LoadFilters(DialogItemList filters) {
		DialogItem item = new DialogItem( "*", S.Get(18, "All (*)"));
		filters.Add(item);
	}
	
	public virtual void OnCellFormatting(DataGridViewCellFormattingEventArgs e) {
		
	}
	
	/// <summary>
	/// A page matching the double-clicked column opens first. The column is then cleared so the
	/// next opening starts on the dialog's default page, and the dialog edits the selection through
	/// a LazyPropertyBag.
	/// </summary>
	protected virtual bool OnEditPropertiesCommand(CommandContext cc) {
		if (cc.InUpdate) {
			cc.Enabled = CanRunProperties; 
			return true;
		}
		Dialog dlog = CreatePropertiesDialog();
		// An editor whose CanRunProperties is true gives the dialog its pages in SetupPropertiesDialog
		// (or overrides CreatePropertiesDialog).
		dlog.PropertyBag = new LazyPropertyBag(GridView.Selection); 
		dlog.Caller = GridView;
		dlog.OnAcceptOperationOriginator = this;
		PropertiesDialog pdlog = dlog as PropertiesDialog;
		if (pdlog != null) {
			if (GridView.DoubleClickedColumn != null) {
				if (pdlog.FindPage(GridView.DoubleClickedColumn) != null) {
					pdlog.SelectPage(GridView.DoubleClickedColumn);
				}
			}
			GridView.DoubleClickedColumn = null;
		}
		using (dlog) {
			dlog.Run(GridView);
		}
		return true;
	}
		
	/// <summary>
	/// The update pass lists built-in filters, then recent ones from the SearchFilters subkey, and
	/// shows the stored filter or "*". Before switching with unsaved changes, Cancel aborts, Yes
	/// saves and aborts if the save fails, and No discards by zeroing Modified.
	/// </summary>
	protected virtual bool OnViewSearchFilterCommand(CommandContext cc) {
		if (cc.InUpdate) {
			cc.Enabled = DatabaseDocument != null;
			if (cc.LoadNewItems) {
				var items = new DialogItemList();
				LoadFilters(items);
				cc.Items = items;
				using (Registry regManyFilters = new Registry(Registry, "SearchFilters")) {
					foreach (string recentFilter in regManyFilters.GetStringList()) {
						items.Add(new DialogItem(recentFilter)); 
					}
				}
			}
			cc.Value = Registry.GetString("Filter", "*");
			if (cc.Value == null)
				cc.Value = "*";
			return true;
		}
		string filter = (cc.Argument as string);
		if (((Editor)OperationManager.Owner).Modified != 0) {
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( S.Get(21, "You need to save or discard changes before changing the filter." ));
			sb.AppendLine( S.Get(22, "Select 'Yes' to save changes to database and reload with the new filter." ));
			sb.AppendLine( S.Get(23, "Select 'No' to discard changes and reload with the new filter") );
			UA.Format(sb.ToString() );
			var result = UA.ConfirmYesNoCancel();
			if (result == DialogResult.Cancel) {
				cc.Aborted = true;
				return true;
			} else if (result == DialogResult.Yes) {
				if (!Save()) {
					cc.Aborted= true;
					return true;
				}
			} else if (result == DialogResult.No) {
				Modified = 0;
			}
		}
		// Switch to new one
		Registry.Set("Filter", filter);
		Filter = StringHelpers.GetRegexFromWildcard(filter,false);
		// Add this filter to our list if it's not there already 
		DialogItemList builtInFilters = new DialogItemList();
		LoadFilters(builtInFilters);
		if (builtInFilters.FindItemWithValue(filter) == null) {
			using (Registry regManyFilters = new Registry(Registry, "SearchFilters")) {
				var filters = regManyFilters.GetStringList();
				filters.Remove(filter);
				filters.Insert(0, filter);
				filters.TrimToCount(10);
				regManyFilters.SetList(filters);
			}
		}
		SearchAndLoad();
		SelectPrimary();
		return true;
	}
	
	/// <summary>
	/// With FullCount 250 and Count 100 the caption reads "Found 250 results. Showing 100." in red;
	/// when every match was returned it shows only the full count in black. Running the command
	/// does nothing.
	/// </summary>
	protected virtual bool OnViewSearchViewCountCommand(CommandContext cc) {
		if (cc.InUpdate) {
			cc.Enabled = DatabaseDocument != null;
			if (SearchResultFullCount <= SearchResultCount) {
				SearchResultMessage = String.Format(S.Get(19, "Found {0} results."), SearchResultFullCount);
			} else {
				SearchResultMessage = String.Format(S.Get(20, "Found {0} results. Showing {1}."), SearchResultFullCount, SearchResultCount);
			}
			cc.Caption = SearchResultMessage;
			if (cc.Enabled) {
				ToolStripItem item = cc.Sender as ToolStripItem;
				if (item != null) {
					if (SearchResultFullCount > SearchResultCount) {
						item.ForeColor = Color.Red;
					} else { 
						item.ForeColor = Color.Black;
					}
				}
			}
			return true;
		}
		return true;					  
	}

	/// <summary>
	/// Handles the four commands specific to this editor and passes every other command to the base
	/// editor.
	/// </summary>
	public override bool OnCommand(CommandContext cc) {
		if (cc.Command is ViewSearchFilterCommand) {
			return OnViewSearchFilterCommand(cc);
		}
		if (cc.Command is ViewSearchViewCountCommand) {
			return OnViewSearchViewCountCommand(cc);
		}
		if (cc.Command is EditPropertiesCommand) {
			return OnEditPropertiesCommand(cc);
		}
		if (cc.Command is FileEmptyDatabaseCommand) {
			return OnFileEmptyDatabaseCommand(cc);
		}
		return base.OnCommand(cc);
	}
}

}
