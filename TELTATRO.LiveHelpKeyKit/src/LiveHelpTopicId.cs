/*
 * Extends the base layout with a topic line and an optional title line marked by a prefix.
 */
using System;
using System.IO;

namespace TELTATRO.LiveHelpKeyKit
{
    public abstract class LiveHelpTopicId : LiveHelpBaseId
    {
        protected string mTopic;
        protected string mTitle;

        protected override void ReadData(StringReader sr)
        {
            mKey = sr.ReadLine();
            mVersion = sr.ReadLine();
            mTopic = sr.ReadLine();

            // Every remaining line is scanned; lines without the prefix are skipped and the last
            // match wins. Example: a line "TopicTitle:Intro" gives Title "Intro", and with no such
            // line Title stays null.
            string line = sr.ReadLine();
            while(line != null)
            {
                if(line.StartsWith("TopicTitle:"))
                {
                    mTitle = line.Substring("TopicTitle:".Length);
                }
                line = sr.ReadLine();
            }
        }

        protected override void WriteData(StreamWriter w)
        {
            w.WriteLine(mKey);
            w.WriteLine(mVersion);
            w.WriteLine(mTopic);
            if(mTitle != null)
            {
                w.WriteLine("TopicTitle:" + mTitle);
            }
        }
    }
} // namespace TELTATRO.LiveHelpKeyKit
