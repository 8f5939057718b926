/*
 * Builds an output id from a key and version, encrypting them at once so Encoded is ready after
 * construction.
 */
using System.Security.Cryptography;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.LiveHelpKeyKit
{
    public class LiveHelpOutputEncryptedId : LiveHelpOutputId
    {
        public LiveHelpOutputEncryptedId(string key, string version)
        {
            mKey = key;
            mVersion = version;
            Encrypt();
        }
    }
} // namespace TELTATRO.LiveHelpKeyKit
