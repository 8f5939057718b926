/*
 * First input page of the license wizard: the user types a key or buys one through
 * PurchaseLicenseDialog, and moving forward runs the key through the wizard's LicenseController. A
 * key that fails verification blocks navigation. Evaluation (not-for-resale) and subscription keys
 * show their end date and need OK to proceed. Any ordinary valid key passes without a prompt.
 * Accepted keys are saved into the root dialog's AcceptPropertyBag, and LicenseOK is set on the
 * wizard.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;


namespace TELTATRO.LicensingKit
{
	public class EnterLicenseStartDialogPage : Dialog
	{
		System.ComponentModel.IContainer components;
		Label label4;
		/// <summary>
		/// The key entry box; validation reads its value through GetControlString, and the purchase
		/// flow writes into it.
		/// </summary>
		TextBox sync_LicenseKey;
		Label label1;
		Button mPurchase;
		Label label2;


		public EnterLicenseWizardDialog
			EnterLicenseWizardDialog
		{
			get { return (EnterLicenseWizardDialog)WizardDialog; }
		}

		public EnterLicenseStartDialogPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only label4 and mPurchase are localized here; label1 and label2 keep their designer
		/// text.
		/// </summary>
		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			label4.Text = LocalizedStrings.Get(30, "License Code:");
			mPurchase.Text = LocalizedStrings.Get (73, "Purchase License...");
		}


		protected override bool OnControlClicked(Control c)
		{
			#region mPurchase
			if (c == mPurchase)
			{
				// In preview the click is swallowed without opening the purchase dialog.
				if (RootDialog.PreviewMode)
				{
					return true;
				}
				
				// The using block disposes the purchase dialog once Run returns, whatever the
				// result.
				using (PurchaseLicenseDialog dialog = new PurchaseLicenseDialog ())
				{
					dialog.LicenseController = EnterLicenseWizardDialog.LicenseController;
					dialog.PropertyBag = RootDialog.PropertyBag;
					DialogResult result = dialog.Run (this);
					
					if (result == DialogResult.OK)
					{
						// The key box is filled only on OK. OnUpdateUI is then called by hand,
						// because setting Text in code is not treated as a user edit here.
						sync_LicenseKey.Text = dialog.License;
						OnUpdateUI (sync_LicenseKey);
					}
				}

				// Returning true marks the click as handled, so the base class does not process
				// mPurchase.
				return true;
			}
			#endregion	
			
			return base.OnControlClicked(c);
		}


		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (!PreviewMode)
			{
				WizardDialog.WizardSubheading = LocalizedStrings.Get(68, "Enter license code");
				
				WizardDialog.SetNextPage("SelectMethod");
				WizardDialog.MakeCancelButtonCancelButton();

			}
			// Focus goes to the key box on every activation, preview included.
			sync_LicenseKey.Select();
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
		}

		protected override void OnDialogVisible(EventArgs e)
		{
			base.OnDialogVisible(e);
		}

		protected override void OnSelectedIndexChanged(Control c)
		{
			base.OnSelectedIndexChanged(c);
		}

		protected override void OnUpdateUI(Control c)
		{
			base.OnUpdateUI(c);
		}

		protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			// Going back skips key checks, so an empty or bad key never traps the user on this
			// page.
			if (WizardDialog.IsGoingBack)
			{
				base.OnValidateInput (e);
				return;
			}
			
			string key = GetControlString(sync_LicenseKey);
			if (!EnterLicenseWizardDialog.LicenseController.VerifyUserKey(key))
			{
				UA.Format(LocalizedStrings.Get(69, "Please enter a valid license key"));
				UA.ReportException();
				ShowValidationError(sync_LicenseKey);
				e.Cancel = true;
				return;
			}
			// Both flags are reset before the key is classified, so a key entered earlier cannot
			// leave a stale type behind.
			EnterLicenseWizardDialog.NotForResaleLicense = false;
			EnterLicenseWizardDialog.SubscriptionLicense = false;
			// The evaluation check comes first, so a key that reports both types takes this branch
			// only. On Cancel, navigation stops but NotForResaleLicense stays true and LicenseOK
			// is left unchanged.
			if ( EnterLicenseWizardDialog.LicenseController.IsNotForResaleKey(key) )
			{
				DateTime expirationDate = EnterLicenseWizardDialog.LicenseController.GetKeyEndDate(key);
				string expirationString = expirationDate.ToLongDateString();
				UA.Format (LocalizedStrings.Get (70, "You have entered an Evaluation Key.\n\nThis key is for training and review purposes only.\n\nThe key will expire on {0}."), expirationString);
				bool ok = UA.ConfirmOKCancel();
				e.Cancel = ! ok;
				EnterLicenseWizardDialog.NotForResaleLicense = true;
				if ( ok )
				{
					SaveToPropertyBag(RootDialog.AcceptPropertyBag);
					EnterLicenseWizardDialog.LicenseOK = true;
				}
				
				// Unlike the ordinary path, both typed-key branches return without calling
				// base.OnValidateInput.
				return;

			}
			if (EnterLicenseWizardDialog.LicenseController.IsSubscriptionKey (key) )
			{
				DateTime expirationDate = EnterLicenseWizardDialog.LicenseController.GetKeyEndDate(key);
				string expirationString = expirationDate.ToLongDateString();
				UA.Format (LocalizedStrings.Get (62, "You have entered a Subscription Key.\n\nThe key will expire on {0}."), expirationString);
				bool ok = UA.ConfirmOKCancel();
				e.Cancel = ! ok;
				EnterLicenseWizardDialog.SubscriptionLicense = true;
				if ( ok )
				{
					SaveToPropertyBag(RootDialog.AcceptPropertyBag);
					EnterLicenseWizardDialog.LicenseOK = true;
				}
				
				return;
				
			}
			// Ordinary valid key: it is saved and accepted without any confirmation.
			SaveToPropertyBag(RootDialog.AcceptPropertyBag);
			EnterLicenseWizardDialog.LicenseOK = true;
			base.OnValidateInput (e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label4 = new System.Windows.Forms.Label();
			this.sync_LicenseKey = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mPurchase = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 47);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(75, 13);
			this.label4.TabIndex = 21;
			this.label4.Text = "License Code:";
			// 
			// sync_LicenseKey
			// 
			this.sync_LicenseKey.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sync_LicenseKey.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 )));
			this.sync_LicenseKey.Location = new System.Drawing.Point(13, 71);
			this.sync_LicenseKey.Name = "sync_LicenseKey";
			this.sync_LicenseKey.Size = new System.Drawing.Size(623, 20);
			this.sync_LicenseKey.TabIndex = 22;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(383, 13);
			this.label1.TabIndex = 23;
			this.label1.Text = "Enter the license code or copy and paste it from the download notification email:";
			// 
			// mPurchase
			// 
			this.mPurchase.Location = new System.Drawing.Point(13, 150);
			this.mPurchase.Name = "mPurchase";
			this.mPurchase.Size = new System.Drawing.Size(168, 23);
			this.mPurchase.TabIndex = 24;
			this.mPurchase.Text = "Purchase License...";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 125);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(530, 13);
			this.label2.TabIndex = 25;
			this.label2.Text = "If you do not have a license code, click the button below and purchase one direct" +
"ly from store.example.";
			// 
			// EnterLicenseStartDialogPage
			// 
			this.ClientSize = new System.Drawing.Size( 663, 216 );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.mPurchase );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.sync_LicenseKey );
			this.Controls.Add( this.label4 );
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size( 579, 230 );
			this.Name = "EnterLicenseStartDialogPage";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Start";
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion


	}
}
