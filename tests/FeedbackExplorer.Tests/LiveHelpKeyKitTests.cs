using System.IO;
using System.Security.Cryptography;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.LiveHelpKeyKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class LiveHelpKeyKitTests
	{
		[Fact]
		public void TopicAndOutputIdsDecryptToWhatWasEncrypted()
		{
			string topic = new LiveHelpTopicEncryptedId("abcd1-efgh", "4", "Content/Intro.htm", "Intro").Encoded;
			LiveHelpTopicDecryptedId t = new LiveHelpTopicDecryptedId(topic);
			Assert.Equal(new[] { "abcd1-efgh", "4", "Content/Intro.htm", "Intro" }, new[] { t.Key, t.Version, t.Topic, t.Title });
			Assert.Equal(2, t.LiveHelpKeyVersion);
			Assert.Null(new LiveHelpTopicDecryptedId(new LiveHelpTopicEncryptedId("k", "1", "a.htm", null).Encoded).Title);

			LiveHelpOutputDecryptedId o = new LiveHelpOutputDecryptedId(new LiveHelpOutputEncryptedId("key", "").Encoded);
			Assert.Equal("key", o.Key);
			Assert.Equal("", o.Version);
		}

		[Fact]
		public void GeneratedKeyFilesHoldAMatchingPair()
		{
			Url pub = Url.GenerateTemporary("xml"), priv = Url.GenerateTemporary("xml");
			LiveHelpBaseId.GenerateKeyFiles(pub, priv);
			using (RSACryptoServiceProvider enc = new RSACryptoServiceProvider(), dec = new RSACryptoServiceProvider())
			{
				enc.FromXmlString(File.ReadAllText(pub.ToFileSystemPath()));
				dec.FromXmlString(File.ReadAllText(priv.ToFileSystemPath()));
				Assert.Equal(new byte[] { 1, 2, 3 }, dec.Decrypt(enc.Encrypt(new byte[] { 1, 2, 3 }, false), false));
				Assert.True(enc.PublicOnly);
			}
		}
	}
}
