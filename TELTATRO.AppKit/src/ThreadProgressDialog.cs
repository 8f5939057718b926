using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// Runs a background worker while a modal progress dialog shows. Run returns OK when the work
	/// completes, Cancel when the user cancelled it, and Abort when it failed; the failure is
	/// reported (ReportBackgroundThreadExceptions) and/or rethrown by Run (RethrowExceptions).
	/// </summary>
	public class ThreadProgressDialog : Dialog
	{
		readonly ProgressBar mProgress = new ProgressBar();
		readonly Label mStatus = new Label();
		readonly Button mCancelButton = new Button();
		readonly System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();
		BackgroundWorker mWorker;
		Exception mError;
		DateTime mStarted;
		bool mCompleted;

		public ThreadProgressDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ControlBox = false;
			ClientSize = new Size(360, 110);
			mStatus.SetBounds(12, 12, 336, 20);
			mProgress.SetBounds(12, 38, 336, 20);
			mProgress.Style = ProgressBarStyle.Marquee;
			mCancelButton.SetBounds(273, 72, 75, 25);
			mCancelButton.Name = "mCancel";
			Controls.AddRange(new Control[] { mStatus, mProgress, mCancelButton });
			CancelButton = mCancelButton;
			mTimer.Interval = 500;
			mTimer.Tick += delegate { mStatus.Text = string.Format(S.Get(511, "Elapsed: {0:0} s"), (DateTime.Now - mStarted).TotalSeconds); };
			EnableWhileBackgroundThreadRunningTimer = true;
			ReportBackgroundThreadExceptions = true;
		}

		public BackgroundWorker BackgroundWorker
		{
			get { return mWorker; }
			set { mWorker = value; }
		}

		/// <summary>
		/// While the work runs, a timer shows the time elapsed.
		/// </summary>
		public bool EnableWhileBackgroundThreadRunningTimer { get; set; }

		public bool ReportBackgroundThreadExceptions { get; set; }

		public bool RethrowExceptions { get; set; }

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			if (string.IsNullOrEmpty(Text))
				Text = S.Get(512, "Working...");
			mCancelButton.Text = SharedStrings.DialogCancel;
		}

		public new DialogResult Run(IWin32Window owner)
		{
			mError = null;
			mCompleted = false;
			mWorker.ProgressChanged += Worker_ProgressChanged;
			mWorker.RunWorkerCompleted += Worker_RunWorkerCompleted;
			DialogResult result;
			try
			{
				result = base.Run(owner);
			}
			finally
			{
				mTimer.Stop();
				mWorker.ProgressChanged -= Worker_ProgressChanged;
				mWorker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
			}
			if (mError != null)
			{
				if (ReportBackgroundThreadExceptions)
					new UserAssistent(owner as Control).ReportException(mError.Message);
				if (RethrowExceptions)
					throw mError;
				return DialogResult.Abort;
			}
			return result;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			mStarted = DateTime.Now;
			if (EnableWhileBackgroundThreadRunningTimer)
				mTimer.Start();
			if (mWorker.IsBusy)
				return;
			// The worker reports through the synchronization context it starts under; this
			// thread's window context brings its reports to the dialog whatever the caller's is.
			SynchronizationContext context = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			try
			{
				mWorker.RunWorkerAsync();
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(context);
			}
		}

		void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.ProgressPercentage > 0)
			{
				mProgress.Style = ProgressBarStyle.Continuous;
				mProgress.Value = Math.Min(100, e.ProgressPercentage);
			}
			if (e.UserState is string)
			{
				mTimer.Stop();
				mStatus.Text = (string)e.UserState;
			}
		}

		void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			mCompleted = true;
			mError = e.Error;
			if (e.Error != null)
				CloseDialog(DialogResult.Abort);
			else
				CloseDialog(e.Cancelled ? DialogResult.Cancel : DialogResult.OK);
		}

		protected override bool OnControlClicked(Control c)
		{
			if (c == mCancelButton)
			{
				if (mWorker.WorkerSupportsCancellation && mWorker.IsBusy)
				{
					mCancelButton.Enabled = false;
					mWorker.CancelAsync();
				}
				else if (!mWorker.IsBusy)
					CloseDialog(DialogResult.Cancel);
				return true;
			}
			return base.OnControlClicked(c);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The dialog stays until the worker has finished, so a cancel waits for the worker
			// to stop.
			if (!mCompleted && mWorker != null && mWorker.IsBusy)
			{
				if (mWorker.WorkerSupportsCancellation)
					mWorker.CancelAsync();
				e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				mTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
