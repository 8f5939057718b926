/*
 * Opens the synonym editor on a file in the temp folder, seeding it with one directional synonym
 * the first time, and prints the file once the editor window closes.
 */
using System;
using System.Drawing;
using System.IO;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.IndexingSynonymEditorKit;

namespace FeedbackExplorer.Examples
{
	/// <summary>
	/// The synonym editor on a local .mcsyns file; closing it asks to save.
	/// </summary>
	static class SynonymEditorExample
	{
		public static void Run()
		{
			string path = Path.Combine(Path.GetTempPath(), "Example.mcsyns");
			if (!File.Exists(path))
				File.WriteAllText(path, "<Synonyms><Directional><DirectionalSynonym From=\"car\" To=\"automobile\" Stem=\"true\" /></Directional><Groups /></Synonyms>");
			Url url = new Url(path);
			Editor editor = IndexingSynonymEditor.CreateEditor(url);
			editor.ClientSize = new Size(640, 480);
			editor.Run();
			editor.Open(url);
			// Application.Run blocks until the editor closes, so the print that follows shows
			// whatever was saved.
			System.Windows.Forms.Application.Run(editor);
			Console.WriteLine(File.ReadAllText(path));
		}
	}
}
