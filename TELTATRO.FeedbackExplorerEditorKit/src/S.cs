/*
 * Forwards each string lookup to StringManager, passing typeof(S) as the key for the id; one
 * overload also passes a language list.
 */
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerEditorKit;

namespace TELTATRO.FeedbackExplorerEditorKit {
	#region S
	internal abstract class S : StringManager {
		public static string
		Get(
			int id,
			string s
			)
		{
			return StringManager.Get(typeof (S), id, s);
		}

		public static string
		Get(
			StringList
			langs,
			int id,
			string s
			)
		{
			return StringManager.Get(langs, typeof (S), id, s);
		}

		/// <summary>
		/// Uses StringManager.GetSL rather than Get, with the same typeof(S) key.
		/// </summary>
		public static string
		GetSL(
			int id,
			string s
			)
		{
			return StringManager.GetSL(typeof (S), id, s);
		}
	} //S
	#endregion

} //end of root namespace
