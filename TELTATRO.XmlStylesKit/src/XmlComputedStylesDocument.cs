using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlStylesKit
{
	/// <summary>
	/// A styles definition file: styles by name, each with its classes, as
	/// &lt;Style Name="p"&gt;&lt;Class Name="Note" /&gt;&lt;/Style&gt; (the class p.Note).
	/// </summary>
	public class XmlComputedStylesDocument
	{
		readonly XmlDocument mDocument = new XmlDocument();

		public void Load(IUrl url)
		{
			XmlDocumentWrapper.Load(mDocument, url);
		}

		/// <summary>
		/// Adds the name of each class of the named style that the list doesn't hold yet.
		/// </summary>
		public void CollectClasses(string styleName, StringList into)
		{
			foreach (XmlNode style in XmlNodeWrapper.LookupDescendantsWithAttribute(mDocument.DocumentElement, "Style", "Name", styleName))
			{
				foreach (XmlNode c in style.SelectNodes("Class"))
				{
					string name = c.GetAttributeString("Name");
					if (!string.IsNullOrEmpty(name) && !into.Contains(name))
						into.Add(name);
				}
			}
		}
	}
}
