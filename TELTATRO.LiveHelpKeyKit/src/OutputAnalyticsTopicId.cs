using System.IO;

namespace TELTATRO.LiveHelpKeyKit
{
    /// <summary>
    /// Holds the key, topic path and title of one analytics topic record; the class itself does no
    /// encryption.
    /// </summary>
    public class OutputAnalyticsTopicId
    {
        static public readonly string Passcode = "<PASSCODE>";

        public string Key { get; set; }             //key 
        public string Path { get; set; }            //path to the topic
        public string Title { get; set; }           //title of the topic
    }
} // namespace TELTATRO.LiveHelpKeyKit
