/*
 * Defines the output id's plaintext layout, key then version, one per line; ReadData must read
 * them in the order WriteData writes them.
 */
using System.IO;

namespace TELTATRO.LiveHelpKeyKit
{
    public abstract class LiveHelpOutputId : LiveHelpBaseId
    {
        protected override void ReadData(StringReader sr)
        {
            mKey = sr.ReadLine();
            mVersion = sr.ReadLine();
        }

        protected override void WriteData(StreamWriter w)
        {
            w.WriteLine(mKey);
            w.WriteLine(mVersion);
        }
    }
} // namespace TELTATRO.LiveHelpKeyKit
