using System;
using System.IO;
using System.Windows.Forms;
using TELTATRO.CommonDialogsKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace FeedbackExplorer.Examples
{
	/// <summary>
	/// The stylesheet links of a folder of two stylesheets.
	/// </summary>
	static class StylesheetLinksExample
	{
		/// <summary>
		/// The stylesheets are the folder's .css files; none is added from the dialog.
		/// </summary>
		class FolderStylesheets : IStylesheetProvider
		{
			readonly string mFolder;

			public FolderStylesheets(string folder)
			{
				mFolder = folder;
			}

			public void CollectNonTableStylesheets(UrlList list, bool includeTables)
			{
				foreach (string file in Directory.GetFiles(mFolder, "*.css"))
					list.Add(new Url(file));
			}

			public object RunAddStylesheetDialog(IWin32Window owner)
			{
				return null;
			}
		}

		public static void Run()
		{
			string folder = Path.Combine(Path.GetTempPath(), "StylesheetLinksExample");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Main.css"), "body { font-family: sans-serif; }");
			File.WriteAllText(Path.Combine(folder, "Print.css"), "body { color: black; }");
			using (ManageStylesheetLinksDialog dialog = new ManageStylesheetLinksDialog(new Url(folder)))
			{
				dialog.StylesheetProvider = new FolderStylesheets(folder);
				if (dialog.Run(null) == DialogResult.OK)
					Console.WriteLine("Links: " + dialog.LinkList.ToString(";"));
			}
		}
	}
}
