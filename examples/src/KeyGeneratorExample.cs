using System;
using TELTATRO.LiveHelpKeyGeneratorKit;

namespace FeedbackExplorer.Examples
{
	/// <summary>
	/// A new Live Help key, and the licence check that it meets.
	/// </summary>
	static class KeyGeneratorExample
	{
		public static void Run()
		{
			string key = LiveHelpKeyGenerator.GenerateKey();
			Console.WriteLine("Generated key: " + key);
			bool evaluation;
			bool valid = new LiveHelpLicenseController(null, false).VerifyUserKey(key, out evaluation);
			Console.WriteLine("VerifyUserKey: " + valid + ", evaluation key: " + evaluation);
		}
	}
}
