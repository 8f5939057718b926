/*
 * Shows one registered page at a time in a host panel, while the header, button bar and dialog
 * stay the same. The state shared by the methods is the current page name, the pending next name
 * and a stack of pages left through Next. SetNextPage enables Next. GoNext validates the shown
 * page, pushes its name and shows the pending page. GoBack validates with IsGoingBack set, then
 * pops and shows the previous page. SelectPage clears the pending name, so each newly shown page
 * needs SetNextPage before Next works again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// A dialog that shows one named page at a time under a heading, with Back, Next, Finish and
	/// Cancel. A page names the page Next goes to (SetNextPage); Back returns along the pages
	/// visited.
	/// </summary>
	public class WizardDialog : Dialog
	{
		readonly Panel mHeader = new Panel();
		readonly PictureBox mIcon = new PictureBox();
		readonly Label mHeading = new Label();
		readonly Label mSubheading = new Label();
		readonly Panel mHost = new Panel();
		readonly Panel mButtons = new Panel();
		readonly CheckBox mShowCheckBox = new CheckBox();
		readonly Button mBack = new Button();
		readonly Button mNext = new Button();
		readonly Button mFinish = new Button();
		readonly Button mCancel = new Button();
		/// <summary>
		/// CurrentPage and SelectPage index this dictionary directly, so an unregistered name
		/// throws KeyNotFoundException.
		/// </summary>
		readonly Dictionary<string, Dialog> mPages = new Dictionary<string, Dialog>();
		/// <summary>
		/// Names of pages left through Next, with the most recent on top; only GoBack pops it and
		/// ClearPageHistory empties it.
		/// </summary>
		readonly Stack<string> mHistory = new Stack<string>();
		string mCurrent;
		string mNextPage;
		/// <summary>
		/// Remembers which label the Cancel button shows, so a later InitLocalizedStrings keeps
		/// "Close" instead of resetting it to Cancel.
		/// </summary>
		bool mCancelIsClose;

		public WizardDialog()
		{
			ClientSize = new Size(560, 420);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			mHeader.Dock = DockStyle.Top;
			mHeader.Height = 64;
			mHeader.BackColor = SystemColors.Window;
			mIcon.SetBounds(8, 8, 48, 48);
			mIcon.SizeMode = PictureBoxSizeMode.Zoom;
			mHeading.SetBounds(64, 10, 480, 20);
			mHeading.Font = new Font(Font, FontStyle.Bold);
			mSubheading.SetBounds(80, 34, 464, 20);
			mHeader.Controls.AddRange(new Control[] { mIcon, mHeading, mSubheading });
			mHost.Dock = DockStyle.Fill;
			mButtons.Dock = DockStyle.Bottom;
			mButtons.Size = new Size(ClientSize.Width, 44);
			mShowCheckBox.SetBounds(8, 12, 200, 20);
			mBack.SetBounds(212, 10, 80, 25);
			mNext.SetBounds(294, 10, 80, 25);
			mFinish.SetBounds(380, 10, 80, 25);
			mCancel.SetBounds(468, 10, 80, 25);
			mButtons.Controls.AddRange(new Control[] { mShowCheckBox, mBack, mNext, mFinish, mCancel });
			foreach (Button button in new Button[] { mBack, mNext, mFinish, mCancel })
				button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			// The fill panel is added first so that the header and button bar, added later, dock
			// first and the host takes only the space left between them.
			Controls.Add(mHost);
			Controls.Add(mButtons);
			Controls.Add(mHeader);
			AcceptButton = mFinish;
			CancelButton = mCancel;
		}

		public CheckBox ShowCheckBox => mShowCheckBox;
		public Button BackButton => mBack;

		public Image WizardIcon
		{
			get { return mIcon.Image; }
			set { mIcon.Image = value; }
		}

		public string WizardHeading
		{
			get { return mHeading.Text; }
			set { mHeading.Text = value; }
		}

		public string WizardSubheading
		{
			get { return mSubheading.Text; }
			set { mSubheading.Text = value; }
		}

		/// <summary>
		/// What Finish does, as the pages set it (for example "try").
		/// </summary>
		public string FinishAction { get; set; }

		/// <summary>
		/// True while Back is leaving a page.
		/// </summary>
		public bool IsGoingBack { get; private set; }

		public Dialog CurrentPage => mCurrent == null ? null : mPages[mCurrent];

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			mBack.Text = S.Get(521, "< &Back");
			mNext.Text = S.Get(522, "&Next >");
			mFinish.Text = S.Get(523, "&Finish");
			mCancel.Text = mCancelIsClose ? S.Get(524, "Close") : SharedStrings.DialogCancel;
		}

		public void AddPage(Dialog page, string name)
		{
			// The wizard widens to its widest page.
			if (page.ClientSize.Width > mHost.Width)
				Width += page.ClientSize.Width - mHost.Width;
			page.InitAsPage();
			page.Visible = false;
			mPages[name] = page;
			mHost.Controls.Add(page);
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
			// With no page chosen yet, the first control in the host that is a registered page is
			// shown, normally the first page added.
			if (mCurrent == null)
			{
				foreach (Control c in mHost.Controls)
				{
					foreach (KeyValuePair<string, Dialog> pair in mPages)
						if (pair.Value == c)
						{
							SelectPage(pair.Key);
							return;
						}
				}
			}
		}

		/// <summary>
		/// Shows the named page without recording the way back.
		/// </summary>
		public void SelectPage(string name)
		{
			Dialog page = mPages[name];
			if (mCurrent != null)
				mPages[mCurrent].Visible = false;
			mCurrent = name;
			// Next stays disabled on the new page until SetNextPage names its successor.
			mNextPage = null;
			page.Visible = true;
			page.ActivatePage();
			UpdateButtons();
		}

		public void SetNextPage(string name)
		{
			mNextPage = name;
			UpdateButtons();
		}

		public void ClearPageHistory()
		{
			mHistory.Clear();
			UpdateButtons();
		}

		void UpdateButtons()
		{
			mNext.Enabled = mNextPage != null;
			mBack.Enabled = mHistory.Count > 0;
		}

		/// <summary>
		/// Validates the page, then goes to the page it named.
		/// </summary>
		public void GoNext()
		{
			if (mNextPage == null || !ValidateCurrent())
				return;
			// The current name is pushed only after validation passes, so a rejected Next leaves
			// both the history and the shown page unchanged.
			mHistory.Push(mCurrent);
			SelectPage(mNextPage);
			OnAfterGoNext(EventArgs.Empty);
		}

		public void GoBack()
		{
			if (mHistory.Count == 0)
				return;
			// The flag is visible to the page's validation, so that check can treat Back
			// differently from Next. The finally block clears it even when validation throws.
			IsGoingBack = true;
			try
			{
				// Returning here skips both the pop and OnAfterGoBack, so a rejected Back changes
				// nothing.
				if (!ValidateCurrent())
					return;
				SelectPage(mHistory.Pop());
			}
			finally
			{
				IsGoingBack = false;
			}
			OnAfterGoBack(EventArgs.Empty);
		}

		bool ValidateCurrent()
		{
			// Without a shown page nothing cancels, so validation passes.
			CancelEventArgs e = new CancelEventArgs();
			if (CurrentPage != null)
				OnValidatePageInput(CurrentPage, e);
			return !e.Cancel;
		}

		/// <summary>
		/// Checks a page's input before the wizard leaves it; e.Cancel keeps the page.
		/// </summary>
		public virtual void OnValidatePageInput(Dialog sender, CancelEventArgs e)
		{
			sender.ValidatePage(e);
		}

		protected virtual void OnAfterGoNext(EventArgs e)
		{
		}

		protected virtual void OnAfterGoBack(EventArgs e)
		{
		}

		public void MakeCancelButtonCancelButton()
		{
			// The flag is set before the text so later localization keeps this choice.
			mCancelIsClose = false;
			mCancel.Text = SharedStrings.DialogCancel;
		}

		public void MakeCancelButtonCloseButton()
		{
			mCancelIsClose = true;
			mCancel.Text = S.Get(524, "Close");
		}

		protected override bool OnControlClicked(Control c)
		{
			if (c == mNext)
			{
				GoNext();
				return true;
			}
			if (c == mBack)
			{
				GoBack();
				return true;
			}
			return base.OnControlClicked(c);
		}

		/// <summary>
		/// Finish takes the shown page's input only.
		/// </summary>
		internal override List<Dialog> GetAcceptPages()
		{
			List<Dialog> list = new List<Dialog>();
			if (CurrentPage != null)
				list.Add(CurrentPage);
			return list;
		}
	}
}
