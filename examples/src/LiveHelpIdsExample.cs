using System;
using TELTATRO.CoreKit;
using TELTATRO.LiveHelpKeyKit;

namespace FeedbackExplorer.Examples
{
	/// <summary>
	/// A topic id and an output id encrypted with the shipped keys and decrypted again, and a
	/// new pair of key files.
	/// </summary>
	static class LiveHelpIdsExample
	{
		public static void Run()
		{
			string topic = new LiveHelpTopicEncryptedId("DEMO-4", "4", "Content/Welcome.htm", "Welcome").Encoded;
			LiveHelpTopicDecryptedId topicId = new LiveHelpTopicDecryptedId(topic);
			Console.WriteLine("Topic id: " + topic);
			Console.WriteLine("  key " + topicId.Key + ", version " + topicId.Version + ", topic " + topicId.Topic + ", title " + topicId.Title);

			string output = new LiveHelpOutputEncryptedId("DEMO-4", "4").Encoded;
			LiveHelpOutputDecryptedId outputId = new LiveHelpOutputDecryptedId(output);
			Console.WriteLine("Output id: " + output);
			Console.WriteLine("  key " + outputId.Key + ", version " + outputId.Version);

			Url publicFile = Url.GenerateTemporary("xml"), privateFile = Url.GenerateTemporary("xml");
			LiveHelpBaseId.GenerateKeyFiles(publicFile, privateFile);
			Console.WriteLine("New key files: " + publicFile.ToFileSystemPath() + ", " + privateFile.ToFileSystemPath());
		}
	}
}
