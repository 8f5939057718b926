using System;
using System.Collections;
using System.Configuration.Install;

namespace B3.CustomInstallerKit
{
	/// <summary>
	/// Base of a product's installer class: the installer tooling calls Install, Commit, Rollback
	/// and Uninstall, which run the product's Do* steps.
	/// </summary>
	public abstract class CustomInstaller : Installer
	{
		public abstract string ProductRegistryRoot { get; }
		public abstract string RegistryRoot { get; }
		public abstract string Title { get; }
		public abstract string ApplicationExecutable { get; }

		/// <summary>
		/// When set, LogLine also writes to the console.
		/// </summary>
		public bool Verbose { get; set; }

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			DoInstall(stateSaver);
		}

		public override void Commit(IDictionary savedState)
		{
			base.Commit(savedState);
			DoCommit(savedState);
		}

		public override void Rollback(IDictionary savedState)
		{
			base.Rollback(savedState);
			DoRollback(savedState);
		}

		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);
			DoUninstall(savedState);
		}

		protected abstract void DoInstall(IDictionary savedState);
		protected abstract void DoCommit(IDictionary savedState);
		protected abstract void DoRollback(IDictionary savedState);
		protected abstract void DoUninstall(IDictionary savedState);

		protected void LogLine(string line)
		{
			if (Context != null)
				Context.LogMessage(line);
			if (Verbose)
				Console.WriteLine(line);
		}
	}
}
