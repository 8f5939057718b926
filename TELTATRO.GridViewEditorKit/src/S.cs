using TELTATRO.CoreKit;

namespace TELTATRO.GridViewEditorKit
{
	/// <summary>
	/// Localizable strings of the grid view editor kit.
	/// </summary>
	internal abstract class S : StringManager
	{
		public static string Get(int id, string s)
		{
			return StringManager.Get(typeof(S), id, s);
		}
	}
}
