/*
 * Fetches strings by numeric id through StringManager, passing this class's type and s.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.InstallFeedbackExplorerKit
{	
	internal abstract class LocalizedStrings : StringManager
	{	
		public static string Get(int id, string s)
		{
			return StringManager.Get(typeof(LocalizedStrings), id, s);
		}
	}
}
