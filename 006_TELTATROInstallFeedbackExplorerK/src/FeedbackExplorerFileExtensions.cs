using B3.CoreKit;

namespace TELTATRO.InstallFeedbackExplorerKit
{
	public abstract class FeedbackExplorerFileExtensions
	{
		public static void Install()
		{
			// Branding is set before registering so the file association is recorded under the
			// FeedbackExplorer brand.
			B3.CoreKit.Branding.Name = Brand.FeedbackExplorer;
			B3.CoreKit.Registry.RegisterFileExtension("fbconf",
				"B3.FeedbackExplorer", "FeedbackExplorer");
		}
	}
}
