/*
 * An empty type, passed as typeof(Resources) to every LoadImage call in the commands.
 */
using TELTATRO.AppKit;

namespace TELTATRO.FeedbackExplorerMdiEditorApi
{
	public class Resources
	{
	}
}
