using System;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// Asks and tells the user things in message boxes over an owner window. A message can be
	/// prepared with Format (or Message) and then shown by a call without text.
	/// </summary>
	public class UserAssistent
	{
		readonly Control mOwner;

		public UserAssistent(Control owner)
		{
			mOwner = owner;
		}

		/// <summary>
		/// The text the next call without text shows.
		/// </summary>
		public string Message { get; set; }

		public void Format(string fmt, params object[] args)
		{
			Message = args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
		}

		public void ReportException()
		{
			ReportException(Message);
		}

		public void ReportException(string msg)
		{
			Show(msg, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void ReportException(string msg, string caption)
		{
			Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void ReportWarning(string msg)
		{
			Show(msg, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public void ConfirmOK(string msg)
		{
			Show(msg, null, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public bool ConfirmOKCancel()
		{
			return Show(Message, null, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
		}

		public bool ConfirmYesNo()
		{
			return ConfirmYesNo(Message);
		}

		public bool ConfirmYesNo(string msg)
		{
			return Show(msg, null, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		/// Opens an address; one that can't be opened is reported, as the program reports its own.
		/// </summary>
		public void OpenUrl(IUrl url)
		{
			try
			{
				FileSystem.SendFile("open", url);
			}
			catch (Exception e)
			{
				ReportException(string.Format(S.Get(192, "Unable to open {0}{1}{1}{2}"), url, Environment.NewLine, e.Message));
			}
		}

		public DialogResult ConfirmYesNoCancel()
		{
			return Show(Message, null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		DialogResult Show(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Message = null;
			if (caption == null)
				caption = GlobalVariables.ProgramTitle;
			Control owner = mOwner == null ? null : mOwner.TopLevelControl ?? mOwner;
			if (owner != null && owner.IsHandleCreated && owner.Visible)
				return MessageBox.Show(owner, msg ?? "", caption, buttons, icon);
			return MessageBox.Show(msg ?? "", caption, buttons, icon);
		}
	}
}
