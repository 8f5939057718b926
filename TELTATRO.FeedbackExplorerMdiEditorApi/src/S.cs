/*
 * Wraps StringManager's static lookups: each overload passes typeof(S) along with the numeric id
 * and literal, and GetSL goes to StringManager.GetSL.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.FeedbackExplorerMdiEditorApi
{
	/// <summary>
	///  Localizable strings
	/// </summary>
	abstract class S:StringManager
	{
		public static string Get(int id, string s)
		{
			return StringManager.Get(typeof(S), id, s);
		}
		public static string Get(StringList langs, int id, string s)
		{
			return StringManager.Get(langs, typeof(S), id, s);
		}
		public static string GetSL(int id, string s)
		{
			return StringManager.GetSL(typeof(S), id, s);
		}
	}
}
