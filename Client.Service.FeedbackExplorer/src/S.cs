using TELTATRO.CoreKit;

namespace Client.Service.FeedbackExplorer
{
	/// <summary>
	/// The client's strings.
	/// </summary>
	internal abstract class S : StringManager
	{
		public static string Get(int id, string text)
		{
			return Get(typeof(S), id, text);
		}
	}
}
