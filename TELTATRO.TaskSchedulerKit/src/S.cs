using TELTATRO.CoreKit;

namespace TELTATRO.TaskSchedulerKit
{
	/// <summary>
	/// Localised strings for this kit: the id picks the entry, the text is the built-in fallback.
	/// </summary>
	internal abstract class S : StringManager
	{
		public static string Get(int id, string s)
		{
			return StringManager.Get(typeof(S), id, s);
		}
	}
}
