/*
 * Sets the global brand to FeedbackExplorer, then registers the fbconf file extension with two
 * name strings.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.InstallFeedbackExplorerKit
{
	public abstract class FeedbackExplorerFileExtensions
	{
		public static void Install()
		{
			TELTATRO.CoreKit.Branding.Name = Brand.FeedbackExplorer;
			TELTATRO.CoreKit.Registry.RegisterFileExtension("fbconf",
				"B3.FeedbackExplorer", "FeedbackExplorer");
		}
	}
}
