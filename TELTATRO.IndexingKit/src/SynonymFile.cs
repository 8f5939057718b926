using System.IO;
using System.Text;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.IndexingBaseKit
{
	/// <summary>
	/// A synonym file (.mcsyns): directional synonyms (a word found also finds its synonym) and
	/// synonym groups (every word finds the others).
	/// </summary>
	public class SynonymFile
	{
		public static string Extension = "mcsyns";

		XmlDocument mDocument = new XmlDocument();

		public SynonymFile()
		{
			mDocument.LoadXml("<Synonyms><Directional /><Groups /></Synonyms>");
		}

		public XmlDocument Document => mDocument;

		public void Load(IUrl url)
		{
			XmlDocument doc = new XmlDocument();
			XmlDocumentWrapper.Load(doc, url);
			LoadDocument(doc);
		}

		public void LoadDocument(XmlDocument doc)
		{
			mDocument = doc;
		}

		public MemoryStream SaveToMemory(IUrl url)
		{
			return XmlDocumentWrapper.SaveToMemory(mDocument, Encoding.UTF8);
		}

		public void SaveTo(IUrl url)
		{
			using (MemoryStream ms = SaveToMemory(url))
				File.WriteAllBytes(url.ToFileSystemPath(), ms.ToArray());
		}
	}
}

namespace TELTATRO.IndexingKit
{
	/// <summary>
	/// The synonym file as the indexing side names it; the same file type.
	/// </summary>
	public class SynonymFile : TELTATRO.IndexingBaseKit.SynonymFile
	{
	}
}
