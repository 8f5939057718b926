/*
 * Lets the user choose and order the stylesheets a file links to, by moving entries between an
 * available table and a current-links table. The caller sets LinkList, StylesheetProvider,
 * SourceUrl and optionally Holder before the dialog initialises. OnDialogInit then builds the grid
 * columns and fills both tables from mLinkList and mAll. Button clicks and double-clicks go
 * through OnControlClicked to handlers that change the two lists first and then rebuild the
 * tables. The move handlers instead reorder the list and the grid rows side by side. OnUpdateUI
 * enables buttons from the current selections, and OnAcceptInput writes the chosen order and the
 * checkbox state to Holder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.CssKit;

namespace TELTATRO.CommonDialogsKit
{
	/// <summary>
	/// Dialog that edits which stylesheets a file links to. LinkList holds the chosen links in
	/// their order. mAll holds the other stylesheets that are offered. A stylesheet belongs in only
	/// one of the two lists, and both tables are rebuilt from these lists.
	/// </summary>
	public class ManageStylesheetLinksDialog : TELTATRO.AppKit.Dialog
	{
		#region Locals
		/// <summary>
		/// Starts as an empty list, so the dialog works with no links when the caller never sets
		/// LinkList. The setter stores the caller's instance, so the RemoveAt, Insert and AddUnique
		/// calls made by the handlers change that same list object.
		/// </summary>
		private TELTATRO.CoreKit.UrlList mLinkList = new TELTATRO.CoreKit.UrlList();
		private TELTATRO.AppKit.CustomSplitContainer mSplitter;
        /// <summary>
        /// Null until the first LoadStylesheets call fills it. After that it is kept and edited by
        /// AddLinks, RemoveLinks and AddNewStylesheet, and is not collected from the provider
        /// again.
        /// </summary>
        private TELTATRO.CoreKit.UrlList mAll = null;
        private IStylesheetProvider mProvider;
        private IUrl mSourceUrl;
        /// <summary>
        /// Root that the Path column of both tables is made relative to; it is set only by the
        /// constructor.
        /// </summary>
        private IUrl _relativeRoot;
        /// <summary>
        /// Created in the constructor, not in InitializeComponent, and shown or hidden only by
        /// RefreshInfoBar.
        /// </summary>
        private InfoBarControl mInfoBar;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button mCancel;
		private System.Windows.Forms.Button mOK;
		private System.Windows.Forms.Button mRemoveLink;
		private System.Windows.Forms.Button mAddLink;
		private System.Windows.Forms.Button mAddNew;
		private System.Windows.Forms.Button mOpen;
		private System.Windows.Forms.Button mUp;
		private System.Windows.Forms.Button mDown;
        private System.Windows.Forms.CheckBox mOnlyLocalStylesheets;
		private System.Windows.Forms.Panel mBodyPanel;
		private System.Windows.Forms.Panel mLeftPanel;
		private TELTATRO.AppKit.CustomDataGridView mCurrent;
		private TELTATRO.AppKit.CustomDataGridView mStylesheetsTable;

		#endregion
		#region Constructor
		/// <summary>
		/// projectRoot is only stored here. It is first used when LoadCurrent and LoadStylesheets
		/// build the Path cells.
		/// </summary>
		public ManageStylesheetLinksDialog(IUrl projectRoot)
		{
			InitializeComponent();
			this._relativeRoot = projectRoot;
            HelpSystemCSHID = "Stylesheet_Links_Dialog";
            SetToolTip(mRemoveLink, S.Get(42, "Remove selected stylesheet from current links"));
            SetToolTip(mAddLink, S.Get(43, "Add selected stylesheet to current links"));
            SetToolTip(mUp, S.Get(44, "Move selected stylesheet up in current stylesheet link order"));
            SetToolTip(mDown, S.Get(45, "Move selected stylesheet down in current stylesheet link order"));
            SetToolTip(mAddNew, S.Get(46, "Add new stylesheet to project"));

            // The info bar stays hidden until RefreshInfoBar decides. Its height is 36 units
            // scaled for the current DPI.
            mInfoBar = new InfoBarControl();
            Controls.Add(mInfoBar);
            mInfoBar.SendToBack();
            mInfoBar.Visible = false;
            mInfoBar.Image = ExternalImageManager.Shared.GetImageDpiScaled("resources:Images/InfoBarInfo.bmp".ToUrl());
            mInfoBar.Height = DpiScaleHelper.GetScaledIntY(36);
            mInfoBar.InfoText = S.Get(52, "A primary stylesheet is used by either the project or the primary target and local stylesheets are disabled. Disable project, target, and topic stylesheets to use local stylesheet for this file.");
		}
		#endregion

		#region Properties
		/// <summary>
		/// Must be set before the dialog initialises unless PreviewMode is on, because
		/// LoadStylesheets collects the available stylesheets from it. AddNewStylesheet also calls
		/// it.
		/// </summary>
		public IStylesheetProvider StylesheetProvider
		{
			get {return mProvider;}
			set {mProvider = value;}
		}

		/// <summary>
		/// A stylesheet equal to this Url is left out of the available table. If it is already in
		/// LinkList, it still appears in the current table.
		/// </summary>
		public IUrl SourceUrl
		{
			get {return mSourceUrl;}
			set {mSourceUrl = value;}
		}

		/// <summary>
		/// Set this before the dialog initialises, because OnDialogInit builds the current table
		/// from it. Its order is the order saved on OK.
		/// </summary>
		public UrlList LinkList 
		{
			get {return mLinkList;}
			set {mLinkList = value;}
		}
		
		/// <summary>
		/// Receives two property writes on accept, under prop/onlyLocalStylesheets and
		/// prop/primaryStylesheet.
		/// </summary>
		public IPropertyHolder Holder 
		{
			get;
			set;
		}

        /// <summary>
        /// Reads and writes the checkbox itself, so the value is the checked state at the moment of
        /// access.
        /// </summary>
        public Boolean OnlyLocalStylesheets
        {
            get { return mOnlyLocalStylesheets.Checked; }
            set { mOnlyLocalStylesheets.Checked = value; }
        }

        /// <summary>
        /// The checkbox starts hidden from InitializeComponent, so this is false until the caller
        /// sets it.
        /// </summary>
        public Boolean AllowSetting_OnlyLocalStylesheets
        {
            get { return mOnlyLocalStylesheets.Visible; }
            set { mOnlyLocalStylesheets.Visible = value; }
        }

        /// <summary>
        /// When false, the info bar appears unless inherited stylesheets are disabled through the
        /// checkbox.
        /// </summary>
        public Boolean AllowLocalStylesheets { get; set; } = true;
		#endregion

		#region Overrides
		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings ();
			mOpen.Text = S.Get(14, "Open File");
			Text = S.Get(15, "Stylesheet Links");

			mCancel.Text = SharedStrings.DialogCancel;
			mOK.Text = SharedStrings.DialogOK;
			mAddNew.Text = S.Get(13, "Add...");
			mStylesheetsTable.Text = "dataGridView1";
			mCurrent.Text = "dataGridView1";
            mOnlyLocalStylesheets.Text = S.Get(51, "Disable project, target, and topic stylesheets");
		}
		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit (e);

			mCurrent.BackgroundColor = System.Drawing.Color.White;
			mCurrent.GridColor = System.Drawing.Color.White;
			mStylesheetsTable.BackgroundColor = System.Drawing.Color.White;
			mStylesheetsTable.GridColor = System.Drawing.Color.White;

            // The arrow buttons have no text, so each shows image 0 of an image list loaded from
            // the resources.
            mUp.ImageList = ExternalImageManager.Shared.GetImageList("resources:Images/MoveUp.bmp".ToUrl());
            mUp.ImageIndex = 0;
            mDown.ImageList = ExternalImageManager.Shared.GetImageList("resources:Images/MoveDown.bmp".ToUrl());
            mDown.ImageIndex = 0;
            mAddLink.ImageList = ExternalImageManager.Shared.GetImageList("resources:Images/MoveRight.bmp".ToUrl());
            mAddLink.ImageIndex = 0;
            mRemoveLink.ImageList = ExternalImageManager.Shared.GetImageList("resources:Images/MoveLeft.bmp".ToUrl());
            mRemoveLink.ImageIndex = 0;

			// The result of WrapInVerticalSplitter for mLeftPanel and mCurrent is kept in
			// mSplitter.
			mSplitter = WrapInVerticalSplitter(mLeftPanel, mCurrent);
			
			// Pump up the UI behaviour options
			mCurrent.AllowUserToAddRows = false;
			mCurrent.AllowUserToDeleteRows = false;
			mCurrent.AllowUserToOrderColumns = false;
			mCurrent.AllowUserToResizeColumns = true;
			mCurrent.AllowUserToResizeRows = false;
			// With MultiSelect and full-row selection, several rows can be handled at once, and
			// the add, remove and open handlers loop over SelectedRows.
			mCurrent.MultiSelect = true;
			mCurrent.RowHeadersVisible = false;
			mCurrent.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			// Double-clicking a current link removes it, the same as pressing mRemoveLink.
			mCurrent.DoubleClick += delegate (object c, EventArgs o) {OnControlClicked(mRemoveLink);};

			// Create the DataGridView columns
			DataGridViewTextBoxColumn dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			// Links and Path size to their content, and Filler, in Fill mode, takes the leftover
			// width. Rows supply only two values, so Filler cells stay empty.
			dataGridViewTextBoxColumn1.Name = "Links";
			dataGridViewTextBoxColumn1.HeaderText = S.Get(1, "Current Links");
			dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.False;
			dataGridViewTextBoxColumn1.ReadOnly = true;
			mCurrent.Columns.Add(dataGridViewTextBoxColumn1);

			DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2.Name = "Path";
			dataGridViewTextBoxColumn2.HeaderText = S.Get(2, "Path");
			dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewTextBoxColumn2.Resizable = DataGridViewTriState.True;
			dataGridViewTextBoxColumn2.ReadOnly = true;
			mCurrent.Columns.Add(dataGridViewTextBoxColumn2);

			DataGridViewTextBoxColumn dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn3.Name = "Filler";
			dataGridViewTextBoxColumn3.HeaderText = "";
			dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewTextBoxColumn3.Resizable = DataGridViewTriState.False;
			dataGridViewTextBoxColumn3.ReadOnly = true;
			mCurrent.Columns.Add(dataGridViewTextBoxColumn3);

			// Pump up the UI behaviour options
			mStylesheetsTable.AllowUserToAddRows = false;
			mStylesheetsTable.AllowUserToDeleteRows = false;
			mStylesheetsTable.AllowUserToOrderColumns = false;
			mStylesheetsTable.AllowUserToResizeColumns = true;
			mStylesheetsTable.AllowUserToResizeRows = false;
			mStylesheetsTable.MultiSelect = true;
			mStylesheetsTable.RowHeadersVisible = false;
			mStylesheetsTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			// Double-clicking an available stylesheet links it, the same as pressing mAddLink.
			mStylesheetsTable.DoubleClick += delegate (object c, EventArgs p) {OnControlClicked(mAddLink);};

			// Create the DataGridView columns
			DataGridViewTextBoxColumn dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn4.Name = "Stylesheets";
			dataGridViewTextBoxColumn4.HeaderText = S.Get(3, "Stylesheets");
			dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewTextBoxColumn4.Resizable = DataGridViewTriState.True;
			dataGridViewTextBoxColumn4.ReadOnly = true;
			mStylesheetsTable.Columns.Add(dataGridViewTextBoxColumn4);

			DataGridViewTextBoxColumn dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn5.Name = "Path";
			dataGridViewTextBoxColumn5.HeaderText = S.Get(2, "Path");
			dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewTextBoxColumn5.Resizable = DataGridViewTriState.True;
			dataGridViewTextBoxColumn5.ReadOnly = true;
			mStylesheetsTable.Columns.Add(dataGridViewTextBoxColumn5);

			DataGridViewTextBoxColumn dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn6.Name = "Filler";
			dataGridViewTextBoxColumn6.HeaderText = "";
			dataGridViewTextBoxColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewTextBoxColumn6.Resizable = DataGridViewTriState.False;
			dataGridViewTextBoxColumn6.ReadOnly = true;
			mStylesheetsTable.Columns.Add(dataGridViewTextBoxColumn6);

			// LoadCurrent must run before LoadStylesheets, and the columns must exist before rows
			// are added.
			LoadCurrent();
			LoadStylesheets();
            // Runs after loading, so the bar reflects AllowLocalStylesheets and the checkbox value
            // as the caller set them before showing.
            RefreshInfoBar();
		}

		protected override void OnUpdateUI(Control c)
		{
			base.OnUpdateUI (c);
			// The Tag check keeps these buttons disabled on the "(there are no stylesheets)" row,
			// because that row carries no Url.
			mRemoveLink.Enabled = mCurrent.SelectedRows.Count > 0 && mCurrent.SelectedRows[0].Cells[0].Tag != null;
			mAddLink.Enabled = mStylesheetsTable.SelectedRows.Count > 0 && mStylesheetsTable.SelectedRows[0].Cells[0].Tag != null;
			mOpen.Enabled = mStylesheetsTable.SelectedRows.Count > 0 && mStylesheetsTable.SelectedRows[0].Cells[0].Tag != null;
			// Up checks the first selected row. With rows 0 to 2, selecting row 0 disables it
			// because 0 > 0 is false.
			mUp.Enabled = mCurrent.SelectedRows.Count > 0 && mCurrent.SelectedRows[0].Cells[0].RowIndex > 0;
			// Down checks the last entry of SelectedRows. With rows 0 to 2, selecting row 2
			// disables it because 2 < 2 is false.
			mDown.Enabled = mCurrent.SelectedRows.Count > 0 && mCurrent.SelectedRows[mCurrent.SelectedRows.Count - 1].Cells[0].RowIndex < mCurrent.Rows.Count - 1;
		}

		protected override void OnAcceptInput(EventArgs e)
		{
			// The base handler runs first, and the properties are written after it returns.
			base.OnAcceptInput (e);
			if (Holder != null)
            {
                // The stored setting is written only while the checkbox is visible, so a hidden
                // checkbox never overwrites it.
                if (AllowSetting_OnlyLocalStylesheets)
                {
                    Holder.SetProperty(new PropertyPath("prop/onlyLocalStylesheets"), OnlyLocalStylesheets);
                }
				// Links are saved as one string with ";" as separator, in the order shown in the
				// current table. When Holder is null nothing is written, and the caller reads
				// LinkList.
				Holder.SetProperty(new TELTATRO.CoreKit.PropertyPath("prop/primaryStylesheet"), LinkList.ToString(";"));
			}
		}

		/// <summary>
		/// Selection changes in the available table return before reaching the base handler. Every
		/// other control is passed on to it.
		/// </summary>
		protected override void OnSelectedIndexChanged(Control c)
		{
			// Ignore here, but could be used to preview
			if (c == mStylesheetsTable)
				return;
			base.OnSelectedIndexChanged (c);
		}

		/// <summary>
		/// Returns true for each control it handles. In PreviewMode none of them is handled here,
		/// so every click goes to the base handler and the lists stay unchanged.
		/// </summary>
		protected override Boolean OnControlClicked(Control c)
		{
			// Handle gui events
			if (!PreviewMode)
			{
				if (c == mRemoveLink)
				{
					this.RemoveLinks ();
					return true;
				} 
				else if (c == mAddLink)
				{
					this.AddLinks ();
					return true;
				} 
				else if (c == mUp)
				{
					this.MoveLinkUp ();
					return true;
				} 
				else if (c == mDown)
				{
					this.MoveLinkDown ();
					return true;
				} 
				else if (c == mAddNew)
				{
					this.AddNewStylesheet ();
					return true;
				} 
				else if (c == mOpen)
				{
					this.OpenFile ();
					return true;
				}
                else if (c == mOnlyLocalStylesheets)
                {
                    // Clicking the checkbox only updates the info bar. Its value is read again in
                    // OnAcceptInput.
                    RefreshInfoBar();
                    return true;
                }
			}
			// Fall back to default
			return base.OnControlClicked (c);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Move selected link up in current. Also reorderes underlying UrlList
		/// </summary>
		protected void MoveLinkUp()
		{
			foreach (DataGridViewRow row in mCurrent.GetRowsToMove(-1))
			{
				// The Tag in column 0 is the Url that LoadCurrent stored. mLinkList is reordered
				// here so that it keeps matching the row order the grid gets from MoveSelectedUp.
				Url url = row.Cells[0].Tag as Url;
				if (url != null)
				{
					int i = mLinkList.IndexOf (url);
					// i > 0 leaves the first link where it is. For example, [a,b,c] with c
					// selected: i=2, so c is removed and reinserted at 1, giving [a,c,b].
					if (i > 0)
					{
						mLinkList.RemoveAt (i);
						mLinkList.Insert (i - 1, url);				
					}
				}
			}
			// The grid is moved after the loop, so the rows read above are still at their old
			// positions when their Urls are looked up.
			mCurrent.MoveSelectedUp ();
			// If the moved row has scrolled out of view, it is made the first displayed row.
			if (!(mCurrent.SelectedRows[0].Displayed))
				mCurrent.TrySetFirstDisplayedScrollingRowIndex(mCurrent.SelectedRows[0].Index);
			// Recomputes Up and Down, for example disabling Up once the selection has reached row
			// 0.
			OnUpdateUI (mCurrent);
		}

		/// <summary>
		/// Move selected link down in current. Also reorderes underlying UrlList
		/// </summary>
		protected void MoveLinkDown()
		{
			// Mirrors MoveLinkUp with a step of +1, and the Url in each row's Tag is again used to
			// find the list entry.
			foreach (DataGridViewRow row in mCurrent.GetRowsToMove(1))
			{
				Url url = row.Cells[0].Tag as Url;
				if (url != null)
				{
					int i = mLinkList.IndexOf (url);
					// The bound check leaves the last link in place. For [a,b,c] with b selected,
					// i=1 is removed and reinserted at 2, giving [a,c,b]. A Url not found in the
					// list gives -1 and is skipped.
					if (i >= 0 && i < mLinkList.Count - 1)
					{
						mLinkList.RemoveAt (i);
						mLinkList.Insert (i + 1, url);				
					}
				}
			}
			mCurrent.MoveSelectedDown ();
			// If the move scrolled SelectedRows[0] out of view, that row becomes the first
			// displayed row.
			if (!(mCurrent.SelectedRows[0].Displayed))
				mCurrent.TrySetFirstDisplayedScrollingRowIndex(mCurrent.SelectedRows[0].Index);
			OnUpdateUI (mCurrent);
		}

		/// <summary>
		/// Represent the current links
		/// </summary>
		protected void LoadCurrent()
		{
			// First clear the table
			ClearList (mCurrent);

			// Now insert the links
			foreach (Url url in mLinkList)
			{
				// The Path column shows the stylesheet's folder relative to the project root.
				mCurrent.Rows.Add (new object[]{url.Name, url.ToFolder().ToRelative(_relativeRoot).ToFileSystemPath()});
				// Column 0's Tag carries the Url, and the selection handlers rely on it.
				mCurrent.Rows[mCurrent.Rows.Count - 1].Cells[0].Tag = url;
			}
		}

		/// <summary>
		/// Represent the rest of the stylesheets that are not in the Links
		/// </summary>
		protected void LoadStylesheets()
		{
			// Need to collect if not already done
			if (mAll == null)
			{
                mAll = new UrlList();
                // In PreviewMode the provider is not asked, mAll stays empty and the table shows
                // only the placeholder row.
                if (!PreviewMode)
                {
                    mProvider.CollectNonTableStylesheets(mAll, false);
                }
				// Stylesheets that are already linked are not offered again.
				mAll.RemoveUrls (mLinkList);
			}

			// The table is rebuilt from mAll on every call, so edits to mAll show only after the
			// next call.
			mStylesheetsTable.Rows.Clear();
			
            foreach (Url url in mAll)
            {
                // The file being edited is never offered as a link to itself. It stays in mAll and
                // is only left out of the table.
                if (!url.Equals(SourceUrl))
                {
				    mStylesheetsTable.Rows.Add (new object[]{url.Name, url.ToFolder().ToRelative(_relativeRoot).ToFileSystemPath()});
				    mStylesheetsTable.Rows[mStylesheetsTable.Rows.Count - 1].Cells[0].Tag = url;
                }
			}

			// Add a message when there is nothing
			if (mStylesheetsTable.Rows.Count == 0)
			{
				// This placeholder row has no Tag, so OnUpdateUI keeps Add and Open disabled while
				// it is shown.
				mStylesheetsTable.Rows.Add (new object[]{ S.Get(5,"(there are no stylesheets)"), null});
			}
		}

		/// <summary>
		/// Add selected stylesheet to current links.
		/// </summary>
		protected void AddLinks()
		{
			// Update LinkList and also take away from mAll
			foreach (DataGridViewRow row in mStylesheetsTable.SelectedRows)
			{
				// Rows without a Url in their Tag, such as the placeholder row, are skipped.
				Url url = row.Cells[0].Tag as Url;
				if (url != null)
				{
					// AddUnique means a stylesheet selected twice does not create a duplicate
					// link.
					mLinkList.AddUnique (url);
					// Removing from mAll stops the stylesheet from being offered in the available
					// table once it is linked.
					mAll.Remove (url);
				}
			}

			// Update GUI
			LoadCurrent ();
			// Both tables are rebuilt from the lists rather than edited row by row, so row order
			// always follows mLinkList and mAll.
			LoadStylesheets ();
			OnUpdateUI (mCurrent);
			OnUpdateUI (mStylesheetsTable);
		}

		/// <summary>
		/// Remove selected link from current links.
		/// </summary>
		protected void RemoveLinks()
		{
			// Update LinkList and also add to mAll
			foreach (DataGridViewRow row in mCurrent.SelectedRows)
			{
				Url url = row.Cells[0].Tag as Url;
				if (url != null)
				{
					// The link leaves mLinkList before the tables are rebuilt, so LoadCurrent no
					// longer shows it.
					mLinkList.RemoveEqual (url);
					// The removed link returns to the available table when LoadStylesheets runs
					// below.
					mAll.Add (url);
				}
			}

			// Update GUI
			LoadCurrent ();
			LoadStylesheets ();
			OnUpdateUI (mCurrent);
			OnUpdateUI (mStylesheetsTable);
		}

		protected void AddNewStylesheet()
		{
            // The new stylesheet only joins the available list. The user still has to link it.
            IUrl url = mProvider.RunAddStylesheetDialog(this) as IUrl;
			// Add the new stylesheet to mAll
			if (url != null)
			{
				// The result of ToUrl is what mAll stores and what LoadStylesheets later places in
				// a row Tag.
				mAll.Add (url.ToUrl());
				LoadStylesheets ();
				// Only mCurrent is passed, but OnUpdateUI sets every button state from both tables
				// regardless of the control given.
				OnUpdateUI (mCurrent);
			}
		}

		protected void OpenFile()
		{
			// One FileOpenThisFileCommand is built for each selected row that carries a Url, so
			// three selected stylesheets give three commands.
			foreach (DataGridViewRow row in mStylesheetsTable.SelectedRows)
			{
				Url url = row.Cells[0].Tag as Url;
				if (url != null)
				{
					FileOpenThisFileCommand cmd = new FileOpenThisFileCommand(url);
					// Each selected stylesheet is opened through the command router, which starts
					// from the dialog's caller.
					CommandRouter.TryInvoke (Caller as IResponder, this, cmd);
				}
			}
		}

        /// <summary>
        /// Called from OnDialogInit and on checkbox clicks. For example, with AllowLocalStylesheets
        /// false, the bar shows while the box is clear and hides once it is checked. Changing
        /// AllowLocalStylesheets after initialisation has no effect until one of these calls runs
        /// again.
        /// </summary>
        protected void RefreshInfoBar()
        {
            // Visible only when local stylesheets are not allowed and the checkbox is clear.
            mInfoBar.Visible = !AllowLocalStylesheets && !mOnlyLocalStylesheets.Checked;
        }
		#endregion

		#region Stuff to cleanup
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// base.Dispose runs whether disposing is true or false. The designer container is
			// released only when disposing is true.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the controls and their layout. mLeftPanel holds the available table with the Add
		/// and Remove buttons. mBodyPanel fills the dialog and holds everything else. OK and Cancel
		/// carry DialogResult values and are set as AcceptButton and CancelButton. The checkbox
		/// starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Drawing.StringFormat stringFormat4 = new System.Drawing.StringFormat();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Drawing.StringFormat stringFormat5 = new System.Drawing.StringFormat();
			this.mCancel = new System.Windows.Forms.Button();
			this.mOK = new System.Windows.Forms.Button();
			this.mCurrent = new TELTATRO.AppKit.CustomDataGridView();
			this.mRemoveLink = new System.Windows.Forms.Button();
			this.mAddLink = new System.Windows.Forms.Button();
			this.mLeftPanel = new System.Windows.Forms.Panel();
			this.mStylesheetsTable = new TELTATRO.AppKit.CustomDataGridView();
			this.mAddNew = new System.Windows.Forms.Button();
			this.mOpen = new System.Windows.Forms.Button();
			this.mUp = new System.Windows.Forms.Button();
			this.mDown = new System.Windows.Forms.Button();
			this.mOnlyLocalStylesheets = new System.Windows.Forms.CheckBox();
			this.mBodyPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.mCurrent)).BeginInit();
			this.mLeftPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mStylesheetsTable)).BeginInit();
			this.mBodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(494, 296);
			this.mCancel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(79, 23);
			this.mCancel.TabIndex = 5;
			this.mCancel.Text = "Cancel";
			// 
			// mOK
			// 
			this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOK.Location = new System.Drawing.Point(409, 296);
			this.mOK.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mOK.Name = "mOK";
			this.mOK.Size = new System.Drawing.Size(79, 23);
			this.mOK.TabIndex = 4;
			this.mOK.Text = "OK";
			// 
			// mCurrent
			// 
			this.mCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mCurrent.AutoCommitCheckBoxes = false;
			this.mCurrent.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
			this.mCurrent.AutoSaveSettings = true;
			this.mCurrent.AutoSelectOnRightClick = true;
			this.mCurrent.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.mCurrent.BackgroundColor = System.Drawing.Color.White;
			this.mCurrent.BorderColor = System.Drawing.Color.DarkGray;
			this.mCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mCurrent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
			this.mCurrent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle8.Font = new System.Drawing.Font("Segoe UI", 9F);
			dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle8.Padding = new System.Windows.Forms.Padding(1);
			dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mCurrent.DefaultCellStyle = dataGridViewCellStyle8;
			this.mCurrent.DisplayRowIndeces = false;
			this.mCurrent.HandleClipboardCommands = true;
			this.mCurrent.InLoadValue = 0;
			this.mCurrent.KeySearchColumnIndex = 0;
			this.mCurrent.Language = null;
			this.mCurrent.ListValueColumn = null;
			this.mCurrent.Location = new System.Drawing.Point(307, 13);
			this.mCurrent.Name = "mCurrent";
			this.mCurrent.RemoveRowsOnDelete = false;
			this.mCurrent.RemoveSelectedRowsOnDelete = false;
			stringFormat4.Alignment = System.Drawing.StringAlignment.Far;
			stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat4.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat4.Trimming = System.Drawing.StringTrimming.Character;
			this.mCurrent.RowIndexFormat = stringFormat4;
			this.mCurrent.RowIndexFormatRightMargin = 5;
			this.mCurrent.SaveColumnOrder = true;
			this.mCurrent.SaveUniqueColumnOrder = true;
			this.mCurrent.ShowColumnHeaderContextMenu = false;
			this.mCurrent.Size = new System.Drawing.Size(225, 243);
			this.mCurrent.StandardEnter = false;
			this.mCurrent.SupportsFind = false;
			this.mCurrent.SupportsReplace = false;
			this.mCurrent.SyncXml = false;
			this.mCurrent.SyncXmlChild = "Node";
			this.mCurrent.SyncXmlFromChildValues = false;
			this.mCurrent.SyncXmlRoot = "Root";
			this.mCurrent.TabIndex = 0;
			this.mCurrent.UpdateSelectedCheckBoxesInBulk = false;
			this.mCurrent.WithinInit = false;
			// 
			// mRemoveLink
			// 
			this.mRemoveLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mRemoveLink.Location = new System.Drawing.Point(257, 118);
			this.mRemoveLink.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mRemoveLink.Name = "mRemoveLink";
			this.mRemoveLink.Size = new System.Drawing.Size(31, 23);
			this.mRemoveLink.TabIndex = 1;
			// 
			// mAddLink
			// 
			this.mAddLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mAddLink.Location = new System.Drawing.Point(257, 91);
			this.mAddLink.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mAddLink.Name = "mAddLink";
			this.mAddLink.Size = new System.Drawing.Size(31, 23);
			this.mAddLink.TabIndex = 2;
			// 
			// mLeftPanel
			// 
			this.mLeftPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.mLeftPanel.Controls.Add(this.mStylesheetsTable);
			this.mLeftPanel.Controls.Add(this.mRemoveLink);
			this.mLeftPanel.Controls.Add(this.mAddLink);
			this.mLeftPanel.Location = new System.Drawing.Point(14, 13);
			this.mLeftPanel.Name = "mLeftPanel";
			this.mLeftPanel.Size = new System.Drawing.Size(290, 243);
			this.mLeftPanel.TabIndex = 0;
			// 
			// mStylesheetsTable
			// 
			this.mStylesheetsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mStylesheetsTable.AutoCommitCheckBoxes = false;
			this.mStylesheetsTable.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
			this.mStylesheetsTable.AutoSaveSettings = true;
			this.mStylesheetsTable.AutoSelectOnRightClick = true;
			this.mStylesheetsTable.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.mStylesheetsTable.BackgroundColor = System.Drawing.Color.White;
			this.mStylesheetsTable.BorderColor = System.Drawing.Color.DarkGray;
			this.mStylesheetsTable.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mStylesheetsTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
			this.mStylesheetsTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle12.Font = new System.Drawing.Font("Segoe UI", 9F);
			dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle12.Padding = new System.Windows.Forms.Padding(1);
			dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mStylesheetsTable.DefaultCellStyle = dataGridViewCellStyle12;
			this.mStylesheetsTable.DisplayRowIndeces = false;
			this.mStylesheetsTable.HandleClipboardCommands = true;
			this.mStylesheetsTable.InLoadValue = 0;
			this.mStylesheetsTable.KeySearchColumnIndex = 0;
			this.mStylesheetsTable.Language = null;
			this.mStylesheetsTable.ListValueColumn = null;
			this.mStylesheetsTable.Location = new System.Drawing.Point(0, 0);
			this.mStylesheetsTable.Name = "mStylesheetsTable";
			this.mStylesheetsTable.RemoveRowsOnDelete = false;
			this.mStylesheetsTable.RemoveSelectedRowsOnDelete = false;
			stringFormat5.Alignment = System.Drawing.StringAlignment.Far;
			stringFormat5.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat5.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat5.Trimming = System.Drawing.StringTrimming.Character;
			this.mStylesheetsTable.RowIndexFormat = stringFormat5;
			this.mStylesheetsTable.RowIndexFormatRightMargin = 5;
			this.mStylesheetsTable.SaveColumnOrder = true;
			this.mStylesheetsTable.SaveUniqueColumnOrder = true;
			this.mStylesheetsTable.ShowColumnHeaderContextMenu = false;
			this.mStylesheetsTable.Size = new System.Drawing.Size(250, 242);
			this.mStylesheetsTable.StandardEnter = false;
			this.mStylesheetsTable.SupportsFind = false;
			this.mStylesheetsTable.SupportsReplace = false;
			this.mStylesheetsTable.SyncXml = false;
			this.mStylesheetsTable.SyncXmlChild = "Node";
			this.mStylesheetsTable.SyncXmlFromChildValues = false;
			this.mStylesheetsTable.SyncXmlRoot = "Root";
			this.mStylesheetsTable.TabIndex = 3;
			this.mStylesheetsTable.UpdateSelectedCheckBoxesInBulk = false;
			this.mStylesheetsTable.WithinInit = false;
			// 
			// mAddNew
			// 
			this.mAddNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mAddNew.Location = new System.Drawing.Point(453, 262);
			this.mAddNew.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mAddNew.Name = "mAddNew";
			this.mAddNew.Size = new System.Drawing.Size(79, 23);
			this.mAddNew.TabIndex = 3;
			this.mAddNew.Text = "Add...";
			// 
			// mOpen
			// 
			this.mOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mOpen.Location = new System.Drawing.Point(14, 262);
			this.mOpen.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mOpen.Name = "mOpen";
			this.mOpen.Size = new System.Drawing.Size(79, 23);
			this.mOpen.TabIndex = 2;
			this.mOpen.Text = "Open File";
			// 
			// mUp
			// 
			this.mUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mUp.Location = new System.Drawing.Point(538, 13);
			this.mUp.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mUp.Name = "mUp";
			this.mUp.Size = new System.Drawing.Size(35, 29);
			this.mUp.TabIndex = 4;
			// 
			// mDown
			// 
			this.mDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mDown.Location = new System.Drawing.Point(538, 46);
			this.mDown.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mDown.Name = "mDown";
			this.mDown.Size = new System.Drawing.Size(35, 29);
			this.mDown.TabIndex = 5;
			// 
			// mOnlyLocalStylesheets
			// 
			this.mOnlyLocalStylesheets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mOnlyLocalStylesheets.AutoSize = true;
			this.mOnlyLocalStylesheets.Location = new System.Drawing.Point(14, 300);
			this.mOnlyLocalStylesheets.Name = "mOnlyLocalStylesheets";
			this.mOnlyLocalStylesheets.Size = new System.Drawing.Size(231, 17);
			this.mOnlyLocalStylesheets.TabIndex = 8;
			this.mOnlyLocalStylesheets.Text = "Disable project, target, and topic stylesheets";
			this.mOnlyLocalStylesheets.UseVisualStyleBackColor = true;
			this.mOnlyLocalStylesheets.Visible = false;
			// 
			// mBodyPanel
			// 
			this.mBodyPanel.Controls.Add(this.mLeftPanel);
			this.mBodyPanel.Controls.Add(this.mOnlyLocalStylesheets);
			this.mBodyPanel.Controls.Add(this.mCancel);
			this.mBodyPanel.Controls.Add(this.mUp);
			this.mBodyPanel.Controls.Add(this.mOK);
			this.mBodyPanel.Controls.Add(this.mDown);
			this.mBodyPanel.Controls.Add(this.mCurrent);
			this.mBodyPanel.Controls.Add(this.mOpen);
			this.mBodyPanel.Controls.Add(this.mAddNew);
			this.mBodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mBodyPanel.Location = new System.Drawing.Point(0, 0);
			this.mBodyPanel.Name = "mBodyPanel";
			this.mBodyPanel.Size = new System.Drawing.Size(583, 329);
			this.mBodyPanel.TabIndex = 0;
			// 
			// ManageStylesheetLinksDialog
			// 
			this.AcceptButton = this.mOK;
			this.CancelButton = this.mCancel;
			this.ClientSize = new System.Drawing.Size(583, 329);
			this.Controls.Add(this.mBodyPanel);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(403, 331);
			this.Name = "ManageStylesheetLinksDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Stylesheet Links";
			((System.ComponentModel.ISupportInitialize)(this.mCurrent)).EndInit();
			this.mLeftPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mStylesheetsTable)).EndInit();
			this.mBodyPanel.ResumeLayout(false);
			this.mBodyPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
