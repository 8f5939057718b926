using TELTATRO.CoreKit;

namespace TELTATRO.LiveHelpCommonKit
{
	/// <summary>
	/// The kit's strings.
	/// </summary>
	internal abstract class S : StringManager
	{
		public static string Get(int id, string text)
		{
			return Get(typeof(S), id, text);
		}
	}
}
