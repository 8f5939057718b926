/*
 * Turns a few text fields into an RSA-encrypted Base64 string and back. A derived constructor
 * either fills the fields and calls Encrypt, or sets mEncoded and calls Decrypt. Encrypt writes a
 * format number and WriteData's lines as UTF-16, then encrypts them with the public key. Decrypt
 * uses the private key, reads the format number and leaves the rest to ReadData. GenerateKeyFiles
 * makes the 2048-bit key pair that both methods rely on.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.LiveHelpKeyKit
{
    public abstract class LiveHelpBaseId
    {
        public int LiveHelpKeyVersion => mLiveHelpKeyVersion;

        /// <summary>
        /// Written as the first plaintext line; Decrypt stores the number it reads in
        /// mLiveHelpKeyVersion, which Encrypt leaves at 0.
        /// </summary>
        static private int mCurrentLiveHelpKeyVersion = 2;
        public string Key => mKey;
        public string Version => mVersion;
        public string Encoded => mEncoded;

        protected string mKey;

        protected string mVersion;

        protected int mLiveHelpKeyVersion;

        protected string mEncoded;

        /// <summary>
        /// Reads mEncoded back into the fields. It needs the private key resource, and
        /// the first decrypted line must parse as an int or int.Parse throws.
        /// </summary>
        protected void Decrypt()
        {
            IUrl xmlKeyUrl = new Url("resources:License/LiveHelpId/Private.xml"); //privtae/public keys in form of XML

            XmlDocument xmlKeyDoc = new XmlDocument();
            XmlDocumentWrapper.Load(xmlKeyDoc, xmlKeyUrl);
            string xmlKey = xmlKeyDoc.DocumentElement.OuterXml;

            CspParameters cp = new CspParameters();
            cp.Flags = CspProviderFlags.UseMachineKeyStore;

            using(RSACryptoServiceProvider csp = new RSACryptoServiceProvider(cp))
            {
                csp.FromXmlString(xmlKey);
                using(MemoryStream encryptedStream = new MemoryStream(Convert.FromBase64String(mEncoded)))
                {
                    encryptedStream.Position = 0;
                    using(MemoryStream decryptedStream = new MemoryStream())
                    {
                        // A 2048-bit key, as GenerateKeyFiles makes, turns each 128-byte block
                        // from Encrypt into 256 bytes, so reading 256 at a time recovers the
                        // blocks one by one.
                        int bufferLength = 256;
                        while(true)
                        {
                            byte[] buffer = new byte[bufferLength];
                            if(encryptedStream.Read(buffer, 0, bufferLength) == 0)
                            {
                                break;
                            }
                            byte[] result = csp.Decrypt(buffer, false);
                            decryptedStream.Write(result, 0, result.Length);
                        }

                        // Skips the 2-byte byte order mark that StreamWriter put before the first
                        // line. Zero padding from Encrypt's last block decodes as '\0' characters
                        // after the final line.
                        decryptedStream.Position = 2;

                        byte[] output = new byte[decryptedStream.Length];
                        decryptedStream.Read(output, 0, (int)decryptedStream.Length);

                        using(StringReader sr = new StringReader(Encoding.Unicode.GetString(output)))
                        {
                            mLiveHelpKeyVersion = int.Parse(sr.ReadLine());

                            ReadData(sr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds mEncoded from the fields, with one value per line in UTF-16. It needs the public
        /// key resource.
        /// </summary>
        protected void Encrypt()
        {
            IUrl xmlKeyUrl = new Url("resources:License/LiveHelpId/Public.xml"); //privtae/public keys in form of XML

            XmlDocument xmlKeyDoc = new XmlDocument();
            XmlDocumentWrapper.Load(xmlKeyDoc, xmlKeyUrl);
            string xmlKey = xmlKeyDoc.DocumentElement.OuterXml;

            CspParameters cp = new CspParameters();
            cp.Flags = CspProviderFlags.UseMachineKeyStore;

            using(RSACryptoServiceProvider csp = new RSACryptoServiceProvider(cp))
            {
                csp.FromXmlString(xmlKey);

                using(MemoryStream decryptedStream = new MemoryStream())
                {
                    using(StreamWriter sw = new StreamWriter(decryptedStream, Encoding.Unicode))
                    {
                        // Decrypt parses the first line as an int, so this must stay first.
                        sw.WriteLine(mCurrentLiveHelpKeyVersion);
                        WriteData(sw);
                        // Flushes the buffered text, byte order mark included, into the stream
                        // before it is rewound and read.
                        sw.Flush();
                        decryptedStream.Position = 0;

                        using(MemoryStream encryptedStream = new MemoryStream())
                        {
                            // 128-byte blocks fit under the 245-byte PKCS#1 v1.5 limit of a
                            // 2048-bit key. Each buffer is encrypted whole, so a short last read
                            // is zero-padded. Example: 300 plaintext bytes make 3 blocks, 768
                            // ciphertext bytes and 1024 Base64 characters.
                            int bufferLength = 128;
                            while(true)
                            {
                                byte[] buffer = new byte[bufferLength];
                                if(decryptedStream.Read(buffer, 0, bufferLength) == 0)
                                {
                                    break;
                                }
                                // false selects PKCS#1 v1.5 padding, matching the setting Decrypt
                                // uses.
                                byte[] result = csp.Encrypt(buffer, false);
                                encryptedStream.Write(result, 0, result.Length);
                            }
                            encryptedStream.Flush();
                            encryptedStream.Position = 0;
                            byte[] output = new byte[encryptedStream.Length];
                            encryptedStream.Read(output, 0, (int)encryptedStream.Length);
                            mEncoded = Convert.ToBase64String(output);
                        }
                    }
                }
            }
        }

        protected virtual void ReadData(StringReader sr)
        {
            mKey = sr.ReadLine();
            mVersion = sr.ReadLine();
        }

        /// <summary>
        /// A null field goes out as an empty line and comes back as an empty string.
        /// </summary>
        protected virtual void WriteData(StreamWriter w)
        {
            w.WriteLine(mKey);
            w.WriteLine(mVersion);
        }

        static public void GenerateKeyFiles(IUrl publicFile, IUrl privateFile)
        {
            if(privateFile == null)
            {
                // Null arguments fall back to fixed paths ending in the same License/LiveHelpId
                // file names that Decrypt and Encrypt load as resources.
                privateFile = new Url("R:\\TELTATRO\\Source.Net\\LibrariesLiveHelp\\TELTATRO.LiveHelpKeyKit\\Resources\\License\\LiveHelpId\\Private.xml");
            }
            if(publicFile == null)
            {
                publicFile = new Url("R:\\TELTATRO\\Source.Net\\LibrariesLiveHelp\\TELTATRO.LiveHelpKeyGeneratorKit\\Resources\\License\\LiveHelpId\\Public.xml");
            }
            using(RSACryptoServiceProvider csp = new RSACryptoServiceProvider(2048))
            {
                // true includes the private parameters; the public file gets only the modulus and
                // exponent.
                string priv = csp.ToXmlString(true);
                XmlDocument xmlPrivKeyDoc = new XmlDocument();
                xmlPrivKeyDoc.LoadXml(priv);

                XmlDocumentWrapper.Save(xmlPrivKeyDoc, privateFile);

                string pub = csp.ToXmlString(false);
                XmlDocument xmlPubKeyDoc = new XmlDocument();
                xmlPubKeyDoc.LoadXml(pub);

                XmlDocumentWrapper.Save(xmlPubKeyDoc, publicFile);
            }
        }
    }
} // namespace TELTATRO.LiveHelpKeyKit
