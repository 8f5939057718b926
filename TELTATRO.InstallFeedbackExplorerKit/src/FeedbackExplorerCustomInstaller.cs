/*
 * Registers the .fbconf file extension when an installation is committed, rather than while files
 * are installed. The overridden properties hand fixed registry root names, a title and the
 * executable name to the base installer, and the commit hook logs a line before calling
 * FeedbackExplorerFileExtensions.Install.
 */
using System.Collections.Generic;
using System.ComponentModel;
using B3.CustomInstallerKit;
using TELTATRO.CoreKit;

namespace TELTATRO.InstallFeedbackExplorerKit
{
	/// <summary>
	/// Lets installer tools such as InstallUtil discover this class and run it during setup.
	/// </summary>
	[RunInstaller(true)]
	public class FeedbackExplorerCustomInstaller : B3.CustomInstallerKit.CustomInstaller
	{
		public override string	ProductRegistryRoot		{ get { return "FeedbackExplorer"; } }
		public override string	RegistryRoot			{ get { return "FeedbackExplorerInstaller"; } }
		public override string	Title					{ get { return "FeedbackExplorer Installer"; } }
		public override string	ApplicationExecutable	{ get { return "FeedbackExplorer.exe"; } }
		
		public FeedbackExplorerCustomInstaller ()
		{
			Verbose = false;
		}
		
		protected override void DoCommit(System.Collections.IDictionary savedState)
		{
			RunInstallScript();
		}
		
		protected override void DoInstall(System.Collections.IDictionary savedState)
		{
		}
		
		protected override void DoRollback(System.Collections.IDictionary savedState)
		{
		}
		
		protected override void DoUninstall(System.Collections.IDictionary savedState)
		{
			RunUninstallScript();
		}
		
		protected void RunInstallScript()
		{			
			LogLine("Registering file extensions...");
			
			FeedbackExplorerFileExtensions.Install();
		}

		protected void RunUninstallScript()
		{
		}
	}
}
