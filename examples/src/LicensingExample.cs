using System;
using System.IO;
using System.Security.Cryptography;
using TELTATRO.CoreKit;
using TELTATRO.LicensingKit;

namespace FeedbackExplorer.Examples
{
	/// <summary>
	/// The licence check at a program's start, with the registration wizard.
	/// </summary>
	static class LicensingExample
	{
		public static void Run()
		{
			// The public key file is a placeholder: its private half is kept nowhere, so no key can
			// be made for it.
			Url publicKey = Url.GenerateTemporary("xml");
			using (DSACryptoServiceProvider dsa = new DSACryptoServiceProvider())
				File.WriteAllText(publicKey.ToFileSystemPath(), dsa.ToXmlString(false));

			LicenseController controller = new LicenseController("FeedbackExplorerExamples");
			controller.PublicKey = publicKey;
			bool started = controller.Start(null);
			Console.WriteLine("Start: " + started + ", in trial: " + controller.InTrial + ", trial days left: " + controller.TrialDaysLeft);
			Console.WriteLine("Stored licence key: " + controller.Registry.GetString(controller.LicenseKeyName, ""));
			Console.WriteLine("Stored e-mail address: " + controller.Registry.GetString("EmailAddress", ""));
			controller.Shutdown();
		}
	}
}
