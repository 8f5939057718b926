// Examples of the library parts that nothing in the program calls: each does a caller's part for one job.
using System;

namespace FeedbackExplorer.Examples
{
	static class Program
	{
		/// <summary>
		/// Runs the example named on the command line.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			new TELTATRO.AppKit.Application();
			switch (args.Length > 0 ? args[0] : "")
			{
				case "licensing":
					LicensingExample.Run();
					return 0;
				case "trigger":
					TriggerDialogExample.Run();
					return 0;
				case "liveHelpIds":
					LiveHelpIdsExample.Run();
					return 0;
				case "keyGenerator":
					KeyGeneratorExample.Run();
					return 0;
				case "stylesheetLinks":
					StylesheetLinksExample.Run();
					return 0;
				case "gridView":
					GridViewDatabaseExample.Run();
					return 0;
				case "synonyms":
					SynonymEditorExample.Run();
					return 0;
			}
			Console.WriteLine("FeedbackExplorer.Examples.exe licensing|trigger|liveHelpIds|keyGenerator|stylesheetLinks|gridView|synonyms");
			return 1;
		}
	}
}
