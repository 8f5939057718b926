/*
 * Pages of a license registration wizard, plus a separate purchase dialog. Every page derives from
 * EnterLicenseDialogPage, whose activation resets Cancel and turns Finish off. Each subclass calls
 * base first and then, outside preview mode, sets the subheading and names the next page by a
 * string. The front page leads to the trial or to key entry, and the method page leads to phone or
 * to user details. The register pages check the code against the license key and e-mail in the
 * root dialog's accept property bag before the wizard may go on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.LicensingKeyKit;

namespace TELTATRO.LicensingKit
{
	/// <summary>
	/// A page of the registration wizard. Finish stays off unless the page allows it (the trial).
	/// </summary>
	public class EnterLicenseDialogPage : Dialog
	{
		/// <summary>
		/// The cast throws InvalidCastException when the page is hosted by a wizard of another
		/// type.
		/// </summary>
		protected EnterLicenseWizardDialog EnterLicenseWizardDialog
		{
			get { return (EnterLicenseWizardDialog)WizardDialog; }
		}

		protected LicenseController LicenseController
		{
			get { return EnterLicenseWizardDialog.LicenseController; }
		}

		/// <summary>
		/// The left margin is fixed at 12 pixels, so callers give only the vertical position.
		/// </summary>
		protected Label AddLabel(string text, int y)
		{
			Label label = new Label();
			label.SetBounds(12, y, 520, 40);
			label.Text = text;
			Controls.Add(label);
			return label;
		}

		/// <summary>
		/// Returns the same control typed as T, so callers can keep it or set more properties, as
		/// the user info page does with Width.
		/// </summary>
		protected T Add<T>(T c, string name, string text, int y) where T : Control
		{
			c.Name = name;
			c.Text = text;
			c.SetBounds(12, y, 400, 22);
			Controls.Add(c);
			return c;
		}

		/// <summary>
		/// A null action clears FinishAction and disables the accept button; any other action
		/// enables it. The button is touched only when AcceptButton is a Control.
		/// </summary>
		protected void SetFinish(string action)
		{
			WizardDialog.FinishAction = action;
			Control finish = WizardDialog.AcceptButton as Control;
			if (finish != null)
				finish.Enabled = action != null;
		}

		protected override void OnDialogActivated(EventArgs e)
		{
			// Subclasses call this before their own code, so every page starts with Finish off and
			// only the trial page turns it back on.
			base.OnDialogActivated(e);
			if (!PreviewMode)
			{
				WizardDialog.MakeCancelButtonCancelButton();
				SetFinish(null);
			}
		}
	}

	/// <summary>
	/// First page: enter a license code, or try the program while trial days are left.
	/// </summary>
	public class EnterLicenseFrontPageDialogPage : EnterLicenseDialogPage
	{
		RadioButton mEnterKey;
		RadioButton mTry;

		public EnterLicenseFrontPageDialogPage()
		{
			// The license code option is checked by default.
			mEnterKey = Add(new RadioButton(), "mEnterKey", LocalizedStrings.Get(110, "I have a license code"), 20);
			mTry = Add(new RadioButton(), "mTry", LocalizedStrings.Get(111, "I want to try the program"), 50);
			mEnterKey.Checked = true;
		}

		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (PreviewMode)
				return;
			WizardDialog.WizardSubheading = LocalizedStrings.Get(112, "Welcome");
			// With zero or fewer trial days the try option is disabled and the choice is forced
			// back to the key, so the next page can't become Skip.
			mTry.Enabled = LicenseController.TrialDaysLeft > 0;
			if (!mTry.Enabled)
				mEnterKey.Checked = true;
			// Called directly so the next page matches the current choice at once, without waiting
			// for a control to change.
			OnUpdateUI(null);
		}

		protected override void OnUpdateUI(Control c)
		{
			base.OnUpdateUI(c);
			// Sets the next page only while this page is current, so it never redirects the wizard
			// from another page or in preview.
			if (WizardDialog != null && WizardDialog.CurrentPage == this && !PreviewMode)
				WizardDialog.SetNextPage(mTry.Checked ? "Skip" : "Start");
		}
	}

	/// <summary>
	/// Trial page: Finish starts the trial while trial days are left; afterwards the trial is refused.
	/// </summary>
	public class EnterLicenseSkipDialogPage : EnterLicenseDialogPage
	{
		Label mLabel;

		public EnterLicenseSkipDialogPage()
		{
			mLabel = AddLabel("", 20);
		}

		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (PreviewMode)
				return;
			int days = LicenseController.TrialDaysLeft;
			WizardDialog.WizardSubheading = LocalizedStrings.Get(113, "Trial");
			// There is no next page: this page ends the wizard only through Finish.
			WizardDialog.SetNextPage(null);
			if (days > 0)
			{
				// For example, 5 days gives "5 days are left…" followed by the TrialLimitations
				// text, and Finish is enabled with the action "try". With no days left Finish
				// stays off, as the base class left it.
				mLabel.Text = string.Format(LocalizedStrings.Get(114, "{0} days are left in your trial. Click Finish to start it.\n\n{1}"), days, LicenseController.TrialLimitations);
				SetFinish("try");
			}
			else
				mLabel.Text = LocalizedStrings.Get(115, "Your trial period has ended. Please enter or purchase a license code.");
		}
	}

	/// <summary>
	/// Registration method: by e-mail (user details, then the code from the e-mail) or by phone.
	/// </summary>
	public class EnterLicenseSelectMethodDialogPage : EnterLicenseDialogPage
	{
		RadioButton mEmail;
		RadioButton mPhone;

		public EnterLicenseSelectMethodDialogPage()
		{
			mEmail = Add(new RadioButton(), "mEmail", LocalizedStrings.Get(116, "Register by e-mail"), 20);
			mPhone = Add(new RadioButton(), "mPhone", LocalizedStrings.Get(117, "Register by phone"), 50);
			mEmail.Checked = true;
		}

		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (!PreviewMode)
			{
				WizardDialog.WizardSubheading = LocalizedStrings.Get(118, "Select a registration method");
				OnUpdateUI(null);
			}
		}

		protected override void OnUpdateUI(Control c)
		{
			base.OnUpdateUI(c);
			if (WizardDialog != null && WizardDialog.CurrentPage == this && !PreviewMode)
				WizardDialog.SetNextPage(mPhone.Checked ? "Phone" : "UserInfo");
		}
	}

	/// <summary>
	/// The customer's details; the wizard stores them in the registry.
	/// </summary>
	public class EnterLicenseUserInfoDialogPage : EnterLicenseDialogPage
	{
		TextBox sync_EmailAddress;

		public EnterLicenseUserInfoDialogPage()
		{
			// The two arrays run in parallel: index i gives the row at y 12 + 30·i and the label
			// string 120 + i. For example, i = 2 is EmailAddress, with its label at y 74, its box
			// at y 72 and the string 122.
			string[] names = { "FirstName", "LastName", "EmailAddress", "Phone", "Country" };
			string[] texts = { "First name:", "Last name:", "E-mail address:", "Phone:", "Country:" };
			for (int i = 0; i < names.Length; i++)
			{
				// The label is narrowed to 110 pixels so that it ends before the box at x 130.
				Add(new Label(), "label" + i, LocalizedStrings.Get(120 + i, texts[i]), 14 + 30 * i).Width = 110;
				TextBox box = Add(new TextBox(), "sync_" + names[i], "", 12 + 30 * i);
				box.Left = 130;
				if (names[i] == "EmailAddress")
					sync_EmailAddress = box;
			}
		}

		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (!PreviewMode)
			{
				WizardDialog.WizardSubheading = LocalizedStrings.Get(119, "Enter your details");
				WizardDialog.SetNextPage("Register");
			}
		}

		protected override void OnValidateInput(CancelEventArgs e)
		{
			// Skipped when going back, so the user can leave the page with an invalid address.
			// Otherwise an invalid address cancels the move, and the base validation still runs.
			if (!WizardDialog.IsGoingBack && !ValidateEmailAddress(sync_EmailAddress, false, LocalizedStrings.Get(122, "E-mail address")))
				e.Cancel = true;
			base.OnValidateInput(e);
		}
	}

	/// <summary>
	/// Takes the registration code sent for the key, this machine's address id and the e-mail; a code
	/// that does not verify is refused.
	/// </summary>
	public class EnterLicenseRegisterDialogPage : EnterLicenseDialogPage
	{
		protected Label mLabel;
		TextBox sync_RegistrationCode;

		public EnterLicenseRegisterDialogPage()
		{
			mLabel = AddLabel(LocalizedStrings.Get(125, "Enter the registration code you received by e-mail:"), 20);
			sync_RegistrationCode = Add(new TextBox(), "sync_RegistrationCode", "", 70);
		}

		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (!PreviewMode)
			{
				WizardDialog.WizardSubheading = LocalizedStrings.Get(126, "Enter registration code");
				WizardDialog.SetNextPage("End");
			}
		}

		protected override void OnValidateInput(CancelEventArgs e)
		{
			if (!WizardDialog.IsGoingBack)
			{
				// Convert.ToString turns a missing value into an empty string. The e-mail is
				// lowercased, so the check does not depend on the letter case that was typed.
				PropertyBag bag = RootDialog.AcceptPropertyBag;
				string key = Convert.ToString(bag["LicenseKey"]);
				string email = Convert.ToString(bag["EmailAddress"]).ToLower();
				string code = GetControlString(sync_RegistrationCode);
				// On failure the message is formatted and reported, the field is flagged, and the
				// method returns early, so the base validation is skipped.
				if (!LicenseController.VerifyRegistrationCode(code, key, InternetSniffer.GetCurrentUserIPAddressId(), email))
				{
					UA.Format(LocalizedStrings.Get(127, "Please enter a valid registration code"));
					UA.ReportException();
					ShowValidationError(sync_RegistrationCode);
					e.Cancel = true;
					return;
				}
			}
			base.OnValidateInput(e);
		}
	}

	/// <summary>
	/// Registration by phone: the user reads out the key and address id and types in the code given.
	/// </summary>
	public class EnterLicensePhoneDialogPage : EnterLicenseRegisterDialogPage
	{
		protected override void OnDialogActivated(EventArgs e)
		{
			// Reuses the register page's validation and its End next page; only the instruction
			// changes, filled with the license key and this machine's address id.
			base.OnDialogActivated(e);
			if (!PreviewMode)
				mLabel.Text = string.Format(LocalizedStrings.Get(128, "Give your license code {0} and the id {1} by phone, then enter the registration code you receive:"), Convert.ToString(RootDialog.AcceptPropertyBag["LicenseKey"]), InternetSniffer.GetCurrentUserIPAddressId());
		}
	}

	/// <summary>
	/// Buying a license: opens the shop page; the user pastes the license code from the order e-mail.
	/// </summary>
	public class PurchaseLicenseDialog : Dialog
	{
		LinkLabel mShop;
		TextBox mLicense;

		public PurchaseLicenseDialog()
		{
			Text = LocalizedStrings.Get(73, "Purchase License...");
			ClientSize = new Size(440, 140);
			mShop = new LinkLabel();
			mShop.Name = "mShop";
			mShop.SetBounds(12, 12, 400, 20);
			mShop.Text = LocalizedStrings.Get(129, "Open the store page");
			mLicense = new TextBox();
			mLicense.SetBounds(12, 50, 410, 22);
			Button ok = new Button();
			ok.Name = "mOK";
			ok.Text = SharedStrings.DialogOK;
			ok.SetBounds(260, 100, 75, 25);
			Button cancel = new Button();
			cancel.Name = "mCancel";
			cancel.Text = SharedStrings.DialogCancel;
			cancel.SetBounds(345, 100, 75, 25);
			Controls.AddRange(new Control[] { mShop, mLicense, ok, cancel });
			// Enter presses OK and Escape presses Cancel.
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// Must be set before the link is clicked, since OnControlClicked reads ECommercePage from
		/// it.
		/// </summary>
		public LicenseController LicenseController { get; set; }

		/// <summary>
		/// The license code the user entered.
		/// </summary>
		public string License
		{
			// Trimmed so that spaces around a pasted code are dropped.
			get { return mLicense.Text.Trim(); }
		}

		protected override bool OnControlClicked(Control c)
		{
			// A click on the link is handled here and returns true; clicks on other controls go to
			// the base class.
			if (c == mShop)
			{
				UA.OpenUrl(new Url(LicenseController.ECommercePage));
				return true;
			}
			return base.OnControlClicked(c);
		}
	}
}
