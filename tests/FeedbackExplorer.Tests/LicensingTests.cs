/*
 * Tests the licensing wizard, live-help key generation and key verification. Each wizard test
 * first makes sure a shared application object exists, then builds a fresh controller whose
 * registry is a "License" key beneath its parent registry. The first test stores a key before the
 * wizard reads it, then checks how the Skip page depends on the trial days left. The second test
 * fills the UserInfo page, runs the wizard modally, and reads the customer details back from the
 * registry.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.LicensingKit;
using TELTATRO.LiveHelpKeyGeneratorKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class LicensingTests
	{
		/// <summary>
		/// Every wizard test gets its controller here, so all of them read and write the same
		/// registry key.
		/// </summary>
		static LicenseController NewController()
		{
			LicenseController lc = new LicenseController("FeedbackExplorerLicensingTests");
			lc.SubscriptionPublicKey = new Url("resources:License/Subscription/Public.xml");
			lc.Registry = new Registry(lc.ParentRegistry, "License");
			return lc;
		}

		[Fact]
		public void WizardFindsTheStoredKeyInvalidAndRefusesAnEndedTrial()
		{
			// Dialogs need a shared application object, which is created only if no earlier test
			// made one.
			if (TELTATRO.AppKit.Application.Shared == null)
				new TELTATRO.AppKit.Application();
			LicenseController lc = NewController();
			// The key is stored before the dialog gets the controller, so EnsureDialogInit finds
			// it, copies it into PropertyBag and does not accept it.
			lc.Registry.Set(lc.LicenseKeyName, "ABCDE-FGHIJ-KLMNO");
			using (EnterLicenseWizardDialog dlg = new EnterLicenseWizardDialog())
			{
				dlg.LicenseController = lc;
				dlg.EnsureDialogInit();
				Assert.False(dlg.LicenseOK);
				Assert.False(dlg.NotForResaleLicense || dlg.SubscriptionLicense);
				Assert.Equal("ABCDE-FGHIJ-KLMNO", dlg.PropertyBag["LicenseKey"]);

				// With 0 trial days left, Skip offers no finish action and disables the accept
				// button; with 5 days left the finish action becomes "try".
				lc.TrialDaysLeft = 0;
				dlg.SelectPage("Skip");
				Assert.Null(dlg.FinishAction);
				Assert.False(((System.Windows.Forms.Control)dlg.AcceptButton).Enabled);
				lc.TrialDaysLeft = 5;
				dlg.SelectPage("Skip");
				Assert.Equal("try", dlg.FinishAction);
			}
		}

		/// <summary>
		/// Run modally the wizard's pages take input, and the customer details of the UserInfo
		/// page reach the registry beside the renamed key.
		/// </summary>
		[Fact]
		public void ModalWizardPagesAreUsableAndStoreTheCustomerDetails()
		{
			if (TELTATRO.AppKit.Application.Shared == null)
				new TELTATRO.AppKit.Application();
			LicenseController lc = NewController();
			// The key version is added to the value name, so the key is stored as "LicenseKeyV4".
			lc.KeyVersion = "V4";
			using (EnterLicenseWizardDialog dlg = new EnterLicenseWizardDialog())
			{
				dlg.LicenseController = lc;
				// The UserInfo page is found as the parent of its email field and is initialised
				// by itself, so its fields can be filled before the wizard is shown.
				TELTATRO.AppKit.Dialog info = (TELTATRO.AppKit.Dialog)dlg.Controls.Find("sync_EmailAddress", true)[0].Parent;
				info.EnsureDialogInit();
				info.Controls["sync_EmailAddress"].Text = "ann@example.org";
				info.Controls["sync_FirstName"].Text = "Ann";
				dlg.PropertyBag["LicenseKey"] = "ABCDE-FGHIJ";
				dlg.OnValidatePageInput(info, new CancelEventArgs());

				bool enabled = false;
				// BeginInvoke posts the check to run after the Shown event, once the modal loop is
				// running; closing the dialog lets ShowDialog return.
				dlg.Shown += delegate
				{
					dlg.BeginInvoke((MethodInvoker)delegate
					{
						enabled = dlg.CurrentPage.Enabled;
						dlg.Close();
					});
				};
				dlg.ShowDialog();
				Assert.True(enabled);
			}
			Assert.Equal("ann@example.org", lc.Registry.GetString("EmailAddress", ""));
			Assert.Equal("Ann", lc.Registry.GetString("FirstName", ""));
			Assert.Equal("ABCDE-FGHIJ", lc.Registry.GetString("LicenseKeyV4", ""));
		}

		[Fact]
		public void GeneratedLiveHelpKeyHasItsFormatAndIsRefused()
		{
			string key = LiveHelpKeyGenerator.GenerateKey();
			// Eight groups of five lowercase letters or digits, joined by hyphens; without the
			// hyphens the 40 characters are four letters, "1", three letters and 32 hex digits.
			Assert.Matches("^([a-z0-9]{5}-){7}[a-z0-9]{5}\\Z", key);
			Assert.Matches("^[a-z]{4}1[a-z]{3}[0-9a-f]{32}\\Z", key.Replace("-", ""));
			Assert.NotEqual(key, LiveHelpKeyGenerator.GenerateKey());

			LiveHelpLicenseController lh = new LiveHelpLicenseController(null, false);
			bool eval;
			Assert.False(lh.VerifyUserKey(key, out eval));
			Assert.False(eval);
			Assert.False(lh.IsLiveHelpEvalKey(key));
			Assert.False(new LiveHelpLicenseController(null, true).VerifyUserKey("ABCDE-FGHIJ-KLMNO"));
		}
	}
}
