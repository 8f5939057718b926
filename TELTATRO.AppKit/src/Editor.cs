using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// What to do with a document that links to another before saving.
	/// </summary>
	public enum SaveLinkedDocumentAction
	{
		Save,
		DontSave,
		Cancel
	}

	/// <summary>
	/// A pane view that refreshes itself when shared state (the current file) changes; the main
	/// window asks it on idle.
	/// </summary>
	public interface IUIUpdateConsumer
	{
		void InitiateUpdate();
	}

	/// <summary>
	/// What a find or replace looks for.
	/// </summary>
	public class FindAndReplaceContext
	{
	}

	/// <summary>
	/// A found place, carried in an opened url's Tag.
	/// </summary>
	public class FindSelection
	{
	}

	public interface IFindAndReplaceable
	{
	}

	public interface IManageChartingColumnsDialog : IDisposable
	{
		bool SingleSelectChartColumn { set; }
		CustomDataGridView SourceDataGridView { set; }
		string ReservedColumn { set; }
		DialogResult Run(Control owner);
	}

	public interface IChartingController
	{
		IManageChartingColumnsDialog CreateColumnsDialog();
	}

	/// <summary>
	/// The user's chart colours as a ';'-list of colour texts. Loading inserts each colour at the
	/// front, so a list reads back reversed (its savers reverse it first).
	/// </summary>
	public class CustomColors
	{
		readonly List<Color> mColors = new List<Color>();

		public CustomColors()
		{
		}

		public CustomColors(string list)
		{
			foreach (string s in new StringList(list, ';'))
				mColors.Insert(0, Dialog.ParseColor(s, Color.Transparent));
		}

		public IEnumerable<Color> Colors => mColors;

		public void Add(Color c)
		{
			mColors.Add(c);
		}

		public override string ToString()
		{
			return string.Join(";", mColors.ConvertAll(Dialog.FormatColor));
		}
	}

	/// <summary>
	/// One property set through a holder, remembering the old values for undo.
	/// </summary>
	public class PropertyChange
	{
		readonly IPropertyHolder mHolder;
		readonly List<KeyValuePair<PropertyPath, object[]>> mValues = new List<KeyValuePair<PropertyPath, object[]>>();

		public PropertyChange(IPropertyHolder holder, PropertyBag bag)
		{
			mHolder = holder;
			foreach (KeyValuePair<string, object> pair in bag)
			{
				PropertyPath path = new PropertyPath(pair.Key);
				mValues.Add(new KeyValuePair<PropertyPath, object[]>(path, new[] { holder.TryGetProperty(path, null), bag[pair.Key] }));
			}
		}

		public void Do()
		{
			foreach (KeyValuePair<PropertyPath, object[]> v in mValues)
				mHolder.SetProperty(v.Key, v.Value[1]);
		}

		public void Undo()
		{
			for (int i = mValues.Count - 1; i >= 0; i--)
				mHolder.SetProperty(mValues[i].Key, mValues[i].Value[0]);
		}
	}

	/// <summary>
	/// An undoable edit of an editor: a list of property changes.
	/// </summary>
	public class Operation
	{
		readonly List<PropertyChange> mChanges = new List<PropertyChange>();

		public Operation(Editor editor, string title)
		{
			Editor = editor;
			Title = title;
		}

		public Editor Editor { get; }
		public string Title { get; }
		public object SelectionAfterDo { get; set; }
		public object SelectionAfterUndo { get; set; }

		public void AddChange(PropertyChange change)
		{
			mChanges.Add(change);
		}

		public void Do()
		{
			foreach (PropertyChange c in mChanges)
				c.Do();
		}

		public void Undo()
		{
			for (int i = mChanges.Count - 1; i >= 0; i--)
				mChanges[i].Undo();
		}
	}

	/// <summary>
	/// The undo and redo stacks of an editor. Each done operation counts as one modification.
	/// </summary>
	public class OperationManager
	{
		readonly Stack<Operation> mUndo = new Stack<Operation>();
		readonly Stack<Operation> mRedo = new Stack<Operation>();

		public OperationManager(Editor owner)
		{
			Owner = owner;
		}

		public object Owner { get; }

		Editor Editor => (Editor)Owner;

		public bool CanUndo => mUndo.Count > 0;
		public bool CanRedo => mRedo.Count > 0;

		public void Do(Operation op)
		{
			Editor.OnBeforeDoOperation(op);
			op.Do();
			mUndo.Push(op);
			mRedo.Clear();
			Editor.Modified++;
			Editor.OnAfterDoOperation(op);
		}

		public void Undo()
		{
			Operation op = mUndo.Pop();
			Editor.OnBeforeUndoOperation(op);
			op.Undo();
			mRedo.Push(op);
			Editor.Modified--;
			Editor.OnAfterUndoOperation(op);
		}

		public void Redo()
		{
			Operation op = mRedo.Pop();
			Editor.OnBeforeDoOperation(op);
			op.Do();
			mUndo.Push(op);
			Editor.Modified++;
			Editor.OnAfterDoOperation(op);
		}

		public void Clear()
		{
			mUndo.Clear();
			mRedo.Clear();
		}
	}

	/// <summary>
	/// A note shown over an empty editor, such as "(no project is loaded)".
	/// </summary>
	public class EmptyEditorNoteControl : Label
	{
		public EmptyEditorNoteControl()
		{
			Dock = DockStyle.Fill;
			TextAlign = ContentAlignment.MiddleCenter;
			ForeColor = SystemColors.GrayText;
			BackColor = SystemColors.Window;
			Visible = false;
		}

		public void Start(string message)
		{
			Text = message;
			Visible = true;
			BringToFront();
		}

		public void Stop()
		{
			Visible = false;
		}
	}

	/// <summary>
	/// A document window: it opens a url into a document, saves it, runs background downloads,
	/// has a tool strip of commands and answers them in OnCommand. The root editor is the main
	/// window; other editors sit in its panes or inside dialogs (PreInitAsComponent).
	/// </summary>
	public class Editor : Form, IPaneView, IResponder, IPropertyHolder
	{
		readonly Panel mEditorBody = new Panel();
		readonly List<BackgroundWorker> mWorkers = new List<BackgroundWorker>();
		Registry mRegistry;
		UserAssistent mUA;
		ExecContext mExecContext;
		OperationManager mOperationManager;
		EmptyEditorNoteControl mEmptyNote;
		InfoBarControl mInfoBar;
		ToolStrip mToolStrip;
		int mModified;
		bool mInited;
		bool mAutoDownloadEnded;
		bool mOpened;

		public Editor()
		{
			mEditorBody.Dock = DockStyle.Fill;
			Controls.Add(mEditorBody);
			CanUseToolStrips = true;
			HasFileBackend = true;
		}

		#region Properties

		public virtual string RegistryRoot => GetType().Name;

		public virtual string TypeLabel => null;

		/// <summary>
		/// The editor's title in the Window menu and on its tab: the file name, or the type label.
		/// </summary>
		public virtual string WindowMenuTitle
		{
			get
			{
				if (CurrentUrl == null || !HasFileBackend)
					return TypeLabel ?? Text;
				string name = CurrentUrl.GetFileNameAndExtension();
				return HideExtension && name.LastIndexOf('.') > 0 ? name.Substring(0, name.LastIndexOf('.')) : name;
			}
		}

		public virtual string ClosePromptTitle => WindowMenuTitle;

		/// <summary>
		/// The editor's settings: the key RegistryRoot under the application's key.
		/// </summary>
		public Registry Registry => mRegistry ?? (mRegistry = new Registry(Registry.Shared, RegistryRoot));

		public UserAssistent UA => mUA ?? (mUA = new UserAssistent(this));

		public ExecContext ExecContext => mExecContext ?? (mExecContext = new ExecContext());

		public OperationManager OperationManager => mOperationManager ?? (mOperationManager = new OperationManager(this));

		/// <summary>
		/// The number of unsaved changes.
		/// </summary>
		public int Modified
		{
			get { return mModified; }
			set
			{
				mModified = value;
				UpdateCaption();
			}
		}

		public IUrl CurrentUrl { get; private set; }

		public Control EditorBody => mEditorBody;

		public InfoBarControl InfoBar => mInfoBar;

		public Editor ParentEditor { get; set; }

		/// <summary>
		/// The main window this editor belongs to.
		/// </summary>
		public MdiEditor RootEditor
		{
			get
			{
				Editor e = this;
				while (e.ParentEditor != null && e.ParentEditor != e)
					e = e.ParentEditor;
				if (e is MdiEditor || Application.Shared == null)
					return e as MdiEditor;
				return Application.Shared.PrimaryMdiEditor;
			}
		}

		public Pane Pane
		{
			get { return Pane.Of(this); }
		}

		public string HelpSystemCSHID { get; set; }
		public bool HideExtension { get; set; }
		public bool HasFileBackend { get; set; }
		public bool CanUsePanes { get; set; }
		public bool CanUseToolStrips { get; set; }
		public bool CanUseMenuStrip { get; set; }
		public bool EnableInfoBar { get; set; }
		public bool SupportsCharting { get; set; }
		public bool SyncronizePaneImage { get; set; }
		public Image SmallTypeImage { get; set; }
		public virtual bool SupportsFind => false;
		public virtual bool SupportsFindInFiles => false;
		public virtual IPropertyHolder SelectionAsPropertyHolder => null;

		public bool CanClose { get; set; }
		public bool CanSave { get; set; }
		public bool CanSaveAs { get; set; }
		public bool CanSaveTo { get; set; }
		public bool CanOpenFiles { get; set; }
		public bool CanReload { get; set; }
		public bool CanAutoReload { get; set; }
		public bool CanPrint { get; set; }
		public bool CanPrintPreview { get; set; }
		public bool CanPrintPageSetup { get; set; }

		/// <summary>
		/// True when the editor's url names no file yet (a new, untitled document); a drive path is a named file.
		/// </summary>
		public bool IsUntitled
		{
			get
			{
				Url url = CurrentUrl == null ? null : CurrentUrl.ToUrl();
				string path = url != null && url.IsFile ? url.ToFileSystemPath() : null;
				return url == null || (path != null && !Path.IsPathRooted(path) && !(path.Length > 1 && path[1] == ':'));
			}
		}

		#endregion

		#region Life cycle

		/// <summary>
		/// Makes the editor a part inside another control rather than a window.
		/// </summary>
		public void PreInitAsComponent()
		{
			TopLevel = false;
			FormBorderStyle = FormBorderStyle.None;
		}

		/// <summary>
		/// Builds the editor's parts: tool strip and info bar. Subclasses add their views after the
		/// base call.
		/// </summary>
		public virtual void Init()
		{
			if (mInited)
				return;
			mInited = true;
			if (EnableInfoBar)
			{
				mInfoBar = new InfoBarControl();
				mInfoBar.Dock = DockStyle.Top;
				Controls.Add(mInfoBar);
				InitInfoBar();
			}
			if (CanUseToolStrips && !CanUseMenuStrip)
			{
				mToolStrip = new CustomToolStrip();
				mToolStrip.Dock = DockStyle.Top;
				mToolStrip.GripStyle = ToolStripGripStyle.Hidden;
				Controls.Add(mToolStrip);
			}
			mEditorBody.BringToFront();
			LoadSettings();
		}

		/// <summary>
		/// Starts the editor after Init: its main view, tool strip items and capabilities.
		/// </summary>
		public void Run()
		{
			if (!mInited)
				Init();
			if (CanUsePanes)
			{
				Pane pane = new Pane();
				pane.Name = "_MainView";
				Control view = NewPaneView(pane) as Control;
				if (view != null && view != this && view.Parent == null)
				{
					view.Dock = DockStyle.Fill;
					mEditorBody.Controls.Add(view);
					mEditorBody.Controls.SetChildIndex(view, 0);
				}
			}
			if (mToolStrip != null)
			{
				BuildStandardToolStripItems(mToolStrip);
				mToolStrip.Visible = mToolStrip.Items.Count > 0;
			}
			InitCapabilities();
			UpdateCaption();
			if (!TopLevel)
				Visible = true;
			CommandRouter.UpdateUI(this);
		}

		void InitCapabilities()
		{
			CanClose = true;
			CanSave = CanSaveAs = CanSaveTo = HasFileBackend;
			CanOpenFiles = CanReload = HasFileBackend;
			CanAutoReload = false;
			CanPrint = CanPrintPreview = CanPrintPageSetup = false;
			PostInitCapabilities();
		}

		protected virtual void PostInitCapabilities()
		{
		}

		protected virtual void InitInfoBar()
		{
		}

		protected virtual void LoadSettings()
		{
		}

		protected virtual void SaveSettings()
		{
		}

		protected virtual IPaneView NewPaneView(Pane pane)
		{
			return null;
		}

		protected virtual void BuildStandardToolStripItems(ToolStrip strip)
		{
		}

		public virtual void SelectPrimary()
		{
			SelectNextControl(mEditorBody, true, true, true, true);
		}

		public virtual IResponder GetFirstResponder()
		{
			return null;
		}

		public virtual void EndEditing()
		{
		}

		public virtual IFindAndReplaceable GetFindAndReplaceable()
		{
			return null;
		}

		protected virtual void FindInFile(Url url, FindAndReplaceContext context, ref bool done)
		{
		}

		public virtual object GetCurrentProject()
		{
			return null;
		}

		public IChartingController LoadChartingController()
		{
			MdiEditor root = RootEditor;
			return root == null ? null : root.ChartingController;
		}

		void UpdateCaption()
		{
			string title = WindowMenuTitle ?? "";
			if (Modified > 0)
				title += " *";
			if (TopLevel)
				Text = this is MdiEditor ? Text : title;
			else if (Pane != null && CurrentUrl != null)
			{
				Pane.Text = title;
				if (Pane.PaneDock != null)
					Pane.PaneDock.RefreshCaption(Pane);
			}
		}

		#endregion

		#region Open

		/// <summary>
		/// Whether this editor opens urls of the given OpenAs kind.
		/// </summary>
		public virtual bool Opens(string openAs)
		{
			return false;
		}

		/// <summary>
		/// Opens the url: Open1 reads it, then OnOpened shows it. The url's Tag reaches Open1.
		/// </summary>
		public void Open(IUrl url)
		{
			bool reopen = CurrentUrl != null && url != null && url.Equals(CurrentUrl);
			CurrentUrl = url;
			Open1(url);
			Modified = 0;
			OperationManager.Clear();
			if (reopen)
				OnReopened(url);
			else
				OnOpened();
			UpdateCaption();
			CommandRouter.UpdateUI(this);
		}

		protected virtual void Open1(IUrl url)
		{
		}

		protected virtual void OnOpened()
		{
			mOpened = true;
		}

		protected virtual void OnReopened(IUrl url)
		{
			OnOpened();
		}

		/// <summary>
		/// Shows the place the url's Tag names in the open document.
		/// </summary>
		public virtual bool Select(IUrl url)
		{
			return false;
		}

		#endregion

		#region Background work

		/// <summary>
		/// Runs the worker off the UI thread; it is cancelled when the editor closes.
		/// </summary>
		protected void StartBackgroundWorker(BackgroundWorker worker)
		{
			mWorkers.Add(worker);
			worker.RunWorkerCompleted += delegate { mWorkers.Remove(worker); };
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// Downloads in the background, then opens the result on the UI thread with
		/// OpenDownloadedDocument (after OnOpened, for an editor that never opened). A failure is reported.
		/// </summary>
		public void BeginDownloadDocument(CustomBackgroundWorker worker)
		{
			worker.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs e)
			{
				if (IsDisposed)
					return;
				if (e.Error != null)
					UA.ReportException(e.Error.Message);
				else if (!e.Cancelled)
				{
					if (!mOpened)
						OnOpened();
					OpenDownloadedDocument(worker);
				}
			};
			StartBackgroundWorker(worker);
		}

		protected virtual void OpenDownloadedDocument(CustomBackgroundWorker worker)
		{
		}

		/// <summary>
		/// Called when a pane view starts, to fetch its data.
		/// </summary>
		protected virtual void OnAutoDownload()
		{
		}

		internal void AutoDownload()
		{
			if (!mAutoDownloadEnded)
				OnAutoDownload();
		}

		public void EndAutoDownload()
		{
			mAutoDownloadEnded = true;
		}

		#endregion

		#region Empty note and info bar

		public void SetEmptyNote(string message)
		{
			if (mEmptyNote == null)
			{
				mEmptyNote = new EmptyEditorNoteControl();
				mEditorBody.Controls.Add(mEmptyNote);
			}
			mEmptyNote.Start(message);
		}

		public void ResetEmptyNote()
		{
			if (mEmptyNote != null)
				mEmptyNote.Stop();
		}

		/// <summary>
		/// Shows the note that fits the editor's state; the base removes it.
		/// </summary>
		protected virtual void LoadEmptyNote()
		{
			ResetEmptyNote();
		}

		#endregion

		#region Properties and operations

		public virtual object GetDefaultValue(PropertyPath path, object defValue)
		{
			return defValue;
		}

		public virtual void SetProperty(PropertyPath path, object value)
		{
		}

		public virtual object TryGetProperty(PropertyPath path, object defValue)
		{
			return GetDefaultValue(path, defValue);
		}

		public virtual Operation StartOperation(string title)
		{
			return new Operation(this, title);
		}

		/// <summary>
		/// Adds the change of the bag's values to the selection (or the editor itself).
		/// </summary>
		public virtual void AddPropertyBagChanges(Operation op, PropertyBag bag)
		{
			op.AddChange(new PropertyChange(SelectionAsPropertyHolder ?? new EditorPropertyHolder(this), bag));
		}

		class EditorPropertyHolder : IPropertyHolder
		{
			readonly Editor mEditor;

			public EditorPropertyHolder(Editor editor)
			{
				mEditor = editor;
			}

			public object TryGetProperty(PropertyPath path, object defValue)
			{
				return mEditor.TryGetProperty(path, defValue);
			}

			public void SetProperty(PropertyPath path, object value)
			{
				mEditor.SetProperty(path, value);
			}
		}

		public virtual void OnBeforeDoOperation(Operation op)
		{
		}

		public virtual void OnAfterDoOperation(Operation op)
		{
		}

		public virtual void OnBeforeUndoOperation(Operation op)
		{
		}

		public virtual void OnAfterUndoOperation(Operation op)
		{
		}

		#endregion

		#region Save

		protected virtual SaveLinkedDocumentAction CheckSaveLinkedDocument()
		{
			return SaveLinkedDocumentAction.Save;
		}

		protected SaveLinkedDocumentAction CheckSaveLinkedDocument(XmlNode node)
		{
			return IsLinkedDocument(node) ? SaveLinkedDocumentAction.DontSave : SaveLinkedDocumentAction.Save;
		}

		protected virtual bool IsLinkedDocument()
		{
			return false;
		}

		/// <summary>
		/// A document whose root names a source it was made from is linked to it.
		/// </summary>
		protected bool IsLinkedDocument(XmlNode node)
		{
			return node != null && node.Attributes != null && node.Attributes["LinkedSource"] != null;
		}

		protected virtual bool ValidateInput()
		{
			EndEditing();
			return true;
		}

		/// <summary>
		/// The document's bytes as saved to the url; null when the editor has nothing to save.
		/// </summary>
		public virtual MemoryStream SaveToMemory(IUrl url)
		{
			return null;
		}

		/// <summary>
		/// Writes SaveToMemory to the url's file.
		/// </summary>
		public virtual bool SaveTo(IUrl url)
		{
			if (!ValidateInput())
				return false;
			MemoryStream ms = SaveToMemory(url);
			if (ms == null)
				return false;
			File.WriteAllBytes(url.ToFileSystemPath(), ms.ToArray());
			return true;
		}

		protected virtual void OnSaved()
		{
		}

		protected virtual void InitSaveFileDialog(SaveFileDialog dlg)
		{
			dlg.Filter = S.Get(1, "All files (*.*)|*.*");
		}

		/// <summary>
		/// Saves to the current url after the input is validated (an override of SaveTo may skip
		/// that); an untitled document asks for a name first.
		/// </summary>
		public bool Save()
		{
			if (IsUntitled)
				return SaveAs(new FileSaveAsCommand());
			if (CheckSaveLinkedDocument() == SaveLinkedDocumentAction.Cancel)
				return false;
			if (!ValidateInput() || !SaveTo(CurrentUrl))
				return false;
			Modified = 0;
			OnSaved();
			return true;
		}

		/// <summary>
		/// Asks for a file, then saves there. Save As makes it the editor's url; Save To only
		/// writes a copy. The command travels in the url's Tag.
		/// </summary>
		bool SaveAs(Command command)
		{
			IUrl url = AskSaveUrl(command);
			if (url == null || !ValidateInput())
				return false;
			if (!SaveTo(url))
				return false;
			if (command is FileSaveToCommand)
				return true;
			CurrentUrl = url;
			Modified = 0;
			OnSaved();
			MdiEditor root = RootEditor;
			if (root != null)
			{
				root.AddRecentFile(url);
				// The status bar shows the active editor's new name.
				if (root.ActiveEditor == this)
					root.ActivatePane(Pane);
			}
			return true;
		}

		IUrl AskSaveUrl(Command command)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				if (CurrentUrl != null)
					dlg.FileName = CurrentUrl.GetFileNameAndExtension();
				InitSaveFileDialog(dlg);
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return null;
				Url url = new Url(dlg.FileName);
				url.Tag = command;
				return url;
			}
		}

		#endregion

		#region Close

		/// <summary>
		/// Closes the editor after asking to save its changes; false when the user cancels.
		/// </summary>
		public bool PerformClose()
		{
			if (!ConfirmClose())
				return false;
			if (TopLevel)
			{
				Close();
				return IsDisposed || !Visible;
			}
			OnClosed(EventArgs.Empty);
			OnFormClosed(new FormClosedEventArgs(CloseReason.UserClosing));
			Pane pane = Pane;
			MdiEditor root = RootEditor;
			if (root != null && root != this)
				root.RemoveSubEditor(this);
			if (pane != null && pane.PaneDock != null)
				pane.PaneDock.RemovePane(pane);
			Dispose();
			return true;
		}

		/// <summary>
		/// Asks whether to save a modified document: Yes saves, No drops, Cancel keeps it open.
		/// </summary>
		protected bool ConfirmClose()
		{
			if (Modified <= 0 || !CanSave)
				return true;
			UA.Format(S.Get(2, "Save changes to {0}?"), ClosePromptTitle);
			DialogResult result = UA.ConfirmYesNoCancel();
			if (result == DialogResult.Cancel)
				return false;
			return result == DialogResult.No || Save();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel && TopLevel && !ConfirmClose())
				e.Cancel = true;
		}

		protected override void OnClosed(EventArgs e)
		{
			foreach (BackgroundWorker w in mWorkers.ToArray())
			{
				if (w.WorkerSupportsCancellation)
					w.CancelAsync();
			}
			SaveSettings();
			base.OnClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && mRegistry != null)
				mRegistry.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Commands

		/// <summary>
		/// The editor's own commands: undo and redo, save, close, print. Returns false for
		/// commands it does not handle.
		/// </summary>
		public virtual bool OnCommand(CommandContext cc)
		{
			Command c = cc.Command;
			if (c is FileSaveCommand)
				return Handle(cc, CanSave && CurrentUrl != null && (Modified > 0 || IsUntitled), () => Save());
			if (c is FileSaveAsCommand)
				return Handle(cc, CanSaveAs, () => SaveAs(c));
			if (c is FileSaveToCommand)
				return Handle(cc, CanSaveTo, () => SaveAs(c));
			if (c is FileCloseCommand)
				return OnFileCloseCommand(cc);
			if (c is FilePrintCommand)
				return OnFilePrintCommand(cc);
			if (c is FilePrintPreviewCommand)
				return OnFilePrintPreviewCommand(cc);
			if (c is EditUndoCommand)
				return Handle(cc, OperationManager.CanUndo, () => OperationManager.Undo());
			if (c is EditRedoCommand)
				return Handle(cc, OperationManager.CanRedo, () => OperationManager.Redo());
			if (c is ViewToggleShowInfoBarCommand && mInfoBar != null)
			{
				cc.Checked = mInfoBar.Visible;
				return Handle(cc, true, delegate { mInfoBar.Visible = !mInfoBar.Visible; });
			}
			return false;
		}

		/// <summary>
		/// The common shape of a handler: in the update pass set Enabled, otherwise run.
		/// </summary>
		protected static bool Handle(CommandContext cc, bool enabled, Action run)
		{
			if (cc.InUpdate)
				cc.Enabled = enabled;
			else if (enabled)
				run();
			return true;
		}

		protected static bool Handle(CommandContext cc, bool enabled, Func<bool> run)
		{
			if (cc.InUpdate)
				cc.Enabled = enabled;
			else if (enabled && !run())
				cc.Aborted = true;
			return true;
		}

		protected virtual bool OnFileCloseCommand(CommandContext cc)
		{
			// An editor on another editor's page leaves Close to the editor around it.
			if (ParentEditor != null && !(ParentEditor is MdiEditor))
				return false;
			return Handle(cc, CanClose, () => PerformClose());
		}

		public virtual bool OnFilePrintCommand(CommandContext cc)
		{
			return Handle(cc, false, delegate { });
		}

		protected virtual bool OnFilePrintPreviewCommand(CommandContext cc)
		{
			return Handle(cc, false, delegate { });
		}

		#endregion
	}
}
