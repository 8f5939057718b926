/*
 * Rebuilds an output id from an encoded string by decrypting it during construction.
 */
namespace TELTATRO.LiveHelpKeyKit
{
    public class LiveHelpOutputDecryptedId : LiveHelpOutputId
    {
        public LiveHelpOutputDecryptedId(string data)
        {
            mEncoded = data;
            Decrypt();
        }
    }
} // namespace TELTATRO.LiveHelpKeyKit
