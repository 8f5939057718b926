/*
 * Presents a help topic's comments and feedback through a FeedbackExplorerFile, with saving
 * switched off. CreateEditor picks this editor for lhcomments or lhtopic urls. Editor.Open then
 * calls Open1, which takes the project from the url's Tag or loads it from the url, and OnOpened
 * makes it the shared current file. Two property pages, Comments and Feedback, hold the views, and
 * GetFirstResponder routes commands to whichever page is visible.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.FeedbackExplorerGridViewEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using Client.Service.FeedbackExplorer;
using SystemHelp = System.Windows.Forms.Help;
using System.IO;
using System.Windows.Forms;
using TELTATRO.LiveHelpKeyKit;

namespace App.FeedbackExplorerTopicEditorKit
{
	/// <summary>
	/// Editor for FeedbackExplorer Topic files
	/// </summary>
	public class FeedbackExplorerTopicEditor : PropertiesEditor
	{
		#region Members
		/// <summary>
		/// Set in Open1, either taken from the url's Tag or newly loaded; it supplies Document and
		/// the live web site.
		/// </summary>
		FeedbackExplorerFile mProject;
		/// <summary>
		/// Open1 sets this only when the project comes in the url's Tag; otherwise it keeps its
		/// earlier value.
		/// </summary>
		string mTopic;
		#endregion

		#region Overrides from ChromedChild

		protected override void BuildStandardToolStripItems(
			System.Windows.Forms.ToolStrip strip)
		{
			base.BuildStandardToolStripItems(strip);
			// The charting, export, print and comment commands are added only when the main window
			// supports charting; otherwise the strip keeps just the base items.
			if (RootEditor.SupportsCharting)
			{
				// View Menu
				new ViewRefreshCommand().AddTo(this, strip);

				// Edit Menu
				new EditDateFilterCommand().AddTo(this, strip);

				// File Menu
				new FileExportToCSVCommand().AddTo(this, strip);
				new FileOpenLiveTopicCommand().AddTo(this, strip);

				// Misc Menu
				new MiscSelectChartingColumnCommand().AddTo(this, strip);
				new MiscChartOptionsCommand().AddTo(this, strip);

				// The separators split the strip into four groups, in the order the items are
				// added.
				Command.AddSeparatorTo(strip);

				// File Menu
				new FilePrintPreviewCommand().AddTo(this, strip);
				new FilePrintCommand().AddTo(this, strip);

				Command.AddSeparatorTo(strip);

				// Misc Menu
				new MiscSetChartTypeCommand().AddTo(this, strip);
				new MiscSetChartDataFilterCommand().AddTo(this, strip);

				Command.AddSeparatorTo(strip);

				// Edit Menu
				new EditCommentDiscardCommand().AddTo(this, strip);
				new EditCommentStatusCommand().AddTo(this, strip);
			}
		}

        /// <summary>
        /// In the update pass this only enables the command, and only when the project names a live
        /// web site. When run, it maps the current file's path to its live url and sends it to the
        /// default handler. It returns true in both passes.
        /// </summary>
        protected virtual bool OnFileOpenLiveTopicCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                cc.Enabled = !string.IsNullOrEmpty(Project.LiveWebSite);
                return true;
            }

            IUrl url = Project.GetLiveWebSiteUrl(CurrentUrl.ToFileSystemPath());
            try
            {
                FileSystem.SendFile("default", url);
            }
            catch (System.Exception ex)
            {
                // A failure to open is reported with the url and the exception's message, not
                // rethrown.
                string eMsg = string.Format(LocalStrings.Get(10, "Unable to Open Live Topic for: {0}\n\n{1}"),
                    url.ToFileSystemPath(), ex.Message);
                this.UA.ReportException(eMsg);
            }
            return true;
        }

        public override bool OnCommand(CommandContext cc)
        {
            // This is checked before the base, so this handler answers the live topic command.
            if (cc.Command is FileOpenLiveTopicCommand)
            {
                return this.OnFileOpenLiveTopicCommand(cc);
            }

            return base.OnCommand(cc);
        }

        #endregion

        /// <summary>
        /// Throws; PostInitCapabilities turns saving off, so the base Editor's save handlers stay
        /// disabled.
        /// </summary>
        public override MemoryStream SaveToMemory(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override object GetDefaultValue(PropertyPath path, object defValue)
        {
            return base.GetDefaultValue(path, defValue);
        }

        public override void SetProperty(PropertyPath path, object value)
        {
            base.SetProperty(path, value);
        }

        public override object TryGetProperty(PropertyPath path, object defValue)
        {
            return base.TryGetProperty(path, defValue);
        }

        #region Properties

        public FeedbackExplorerFile Project
        {
      	  get { return mProject; }
        }

        public string Topic
        {
            get { return mTopic; }
            set { mTopic = value; }
        }

        public override string RegistryRoot
		{
			get { return "FeedbackExplorerTopicEditor"; }
		}

        public override string TypeLabel
        {
            get { return LocalStrings.Get(8, "Topic View"); }
        }

        #endregion

        public FeedbackExplorerTopicEditor()
        {
			SyncronizePaneImage = false;
			HelpSystemCSHID = "Topic_View_Window";
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override void Init()
        {
            base.Init();
        }

        protected override void PostInitCapabilities()
        {
            base.PostInitCapabilities();
            // Runs after the base has set these from HasFileBackend, so they end up false.
            CanSave = false;
            CanSaveAs = false;
            CanSaveTo = false;
        }

        /// <summary>
        /// Prefers the visible page: the Comments dialog first, then the Feedback rating grid. The
        /// casts rely on LoadPropertyPages having added both pages under these names.
        /// </summary>
        public override IResponder GetFirstResponder()
        {
            if (((Control)PropertiesDialog.FindPage("Comments")).Visible)
                return ((CommentsDialogPage)PropertiesDialog.FindPage("Comments")).CommentsDialog;
            if (((Control)PropertiesDialog.FindPage("Feedback")).Visible)
                return ((FeedbackDialogPage)PropertiesDialog.FindPage("Feedback")).RatingGridView;

            return base.GetFirstResponder();
        }

        /// <summary>
        /// An explicit OpenAs wins; with an empty OpenAs, the extension decides. Example: an empty
        /// OpenAs with extension lhtopic passes the second test, while OpenAs "other" returns null.
        /// </summary>
        public static Editor CreateEditor(IUrl url)
        {
            if (url.OpenAs == "lhcomments" || string.IsNullOrEmpty(url.OpenAs))
                if (url.OpenAs == "lhcomments" || url.HasExtensionIn("lhcomments"))
                    return new FeedbackExplorerTopicEditor();

            if (url.OpenAs == "lhtopic" || string.IsNullOrEmpty(url.OpenAs))
                if (url.OpenAs == "lhtopic" || url.HasExtensionIn("lhtopic"))
                    return new FeedbackExplorerTopicEditor();

            return null;
        }

        protected override void LoadPropertyPages()
        {
            StartupPage = "Comments";
            PropertiesDialog.AddPage(new CommentsDialogPage(), "Comments");
            PropertiesDialog.AddPage(new FeedbackDialogPage(), "Feedback");
        }

        protected override void OnOpened()
        {
			// This is set before base.OnOpened runs, making this project the static current file.
			FeedbackExplorerFile.CurrentFile = mProject;
			base.OnOpened();
        }

		protected override void Open1(IUrl url)
		{
			if (url.Tag is FeedbackExplorerFile)
			{
				mProject = url.Tag as FeedbackExplorerFile;
				// The topic id is encoded from the project's LiveHelpKey and the url's text.
				mTopic = new LiveHelpTopicEncryptedId(mProject.LiveHelpKey, null, url.ToString(), null).Encoded;
			}
			else
			{
				// With no project in the Tag, a new file loads from CurrentUrl, which Editor.Open
				// has already set to this url.
				mProject = new FeedbackExplorerFile();
				mProject.Load(CurrentUrl);
			}

            Document = mProject.Document;
        }

        public override bool Opens(string openAs)
        {
            return openAs == "lhtopic";
        }
    }
}
