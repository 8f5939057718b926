/*
 * Checks that topic and output ids survive a round trip. A new encrypted id's Encoded string is
 * passed to the matching decrypted type, and every field must come back unchanged, including a
 * null title and an empty version.
 */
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
			// A null title stays null after the round trip and does not become an empty string.
			Assert.Null(new LiveHelpTopicDecryptedId(new LiveHelpTopicEncryptedId("k", "1", "a.htm", null).Encoded).Title);

			LiveHelpOutputDecryptedId o = new LiveHelpOutputDecryptedId(new LiveHelpOutputEncryptedId("key", "").Encoded);
			Assert.Equal("key", o.Key);
			// An empty version comes back empty, not null.
			Assert.Equal("", o.Version);
		}
	}
}
