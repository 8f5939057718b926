/*
 * Looks up this kit's localized strings through StringManager, scoping each id to the LocalStrings
 * type and passing the given text along with it.
 */
namespace App.FeedbackExplorerTopicEditorKit
{
    using TELTATRO.CoreKit;

    internal abstract class LocalStrings : StringManager
    {
        public static string Get(int id, string s)
        {
            return StringManager.Get(typeof(LocalStrings), id, s);
        }

        public static string Get(StringList langs, int id, string s)
        {
            return StringManager.Get(langs, typeof(LocalStrings), id, s);
        }

		public static string GetSL(int id, string s)
		{
			return StringManager.GetSL(typeof (LocalStrings), id, s);
		}
    }
}
