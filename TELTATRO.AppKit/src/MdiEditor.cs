/*
 * Builds and runs the main window of a multi-document application. Init assembles the pane dock,
 * tool strip panel, menus, standard tool strip and status bar, then gives each default pane its
 * view. Menus are filled with Command objects; OnCommand answers them both in the update pass that
 * sets enabled and checked state and when they run, mostly through Handle. Documents are editors
 * in their own dock panes, tracked in mContainedEditors and opened through OpenContainedEditor,
 * which feeds the registry-backed recent files. An idle handler throttled to 250 ms keeps command
 * state current, and closing closes documents before the other views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// The start page editor (its kit registers or is found by name).
	/// </summary>
	public interface IStartPage
	{
		IStartPageView StartPageView { get; }
	}

	public interface IStartPageView
	{
	}

	/// <summary>
	/// Keeps which grid view the last Find in Files ran in.
	/// </summary>
	public class FindReplaceController
	{
		public object CurrentInFilesController { get; set; }

		/// <summary>
		/// Clears the current controller only when it is the one given, compared by reference, so
		/// tearing down one controller never clears a newer one.
		/// </summary>
		public void ResetCurrentInFilesController(object controller)
		{
			if (CurrentInFilesController == controller)
				CurrentInFilesController = null;
		}
	}

	/// <summary>
	/// The main window: menus, the standard tool strip, the pane dock with its panes and the
	/// contained editors (documents), and the status bar.
	/// </summary>
	public class MdiEditor : Editor
	{
		/// <summary>
		/// The documents of this window in the order they were added; RemoveSubEditor falls back to
		/// the last of them as the active editor.
		/// </summary>
		readonly List<Editor> mContainedEditors = new List<Editor>();
		readonly PaneDock mPaneDock = new PaneDock();
		readonly ToolStripPanel mToolStripPanel = new ToolStripPanel();
		readonly StatusStrip mStatusStrip = new StatusStrip();
		readonly ToolStripStatusLabel mStatusLabel = new ToolStripStatusLabel();
		readonly List<ToolStrip> mToolStrips = new List<ToolStrip>();
		MenuStrip mMenuStrip;
		IUrl mHelpSystemUrl;
		/// <summary>
		/// Time of the last idle update, compared in OnIdle to throttle updates.
		/// </summary>
		DateTime mLastIdleUpdate;
		/// <summary>
		/// Set on the first Shown event, so the start-up file is opened only once.
		/// </summary>
		bool mLaunched;

		public MdiEditor()
		{
			CanUseMenuStrip = true;
			HasFileBackend = false;
			TestFolders = new StringList();
			FindReplaceController = new FindReplaceController();
			ChartingController = new ChartingController();
		}

		#region Properties

		public string Win32Identifier { get; set; }
		public bool AutoHideMainTabs { get; set; }
		public bool AutoReloadDocuments { get; set; }
		public StringList TestFolders { get; set; }
		public string TestFolderPattern { get; set; }
		public string TestFilePattern { get; set; }

		public bool IsMdiEditor => true;

		/// <summary>
		/// The file the program opens at start: the command line's, else the one set with File >
		/// Set Start-up File.
		/// </summary>
		public IUrl StartUpUrl { get; internal set; }

		public PaneDock PaneDock => mPaneDock;

		public FindReplaceController FindReplaceController { get; }

		public IChartingController ChartingController { get; set; }

		/// <summary>
		/// The views of all panes, documents included.
		/// </summary>
		public IList<IPaneView> PaneViews
		{
			// Built anew on each call in the dock's pane order, skipping panes without a view, so
			// callers can close views while walking the returned list.
			get
			{
				List<IPaneView> views = new List<IPaneView>();
				foreach (Pane pane in mPaneDock.Panes)
				{
					if (pane.View != null)
						views.Add(pane.View);
				}
				return views;
			}
		}

		/// <summary>
		/// The editor (document or pane view) the user worked in last; commands go to it first.
		/// </summary>
		public Editor ActiveEditor { get; set; }

		#endregion

		#region Building

		public override void Init()
		{
			// The whole build runs between SuspendLayout and ResumeLayout, so the window lays out
			// once with every strip in place.
			SuspendLayout();
			base.Init();
			mPaneDock.Dock = DockStyle.Fill;
			// Whenever the dock activates a pane, the selected document pane's editor becomes
			// active and its url goes to the status bar.
			mPaneDock.PaneActivated += delegate { ActivatePane(mPaneDock.SelectedDocumentPane); };
			EditorBody.Controls.Add(mPaneDock);
			mToolStripPanel.Dock = DockStyle.Top;
			Controls.Add(mToolStripPanel);
			mMenuStrip = new MenuStrip();
			mMenuStrip.Dock = DockStyle.Top;
			BuildMainMenu(mMenuStrip);
			Controls.Add(mMenuStrip);
			MainMenuStrip = mMenuStrip;
			BuildToolStrips1();
			mStatusLabel.Spring = true;
			mStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
			mStatusStrip.Items.Add(mStatusLabel);
			Controls.Add(mStatusStrip);
			EditorBody.BringToFront();
			AddDefaultPanes(mPaneDock);
			// Panes that AddDefaultPanes installed without a view get one now. The base
			// NewPaneView only makes the start page, so other names stay empty unless a subclass
			// overrides it.
			foreach (Pane pane in mPaneDock.Panes)
			{
				if (pane.View == null)
					LoadPaneView(pane);
			}
			ResumeLayout();
			// Application.Idle is a static event, so Dispose removes this subscription; otherwise
			// a closed window would go on receiving idle calls.
			System.Windows.Forms.Application.Idle += OnIdle;
		}

		/// <summary>
		/// The File, Edit, View, Tools, Window, Debug and Help menus.
		/// </summary>
		protected virtual void BuildMainMenu(MenuStrip menu)
		{
			BuildFileMenu(menu);
			BuildEditMenu(menu);
			BuildViewMenu(menu);
			BuildToolsMenu(menu);
			BuildWindowMenu(menu);
			BuildDebugMenu(menu);
			BuildHelpMenu(menu);
		}

		ToolStripMenuItem AddMenu(MenuStrip menu, string title)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(title);
			// Just before a menu opens, the command router refreshes its items, so their enabled
			// and checked states are current when shown.
			item.DropDownOpening += delegate { CommandRouter.UpdateItems(item.DropDownItems); };
			menu.Items.Add(item);
			return item;
		}

		protected void BuildFileMenu(MenuStrip menu)
		{
			BuildFileMenuItems(AddMenu(menu, S.Get(101, "&File")));
		}

		protected void BuildEditMenu(MenuStrip menu)
		{
			BuildEditMenuItems(AddMenu(menu, S.Get(102, "&Edit")));
		}

		protected void BuildViewMenu(MenuStrip menu)
		{
			BuildViewMenuItems(AddMenu(menu, S.Get(103, "&View")));
		}

		protected void BuildToolsMenu(MenuStrip menu)
		{
			BuildToolsMenuItems(AddMenu(menu, S.Get(104, "&Tools")));
		}

		/// <summary>
		/// The Window menu: the subclass's items, then Close All and Close All Except This One.
		/// </summary>
		protected void BuildWindowMenu(MenuStrip menu)
		{
			ToolStripMenuItem item = AddMenu(menu, S.Get(105, "&Window"));
			BuildWindowMenuItems(item);
			AddSeparatorTo(item);
			new WindowCloseAllCommand().AddTo(this, item);
			new WindowCloseAllExceptThisOneCommand().AddTo(this, item);
		}

		protected void BuildDebugMenu(MenuStrip menu)
		{
			BuildDebugMenuItems(AddMenu(menu, S.Get(106, "&Debug")));
		}

		protected void BuildHelpMenu(MenuStrip menu)
		{
			BuildHelpMenuItems(AddMenu(menu, S.Get(107, "&Help")));
		}

		static void AddSeparatorTo(ToolStripMenuItem menu)
		{
			Command.AddSeparatorTo(menu);
		}

		protected virtual void BuildFileMenuItems(ToolStripMenuItem menu)
		{
			new FileOpenCommand().AddTo(this, menu);
			new FileCloseCommand().AddTo(this, menu);
			AddSeparatorTo(menu);
			new FileSaveCommand().AddTo(this, menu);
			new FileSaveAsCommand().AddTo(this, menu);
			new FileSaveAllCommand().AddTo(this, menu);
			AddSeparatorTo(menu);
			new FileExitCommand().AddTo(this, menu);
		}

		protected virtual void BuildEditMenuItems(ToolStripMenuItem menu)
		{
			new EditUndoCommand().AddTo(this, menu);
			new EditRedoCommand().AddTo(this, menu);
			AddSeparatorTo(menu);
			new EditCutCommand().AddTo(this, menu);
			new EditCopyCommand().AddTo(this, menu);
			new EditPasteCommand().AddTo(this, menu);
			new EditDeleteCommand().AddTo(this, menu);
			new EditSelectAllCommand().AddTo(this, menu);
		}

		protected virtual void BuildViewMenuItems(ToolStripMenuItem menu)
		{
			BuildToolbarsMenu(menu);
			new ViewOpenStartPageCommand().AddTo(this, menu);
			new ViewToggleShowStatusBarCommand().AddTo(this, menu);
		}

		protected virtual void BuildToolsMenuItems(ToolStripMenuItem menu)
		{
			new ToolsManageRecentFilesCommand().AddTo(this, menu);
		}

		protected virtual void BuildWindowMenuItems(ToolStripMenuItem menu)
		{
			new PaneToggleDockableCommand().AddTo(this, menu);
			new PaneToggleAutoHideCommand().AddTo(this, menu);
			new PaneToggleFloatingCommand().AddTo(this, menu);
		}

		protected virtual void BuildDebugMenuItems(ToolStripMenuItem menu)
		{
		}

		/// <summary>
		/// Help: the help system, the guides, the forums, bug reports and About.
		/// </summary>
		protected virtual void BuildHelpMenuItems(ToolStripMenuItem menu)
		{
			new HelpContentsCommand().AddTo(this, menu);
			// Application.Shared may be null, so each optional entry appears only when the shared
			// application exists and supplies that url. With no guides there is no guides submenu
			// at all.
			Application app = Application.Shared;
			if (app != null && app.GettingStartedGuideUrl != null)
				new HelpOpenUrlCommand(app.GettingStartedGuideUrl, S.Get(110, "Getting Started")).AddTo(this, menu);
			if (app != null && app.HelpGuides.Count > 0)
			{
				ToolStripMenuItem guides = new MenuHelpGuidesCommand().AddMenuTo(this, menu);
				// A guide without a title is listed under its name.
				foreach (Url url in app.HelpGuides)
					new HelpOpenUrlCommand(url, url.Title ?? url.Name).AddTo(this, guides);
			}
			AddSeparatorTo(menu);
			if (app != null && app.UserForumsUrl != null)
				new HelpOpenUrlCommand(app.UserForumsUrl, S.Get(111, "User Forums")).AddTo(this, menu);
			if (app != null && app.DebugReportUrl != null)
				new HelpOpenUrlCommand(app.DebugReportUrl, S.Get(112, "Report a Problem...")).AddTo(this, menu);
			AddSeparatorTo(menu);
			new HelpAboutCommand().AddTo(this, menu);
		}

		/// <summary>
		/// The Pane Layout submenu.
		/// </summary>
		protected void BuildWindowLayoutMenuItems(ToolStripMenuItem menu)
		{
			new WindowResetPaneLayoutCommand().AddTo(this, menu);
		}

		/// <summary>
		/// The Toolbars submenu: one checked item for each tool strip the user may hide.
		/// </summary>
		protected void BuildToolbarsMenu(ToolStripMenuItem menu)
		{
			ToolStripMenuItem toolbars = new MenuToolbarsCommand().AddMenuTo(this, menu);
			// A placeholder item gives the menu a drop-down to open. The opening handler clears it
			// and lists the tool strips afresh each time, so strips added later appear too.
			toolbars.DropDownItems.Add(new ToolStripMenuItem("-"));
			toolbars.DropDownOpening += delegate
			{
				toolbars.DropDownItems.Clear();
				foreach (ToolStrip strip in mToolStrips)
				{
					CustomToolStrip custom = strip as CustomToolStrip;
					// Only custom strips marked not closeable are left out; a plain ToolStrip is
					// always listed.
					if (custom != null && !custom.Closeable)
						continue;
					ToolStripMenuItem item = new ToolStripMenuItem(strip.Text);
					item.Checked = strip.Visible;
					// Clicking flips the strip's visibility; the check mark is rebuilt from
					// Visible on the next opening.
					item.Click += delegate { strip.Visible = !strip.Visible; };
					toolbars.DropDownItems.Add(item);
				}
			};
		}

		/// <summary>
		/// The Test Folders submenu of developer builds: the test files under each test folder.
		/// </summary>
		protected void BuildMainTestFoldersMenu(ToolStripMenuItem menu)
		{
			ToolStripMenuItem folders = new ToolStripMenuItem(S.Get(113, "Test Folders"));
			// Same placeholder as the Toolbars menu. The folders are scanned again on every
			// opening, so the list follows changes on disk.
			folders.DropDownItems.Add(new ToolStripMenuItem("-"));
			folders.DropDownOpening += delegate
			{
				folders.DropDownItems.Clear();
				foreach (string folder in TestFolders)
					AddTestFolderItems(folders, folder);
				// When no folder exists or nothing matches, a disabled "(none)" entry keeps the
				// submenu from opening empty.
				if (folders.DropDownItems.Count == 0)
					folders.DropDownItems.Add(new ToolStripMenuItem(S.Get(114, "(none)")) { Enabled = false });
			};
			menu.DropDownItems.Add(folders);
		}

		void AddTestFolderItems(ToolStripMenuItem parent, string folder)
		{
			// A test folder that does not exist is skipped silently.
			if (!Directory.Exists(folder))
				return;
			// Subfolders matching TestFolderPattern (all when unset) come first, each built
			// recursively as a submenu. A subfolder is added only when something under it matched,
			// so empty branches are pruned.
			foreach (string dir in Directory.GetDirectories(folder, TestFolderPattern ?? "*"))
			{
				ToolStripMenuItem sub = new ToolStripMenuItem(Path.GetFileName(dir));
				AddTestFolderItems(sub, dir);
				if (sub.DropDownItems.Count > 0)
					parent.DropDownItems.Add(sub);
			}
			foreach (string file in Directory.GetFiles(folder, TestFilePattern ?? "*"))
			{
				// Files matching TestFilePattern (all when unset) open as contained editors when
				// clicked.
				parent.DropDownItems.Add(new ToolStripMenuItem(Path.GetFileName(file), null, delegate { OpenContainedEditor(new Url(file)); }));
			}
		}

		/// <summary>
		/// The standard tool strip.
		/// </summary>
		protected virtual void BuildToolStrips1()
		{
			CustomToolStrip strip = new CustomToolStrip();
			strip.Text = S.Get(115, "Standard");
			strip.Closeable = true;
			BuildStandardToolStripItems(strip);
			AddToolStrip(strip);
		}

		protected void AddToolStrip(ToolStrip strip)
		{
			mToolStrips.Add(strip);
			// Joining at the current row count puts each new strip on its own row below the
			// existing ones.
			mToolStripPanel.Join(strip, mToolStripPanel.Rows.Length);
		}

		protected void TryLoadHelpSystem(IUrl url)
		{
			// The help url is kept only when its file exists; otherwise Help Contents stays
			// disabled, because that command is enabled only with a help url.
			if (File.Exists(url.ToFileSystemPath()))
				mHelpSystemUrl = url;
		}

		#endregion

		#region Panes

		protected virtual void AddDefaultPanes(PaneDock dock)
		{
		}

		/// <summary>
		/// The view for a pane by its name; the base makes the start page (an IStartPage editor of
		/// the start page kit, which this kit cannot reference).
		/// </summary>
		protected override IPaneView NewPaneView(Pane pane)
		{
			if (pane.Name != "StartPage")
				return null;
			// The type is looked up by its assembly-qualified name at run time. When that assembly
			// is not present, this returns null and the pane gets no view.
			Type type = Type.GetType("TELTATRO.StartPageKit.StartPage, TELTATRO.StartPageKit");
			if (type == null)
				return null;
			pane.InitFromCommand(new ViewOpenStartPageCommand());
			return (IPaneView)Activator.CreateInstance(type);
		}

		/// <summary>
		/// Puts the pane's view into it and starts it; a view that is an editor becomes part of
		/// this window.
		/// </summary>
		protected void LoadPaneView(Pane pane)
		{
			IPaneView view = NewPaneView(pane);
			Control c = view as Control;
			if (c == null)
				return;
			c.Name = pane.Name;
			Editor editor = c as Editor;
			if (editor != null)
			{
				// An editor view is pre-initialized and given this window as parent before it
				// enters the pane, and it runs only once it is in place.
				editor.PreInitAsComponent();
				editor.ParentEditor = this;
			}
			c.Dock = DockStyle.Fill;
			pane.Controls.Add(c);
			pane.Enter += delegate { ActivatePane(pane); };
			if (editor == null)
				return;
			editor.Run();
			// Only the view of the dock's selected document pane becomes the active editor at
			// load.
			if (pane == mPaneDock.SelectedDocumentPane)
				ActiveEditor = editor;
			if (editor is IStartPage)
			{
				// The start page's handle is created before it opens its url. That url is null
				// when there is no shared application.
				editor.CreateControl();
				editor.Open(Application.Shared == null ? null : Application.Shared.StartPageUrl);
			}
			editor.AutoDownload();
		}

		protected IPaneView FindPaneView(string name)
		{
			Pane pane = mPaneDock.FindPane(name);
			return pane == null ? null : pane.View;
		}

		internal void ActivatePane(Pane pane)
		{
			// A disposed editor is not made active. The status bar shows the editor's url, or
			// nothing when the pane has no editor view or the editor has no url.
			Editor editor = pane == null ? null : pane.View as Editor;
			if (editor != null && !editor.IsDisposed)
				ActiveEditor = editor;
			mStatusLabel.Text = editor == null || editor.CurrentUrl == null ? "" : editor.CurrentUrl.ToString();
		}

		/// <summary>
		/// The pane of the active editor.
		/// </summary>
		Pane CurrentPane
		{
			get
			{
				// A pane holding the keyboard focus wins. With none focused, the active editor's
				// pane is used, which may be null.
				foreach (Pane pane in mPaneDock.Panes)
				{
					if (pane.ContainsFocus)
						return pane;
				}
				return ActiveEditor == null ? null : ActiveEditor.Pane;
			}
		}

		#endregion

		#region Contained editors

		protected virtual IUrl OpenConvertedUrl(IUrl url)
		{
			return url;
		}

		protected virtual Editor NewContainedEditor(IUrl url)
		{
			return null;
		}

		/// <summary>
		/// Makes the editor a document of this window: a pane of the document area unless it has a
		/// pane already. A new pane's editor is only inited here; OpenContainedEditor runs it once
		/// it has opened its url.
		/// </summary>
		protected void AddContainedEditor(Editor editor)
		{
			// Adding the same editor twice leaves a single entry.
			if (!mContainedEditors.Contains(editor))
				mContainedEditors.Add(editor);
			editor.ParentEditor = this;
			if (editor.Pane == null)
			{
				Pane pane = new Pane();
				// The "N" format gives 32 hex digits without hyphens, so every document pane name
				// is unique.
				pane.Name = "Document" + Guid.NewGuid().ToString("N");
				pane.Dock = DockStyle.Fill;
				pane.Image = editor.SmallTypeImage;
				editor.PreInitAsComponent();
				editor.Dock = DockStyle.Fill;
				pane.Controls.Add(editor);
				pane.Enter += delegate { ActivatePane(pane); };
				mPaneDock.InstallPane(pane);
				editor.Init();
			}
			ActiveEditor = editor;
		}

		/// <summary>
		/// Opens the url in a new contained editor, or shows the editor that has it open already.
		/// </summary>
		public virtual bool OpenContainedEditor(IUrl url)
		{
			// The url is converted first, so the duplicate check, the editor and the recent files
			// list all see the converted url.
			url = OpenConvertedUrl(url);
			foreach (Editor open in mContainedEditors)
			{
				// An open document matches only when both the url and its OpenAs are equal, so the
				// same file opened as another type gets a second editor.
				if (open.CurrentUrl != null && open.CurrentUrl.Equals(url) && open.CurrentUrl.OpenAs == url.OpenAs)
				{
					if (open.Pane != null)
						open.Pane.BringPaneToFrontAndFocus();
					open.Select(url);
					return true;
				}
			}
			Editor editor = NewContainedEditor(url);
			if (editor == null)
			{
				UA.ReportException(string.Format(S.Get(116, "There is no editor for {0}."), url));
				return false;
			}
			AddContainedEditor(editor);
			try
			{
				editor.Open(url);
				editor.Run();
			}
			catch (Exception e)
			{
				UA.ReportException(string.Format(S.Get(117, "Could not open {0}.{1}{1}{2}"), url, Environment.NewLine, e.Message));
				// Modified is cleared before the half-opened editor is closed, so it closes as
				// unchanged.
				editor.Modified = 0;
				editor.PerformClose();
				return false;
			}
			if (editor.Pane != null)
				editor.Pane.BringPaneToFrontAndFocus();
			// Only saved files opened without an OpenAs enter the recent files list; untitled
			// documents and OpenAs overrides are left out.
			if (!editor.IsUntitled && url.OpenAs == null)
				AddRecentFile(url);
			CommandRouter.UpdateUI(this);
			return true;
		}

		public virtual void RemoveSubEditor(Editor editor)
		{
			mContainedEditors.Remove(editor);
			if (ActiveEditor == editor)
				ActiveEditor = mContainedEditors.Count > 0 ? mContainedEditors[mContainedEditors.Count - 1] : null;
		}

		/// <summary>
		/// Closes every contained editor but the one given; false when one stays open.
		/// </summary>
		public bool CloseAllContainedEditors(Editor except)
		{
			bool all = true;
			// Iterates a copy, so the list may change while editors close. A refused close is
			// noted, but the others are still tried; passing null closes them all.
			foreach (Editor editor in mContainedEditors.ToArray())
			{
				if (editor != except && !editor.PerformClose())
					all = false;
			}
			return all;
		}

		/// <summary>
		/// "UntitledN.ext" with the first N no contained editor uses.
		/// </summary>
		public Url GetNextUntitledContainedUrl(string ext)
		{
			// Counts up from 1 to the first unused number: with Untitled1.txt and Untitled3.txt
			// open, ext "txt" gives Untitled2.txt. The loop ends because only finitely many
			// editors exist.
			for (int n = 1; ; n++)
			{
				Url url = new Url("Untitled" + n + "." + ext);
				if (!mContainedEditors.Exists(e => url.Equals(e.CurrentUrl)))
					return url;
			}
		}

		#endregion

		#region Recent files and start-up

		/// <summary>
		/// A new registry key object on each access; every caller disposes it with using.
		/// </summary>
		Registry RecentFilesRegistry => new Registry(Registry, "RecentFiles");

		public StringList RecentFiles
		{
			get
			{
				using (Registry r = RecentFilesRegistry)
					return r.GetStringList();
			}
			set
			{
				using (Registry r = RecentFilesRegistry)
					r.SetList(value);
			}
		}

		/// <summary>
		/// Puts the url first in the recent files (at most 10).
		/// </summary>
		public void AddRecentFile(IUrl url)
		{
			StringList list = RecentFiles;
			// Entries equal to the url as a Url are removed first, so a file appears once. A full
			// list of 10 holding the url at position 6 keeps 10 entries with the url moved to the
			// top, while a new url drops the oldest.
			list.RemoveAll(s => new Url(s).Equals(url));
			list.Insert(0, url.ToString());
			list.TrimToCount(10);
			RecentFiles = list;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (mLaunched)
				return;
			mLaunched = true;
			// A url given on the command line wins. The stored start-up file is used only when it
			// is set and still exists on disk.
			if (StartUpUrl == null)
			{
				string file = Registry.GetString("StartUpFile", "");
				if (file.Length > 0 && File.Exists(new Url(file).ToFileSystemPath()))
					StartUpUrl = new Url(file);
			}
			OnAfterRootEditorLaunched();
		}

		/// <summary>
		/// After the main window shows: opens the start-up file.
		/// </summary>
		protected virtual void OnAfterRootEditorLaunched()
		{
			if (StartUpUrl != null)
				OpenContainedEditor(StartUpUrl);
		}

		protected virtual void InitOpenFileDialog(OpenFileDialog dlg)
		{
			dlg.Filter = S.Get(1, "All files (*.*)|*.*");
		}

		#endregion

		#region Idle and closing

		/// <summary>
		/// On idle: the update pass of every command item, and the views' own updates.
		/// </summary>
		void OnIdle(object sender, EventArgs e)
		{
			// Skips work while hidden or disposed and runs at most every 250 ms: idle events at 0,
			// 100 and 300 ms update only at 0 and 300.
			if (IsDisposed || !Visible || (DateTime.Now - mLastIdleUpdate).TotalMilliseconds < 250)
				return;
			mLastIdleUpdate = DateTime.Now;
			UpdateViews();
			Form active = ActiveForm;
			// Another active form, such as a dialog, gets its own update pass, since UpdateViews
			// covers only this window.
			if (active != null && active != this)
				CommandRouter.UpdateUI(active);
		}

		public void UpdateViews()
		{
			CommandRouter.UpdateUI(this);
			foreach (IPaneView view in PaneViews)
			{
				IUIUpdateConsumer consumer = view as IUIUpdateConsumer;
				if (consumer != null)
					consumer.InitiateUpdate();
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// The editors ask to save first, so a cancel leaves every pane open.
			if (e.Cancel || !CloseAllContainedEditors(null))
			{
				e.Cancel = true;
				return;
			}
			// Every view closes, so each keeps its settings.
			foreach (IPaneView view in PaneViews)
			{
				// A view that refuses to close cancels the whole closing, leaving the later views
				// open.
				if (!view.PerformClose())
				{
					e.Cancel = true;
					return;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			System.Windows.Forms.Application.Idle -= OnIdle;
			base.Dispose(disposing);
		}

		#endregion

		#region Commands

		public override bool OnCommand(CommandContext cc)
		{
			Command c = cc.Command;
			// These specific checks run before OnEditTextCommand and the base handler, so the
			// order of the tests decides which handler answers a command.
			if (c is WindowCloseAllCommand)
				return OnWindowCloseAllCommand(cc);
			if (c is WindowCloseAllExceptThisOneCommand)
				return OnWindowCloseAllExceptThisOneCommand(cc);
			if (c is FileOpenCommand)
				return Handle(cc, true, OnFileOpen);
			if (c is FileOpenRecentFileCommand)
				return OnFileOpenRecentFileCommand(cc);
			// Save All is enabled while at least one document has unsaved changes and can be
			// saved.
			if (c is FileSaveAllCommand)
				return Handle(cc, mContainedEditors.Exists(ed => ed.Modified > 0 && ed.CanSave), SaveAll);
			// Submenu commands are always enabled and do nothing themselves; their items carry the
			// entries.
			if (c is MenuRecentFilesCommand || c is MenuPaneLayoutCommand || c is MenuToolbarsCommand || c is MenuHelpGuidesCommand)
				return Handle(cc, true, delegate { });
			if (c is MenuSendToCommand)
				return OnMenuSendToCommand(cc);
			if (c is FileSetStartUpFileCommand)
				return OnFileSetStartUpFileCommand(cc);
			if (c is FileExitCommand)
				return Handle(cc, true, () => Close());
			if (c is ToolsManageRecentFilesCommand)
				return Handle(cc, true, ManageRecentFiles);
			if (c is ViewOpenStartPageCommand)
				return Handle(cc, true, OpenStartPage);
			if (c is ViewToggleShowStatusBarCommand)
			{
				// The check state is set before Handle, so the menu item mirrors the status bar's
				// current visibility.
				cc.Checked = mStatusStrip.Visible;
				return Handle(cc, true, delegate { mStatusStrip.Visible = !mStatusStrip.Visible; });
			}
			if (c is PaneToggleDockableCommand || c is PaneToggleAutoHideCommand || c is PaneToggleFloatingCommand)
				return OnPaneToggleCommand(cc);
			if (c is WindowResetPaneLayoutCommand)
				return Handle(cc, true, mPaneDock.ResetLayout);
			// Switching to the next pane needs at least two views; managing windows needs one.
			if (c is WindowActivateCommand)
				return Handle(cc, PaneViews.Count > 1, ActivateNextPane);
			if (c is WindowManageCommand)
				return Handle(cc, PaneViews.Count > 0, delegate { using (WindowsDialog dlg = new WindowsDialog(this)) dlg.ShowDialog(this); });
			if (c is DebugSlowDownThreadsCommand)
			{
				cc.Checked = ExecContext.SlowDownThreads;
				return Handle(cc, true, delegate { ExecContext.SlowDownThreads = !ExecContext.SlowDownThreads; });
			}
			if (c is HelpContentsCommand)
				return Handle(cc, mHelpSystemUrl != null, delegate { UA.OpenUrl(mHelpSystemUrl); });
			if (c is HelpOpenUrlCommand)
				return Handle(cc, true, delegate { UA.OpenUrl(((HelpOpenUrlCommand)c).Url); });
			if (c is HelpAboutCommand)
				return Handle(cc, true, ShowAbout);
			if (OnEditTextCommand(cc))
				return true;
			// At window level these document commands stay disabled. They are reached only when
			// OnEditTextCommand did not claim the command.
			if (c is FileCloseCommand || c is FileSaveCommand || c is FileSaveAsCommand || c is FileSaveToCommand)
				return Handle(cc, false, delegate { });
			return base.OnCommand(cc);
		}

		void OnFileOpen()
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				InitOpenFileDialog(dlg);
				if (dlg.ShowDialog(this) == DialogResult.OK)
					OpenContainedEditor(new Url(dlg.FileName));
			}
		}

		void SaveAll()
		{
			foreach (Editor editor in mContainedEditors.ToArray())
			{
				// Stops at the first save that fails, leaving later documents unsaved.
				if (editor.Modified > 0 && editor.CanSave && !editor.Save())
					return;
			}
		}

		/// <summary>
		/// The recent files item stands for the list: in the update pass it puts one item for each
		/// file after itself.
		/// </summary>
		bool OnFileOpenRecentFileCommand(CommandContext cc)
		{
			ToolStripMenuItem item = cc.Sender as ToolStripMenuItem;
			// Outside the update pass, or without a parent menu, the item is simply disabled.
			if (!cc.InUpdate || item == null || item.OwnerItem == null)
				return Handle(cc, false, delegate { });
			ToolStripItemCollection items = ((ToolStripMenuItem)item.OwnerItem).DropDownItems;
			// Walks backwards so that removing tagged items skips none; this removes the entries
			// the previous update inserted.
			for (int i = items.Count - 1; i >= 0; i--)
			{
				if (items[i].Tag is RecentFileTag)
					items.RemoveAt(i);
			}
			StringList files = RecentFiles;
			int at = items.IndexOf(item);
			for (int i = 0; i < files.Count; i++)
			{
				Url url = new Url(files[i]);
				// Entries are numbered from 1 with an access key and inserted in list order right
				// after this item: files a and b give "&1 a" and "&2 b".
				ToolStripMenuItem file = new ToolStripMenuItem(string.Format("&{0} {1}", i + 1, files[i]), null, delegate { OpenContainedEditor(url); });
				file.Tag = new RecentFileTag();
				items.Insert(at + 1 + i, file);
			}
			// The item itself stays as a disabled "(no recent files)" line, shown only when the
			// list is empty.
			cc.Caption = S.Get(118, "(no recent files)");
			cc.Visible = files.Count == 0;
			cc.Enabled = false;
			return true;
		}

		/// <summary>
		/// Marks the menu entries inserted for recent files, so the next update pass can find and
		/// remove them.
		/// </summary>
		class RecentFileTag
		{
		}

		void ManageRecentFiles()
		{
			using (Form dlg = new Form())
			{
				CheckedListBox list = new CheckedListBox();
				list.Dock = DockStyle.Fill;
				foreach (string file in RecentFiles)
					list.Items.Add(file);
				Button remove = new Button();
				remove.Text = S.Get(119, "Remove Checked");
				remove.Dock = DockStyle.Bottom;
				remove.DialogResult = DialogResult.OK;
				dlg.Text = S.Get(120, "Manage Recent Files");
				dlg.Controls.Add(list);
				dlg.Controls.Add(remove);
				dlg.StartPosition = FormStartPosition.CenterParent;
				// Closing the dialog any way but the button leaves the list unchanged.
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				// The unchecked entries are kept in their order.
				StringList keep = new StringList();
				for (int i = 0; i < list.Items.Count; i++)
				{
					if (!list.GetItemChecked(i))
						keep.Add((string)list.Items[i]);
				}
				RecentFiles = keep;
			}
		}

		/// <summary>
		/// Checked while the active document is the start-up file; running it sets or clears it.
		/// </summary>
		bool OnFileSetStartUpFileCommand(CommandContext cc)
		{
			IUrl url = ActiveEditor == null ? null : ActiveEditor.CurrentUrl;
			bool isStartUp = url != null && url.Equals(new Url(Registry.GetString("StartUpFile", "")));
			cc.Checked = isStartUp;
			// Running it clears the stored start-up file when this document is it, and otherwise
			// stores this document's url. Untitled documents cannot be set.
			return Handle(cc, url != null && ActiveEditor != null && !ActiveEditor.IsUntitled, () => Registry.Set("StartUpFile", isStartUp ? "" : url.ToString()));
		}

		/// <summary>
		/// Send To: the active document's file to a mail recipient (a new mail naming the file).
		/// </summary>
		bool OnMenuSendToCommand(CommandContext cc)
		{
			Editor editor = ActiveEditor;
			// Enabled only for a saved document whose file exists on disk.
			bool enabled = editor != null && !editor.IsUntitled && File.Exists(editor.CurrentUrl.ToFileSystemPath());
			ToolStripMenuItem item = cc.Sender as ToolStripMenuItem;
			// The Mail Recipient entry is added once, the first time the update pass finds the
			// submenu empty.
			if (cc.InUpdate && item != null && item.DropDownItems.Count == 0)
				item.DropDownItems.Add(new ToolStripMenuItem(S.Get(129, "Mail Recipient..."), null, delegate { SendToMailRecipient(); }));
			return Handle(cc, enabled, delegate { });
		}

		void SendToMailRecipient()
		{
			IUrl url = ActiveEditor == null ? null : ActiveEditor.CurrentUrl;
			if (url == null)
				return;
			string path = url.ToFileSystemPath();
			// Builds a mailto url with the file name as subject and the path as body and
			// attachment, each escaped: C:\a b.txt gives the subject a%20b.txt.
			UA.OpenUrl(new Url("mailto:?subject=" + Uri.EscapeDataString(Path.GetFileName(path)) + "&body=" + Uri.EscapeDataString(path) + "&attach=" + Uri.EscapeDataString(path)));
		}

		void OpenStartPage()
		{
			// An existing start page pane is reused. Otherwise one is installed and given its
			// view, and it is removed again when no view can be made.
			Pane pane = mPaneDock.FindPane("StartPage");
			if (pane == null)
			{
				pane = new Pane();
				pane.Name = "StartPage";
				pane.Dock = DockStyle.Fill;
				mPaneDock.InstallPane(pane);
				LoadPaneView(pane);
				if (pane.View == null)
				{
					mPaneDock.RemovePane(pane);
					UA.ReportException(S.Get(121, "The start page is not available."));
					return;
				}
			}
			pane.BringPaneToFrontAndFocus();
		}

		bool OnPaneToggleCommand(CommandContext cc)
		{
			Pane pane = CurrentPane;
			Command c = cc.Command;
			if (c is PaneToggleDockableCommand)
			{
				// A pane counts as dockable when it is docked to a side rather than filling the
				// document area; floating panes cannot be toggled.
				cc.Checked = pane != null && pane.DockPosition != DockStyle.Fill;
				return Handle(cc, pane != null && !pane.IsFloating, () => mPaneDock.ToggleDockable(pane));
			}
			if (c is PaneToggleAutoHideCommand)
			{
				cc.Checked = pane != null && pane.AutoHide;
				// Auto hide applies only to side-docked panes that are not floating.
				return Handle(cc, pane != null && !pane.IsFloating && pane.DockPosition != DockStyle.Fill, () => mPaneDock.ToggleAutoHide(pane));
			}
			cc.Checked = pane != null && pane.IsFloating;
			return Handle(cc, pane != null, () => mPaneDock.ToggleFloating(pane));
		}

		void ActivateNextPane()
		{
			IList<IPaneView> views = PaneViews;
			Pane current = CurrentPane;
			int i = 0;
			// Finds the index of the current pane's view and takes the next one, wrapping around:
			// with three views and the current one last, the first comes next. When no view
			// matches, i ends at Count and the second view is picked.
			while (i < views.Count && views[i].Pane != current)
				i++;
			Pane next = views[(i + 1) % views.Count].Pane;
			if (next != null)
				next.BringPaneToFrontAndFocus();
		}

		void ShowAbout()
		{
			Application app = Application.Shared;
			using (Form dlg = new Form())
			{
				dlg.Text = S.Get(122, "About");
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.MinimizeBox = dlg.MaximizeBox = false;
				// The image is loaded only when the shared application names an about image file.
				Image image = app == null || app.AboutImageFile == null ? null : ExternalImageManager.Shared.GetImage(new Url(app.AboutImageFile));
				Label label = new Label();
				label.Dock = DockStyle.Bottom;
				label.Height = 40;
				label.TextAlign = ContentAlignment.MiddleCenter;
				// The label shows the application title, or this window's caption when there is
				// none, followed on a second line by the assembly version.
				label.Text = (app == null || app.Title == null ? Text : app.Title) + Environment.NewLine + GetType().Assembly.GetName().Version;
				dlg.Controls.Add(label);
				if (image != null)
				{
					PictureBox picture = new PictureBox();
					picture.Image = image;
					picture.Dock = DockStyle.Fill;
					picture.SizeMode = PictureBoxSizeMode.CenterImage;
					dlg.Controls.Add(picture);
					// The dialog is sized to the image plus the 40 px label, or 300 px wide with
					// the label alone.
					dlg.ClientSize = new Size(image.Width, image.Height + label.Height);
				}
				else
					dlg.ClientSize = new Size(300, label.Height);
				dlg.ShowDialog(this);
			}
		}

		/// <summary>
		/// Cut, copy, paste, delete and select all on a focused text box.
		/// </summary>
		bool OnEditTextCommand(CommandContext cc)
		{
			Command c = cc.Command;
			// Returns false for other commands, so OnCommand goes on testing them.
			if (!(c is EditCutCommand || c is EditCopyCommand || c is EditPasteCommand || c is EditDeleteCommand || c is EditSelectAllCommand))
				return false;
			Control focused = ActiveControl;
			// Follows ActiveControl through nested containers down to the innermost focused
			// control, so a text box inside panels or user controls is found.
			while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
				focused = ((ContainerControl)focused).ActiveControl;
			TextBoxBase box = focused as TextBoxBase;
			// Edit commands with no focused text box are claimed here and disabled.
			if (box == null)
				return Handle(cc, false, delegate { });
			bool selection = box.SelectionLength > 0;
			if (c is EditCutCommand)
				return Handle(cc, selection && !box.ReadOnly, box.Cut);
			if (c is EditCopyCommand)
				return Handle(cc, selection, box.Copy);
			// Paste needs a writable box and text on the clipboard; cut and delete need a
			// selection in a writable box.
			if (c is EditPasteCommand)
				return Handle(cc, !box.ReadOnly && Clipboard.ContainsText(), box.Paste);
			if (c is EditDeleteCommand)
				return Handle(cc, selection && !box.ReadOnly, delegate { box.SelectedText = ""; });
			return Handle(cc, box.TextLength > 0, box.SelectAll);
		}

		/// <summary>
		/// Close All: every pane but the start page.
		/// </summary>
		protected virtual bool OnWindowCloseAllCommand(CommandContext cc)
		{
			return Handle(cc, PaneViews.Count > 0, () => CloseAllPaneViews(null));
		}

		protected virtual bool OnWindowCloseAllExceptThisOneCommand(CommandContext cc)
		{
			Pane current = CurrentPane;
			// The current pane is taken when the command is handled, and the action keeps that
			// pane's view open.
			return Handle(cc, current != null, () => CloseAllPaneViews(current.View));
		}

		void CloseAllPaneViews(IPaneView except)
		{
			IList<IPaneView> views = PaneViews;
			// Walks backwards over a snapshot. A view that refuses to close simply stays, and the
			// start page is always kept, recognized by its name.
			for (int i = views.Count - 1; i >= 0; i--)
			{
				if (views[i] != except && views[i].Name != "StartPage")
					views[i].PerformClose();
			}
		}

		#endregion
	}

	/// <summary>
	/// Window > Manage Windows: the open windows, to activate or close.
	/// </summary>
	class WindowsDialog : Form
	{
		readonly MdiEditor mEditor;
		readonly ListBox mList = new ListBox();

		public WindowsDialog(MdiEditor editor)
		{
			mEditor = editor;
			Text = S.Get(123, "Windows");
			StartPosition = FormStartPosition.CenterParent;
			mList.Dock = DockStyle.Fill;
			// Several windows can be selected for closing; Activate uses the first selected one.
			mList.SelectionMode = SelectionMode.MultiExtended;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Right;
			buttons.FlowDirection = FlowDirection.TopDown;
			buttons.Width = 110;
			AddButton(buttons, S.Get(124, "Activate"), ActivateSelected);
			AddButton(buttons, S.Get(125, "Close Window(s)"), CloseSelected);
			AddButton(buttons, S.Get(126, "OK"), Close);
			Controls.Add(mList);
			Controls.Add(buttons);
			Fill();
		}

		static void AddButton(Control parent, string text, Action action)
		{
			Button b = new Button();
			b.Text = text;
			b.Width = 100;
			b.Click += delegate { action(); };
			parent.Controls.Add(b);
		}

		void Fill()
		{
			mList.Items.Clear();
			foreach (IPaneView view in mEditor.PaneViews)
				mList.Items.Add(new Entry(view));
		}

		void ActivateSelected()
		{
			Entry e = mList.SelectedItem as Entry;
			if (e == null)
				return;
			if (e.View.Pane != null)
				e.View.Pane.BringPaneToFrontAndFocus();
			Close();
		}

		void CloseSelected()
		{
			List<Entry> selected = new List<Entry>();
			// The selection is copied before any view closes, so closing does not disturb the
			// enumeration; the list is refilled afterwards.
			foreach (Entry e in mList.SelectedItems)
				selected.Add(e);
			foreach (Entry e in selected)
				e.View.PerformClose();
			Fill();
		}

		class Entry
		{
			public readonly IPaneView View;

			public Entry(IPaneView view)
			{
				View = view;
			}

			public override string ToString()
			{
				// Listed by the pane's caption, or by the view's name when it has no pane.
				return View.Pane == null ? View.Name : View.Pane.Text;
			}
		}
	}

	/// <summary>
	/// Lets the user pick the grid column the chart shows.
	/// </summary>
	public class ChartingController : IChartingController
	{
		/// <summary>
		/// Creates a new dialog for each request.
		/// </summary>
		public IManageChartingColumnsDialog CreateColumnsDialog()
		{
			return new ManageChartingColumnsDialog();
		}
	}

	/// <summary>
	/// The visible chartable columns of a grid but the reserved (axis) one; OK charts the checked ones (one
	/// when single select), stored in the grid's GraphColumns.
	/// </summary>
	public class ManageChartingColumnsDialog : Form, IManageChartingColumnsDialog
	{
		readonly CheckedListBox mList = new CheckedListBox();

		public ManageChartingColumnsDialog()
		{
			Text = S.Get(127, "Select Charting Column");
			StartPosition = FormStartPosition.CenterParent;
			mList.Dock = DockStyle.Fill;
			mList.CheckOnClick = true;
			mList.ItemCheck += OnItemCheck;
			Button ok = new Button();
			ok.Text = S.Get(126, "OK");
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			Button cancel = new Button();
			cancel.Text = S.Get(128, "Cancel");
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Dock = DockStyle.Bottom;
			Controls.Add(mList);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public bool SingleSelectChartColumn { get; set; }
		public CustomDataGridView SourceDataGridView { get; set; }
		public string ReservedColumn { get; set; }

		void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			// In single select mode, checking one item unchecks all the others. Those unchecks
			// raise this event again with an unchecked value and return here at once.
			if (!SingleSelectChartColumn || e.NewValue != CheckState.Checked)
				return;
			for (int i = 0; i < mList.Items.Count; i++)
			{
				if (i != e.Index)
					mList.SetItemChecked(i, false);
			}
		}

		public DialogResult Run(Control owner)
		{
			DataGridView grid = SourceDataGridView;
			IList<string> graphColumns = GetColumnList(grid, "GraphColumns");
			IList<string> unGraphable = GetColumnList(grid, "UnGraphableColumns");
			// Lists visible columns except the reserved one, the one named "Filler" and the
			// ungraphable ones, pre-checking those already charted.
			foreach (DataGridViewColumn col in grid.Columns)
			{
				if (col.Visible && col.Name != ReservedColumn && col.Name != "Filler" && !unGraphable.Contains(col.Name))
					mList.Items.Add(new ColumnEntry(col), graphColumns.Contains(col.Name));
			}
			DialogResult result = ShowDialog(owner);
			if (result != DialogResult.OK)
				return result;
			// On OK the grid's own list is cleared and refilled in place with the checked columns
			// in list order; any other result leaves it untouched.
			graphColumns.Clear();
			foreach (ColumnEntry e in mList.CheckedItems)
				graphColumns.Add(e.Column.Name);
			return result;
		}

		/// <summary>
		/// A list of column names a charting grid view holds (GraphColumns, UnGraphableColumns).
		/// </summary>
		static IList<string> GetColumnList(DataGridView grid, string name)
		{
			// Reads the property by name through reflection, so any grid exposing it as a public
			// IList of strings works. A missing property or another type yields a new empty list,
			// so changes to it reach no grid.
			PropertyInfo property = grid.GetType().GetProperty(name);
			IList<string> columns = property == null ? null : property.GetValue(grid, null) as IList<string>;
			return columns ?? new List<string>();
		}

		class ColumnEntry
		{
			public readonly DataGridViewColumn Column;

			public ColumnEntry(DataGridViewColumn column)
			{
				Column = column;
			}

			public override string ToString()
			{
				// Shown by the column's header text, while the column's name is what gets stored.
				return Column.HeaderText;
			}
		}
	}
}
