using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// Where a background job comes from: the control (editor or dialog) that started it.
	/// </summary>
	public class ExecContext
	{
		readonly Control mOwner;

		public ExecContext(Control owner)
		{
			mOwner = owner;
		}

		public Control Owner
		{
			get { return mOwner; }
		}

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
		readonly ExecContext mExecContext;

		public CustomBackgroundWorker(ExecContext context)
		{
			mExecContext = context;
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
		}

		public ExecContext ExecContext
		{
			get { return mExecContext; }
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
