/*
 * Fills key, version, topic and optional title, then encrypts at once; a null title leaves out the
 * title line entirely.
 */
namespace TELTATRO.LiveHelpKeyKit
{
    public class LiveHelpTopicEncryptedId : LiveHelpTopicId
    {
        public LiveHelpTopicEncryptedId(string key, string version, string topic, string title)
        {
            mKey = key;
            mVersion = version;
            mTopic = topic;
            mTitle = title;
            Encrypt();
        }
    }
} // namespace TELTATRO.LiveHelpKeyKit
