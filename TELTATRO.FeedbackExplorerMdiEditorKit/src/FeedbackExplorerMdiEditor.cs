/*
 * The main MDI window of the feedback explorer builds its menus and standard toolbar from command
 * objects, maps named panes to grid-view editors, and opens feedback configuration files only
 * after contacting their server. Each pane kind is tied together by one string id: an Install
 * method creates a Pane with that name, NewPaneView maps the name to a view factory, and a View
 * command handler finds or installs the pane by it. OnCommand routes the file-new and pane-opening
 * commands to their handlers and passes every other command to the base editor. A file opened by
 * URL or through OnFileNewCommand goes through OpenContainedEditor, which loads the file, closes
 * the open contained editors, asks the server for its version, and may ask for a server password
 * before deferring to the base open. NewContainedEditor picks the editor type for a URL.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using Client.Service.FeedbackExplorer;
using TELTATRO.FeedbackExplorerEditorKit;
using TELTATRO.FeedbackExplorerGridViewEditorKit;
using App.FeedbackExplorerTopicEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

#endregion

namespace TELTATRO.FeedbackExplorerMdiEditorKit
{
	/// <summary>
	/// Defines the main window class for FeedbackExplorer
	/// </summary>
	public class FeedbackExplorerMdiEditor : MdiEditor
	{

		#region Constructors


		/// <summary>
		/// Fixed name returned for the base editor's RegistryRoot; changing it gives the window a
		/// different root name.
		/// </summary>
		public override string RegistryRoot
		{
			get
			{
				return "FeedbackExplorerMdiEditor";
			}
		}

		/// <summary>
		/// The test folder list and the two patterns are only stored here for the base editor to
		/// use. The initial client area is 900 by 700 pixels.
		/// </summary>
		public FeedbackExplorerMdiEditor()
		{
			Win32Identifier = "b3-is-torbetra-live-help-admin";

			AutoHideMainTabs = false;

			SupportsCharting = true;

			AutoReloadDocuments = false;

			TestFolders = new StringList();
			TestFolders.Add("R:/TELTATRO/Source.Net/Applications/App.FeedbackExplorer/TestFolder");

			TestFolderPattern = "*.test";

			TestFilePattern = "*.fbconf";

			ClientSize = new Size(900, 700);
		}

		#endregion

		#region Public methods



		/// <summary>
		/// Like the other empty overrides in this class, this only forwards to the base
		/// implementation and adds no behaviour of its own.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// The help system is requested from the embedded manual resource before base.Init runs, so
		/// it is attempted before any base initialisation.
		/// </summary>
		public override void Init()
		{
			IUrl url = new Url("resources:FeedbackExplorer.mchelpf/Manual.mchelp");
			TryLoadHelpSystem(url);

			base.Init();
		}

		/// <summary>
		/// The thread slow-down debug command is added after the base debug items, behind a
		/// separator.
		/// </summary>
		protected override void BuildDebugMenuItems(ToolStripMenuItem menu)
		{
			base.BuildDebugMenuItems(menu);

			Command.AddSeparatorTo(menu);
			new DebugSlowDownThreadsCommand().AddTo(this, menu); 
		}

		/// <summary>
		/// The order of the AddTo calls is the order of the File menu items. The test-folder
		/// submenu is built only when the application's release status is not Shipping.
		/// </summary>
		protected override void BuildFileMenuItems(ToolStripMenuItem menu)
		{
			Command.AddSeparatorTo(menu);
			new FileNewCommand().AddTo(this, menu);
 			new FileOpenCommand().AddTo(this, menu);
			if (TELTATRO.AppKit.Application.Shared.ReleaseStatus != ReleaseStatus.Shipping)
				BuildMainTestFoldersMenu(menu);

			Command.AddSeparatorTo(menu);
			new FileSetStartUpFileCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			new FileCloseCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			new FileSaveCommand().AddTo(this, menu);
			new FileSaveAsCommand().AddTo(this, menu);
			new FileSaveToCommand().AddTo(this, menu);
			new FileSaveAllCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			new MenuSendToCommand().AddTo(this, menu);
			new FilePrintPageSetupCommand().AddTo(this, menu);
			new FilePrintCommand().AddTo(this, menu);
			new FilePrintPreviewCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			// AddMenuTo returns the Recent Files submenu item. The manage command, a separator and
			// the recent-file entries are added into that submenu, not into the File menu.
			ToolStripMenuItem item = new MenuRecentFilesCommand().AddMenuTo(this, menu);
			new ToolsManageRecentFilesCommand().AddTo(this, item);
			Command.AddSeparatorTo(item);
			new FileOpenRecentFileCommand().AddTo(this, item);
			Command.AddSeparatorTo(menu);
			new FileExitCommand().AddTo(this, menu);
 		}

		/// <summary>
		/// Menus are built left to right in this order, from File through Help.
		/// </summary>
		protected override void BuildMainMenu(MenuStrip menu)
		{
			BuildFileMenu(menu);
 			BuildEditMenu(menu);
 			BuildViewMenu(menu);
			BuildToolsMenu(menu);
 			BuildWindowMenu(menu);
			BuildDebugMenu(menu);
			BuildHelpMenu(menu);
		}

		/// <summary>
		/// The pane-layout submenu is filled from the item that AddTo returns; the as-cast gives
		/// null when that item is not a ToolStripMenuItem. Window activation and management appear
		/// only when IsMdiEditor is true.
		/// </summary>
		protected override void BuildWindowMenuItems(ToolStripMenuItem menu)
		{
			new PaneToggleDockableCommand().AddTo(this, menu);
			new PaneToggleAutoHideCommand().AddTo(this, menu);
			new PaneToggleFloatingCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			BuildWindowLayoutMenuItems(new MenuPaneLayoutCommand().AddTo(this, menu) as ToolStripMenuItem);

			if (IsMdiEditor)
			{
				Command.AddSeparatorTo(menu);
				new WindowActivateCommand().AddTo(this, menu);
				new WindowManageCommand().AddTo(this, menu);
			}
		}

		protected override void BuildEditMenuItems(ToolStripMenuItem menu)
		{
			new EditUndoCommand().AddTo(this, menu);
			new EditRedoCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			new EditCutCommand().AddTo(this, menu);
			new EditCopyCommand().AddTo(this, menu);
			new EditPasteCommand().AddTo(this, menu);
			new EditDeleteCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			new EditSelectAllCommand().AddTo(this, menu);
			Command.AddSeparatorTo(menu);
			new EditPropertiesCommand().AddTo(this, menu);
		}

		protected override void BuildToolsMenuItems(ToolStripMenuItem menu)
		{
			base.BuildToolsMenuItems(menu);
		}

		/// <summary>
		/// The nine pane-opening commands are listed in the same order as on the standard toolbar
		/// in BuildStandardToolStripItems, so both places stay in step when a pane kind is added.
		/// </summary>
		protected override void BuildViewMenuItems(ToolStripMenuItem menu)
		{
			BuildToolbarsMenu(menu);
			Command.AddSeparatorTo(menu);

			new ViewOpenLiveHelpTopicsPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpCshCallsPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpCommentsPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpUsersPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpSearchPhrasesPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpNoSearchResultsPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpBrowserStatisticsPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpOSStatisticsPaneCommand().AddTo(this, menu);
			new ViewOpenLiveHelpSynonymsPaneCommand().AddTo(this, menu);

			Command.AddSeparatorTo(menu);
			new ViewOpenStartPageCommand().AddTo(this, menu);

			Command.AddSeparatorTo(menu);
			new ViewToggleShowStatusBarCommand().AddTo(this, menu);
		}


		/// <summary>
		/// Each NewLiveHelp...PaneView factory first sets up the pane from the command that opens
		/// it, then returns a fresh view. NewPaneView picks the factory by pane name.
		/// </summary>
		protected IPaneView NewLiveHelpCommentsPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpCommentsPaneCommand()
				);
			return new FeedbackExplorerCommentsGridViewEditor();

		}

		protected IPaneView NewLiveHelpUsersPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpUsersPaneCommand()
				);
			return new FeedbackExplorerUsersGridViewEditor();

		}

		protected IPaneView NewLiveHelpSearchPhrasesPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpSearchPhrasesPaneCommand()
				);
			return new FeedbackExplorerSearchPhrasesGridViewEditor();

		}

		protected IPaneView NewLiveHelpNoSearchResultsPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpNoSearchResultsPaneCommand()
				);
			return new FeedbackExplorerNoSearchResultsGridViewEditor();

		}

		protected IPaneView NewLiveHelpTopicsPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpTopicsPaneCommand()
				);
			return new FeedbackExplorerTopicsGridViewEditor();

		}

		protected IPaneView NewLiveHelpCshCallsPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpCshCallsPaneCommand()
				);
			return new FeedbackExplorerCshCallsGridViewEditor();

		}

		protected IPaneView NewLiveHelpBrowserStatisticsPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpBrowserStatisticsPaneCommand()
				);
			return new FeedbackExplorerBrowserStatisticsGridViewEditor();

		}

		protected IPaneView NewLiveHelpOSStatisticsPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpOSStatisticsPaneCommand()
				);
			return new FeedbackExplorerOSStatisticsGridViewEditor();

		}

		/// <summary>
		/// Unlike the other factories, this one returns FeedbackExplorerIndexingSynonymEditor.
		/// OnViewOpenLiveHelpSynonymsPaneCommand checks whether that view is an Editor and then
		/// registers it as a contained editor.
		/// </summary>
		protected IPaneView NewLiveHelpSynonymsPaneView(Pane pane)
		{
			pane.InitFromCommand(
				new ViewOpenLiveHelpSynonymsPaneCommand()
				);
			return new FeedbackExplorerIndexingSynonymEditor();

		}
		/// <summary>
		/// The string literals here must match the ids set by the Install...Pane methods. A pane
		/// whose name matches none of them falls through to the base view factory. For example, a
		/// pane named "LiveHelpUsers" gets a FeedbackExplorerUsersGridViewEditor.
		/// </summary>
		protected override IPaneView NewPaneView(Pane pane)
		{
			if (pane.Name == "LiveHelpSearchPhrases")
				return NewLiveHelpSearchPhrasesPaneView(pane);
			if (pane.Name == "LiveHelpComments")
				return NewLiveHelpCommentsPaneView(pane);
			if (pane.Name == "LiveHelpUsers")
				return NewLiveHelpUsersPaneView(pane);
			if (pane.Name == "LiveHelpNoSearchResults")
				return NewLiveHelpNoSearchResultsPaneView(pane);
			if (pane.Name == "LiveHelpTopics")
				return NewLiveHelpTopicsPaneView(pane);
			if (pane.Name == "LiveHelpCshCalls")
				return NewLiveHelpCshCallsPaneView(pane);
			if (pane.Name == "LiveHelpBrowserStatistics")
				return NewLiveHelpBrowserStatisticsPaneView(pane);
			if (pane.Name == "LiveHelpOSStatistics")
				return NewLiveHelpOSStatisticsPaneView(pane);
			if (pane.Name == "LiveHelpSynonyms")
				return NewLiveHelpSynonymsPaneView(pane);
			return base.NewPaneView(pane);
		}

		public override void RemoveSubEditor(Editor editor)
		{
			base.RemoveSubEditor(editor);
		}

		protected override void BuildToolStrips1()
		{
			base.BuildToolStrips1();
		}

		/// <summary>
		/// The toolbar groups are start page, new/open, save/send, clipboard, undo/redo, then the
		/// nine pane commands. Each group is followed by a separator.
		/// </summary>
		protected override void BuildStandardToolStripItems(ToolStrip strip)
		{
			new ViewOpenStartPageCommand().AddTo(this, strip);
			Command.AddSeparatorTo(strip);

			new FileNewCommand().AddTo(this, strip);
			new FileOpenCommand().AddTo(this, strip);
			Command.AddSeparatorTo(strip);

			new FileSaveCommand().AddTo(this, strip);
			new FileSaveAllCommand().AddTo(this, strip);
			new MenuSendToCommand().AddTo(this, strip);
			Command.AddSeparatorTo(strip);

			new EditCutCommand().AddTo(this, strip);
			new EditCopyCommand().AddTo(this, strip);
			new EditPasteCommand().AddTo(this, strip);
			new EditDeleteCommand().AddTo(this, strip);
			Command.AddSeparatorTo(strip);

			new EditUndoCommand().AddTo(this, strip);
			new EditRedoCommand().AddTo(this, strip);
			Command.AddSeparatorTo(strip);

			new ViewOpenLiveHelpTopicsPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpCshCallsPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpCommentsPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpUsersPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpSearchPhrasesPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpNoSearchResultsPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpBrowserStatisticsPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpOSStatisticsPaneCommand().AddTo(this, strip);
			new ViewOpenLiveHelpSynonymsPaneCommand().AddTo(this, strip);
			Command.AddSeparatorTo(strip);
		}

		/// <summary>
		/// The commands are matched by type, and the first match decides which handler runs. Each
		/// handler serves both the update query and the execution through cc.InUpdate. Any command
		/// not listed here, including the window-close commands overridden below, goes to
		/// base.OnCommand.
		/// </summary>
		public override bool OnCommand(CommandContext cc)
		{
			#region Command events
			if (cc.Command is FileNewCommand)
				return OnFileNewCommand(cc);

			if (cc.Command is ViewOpenLiveHelpSearchPhrasesPaneCommand)
				return OnViewOpenLiveHelpSearchPhrasesPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpCommentsPaneCommand)
				return OnViewOpenLiveHelpCommentsPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpUsersPaneCommand)
				return OnViewOpenLiveHelpUsersPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpSynonymsPaneCommand)
				return OnViewOpenLiveHelpSynonymsPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpNoSearchResultsPaneCommand)
				return OnViewOpenLiveHelpNoSearchResultsPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpTopicsPaneCommand)
				return OnViewOpenLiveHelpTopicsPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpCshCallsPaneCommand)
				return OnViewOpenLiveHelpCshPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpBrowserStatisticsPaneCommand)
				return OnViewOpenLiveHelpBrowserStatisticsPaneCommand(cc);
			if (cc.Command is ViewOpenLiveHelpOSStatisticsPaneCommand)
				return OnViewOpenLiveHelpOSStatisticsPaneCommand(cc);

			#endregion
			return base.OnCommand(cc);
		}

		protected override IUrl OpenConvertedUrl(IUrl url)
		{
			return base.OpenConvertedUrl(url);
		}

		/// <summary>
		/// FeedbackExplorerEditor is tried before FeedbackExplorerTopicEditor, so a URL that both
		/// would accept opens in the first one. Only when both return null does the base editor
		/// decide.
		/// </summary>
		protected override Editor NewContainedEditor(IUrl url)
		{
			Editor editor;

			editor = FeedbackExplorerEditor.CreateEditor(url);
			if (editor != null)
				return editor;

			editor = FeedbackExplorerTopicEditor.CreateEditor(url);
			if (editor != null)
				return editor;

			return base.NewContainedEditor(url);
		}

        /// <summary>
        /// Returns true when the editor was opened or the file is already the current one. It
        /// returns false when loading fails, the contained editors refuse to close, the progress
        /// dialog does not return OK, or the password prompt is cancelled.
        /// </summary>
        public override bool OpenContainedEditor(IUrl url)
        {
            // Reopening the current file stops here, so panes stay open and nothing goes back to
            // the server.
            if (FeedbackExplorerFile.CurrentFile != null && url.Equals(FeedbackExplorerFile.CurrentFile.SourceUrl))
                return true;

            FeedbackExplorerFile file = new FeedbackExplorerFile();
            // A URL marked to open as "lhtopic" or "helptopic" skips loading, closing the editors,
            // the server query and the password check, and goes straight to the base open.
            if (url.OpenAs == "lhtopic" || url.OpenAs == "helptopic")
            {
                return base.OpenContainedEditor(url);
            }
            else
            {
                // Stays -1 unless the progress dialog returns OK, so the password step below runs
                // only after a successful server query.
                int version = -1;
                try
                {
                    // A new file built by OnFileNewCommand travels in url.Tag and has not been saved
                    // yet, so it is used as is. Any other URL is read from disk; a file that can't
                    // be read is reported below and leaves the open editors as they are.
                    if (url.Tag is FeedbackExplorerFile)
                        file = url.Tag as FeedbackExplorerFile;
                    else
                        file.Load(url);

                    // Contained editors are closed before the server is reached. A later failure
                    // or cancel therefore leaves no editor open; a cancel in their save prompt
                    // abandons the open.
                    if (!this.CloseAllContainedEditors(null))
                        return false;

                    // The worker gets the secure service URL and the file's key. Both the worker
                    // and the dialog are disposed on every path out of this block, including the
                    // early return.
                    using (GetTargetCustomBackgroundWorker backgroundWorker = new GetTargetCustomBackgroundWorker(ExecContext, file.CreateServiceUrlSecure(), file.LiveHelpKey))
                    {
                        using (ThreadProgressDialog threadProgressDialog = new ThreadProgressDialog())
                        {
                            threadProgressDialog.BackgroundWorker = backgroundWorker;
                            threadProgressDialog.EnableWhileBackgroundThreadRunningTimer = false;
                            threadProgressDialog.ReportBackgroundThreadExceptions = false;
                            threadProgressDialog.RethrowExceptions = true;

                            // Any result other than OK abandons the open. The contained editors
                            // have already been closed by this point.
                            if (threadProgressDialog.Run(this) != DialogResult.OK)
                                return false;

                            version = backgroundWorker.Version;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception from loading, closing the editors or the server query ends up
                    // here. The format puts two line breaks between the fixed text and the
                    // message, for example "Could not open the file." followed by a blank line and
                    // then e.Message.
                    UA.ReportException(String.Format(S.Get(12, "Could not open the file.{0}{0}{1}"), System.Environment.NewLine, e.Message));
                    return false;
                }

                // Only servers that report version 3 or higher are asked whether a password is
                // required. With version 2, for example, the file opens without a prompt.
                if (version >= 3)
                {
                    ServiceClient client = new ServiceClient(file.CreateServiceUrlSecure().ToString());
                    if (client.GetServerPasswordEnabled())
                    {
                        using (EnterPasswordDialog dlg = new EnterPasswordDialog())
                        {
                            dlg.AssureLocalizedStrings();
                            dlg.Text = S.Get(13, "Enter server password: ") + file.LiveHelpServer;
                            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
                            // The loop exits on Cancel, or by break once ValidateServerPassword
                            // accepts the hash of the entered password. A wrong password shows a
                            // message and resets result to None, so the dialog reappears. Any
                            // other dialog result also repeats the prompt.
                            while (result != System.Windows.Forms.DialogResult.Cancel)
                            {
                                result = dlg.Run(this);
                                if (result == System.Windows.Forms.DialogResult.OK)
                                {
                                    if (client.ValidateServerPassword(TELTATRO.CoreKit.HashAlgorithmWrapper.ComputeHash(dlg.Password)))
                                        break;
                                    else
                                    {
                                        UA.ConfirmOK(S.Get(14, "The password is incorrect."));
                                        result = System.Windows.Forms.DialogResult.None;
                                    }
                                }
                            }
                            // After the loop, result is OK only when the password was accepted. A
                            // cancel therefore returns false with no editor open.
                            if (result != System.Windows.Forms.DialogResult.OK)
                                return false;
                        }
                    }
                }
                return base.OpenContainedEditor(url);
            }
        }


		protected override void OnOpened()
		{
			base.OnOpened();
		}

		/// <summary>
		/// The second localized part begins with "|", so appending it yields a four-part filter
		/// string with two entries. FilterIndex is 1-based, so 1 preselects the .fbconf entry.
		/// </summary>
		protected override void InitOpenFileDialog(System.Windows.Forms.OpenFileDialog dlg)
		{
			dlg.Filter = "";
			dlg.Filter += S.Get(7, "Feedback Configuration (*.fbconf)|*.fbconf");
			dlg.Filter += S.Get(8, "|All files (*.*)|*.*");
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
		}

		/// <summary>
		/// GetCommandLineArgs includes the program path as its first element, so a length below 2
		/// means no file was passed. The start page is opened only when there is also no start-up
		/// URL.
		/// </summary>
		protected override void OnAfterRootEditorLaunched()
		{
			base.OnAfterRootEditorLaunched();
			if (System.Environment.GetCommandLineArgs().Length < 2 && StartUpUrl == null)
			{
				CommandRouter.TryInvoke(this, this, new ViewOpenStartPageCommand());
			}
		}
		/// <summary>
		/// The command is always enabled. Cancelling the dialog marks the command as aborted and
		/// still reports it as handled.
		/// </summary>
		protected bool OnFileNewCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			using (NewFileDialog dlg = new NewFileDialog())
			{
				if (dlg.Run(this) == DialogResult.Cancel)
				{
					cc.Aborted = true;
					return true;
				}
				// The new file exists only in memory. Setting it as url.Tag makes
				// OpenContainedEditor use it as is instead of loading the untitled URL from disk.
				FeedbackExplorerFile file = new FeedbackExplorerFile();
				file.LiveHelpKey = dlg.Key;
				file.LiveHelpServer = dlg.Server;
                Url url = RootEditor.GetNextUntitledContainedUrl(FeedbackExplorerFile.Extension);
				url.Tag = file;
				RootEditor.OpenContainedEditor(url);
				return true;
			}
		}

		/// <summary>
		/// Enabled while at least one pane view exists. CloseAllPanes(null) closes all of them
		/// except the start page.
		/// </summary>
		protected override bool OnWindowCloseAllCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = PaneViews.Count > 0;
				return true;
			}
			CloseAllPanes(null);
			return true;
		}

		/// <summary>
		/// Not handled at all when this is not an MDI editor. Otherwise it looks for a pane that
		/// contains the focus; if several did, the last one in PaneViews would win. The command is
		/// enabled only when such a pane is found, and executing it closes all others except the
		/// start page.
		/// </summary>
		protected override bool OnWindowCloseAllExceptThisOneCommand(CommandContext cc)
		{
			if (!IsMdiEditor)
				return false;

			IPaneView exceptThisOne = null;
			foreach (IPaneView pod in PaneViews)
			{
				if (pod.Pane != null)
				{
					if (pod.Pane.ContainsFocus)
						exceptThisOne = pod;
				}
			}
			if (cc.InUpdate)
			{
				cc.Enabled = exceptThisOne != null;
				return true;
			}
			CloseAllPanes(exceptThisOne);
			return true;
		}

		/// <summary>
		/// Walking from the last index down keeps the earlier indices valid if a close removes its
		/// entry from PaneViews. With views [StartPage, Topics, Users] and currentPane Users, only
		/// Topics is closed. The method always returns true.
		/// </summary>
		public bool CloseAllPanes(IPaneView currentPane)
		{
			for (int i = PaneViews.Count - 1; i >= 0; i--)
			{
				IPaneView pod = PaneViews[i];
				if (currentPane == null || pod != currentPane)
				{
					if (pod.Name != "StartPage")
						pod.PerformClose();
				}
			}
			return true;
		}


		/// <summary>
		/// Seven pane kinds are installed by default: Topics, CshCalls, Comments, Users,
		/// SearchPhrases, NoSearchResults and BrowserStatistics. The Synonyms and OSStatistics
		/// panes appear only when their View command is run.
		/// </summary>
		protected override void AddDefaultPanes(PaneDock podDock)
		{
			base.AddDefaultPanes(podDock);
	
			InstallLiveHelpTopicsPane(podDock);
			InstallLiveHelpCshPane(podDock);
			InstallLiveHelpCommentsPane(podDock);
			InstallLiveHelpUsersPane(podDock);
			InstallLiveHelpSearchPhrasesPane(podDock);
			InstallLiveHelpNoSearchResultsPane(podDock);
			InstallLiveHelpBrowserStatisticsPane(podDock);
		}

		/// <summary>
		/// All the Install...Pane methods build the same kind of pane: tree-view style, fill
		/// docking and a width of 250. Only the name differs, and it is the key that FindPane,
		/// NewPaneView and the View handlers use to find the pane.
		/// </summary>
		protected Pane InstallLiveHelpCommentsPane(PaneDock podDock)
		{
			const string id = "LiveHelpComments";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpSynonymsPane(PaneDock podDock)
		{
			const string id = "LiveHelpSynonyms";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpUsersPane(PaneDock podDock)
		{
			const string id = "LiveHelpUsers";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpNoSearchResultsPane(PaneDock podDock)
		{
			const string id = "LiveHelpNoSearchResults";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpSearchPhrasesPane(PaneDock podDock)
		{
			const string id = "LiveHelpSearchPhrases";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpTopicsPane(PaneDock podDock)
		{
			const string id = "LiveHelpTopics";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpCshPane(PaneDock podDock)
		{
			const string id = "LiveHelpCshCalls";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpBrowserStatisticsPane(PaneDock podDock)
		{
			const string id = "LiveHelpBrowserStatistics";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		protected Pane InstallLiveHelpOSStatisticsPane(PaneDock podDock)
		{
			const string id = "LiveHelpOSStatistics";

			Pane pod = new Pane();
			pod.Name = id;
			pod.PaneStyle = PaneStyle.TreeView;
			pod.Dock = DockStyle.Fill;
			pod.Width = 250;
			return podDock.InstallPane(pod);
		}

		/// <summary>
		/// Each View handler follows one pattern. In an update it reports whether the named pane
		/// exists, as the item's check mark. When executed, it focuses the existing pane, or
		/// installs the pane, lets LoadPaneView load its view and then focuses it. The pane must be
		/// installed before LoadPaneView receives it.
		/// </summary>
		protected bool OnViewOpenLiveHelpCommentsPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpComments");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpCommentsPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpUsersPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpUsers");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpUsersPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpSynonymsPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpSynonyms");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			// In addition to the common pattern, the loaded view is looked up by pane name. If it
			// is an Editor, it is registered as a contained editor.
			pod = InstallLiveHelpSynonymsPane(PaneDock);
			LoadPaneView(pod);
			IPaneView paneView = FindPaneView(pod.Name);
			if (paneView != null && paneView is Editor)
			{
				Editor editor = paneView as Editor;
				if (editor != null)
					AddContainedEditor(editor);
			}
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpNoSearchResultsPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpNoSearchResults");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpNoSearchResultsPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpSearchPhrasesPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpSearchPhrases");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpSearchPhrasesPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpTopicsPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpTopics");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpTopicsPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpCshPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpCshCalls");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpCshPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpBrowserStatisticsPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpBrowserStatistics");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpBrowserStatisticsPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}
		protected bool OnViewOpenLiveHelpOSStatisticsPaneCommand(CommandContext cc)
		{
			Pane pod = PaneDock.FindPane("LiveHelpOSStatistics");
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				cc.Checked = pod != null;
				return true;
			}
			if (pod != null)
			{
				pod.BringPaneToFrontAndFocus();
				return true;
			}
			pod = InstallLiveHelpOSStatisticsPane(PaneDock);
			LoadPaneView(pod);
			pod.BringPaneToFrontAndFocus();
			return true;
		}

		/// <summary>
		/// These four operation hooks only forward to the base editor. Code that must run around an
		/// operation or its undo goes in them, before or after the base call.
		/// </summary>
		public override void OnAfterDoOperation(Operation op)
		{
			base.OnAfterDoOperation(op);
		}

		public override void OnAfterUndoOperation(Operation op)
		{
			base.OnAfterUndoOperation(op);
		}

		public override void OnBeforeDoOperation(Operation op)
		{
			base.OnBeforeDoOperation(op);
		}

		public override void OnBeforeUndoOperation(Operation op)
		{
			base.OnBeforeUndoOperation(op);
		}

		#endregion
	}
}
