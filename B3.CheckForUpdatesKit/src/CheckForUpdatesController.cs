namespace B3.CheckForUpdatesKit
{
	/// <summary>
	/// The application's update checker, keyed by the registry root its state is kept under.
	/// </summary>
	public class CheckForUpdatesController
	{
		public string RegistryRoot { get; }

		public CheckForUpdatesController(string registryRoot)
		{
			RegistryRoot = registryRoot;
		}
	}
}
