using HtmlAgilityPack;
using TELTATRO.CoreKit;

namespace TELTATRO.HtmlMarkupValidatorKit
{
	/// <summary>
	/// Repairs HTML markup into well-formed XHTML: unclosed and misnested elements are closed,
	/// attributes are quoted. The file gets the repaired markup alone, with no XML declaration.
	/// </summary>
	public class MarkupValidator
	{
		public void FixFileInPlace(IUrl url)
		{
			HtmlDocument doc = new HtmlDocument();
			doc.OptionFixNestedTags = true;
			doc.OptionOutputAsXml = true;
			doc.OptionOutputOriginalCase = true;
			doc.Load(url.ToFileSystemPath());
			FileSystem.Shared.TryWriteToDisk(doc.DocumentNode.WriteContentTo(), url);
		}
	}
}
