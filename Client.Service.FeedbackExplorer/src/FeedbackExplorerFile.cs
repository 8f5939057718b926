using System;
using System.IO;
using System.Text;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace Client.Service.FeedbackExplorer
{
	/// <summary>
	/// An XML file of the Feedback Server client: its document and where it was read from or saved
	/// to.
	/// </summary>
	public class FeedbackExplorerBaseFile
	{
		XmlDocument mDocument;

		public FeedbackExplorerBaseFile(string rootName)
		{
			mDocument = new XmlDocument();
			mDocument.AppendChild(mDocument.CreateElement(rootName));
		}

		public IUrl SourceUrl { get; set; }

		public XmlDocument Document
		{
			get { return mDocument; }
		}

		public XmlElement Root
		{
			get { return mDocument.DocumentElement; }
		}

		public void Load(IUrl url)
		{
			XmlDocument doc = new XmlDocument();
			XmlDocumentWrapper.Load(doc, url);
			LoadDocument(doc);
			SourceUrl = url;
		}

		/// <summary>
		/// Takes the document as the file's content; null (nothing downloaded) keeps an empty root.
		/// </summary>
		public void LoadDocument(XmlDocument doc)
		{
			if (doc != null && doc.DocumentElement != null)
				mDocument = doc;
			else
				mDocument.DocumentElement.RemoveAll();
		}

		public MemoryStream SaveToMemory(IUrl url)
		{
			return XmlDocumentWrapper.SaveToMemory(mDocument, Encoding.UTF8);
		}
	}

	/// <summary>
	/// A .fbconf connection file: the Feedback Server (LiveHelpServer) and the feedback key
	/// (LiveHelpKey) on its root, and the server's configuration of that key below.
	/// </summary>
	public class FeedbackExplorerFile : FeedbackExplorerBaseFile
	{
		public const string Extension = "fbconf";

		/// <summary>
		/// Where the service answers below the server's address.
		/// </summary>
		const string ServicePath = "/Service.FeedbackExplorer/";

		public FeedbackExplorerFile()
			: base("FeedbackConfiguration")
		{
		}

		/// <summary>
		/// The file the program works on: the one the Feedback Admin editor opened last.
		/// </summary>
		public static FeedbackExplorerFile CurrentFile { get; set; }

		/// <summary>
		/// The topic the embedded topic views fall back to when they have none of their own.
		/// </summary>
		public static string CurrentTopic { get; private set; }

		public static IUrl MyFeedbackExplorerPath
		{
			get { return new Url(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "My Feedback Explorer")); }
		}

		/// <summary>
		/// The version the server reported when the configuration was downloaded.
		/// </summary>
		public int ServerVersion { get; set; }

		public string LiveHelpKey
		{
			get { return Root.GetAttributeString("LiveHelpKey", ""); }
			set { Root.SetAttribute("LiveHelpKey", value); }
		}

		public string LiveHelpServer
		{
			get { return Root.GetAttributeString("LiveHelpServer", ""); }
			set { Root.SetAttribute("LiveHelpServer", value); }
		}

		public string LiveWebSite
		{
			get { return Root.GetAttributeString("LiveWebSite", ""); }
		}

		/// <summary>
		/// The address of a topic on the live help web site.
		/// </summary>
		public IUrl GetLiveWebSiteUrl(string topicPath)
		{
			return new Url(LiveWebSite.TrimEnd('/') + "/" + (topicPath ?? "").Replace('\\', '/').TrimStart('/'));
		}

		/// <summary>
		/// The service for calls that carry the key itself; https unless the server field names its
		/// own scheme.
		/// </summary>
		public IUrl CreateServiceUrlSecure()
		{
			return CreateServiceUrl("https://");
		}

		/// <summary>
		/// The service for calls that carry only encrypted ids; http unless the server field names
		/// its own scheme.
		/// </summary>
		public IUrl CreateServiceUrl()
		{
			return CreateServiceUrl("http://");
		}

		IUrl CreateServiceUrl(string scheme)
		{
			string server = LiveHelpServer.Trim().TrimEnd('/');
			if (server.IndexOf("://", StringComparison.Ordinal) < 0)
				server = scheme + server;
			return new Url(server + ServicePath);
		}

		/// <summary>
		/// Remembers in the settings where the file was saved last.
		/// </summary>
		public void SaveGlobalPath()
		{
			if (SourceUrl != null)
				Registry.Shared.Set("FeedbackExplorerFile", SourceUrl.ToFileSystemPath());
		}
	}
}
