/*
 * A wizard that hosts the license pages under fixed names and holds the shared flags those pages
 * set. Outside preview, init reads the stored key and registration code through
 * LicenseController.Registry, sets the license flags from that key, and fills PropertyBag from the
 * registry. Showing the dialog with a stored permanent key jumps straight to SelectMethod. Each
 * validated page saves into AcceptPropertyBag, and the registry is updated from it. Cancel asks
 * for confirmation when a license is held but registration has not finished.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;


namespace TELTATRO.LicensingKit
{
	public class EnterLicenseWizardDialog : WizardDialog
	{
		#region Variables

		/// <summary>
		/// This must be assigned before init: OnDialogInit, OnValidatePageInput and OnCancelDialog
		/// use it without a null check.
		/// </summary>
		protected LicenseController				mLicenseController;

		protected bool							mLicenseOK;

		protected bool							mNotForResaleLicense;
		
		protected bool							mSubscriptionLicense;

		protected bool							mRegistrationOK;
		protected bool							mInTrial;

		#endregion


		#region Properties

		public LicenseController				LicenseController
		{
			get { return mLicenseController; }
			set { mLicenseController = value; }
		}
		
		public bool InTrial
		{
			get { return mInTrial; }
			set { mInTrial = value; }
		}
		
		
		
		public bool LicenseOK
		{
			get { return mLicenseOK; }
			set { mLicenseOK = value; }
		}
		
		public bool SubscriptionLicense
		{
			get { return mSubscriptionLicense; }
			set { mSubscriptionLicense = value; }
		}

		public bool NotForResaleLicense
		{
			get { return mNotForResaleLicense; }
			set { mNotForResaleLicense = value; }
		}


		public bool RegistrationOK
		{
			get { return mRegistrationOK; }
			set { mRegistrationOK = value; }
		}

		#endregion


		#region Constructors / Destructors

		/// <summary>
		/// These page names are the targets for SetNextPage and SelectPage calls such as
		/// "SelectMethod" and "End".
		/// </summary>
		public EnterLicenseWizardDialog()
		{
			ShowCheckBox.Visible = false;
			AddPage(new EnterLicenseFrontPageDialogPage(), "FrontPage");
			AddPage(new EnterLicenseStartDialogPage(), "Start");
			AddPage(new EnterLicenseSelectMethodDialogPage(), "SelectMethod");
			AddPage(new EnterLicenseUserInfoDialogPage(), "UserInfo");
			AddPage(new EnterLicenseRegisterDialogPage(), "Register");
			AddPage(new EnterLicenseSkipDialogPage(), "Skip");
			AddPage(new EnterLicensePhoneDialogPage(), "Phone");
			AddPage(new EnterLicenseEndDialogPage(), "End");

			Url iconUrl = new Url("resources:Images/EnterLicenseWizardIcon.ico");
			WizardIcon = ExternalImageManager.Shared.GetImage(iconUrl);

			WizardHeading = string.Format( LocalizedStrings.Get(87, "Please register your copy of {0}"), TELTATRO.AppKit.Application.Shared.Title );
			WizardSubheading = "";
			FinishAction = null;

			Text = LocalizedStrings.Get(76, "Register Program");

			// AcceptPropertyBag is the same object as PropertyBag, so values loaded from the
			// registry and values saved on acceptance share one bag.
			PropertyBag = new PropertyBag(DialogPropertyPath.Delimiter);
			PropertyBag["ProductKey"] = GlobalVariables.ProgramTitle;
			AcceptPropertyBag = PropertyBag;
		}
		#endregion


		#region OnXXXX methods

		protected override void OnAfterGoNext(EventArgs e)
		{
		}


		protected override void OnAfterGoBack(EventArgs e)
		{
		}


		public override void OnValidatePageInput(Dialog sender, CancelEventArgs e)
		{
			base.OnValidatePageInput(sender, e);
			// If the base class or the page cancelled, nothing is saved or written.
			if (e.Cancel)
			{
				return;
			}
			sender.SaveToPropertyBag(AcceptPropertyBag);
			
			// Here the keys are bag names and the values are the controller's registry names, the
			// reverse of the dictionary built in OnDialogInit.
			Dictionary<String,String> keys = new Dictionary<String,String>();
			keys["LicenseKey"] = this.LicenseController.LicenseKeyName;
			keys["RegistrationCode"] = this.LicenseController.RegistrationCodeName;
			
			this.LicenseController.Registry.Set (AcceptPropertyBag, keys );
		}


		protected override void OnAcceptInput(EventArgs e)
		{
			base.OnAcceptInput (e);
		}


		protected override bool OnControlClicked(Control c)
		{
			if (c == AcceptButton)
			{
				// A "try" finish marks trial mode and closes with OK. Any other finish sets
				// mLicenseOK. Both paths then clear the history and select "End".
				if (FinishAction == "try")
				{
					mInTrial = true;
					CloseDialog(DialogResult.OK);
				}
				else
					mLicenseOK = true;

				ClearPageHistory();
				SetNextPage(null);

				FinishAction = null;
				SelectPage("End");
				OnUpdateUI(null);
				return true;
			}

			return base.OnControlClicked(c);
		}


		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);

			Text = string.Format( LocalizedStrings.Get (77, "Register {0}"), GlobalVariables.ProgramTitle );

			if (!PreviewMode)
			{

				// A missing entry reads as an empty string.
				String key = this.LicenseController.Registry.GetString( this.LicenseController.LicenseKeyName, "" );
				String oldreg = this.LicenseController.Registry.GetString( this.LicenseController.RegistrationCodeName, "" );

				// All three flags come from the stored key, so a fresh run starts with no license
				// when nothing is stored.
				mLicenseOK = LicenseController.VerifyUserKey(key);
				mNotForResaleLicense = LicenseController.IsNotForResaleKey(key);
				mSubscriptionLicense = LicenseController.IsSubscriptionKey(key);

				Dictionary<String,String> keys = new Dictionary<String,String> ();
				
				// Here the keys are registry names and the values are the names that pages use in
				// the bag.
				keys[this.LicenseController.LicenseKeyName] = "LicenseKey";
				keys[this.LicenseController.RegistrationCodeName] = "RegistrationCode";
				
				// When the controller uses a custom name, the standard name "LicenseKey" is also
				// paired with "LicenseKeyOld". For example, with LicenseKeyName "K2", "K2" maps to
				// "LicenseKey" and "LicenseKey" maps to "LicenseKeyOld".
				if ( this.LicenseController.LicenseKeyName != "LicenseKey" )
				{
					keys["LicenseKey"] = "LicenseKeyOld";
				}
				
				if ( this.LicenseController.RegistrationCodeName != "RegistrationCode" )
				{
					keys["RegistrationCode"] = "RegistrationCodeOld";
				}

				this.LicenseController.Registry.CopyToBag ( PropertyBag, keys );
			}
		}

		protected override void OnDialogVisible(EventArgs e)
		{
			base.OnDialogVisible(e);
			// Only a stored key that is valid and neither evaluation nor subscription skips ahead.
			// The other stored key types stay on the first page.
			if (mLicenseOK && !mNotForResaleLicense && !mSubscriptionLicense )
			{
				SetNextPage("SelectMethod");
				GoNext();
			}
		}


		protected override void OnUpdateUI(Control c)
		{
			base.OnUpdateUI(c);
		}

		protected override void OnCancelDialog(CancelEventArgs e)
		{
			// The prompt appears only when a valid key is held, registration has not finished and
			// the key is not an evaluation key; subscription keys still get it. Answering No sets
			// Cancel and skips the base handler.
			if ( ! mRegistrationOK && mLicenseOK && ! mNotForResaleLicense ) 
			{
				StringBuilder stringBuilder = new StringBuilder ();
				stringBuilder.AppendLine ( LocalizedStrings.Get (88, "Are you sure you want to cancel registration?") );
				stringBuilder.AppendLine ("");
				stringBuilder.Append ( mLicenseController.RegisterBenefits );
				
				UA.Message = stringBuilder.ToString ();
				bool res = UA.ConfirmYesNo();
				if ( !res )
				{
					e.Cancel = true;
					return;
				}
			}
			
			base.OnCancelDialog (e);
		}
		#endregion
	}
}
