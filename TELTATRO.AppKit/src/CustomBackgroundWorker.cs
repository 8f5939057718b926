using System;
using System.ComponentModel;
using System.Threading;
using System.Xml;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// What the background jobs an editor or a dialog starts share.
	/// </summary>
	public class ExecContext
	{
		/// <summary>
		/// Debug > Slow down threads: each background job waits a while before its work starts.
		/// </summary>
		public static bool SlowDownThreads { get; set; }
	}

	/// <summary>
	/// A background job that reports progress and can be cancelled. Subclasses do their work in
	/// OnDoWork after calling the base.
	/// </summary>
	public class CustomBackgroundWorker : BackgroundWorker
	{
		public CustomBackgroundWorker(ExecContext context)
		{
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
		}

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			if (ExecContext.SlowDownThreads)
				Thread.Sleep(3000);
			base.OnDoWork(e);
		}
	}

	/// <summary>
	/// A background job whose result is an XML document.
	/// </summary>
	public class OpenXmlDocumentCustomBackgroundWorker : CustomBackgroundWorker
	{
		public OpenXmlDocumentCustomBackgroundWorker(ExecContext context)
			: base(context)
		{
		}

		public XmlDocument Document { get; protected set; }
	}
}
