/*
 * Editor for synonym files, built on the PropertiesEditor base, showing directional and group
 * pages and optionally a language page. CreateEditor decides from a URL whether this editor
 * applies. Open1 then gets a SynonymFile, either handed over in the URL's tag or loaded fresh. It
 * exposes that file's document to the base class, and SaveToMemory writes through the same file.
 * Until Open1 has run, mFile is null, TryGetProperty returns null while no document is set, and
 * the refresh command stays disabled.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.CommonDialogsKit;
using TELTATRO.IndexingBaseKit;

namespace TELTATRO.IndexingSynonymEditorKit
{
	public class IndexingSynonymEditor : PropertiesEditor
	{
		/// <summary>
		/// Set only by Open1; null before a file is opened.
		/// </summary>
		private SynonymFile mFile;

		/// <summary>
		/// Read by LoadPropertyPages, so it must be set before the pages are loaded for the
		/// Language tab to appear.
		/// </summary>
		private bool mEnableLanguageTab = false;


		protected override void InitSaveFileDialog(SaveFileDialog dlg)
		{
			dlg.Filter = "";
			// The second entry begins with '|', so the joined string forms one filter of two
			// description/pattern pairs; FilterIndex is 1-based, so 1 selects synonym files.
			dlg.Filter += StringLookup.Get(10, "Synonym files (*.mcsyns)|*.mcsyns");
			dlg.Filter += StringLookup.Get(11, "|All files (*.*)|*.*");
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
		}

		protected override void OnSaved()
		{
			base.OnSaved();
		}

		public override System.IO.MemoryStream SaveToMemory(IUrl url) 
		{
			return mFile.SaveToMemory(url);
		}

		protected override void BuildStandardToolStripItems(ToolStrip strip)
		{
		
			base.BuildStandardToolStripItems(strip);
		}

		public SynonymFile File
		{
			get
			{
				return mFile;
			}
		}

		public bool EnableLanguageTab
		{
			get
			{
				return mEnableLanguageTab;
			}
			set
			{
				mEnableLanguageTab = value;
			}
		}

		public override string RegistryRoot 
		{
			get { return "IndexingSynonymEditor"; }
		}

		public override string TypeLabel
		{
			get { return StringLookup.Get(12, "Synonyms Editor"); } 
		}

		public override string WindowMenuTitle
		{
			get { return "Synonyms"; }
		}

		public IndexingSynonymEditor()
		{
			HelpSystemCSHID = "Synonyms_Editor";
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
		}

		public static Editor CreateEditor(	IUrl url)
		{
			// Example: an OpenAs equal to SynonymFile.Extension passes both tests; an empty OpenAs
			// passes only if the URL has that extension; any other OpenAs returns null.
			if (url.OpenAs == SynonymFile.Extension || string.IsNullOrEmpty(url.OpenAs))
			{
				if (url.OpenAs == SynonymFile.Extension || url.HasExtensionIn(SynonymFile.Extension))
				{
					return new IndexingSynonymEditor();
				}
			}
			return null;
		}

		protected override void LoadPropertyPages()
		{
			StartupPage = "Directional";
			PropertiesDialog.AddPage(new DirectionalDialogPage(), "Directional");
			PropertiesDialog.AddPage(new GroupsDialogPage(), "Groups");
			if (EnableLanguageTab)
			{
				PropertiesDialog.AddPage(new CommonXmlLanguageDialogPage(), "Language");
			}
		}

		protected override void OnOpened()
		{
			base.OnOpened();
		}

		protected override void Open1(IUrl url)
		{
			// A SynonymFile passed in the URL's tag is reused as is; otherwise a new one is loaded
			// from CurrentUrl.
			if (url.Tag is SynonymFile)
			{
				mFile = url.Tag as SynonymFile;
			}
			else
			{
				mFile = new SynonymFile();	

				mFile.Load(CurrentUrl);
			}

			Document = mFile.Document;
		}
		
		public override object GetDefaultValue(PropertyPath path, object defValue)
		{
			return base.GetDefaultValue (path, defValue);
		}

		public override void SetProperty(PropertyPath path, object value)
		{
			base.SetProperty(path, value);
		}
		  
		public override object TryGetProperty(PropertyPath path, object defValue)
		{
			// Guards against reading properties before Open1 has assigned a document.
			if (mDocument == null)
				return null;

			return base.TryGetProperty(path, defValue);
		}

		public override bool OnCommand(CommandContext cc)
		{
			if (cc.Command is ViewRefreshCommand)
			{
				return OnViewRefreshCommand(cc);
			}

			return base.OnCommand(cc);
		}

		protected virtual bool OnViewRefreshCommand(CommandContext cc)
		{
			// During a command-state update the refresh command is enabled only once a file is
			// open; returning true in both branches marks the command as handled.
			if (cc.InUpdate )
			{
				cc.Enabled = (mFile != null);
				return true;

			}
			return true;
		}
	}
}
