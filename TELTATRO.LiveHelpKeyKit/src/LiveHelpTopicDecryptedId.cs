/*
 * Decrypts an encoded topic id during construction and exposes the recovered topic and title
 * alongside key and version.
 */
namespace TELTATRO.LiveHelpKeyKit
{
    public class LiveHelpTopicDecryptedId : LiveHelpTopicId
    {
        public string Topic => mTopic;
        public string Title => mTitle;

        public LiveHelpTopicDecryptedId(string data)
        {
            mEncoded = data;
            Decrypt();
        }
    }

} // namespace TELTATRO.LiveHelpKeyKit
