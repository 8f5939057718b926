/*
 * Final page of the license wizard. When it is activated outside preview mode, it tells the owning
 * EnterLicenseWizardDialog that both the license and the registration succeeded, removes any
 * following page, disables Back and turns Cancel into Close. The congratulation label is refreshed
 * on every activation.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;


namespace TELTATRO.LicensingKit
{
	public class EnterLicenseEndDialogPage : Dialog
	{
		System.ComponentModel.IContainer components;
		Label mLabel;

		#region Dispose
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
		#endregion
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mLabel
			// 
			this.mLabel.AutoSize = true;
			this.mLabel.Location = new System.Drawing.Point(24, 25);
			this.mLabel.Name = "mLabel";
			this.mLabel.Size = new System.Drawing.Size(28, 13);
			this.mLabel.TabIndex = 24;
			this.mLabel.Text = "xxxxx";
			// 
			// EnterLicenseEndDialogPage
			// 
			this.ClientSize = new System.Drawing.Size( 485, 172 );
			this.Controls.Add( this.mLabel );
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size( 434, 176 );
			this.Name = "EnterLicenseEndDialogPage";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Start";
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion


		/// <summary>
		/// A C# cast: it throws InvalidCastException if the page is hosted by a wizard of another
		/// type, and gives null when WizardDialog is null.
		/// </summary>
		protected EnterLicenseWizardDialog EnterLicenseWizardDialog
		{
			get { return (EnterLicenseWizardDialog)WizardDialog; }
		}

		public EnterLicenseEndDialogPage()
		{
			InitializeComponent();
		}


		protected override bool OnControlClicked(Control c)
		{
			return base.OnControlClicked(c);
		}


		protected override void OnDialogActivated(EventArgs e)
		{
			base.OnDialogActivated(e);
			if (!PreviewMode)
			{
				WizardDialog.WizardHeading = LocalizedStrings.Get (65, "Registration complete");
				WizardDialog.WizardSubheading = "";
				// A null next page leaves the wizard with no step after this one.
				WizardDialog.SetNextPage(null);
				// These flags are read by the wizard's OnCancelDialog, where RegistrationOK being
				// true suppresses the "cancel registration?" prompt.
				EnterLicenseWizardDialog.LicenseOK = true;
				EnterLicenseWizardDialog.RegistrationOK = true;
				WizardDialog.BackButton.Enabled = false;
				WizardDialog.MakeCancelButtonCloseButton();
			}

			// This sits outside the PreviewMode guard, so preview also shows the message, with {0}
			// replaced by the program title.
			mLabel.Text = String.Format ( LocalizedStrings.Get (86, "Congratulations! You have successfully registered {0}"), GlobalVariables.ProgramTitle);
				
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
			base.OnValidateInput (e);
		}
	}
}
