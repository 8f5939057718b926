/*
 * An editor for a feedback configuration file that keeps the local file in step with the Feedback
 * Server. Open1 loads the local target, and OnOpened then starts a background download whose
 * completion handler does several things. It copies the server's settings into the local document,
 * publishes the file and server version through FeedbackExplorerFile.CurrentFile, reloads the
 * property pages, and drops the pages that do not fit that server version. Saving writes the file
 * and then pushes the document back to the server behind a progress dialog. Refresh repeats the
 * download, and Clear Data asks the server to wipe its data and then reloads every grid view pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.FeedbackExplorerGridViewEditorKit;
using Client.Service.FeedbackExplorer;

using TELTATRO.FeedbackExplorerMdiEditorApi;


namespace TELTATRO.FeedbackExplorerEditorKit {
	public class FeedbackExplorerEditor: PropertiesEditor {
		/// <summary>
		/// mLocalTarget is the opened file that is edited and saved. mRemoteTarget holds the most
		/// recent copy parsed from the server download.
		/// </summary>
		private FeedbackExplorerFile mLocalTarget = null;
		private FeedbackExplorerFile mRemoteTarget = null;

		//////// Response to Commands ///////

		public override bool OnCommand(CommandContext cc) {
			if ( cc.Command is ViewRefreshCommand ) {
				return OnViewRefreshCommand(cc);
			} else if ( cc.Command is EditClearDataCommand ) {
				return OnEditClearDataCommand(cc);
			} else return base.OnCommand(cc);
		}

		protected virtual bool OnViewRefreshCommand(CommandContext cc) {
			// During a UI update pass the method only reports whether the command is enabled and
			// does no work. Refresh needs a loaded local target, because BeginLoadProject
			// dereferences it.
			if ( cc.InUpdate ) {
				cc.Enabled = ( mLocalTarget != null );
				return true;
			}

			// Unsaved edits would be overwritten by the download. If the user answers No, the
			// command is marked as aborted and nothing is fetched.
			if ( Modified > 0 ) {
				UA.Format(S.Get(17, "There are unsaved changes?\n\nDo you want to discard them and download new data from the server?"));
				if (!UA.ConfirmYesNo()) {
					cc.Aborted = true;
					return true;
				}
			}

			BeginLoadProject();

			return true;
		}

		protected virtual bool OnEditClearDataCommand(CommandContext cc) {
			if ( cc.InUpdate ) {
				cc.Enabled = true;
				return true;
			}

			// The second confirmation is shown only if the first is answered Yes, because &&
			// short-circuits. After the modal progress dialog returns, each
			// FeedbackExplorerGridViewEditor pane reloads so that it reflects the cleared server
			// data.
			if (UA.ConfirmYesNo(string.Format("ALL INFORMATION IN THE DATABASE WILL BE PERMANENTLY CLEARED!{0}{0}If you choose to proceed, all Feedback data will be permanently lost.{0}{0}Are you sure you want to proceed?", Environment.NewLine)) && UA.ConfirmYesNo(S.Get(7, "Click 'Yes' to permanently clear the data or click 'No' to cancel."))) {
				var worker = new ClearDataCustomBackgroundWorker(ExecContext, mLocalTarget.CreateServiceUrlSecure(), mLocalTarget.LiveHelpKey);

				using ( var dlg = new ThreadProgressDialog() ){
					dlg.InitLocalizedStrings();
					dlg.Text = S.Get(20, "Communicating with the Feedback Server...");
					dlg.BackgroundWorker = worker;
					dlg.Run(this);

					foreach ( var pg in RootEditor.PaneViews ) {
						if ( pg is FeedbackExplorerGridViewEditor ) {
							var gridEditor = (FeedbackExplorerGridViewEditor)pg;
							gridEditor.BeginLoadProject();
						}
					}
				}
			}

			return true;
		}



		//////// Activation/Shutdown ///////

		public static Editor CreateEditor(IUrl url) {
			// An empty OpenAs falls back to checking the URL's extension. Example: OpenAs equal to
			// the extension gives a new editor; an empty OpenAs with a matching extension also
			// gives one; any other OpenAs gives null.
			if ( url.OpenAs == FeedbackExplorerFile.Extension || string.IsNullOrEmpty(url.OpenAs) ) {
				if ( url.OpenAs == FeedbackExplorerFile.Extension || url.HasExtensionIn(FeedbackExplorerFile.Extension) ) {
					return new FeedbackExplorerEditor();
				}
			}
			return null;
		}



		/////// Constructor ///////


		public FeedbackExplorerEditor() {
			HelpSystemCSHID = "Feedback_Admin";
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}


		public override void Init() {
			base.Init();
		}



		public override string RegistryRoot {
			get { return "FeedbackExplorerEditor"; }
		}



		public override String TypeLabel {
			get { return S.Get(16, "Feedback Admin"); }
		}



		protected override void PostInitCapabilities() {
			base.PostInitCapabilities();
		}



		public override Object GetDefaultValue(PropertyPath path, Object defValue) {
			return base.GetDefaultValue(path, defValue);
		}



		public override void SetProperty(PropertyPath path, Object value) {
			base.SetProperty(path, value);
		}



		public override Object TryGetProperty(PropertyPath path, Object defValue) {
			return base.TryGetProperty(path, defValue);
		}

		protected override void LoadPropertyPages() {
			StartupPage = "Basic";
			PropertiesDialog.AddPage(new BasicDialogPage(), "Basic");
			PropertiesDialog.AddPage(new ReviewersDialogPage(), "Reviewers");
			PropertiesDialog.AddPage(new AdministratorsDialogPage(), "Administrators");
			// The user, email and manifest pages sit next to the reviewer, administrator and
			// notification pages. The download handler later removes one of these groups depending
			// on the server version.
			PropertiesDialog.AddPage(new UserDialogPage(), "Administrators");
			PropertiesDialog.AddPage(new EmailDialogPage(), "Email");
			PropertiesDialog.AddPage(new ManifestDialogPage(), "Manifest");
			PropertiesDialog.AddPage(new ExcludeDialogPage(), "Excluded IPs");
			PropertiesDialog.AddPage(new NotificationsDialogPage(), "Notifications");
		}


		protected override void OnOpened() {
			base.OnOpened();
			BeginLoadProject();
		}

		protected override void OnClosed(EventArgs e) {
			// Clearing the shared file stops pages such as ExcludeDialogPage from reading the
			// version of an editor that has closed.
			FeedbackExplorerFile.CurrentFile = null;
			base.OnClosed(e);
		}

		public FeedbackExplorerFile LocalTarget {
			get {
				return mLocalTarget;
			}
		}

		protected void BeginLoadProject() {
			// This uses the service URL and LiveHelpKey of mLocalTarget, so Open1 must already
			// have set it. The result is handled in worker_RunWorkerCompleted.
			var worker = new GetTargetCustomBackgroundWorker(ExecContext, mLocalTarget.CreateServiceUrlSecure(), mLocalTarget.LiveHelpKey);
			worker.RunWorkerCompleted += worker_RunWorkerCompleted;
			StartBackgroundWorker(worker);
		}

		void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			var worker = (GetTargetCustomBackgroundWorker)sender;
			// A failed download is reported and leaves the local settings and pages as they are.
			if (e.Error != null) {
				UA.ReportException(e.Error.Message);
				return;
			}

			var doc = worker.Document;
			mRemoteTarget = new FeedbackExplorerFile();
			mRemoteTarget.LoadDocument(doc);

			// The local root's children are replaced wholesale by the server's. Root attributes
			// are then copied one by one, except xmlns, LiveHelpKey and LiveHelpServer, so the
			// local connection settings are kept. Attributes that exist only locally are left in
			// place.
			mLocalTarget.Root.InnerXml = mRemoteTarget.Root.InnerXml;

			foreach ( XmlAttribute attr in mRemoteTarget.Root.Attributes ) {
				if ( attr.Name != "xmlns" && attr.Name != "LiveHelpKey" && attr.Name != "LiveHelpServer" )
					XmlNodeWrapper.SetAttribute(mLocalTarget.Root, attr.Name, XmlNodeWrapper.GetAttributeString(mRemoteTarget.Root, attr.Name, null));
			}

			FeedbackExplorerFile.CurrentFile = mLocalTarget;
			FeedbackExplorerFile.CurrentFile.ServerVersion = worker.Version;

			// A fresh property bag followed by a reload makes the pages show the values that were
			// just merged in.
			PropertiesDialog.PropertyBag = new LazyPropertyBag(this, DialogPropertyPath.Delimiter);
			PropertiesDialog.ReloadFromPropertyBag(PropertiesDialog.PropertyBag);

			{
				List<Dialog> removeDialogs = new List<Dialog>();
				// Example: with version 4 or higher the Basic, User, Email, Manifest and Excluded
				// IPs pages remain. With version 1 the Basic, Reviewers, Administrators, Excluded
				// IPs and Notifications pages remain. On a later refresh the pages already removed
				// are no longer in TabSheet, so the list may be empty.
				if (worker.Version >= 4) {
					foreach (Dialog dialog in (PropertiesDialog.TabSheet.Pages)) {
						if (dialog is ReviewersDialogPage || dialog is AdministratorsDialogPage || dialog is NotificationsDialogPage) {
							removeDialogs.Add(dialog);
						}
					}
				}
				else {
					foreach (Dialog dialog in (PropertiesDialog.TabSheet.Pages)) {
						if (dialog is UserDialogPage || dialog is EmailDialogPage || dialog is ManifestDialogPage) {
							removeDialogs.Add(dialog);
						}
					}
				}

				if (removeDialogs.Count > 0)
				{
					// Removed pages are disposed after they leave the tab sheet, and selection
					// then returns to the startup page.
					PropertiesDialog.TabSheet.RemovePages(removeDialogs);
					foreach (Dialog dialog in removeDialogs) {
						dialog.Dispose();
					}

					if (StartupPage != null)
						PropertiesDialog.SelectPage(StartupPage);
				}
			}
		}

		protected override void Open1(IUrl url) {
			// A FeedbackExplorerFile passed in the URL's Tag is used directly. Otherwise the file
			// is loaded from CurrentUrl.
			if ( url.Tag is FeedbackExplorerFile ) {
				mLocalTarget = (url.Tag as FeedbackExplorerFile);
			} else {
				mLocalTarget = new FeedbackExplorerFile();
				mLocalTarget.Load(CurrentUrl);
			}

			Document = mLocalTarget.Document;
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			base.OnFormClosing(e);
		}


		protected override void InitSaveFileDialog(SaveFileDialog dlg) {
			dlg.Filter = "";
			dlg.Filter += S.Get(13, "Feedback Configuration files (*.fbconf)|*.fbconf");
			dlg.Filter += S.Get(14, "|All files (*.*)|*.*");
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			// The filter index is 1-based, so 1 selects the .fbconf filter. When no initial
			// directory is set, the per-user feedback folder is created if it is missing and then
			// used.
			if (dlg.InitialDirectory == "")
			{
				if (!FeedbackExplorerFile.MyFeedbackExplorerPath.DoesDirectoryExist())
					FileSystem.TryCreateDirectory(FeedbackExplorerFile.MyFeedbackExplorerPath);
				dlg.InitialDirectory = FeedbackExplorerFile.MyFeedbackExplorerPath.ToFileSystemPath();
			}
		}

		protected override void OnSaved() {
			// The worker receives the document at construction. The global path is saved next, and
			// then the worker runs inside the modal dialog, and the worker is disposed when the
			// using block ends.
			using ( ConfigureTargetFileCustomBackgroundWorker worker = new ConfigureTargetFileCustomBackgroundWorker(ExecContext, mLocalTarget.CreateServiceUrlSecure(), mLocalTarget.LiveHelpKey, mLocalTarget.Document) ) {
				mLocalTarget.SaveGlobalPath();

				using ( ThreadProgressDialog dlg = new ThreadProgressDialog() ) {
					dlg.InitLocalizedStrings();
					dlg.Text = S.Get(15, "Synchronizing settings with Feedback Server...");
					dlg.BackgroundWorker = worker;
					dlg.Run(this);
				}
			}
		}

		public override MemoryStream SaveToMemory(IUrl url) {
			// SourceUrl is updated before serializing so the target records where it was saved.
			mLocalTarget.SourceUrl = url;
			return mLocalTarget.SaveToMemory(url);
		}

		protected override void BuildStandardToolStripItems(ToolStrip strip) {
			base.BuildStandardToolStripItems(strip);
			// This appends a separator and the Clear Data command after the standard toolbar
			// items.
			Command.AddSeparatorTo(strip);
			(new EditClearDataCommand()).AddTo(this, strip);
		}
	}
}
