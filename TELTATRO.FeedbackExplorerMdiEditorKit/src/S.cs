/*
 * Looks up this kit's localizable strings by id, passing StringManager the S type.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.FeedbackExplorerMdiEditorKit
{
	/// <summary>
	///  Localizable strings
	/// </summary>
	abstract class S : StringManager
	{
		public static string Get(int id, string s)
		{
			return StringManager.Get(typeof(S), id, s);
		}
	}
}
