using System;
using System.Text.RegularExpressions;
using TELTATRO.CoreKit;
using TELTATRO.LicensingKit;
using TELTATRO.LiveHelpKeyGeneratorKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class LicensingTests
	{
		static LicenseController NewController()
		{
			LicenseController lc = new LicenseController("FeedbackExplorerLicensingTests");
			lc.SubscriptionPublicKey = new Url("resources:License/Subscription/Public.xml");
			lc.Registry = new Registry(lc.ParentRegistry, "License");
			return lc;
		}

		[Fact]
		public void ControllerRefusesEveryKeyAndCode()
		{
			LicenseController lc = NewController();
			foreach (string key in new[] { "ABCDE-FGHIJ-KLMNO", "X0000-00000", "" })
			{
				Assert.False(lc.VerifyUserKey(key));
				Assert.False(lc.IsNotForResaleKey(key));
				Assert.False(lc.IsSubscriptionKey(key));
				Assert.True(lc.GetKeyEndDate(key) < DateTime.Now);
				Assert.False(lc.VerifyRegistrationCode("CODE", key, "10.0.0.1", "a@b.c"));
			}
			Assert.False(lc.VerifyUserKey(null));
		}

		[Fact]
		public void WizardFindsTheStoredKeyInvalidAndRefusesAnEndedTrial()
		{
			if (TELTATRO.AppKit.Application.Shared == null)
				new TELTATRO.AppKit.Application();
			LicenseController lc = NewController();
			lc.Registry.Set(lc.LicenseKeyName, "ABCDE-FGHIJ-KLMNO");
			using (EnterLicenseWizardDialog dlg = new EnterLicenseWizardDialog())
			{
				dlg.LicenseController = lc;
				dlg.EnsureDialogInit();
				Assert.False(dlg.LicenseOK);
				Assert.False(dlg.NotForResaleLicense || dlg.SubscriptionLicense);
				Assert.Equal("ABCDE-FGHIJ-KLMNO", dlg.PropertyBag["LicenseKey"]);

				lc.TrialDaysLeft = 0;
				dlg.SelectPage("Skip");
				Assert.Null(dlg.FinishAction);
				Assert.False(((System.Windows.Forms.Control)dlg.AcceptButton).Enabled);
				lc.TrialDaysLeft = 5;
				dlg.SelectPage("Skip");
				Assert.Equal("try", dlg.FinishAction);
			}
		}

		[Fact]
		public void GeneratedLiveHelpKeyHasItsFormatAndIsRefused()
		{
			string key = LiveHelpKeyGenerator.GenerateKey();
			Assert.Matches("^([a-z0-9]{5}-){7}[a-z0-9]{5}$", key);
			Assert.Matches("^[a-z]{4}1[a-z]{3}[0-9a-f]{32}$", key.Replace("-", ""));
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
