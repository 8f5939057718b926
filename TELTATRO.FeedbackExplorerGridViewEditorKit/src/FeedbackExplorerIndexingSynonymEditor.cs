/*
 * Shows the custom synonyms of the deployed help system for the current project, using the synonym
 * editor. When it opens with no document, it takes the current project, encodes its key and starts
 * a background download. OpenDownloadedDocument then wraps the result in a SynonymFile and opens
 * it. A save-to or save-as command writes a local file, and any other save uploads the document to
 * the server behind a progress dialog. The export command goes through the save-to path, and
 * InitiateUpdate reloads when the current project changes while no url is open.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using TELTATRO.IndexingKit;
using TELTATRO.IndexingSynonymEditorKit;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.GridViewEditorKit;
using Client.Service.FeedbackExplorer;
using TELTATRO.LiveHelpKeyKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
  public class FeedbackExplorerIndexingSynonymEditor : TELTATRO.IndexingSynonymEditorKit.IndexingSynonymEditor,
                                                       IUIUpdateConsumer
  {

    // project object is set when the project is loaded
    //
    protected FeedbackExplorerFile mProject;
    /// <summary>
    /// Holds the project whose service URL and key drive downloads and uploads; BeginLoadProject
    /// overwrites it with the current file, so a value set from outside lasts only until the next
    /// load.
    /// </summary>
    public FeedbackExplorerFile Project
    { get { return mProject; } set { mProject = value; } }


    /// <summary>
    /// While a url is open the prompt names a synonym file; otherwise it uses the editor's type
    /// label.
    /// </summary>
    public override string ClosePromptTitle
    { get { return  (CurrentUrl != null) ?
                           S.Get(17, "Synonym File") : TypeLabel; } }

    public FeedbackExplorerIndexingSynonymEditor()
    {

      // Non-local url content usually requires an information bar
      EnableInfoBar = true;
      SyncronizePaneImage = false;

      EnableLanguageTab = false;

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
      base.InfoBar.InfoText = S.Get(24, "This view shows custom synonyms added to the deployed help system.");
    }

    protected override void PostInitCapabilities()
    {
      base.PostInitCapabilities();

      // Set after the base call so these values take precedence over whatever the base sets,
      // leaving the server download as the only source of content.
      CanOpenFiles = false;
      CanSaveAs = false;      

    }

    protected override void OnOpened()
    {
      base.OnOpened();

      // Loads only when no document is shown yet, so reopening keeps the current content.
      if (mDocument == null)
        BeginLoadProject();

    }


    protected  void BeginLoadProject()
    {
  
      // Stored here so InitiateUpdate can later compare it by reference with the current file.
      mProject = FeedbackExplorerFile.CurrentFile;

      if (mProject == null)
      {
        // With no project the view shows a note and no download starts.
        SetEmptyNote(S.Get(18, "(no project loaded)"));
        return;
      }

      // The download is given the encoded key, while the upload in SaveTo passes the raw key.
      LiveHelpOutputEncryptedId enId = new LiveHelpOutputEncryptedId(
                                mProject.LiveHelpKey, null);


      IUrl url = mProject.CreateServiceUrl();

      GetTargetSynonymFileCustomBackgroundWorker bkWorker =
        new GetTargetSynonymFileCustomBackgroundWorker(ExecContext,
                                          url,
                                          enId.Encoded,
                                          DateTime.MinValue);

      BeginDownloadDocument(bkWorker);

    }

    protected override void OpenDownloadedDocument(CustomBackgroundWorker w)
    {
      GetTargetSynonymFileCustomBackgroundWorker rw =
        (GetTargetSynonymFileCustomBackgroundWorker)w;

      SynonymFile sf = new SynonymFile();

      // A null download result still opens an empty SynonymFile, so the editor shows an empty
      // list.
      if (rw.Document != null)
      {
        sf.LoadDocument(rw.Document);
      }

      // The loaded SynonymFile travels on the Url's Tag, so Open receives the content together
      // with the url.
      Url url = new Url(@"c:\test.mcsyns");
      url.Tag = sf;

      Open(url);

    }


    public override bool SaveTo(IUrl url)
    {

      // Only save-to and save-as commands in the Tag write locally; every other save goes to the
      // server.
      if (url.Tag is FileSaveToCommand  ||  url.Tag is FileSaveAsCommand)
      {
        // write the xml serialized data into a synonym file at the destination
        // that's it -- no network operation
        //
        SynonymFile sf = new SynonymFile();
        sf.LoadDocument(Document);
        sf.SaveTo(url);
  
        return true;

      }


      // The upload uses the secure service url, and SaveTo returns true only when the progress
      // dialog ends with OK.
      IUrl xurl = mProject.CreateServiceUrlSecure();

      SetTargetSynonymFileCustomBackgroundWorker bkWorker =
        new SetTargetSynonymFileCustomBackgroundWorker(ExecContext,
                                          xurl,
                                          mProject.LiveHelpKey, 
                                          Document);

      using (ThreadProgressDialog dlg = new ThreadProgressDialog())
      {
        dlg.InitLocalizedStrings();
        dlg.Text = S.Get(19, "Uploading new synonyms to the Feedback Server...");
        dlg.BackgroundWorker = bkWorker;
        DialogResult result = dlg.Run(this);

        return result == DialogResult.OK;

      }

    }

    protected override void BuildStandardToolStripItems(ToolStrip strip)
    {
      base.BuildStandardToolStripItems(strip);

      new FileExportSynonymCommand().AddTo(this, strip);

    }

    public override bool OnCommand(CommandContext cc)
    {

      if (cc.Command is FileExportSynonymCommand)
        return OnFileExportSynonymCommand(cc);
      else
        return base.OnCommand(cc);

    }

    private bool OnFileExportSynonymCommand(CommandContext cc)
    {

      if (cc.InUpdate)
      {
        cc.Enabled = true;

        return true;
      }

      // Export is carried out as a save-to command.
      CommandRouter.TryInvoke(this, this, new FileSaveToCommand());

      return true;

    }

    #region IUIUpdateConsumer Members

    /// <summary>
    /// Runs on UI update notifications and reloads only when no url is open and the project has
    /// changed by reference, so repeated notifications start no repeated downloads.
    /// </summary>
    public void InitiateUpdate()
    {

      // do not capture update notifications except when default state 
      //
      if (CurrentUrl != null)
        return;

      if (!object.ReferenceEquals(mProject, FeedbackExplorerFile.CurrentFile))
          BeginLoadProject();

    }

    #endregion

}
}
