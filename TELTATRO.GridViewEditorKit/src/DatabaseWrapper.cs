using System;
using System.ComponentModel;
using System.Xml;
using TELTATRO.AppKit;

namespace TELTATRO.SqlKit
{
	/// <summary>
	/// A database a GridViewEditor edits: Search returns the matching items as an XML document
	/// (root attributes FullCount and Count, one child element per item), Upload stores an edited
	/// search result back, Empty deletes every item.
	/// </summary>
	public interface IDatabaseWrapper : IDisposable
	{
		void Connect();
		XmlDocument Search(string filter);
		void Upload(XmlDocument document);
		void Empty();
	}

	/// <summary>
	/// Uploads a document to its database off the UI thread.
	/// </summary>
	public class UploadBackgroundWorker : CustomBackgroundWorker
	{
		readonly IDatabaseWrapper mDatabaseWrapper;
		readonly XmlDocument mDocument;

		public UploadBackgroundWorker(ExecContext context, IDatabaseWrapper wrapper, XmlDocument document)
			: base(context)
		{
			mDatabaseWrapper = wrapper;
			mDocument = document;
		}

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			base.OnDoWork(e);
			mDatabaseWrapper.Upload(mDocument);
		}
	}
}
