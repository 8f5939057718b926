using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;

namespace Client.Service.FeedbackExplorer
{
	/// <summary>
	/// A dialog of labelled text fields with OK and Cancel below them.
	/// </summary>
	public class FieldsDialog : Dialog
	{
		readonly Button mOK = new Button();
		readonly Button mCancel = new Button();
		int mNextTop = 12;

		public FieldsDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			mOK.Name = "mOK";
			mCancel.Name = "mCancel";
			Controls.Add(mOK);
			Controls.Add(mCancel);
			AcceptButton = mOK;
			CancelButton = mCancel;
		}

		/// <summary>
		/// Adds a label and a text box under the fields added before.
		/// </summary>
		protected TextBox AddField(Label label)
		{
			TextBox box = new TextBox();
			label.SetBounds(12, mNextTop + 3, 110, 20);
			box.SetBounds(126, mNextTop, 250, 20);
			mNextTop += 30;
			Controls.Add(label);
			Controls.Add(box);
			mOK.SetBounds(220, mNextTop + 8, 75, 25);
			mCancel.SetBounds(301, mNextTop + 8, 75, 25);
			ClientSize = new Size(388, mNextTop + 45);
			return box;
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			mOK.Text = SharedStrings.DialogOK;
			mCancel.Text = SharedStrings.DialogCancel;
		}
	}

	/// <summary>
	/// Asks for the Feedback Server and the feedback key of a new connection file.
	/// </summary>
	public class NewFileDialog : FieldsDialog
	{
		readonly Label mServerLabel = new Label();
		readonly Label mKeyLabel = new Label();
		readonly TextBox mServer;
		readonly TextBox mKey;

		public NewFileDialog()
		{
			mServer = AddField(mServerLabel);
			mKey = AddField(mKeyLabel);
		}

		public string Server
		{
			get { return mServer.Text.Trim(); }
		}

		public string Key
		{
			get { return mKey.Text.Trim(); }
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			Text = S.Get(1, "New Feedback Connection");
			mServerLabel.Text = S.Get(2, "Feedback Server:");
			mKeyLabel.Text = S.Get(3, "Feedback Key:");
		}

		protected override void OnValidateInput(CancelEventArgs e)
		{
			base.OnValidateInput(e);
			if (!ValidateNonEmpty(mServer, S.Get(4, "The Feedback Server")) || !ValidateNonEmpty(mKey, S.Get(5, "The Feedback Key")))
				e.Cancel = true;
		}
	}

	/// <summary>
	/// Asks for the password of a Feedback Server.
	/// </summary>
	public class EnterPasswordDialog : FieldsDialog
	{
		readonly Label mPasswordLabel = new Label();
		readonly TextBox mPassword;

		public EnterPasswordDialog()
		{
			mPassword = AddField(mPasswordLabel);
			mPassword.UseSystemPasswordChar = true;
		}

		public string Password
		{
			get { return mPassword.Text; }
		}

		/// <summary>
		/// Each time it asks, the password box is empty and has the focus.
		/// </summary>
		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			mPassword.Clear();
			mPassword.Focus();
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			Text = S.Get(6, "Enter server password");
			mPasswordLabel.Text = S.Get(7, "Password:");
		}
	}
}
