/*
 * Decides at startup whether the program may run under a verified license key, an evaluation or
 * subscription key, or a time-limited trial, and then starts user-count monitoring. Start reads
 * the stored key, registration code and email from a "License" child registry, and works out the
 * trial days left from dates kept under the current user's hive. It then checks the key against
 * the configured public keys and may show prompts or the license wizard through RunDialog, after
 * which it re-reads the registry. Every verification helper sets the controller's ExecContext on
 * one shared DsaKeyManager before calling it. Once a key passes, StartSniffing gives the key and
 * its user count to a network sniffer and an internet sniffer, whose count-change events are
 * copied into fields here and raised again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.LicensingKeyKit;

namespace TELTATRO.LicensingKit
{
	////////////////////////////////////////////////////////////////////////////
	//
	// LicenseController class
	//
	////////////////////////////////////////////////////////////////////////////

	public class LicenseController : Controller, ILicenseController
	{
		public event EventHandler CurrentUserCountChanged;
		public event EventHandler CurrentTorbeTraUserCountChanged;
		public event EventHandler CurrentGlobalTorbeTraUserCountChanged;
		public event EventHandler CurrentGlobalUserCountChanged;

		/// <summary>
		/// Trial length in days; Start subtracts the elapsed whole days from it.
		/// </summary>
		private int mTrialLength = 20;
		/// <summary>
		/// Recomputed by Start on every run; -1 marks a trial that is over or cannot start.
		/// </summary>
		private int mTrialDaysLeft = 20;
		/// <summary>
		/// Added into the trial key name, so a different value gives a different name and therefore
		/// a separate trial start date.
		/// </summary>
		private int mTrialVersion = 2;
		/// <summary>
		/// Appended to the registry value names for the license key, the registration code and the
		/// trial key, so each key version keeps its own stored values.
		/// </summary>
		private string mKeyVersion = "";
		private string mTrialKey;
		private DsaKeyManager mKeyManager = new DsaKeyManager();
		private NetworkSniffer mNetworkSniffer = new NetworkSniffer();
		private InternetSniffer mInternetSniffer = new InternetSniffer();

		public string KeyVersion
		{
			get { return mKeyVersion; }
			set { mKeyVersion = value; }
		}

		public string LicenseKeyName
		{
			// For example, KeyVersion "5" gives "LicenseKey5", and the default empty version gives
			// "LicenseKey".
			get { return @"LicenseKey" + mKeyVersion; }
		}

		public string RegistrationCodeName
		{
			get { return @"RegistrationCode" + mKeyVersion; }
		}

		private string mECommercePage = "https://www.shop.example/addskutocart.aspx?sku=PFLDNEN0101N00";
		public string ECommercePage
		{
			get { return mECommercePage; }
			set { mECommercePage = value; }
		}

		private IUrl mPrivateKey;
		public IUrl PrivateKey
		{
			get { return mPrivateKey; }
			set { mPrivateKey = value; }
		}

		private string mRegisterBenefits;
		public string RegisterBenefits
		{
			get { return mRegisterBenefits; }
			set { mRegisterBenefits = value; }
		}

		private string mCustomerEmailBody;
		public string CustomerEmailBody
		{
			get { return mCustomerEmailBody; }
			set { mCustomerEmailBody = value; }
		}

		private string mCustomerEmailSubject;
		public string CustomerEmailSubject
		{
			get { return mCustomerEmailSubject; }
			set { mCustomerEmailSubject = value; }
		}

		private string mTrialLimitations;
		public string TrialLimitations
		{
			get { return mTrialLimitations; }
			set { mTrialLimitations = value; }
		}

		public int TrialLength
		{
			get { return mTrialLength; }
			set { mTrialLength = value; }
		}

		public int TrialDaysLeft
		{
			get { return mTrialDaysLeft; }
			set { mTrialDaysLeft = value; }
		}
		
		public int TrialVersion
		{
			get { return mTrialVersion; }
			set { mTrialVersion = value; }
		}

		private IUrl mPublicKey;
		public IUrl PublicKey
		{
			get { return mPublicKey; }
			set { mPublicKey = value; }
		}

		private IUrl mRegistrationPublicKey;
		public IUrl RegistrationPublicKey
		{
			get { return mRegistrationPublicKey; }
			set { mRegistrationPublicKey = value; }
		}

		private IUrl mNotForResalePublicKey;
		public IUrl NotForResalePublicKey
		{
			get { return mNotForResalePublicKey; }
			set { mNotForResalePublicKey = value; }
		}

		private IUrl mSubscriptionPublicKey;
		public IUrl SubscriptionPublicKey
		{
			get { return mSubscriptionPublicKey; }
			set { mSubscriptionPublicKey = value; }
		}

		/// <summary>
		/// Set from the argument to Start or RunDialog, and null when that argument is not a
		/// Control; used as the parent for prompts, the wizard and both sniffers.
		/// </summary>
		private Control mOwner;
		private IUrl mWizardIcon;

		public IUrl WizardIcon
		{
			get { return mWizardIcon; }
			set { mWizardIcon = value; }
		}

		/// <summary>
		/// Chosen by the constructor; mRegistry is created under it by Start when it has not been
		/// set.
		/// </summary>
		private Registry mParentRegistry;
		public Registry ParentRegistry
		{
			get { return mParentRegistry; }
			set { mParentRegistry = value; }
		}

		private Registry mRegistry;
		public Registry Registry
		{
			get { return mRegistry; }
			set { mRegistry = value; }
		}

		/// <summary>
		/// Becomes true only in Start, after a registration code verifies for a non-evaluation key,
		/// and nothing here resets it.
		/// </summary>
		private bool mIsRegistered;
		public bool IsRegistered
		{
			get { return mIsRegistered; }
		}

		private bool mInTrial;
		public bool InTrial
		{
			get { return mInTrial; }
		}

		private int mCurrentUserCount;
		public int CurrentUserCount
		{
			get { return mCurrentUserCount; }
		}

		/// <summary>
		/// Each read goes through GetMaxUserCount, which can also overwrite the network sniffer's
		/// limit.
		/// </summary>
		public int MaxUserCount
		{
			get { return GetMaxUserCount(); }
		}

		private int mCurrentTorbeTraUserCount;
		public int CurrentTorbeTraUserCount
		{
			get { return mCurrentTorbeTraUserCount; }
		}

		private int mCurrentGlobalUserCount;
		public int CurrentGlobalUserCount
		{
			get { return mCurrentGlobalUserCount; }
		}

		private int mCurrentGlobalTorbeTraUserCount;
		public int CurrentGlobalTorbeTraUserCount
		{
			get { return mCurrentGlobalTorbeTraUserCount; }
		}

		/// <summary>
		/// Returns an empty string when there is no internet sniffer.
		/// </summary>
		public string StartSniffCode
		{
			get
			{
				if (mInternetSniffer != null)
					return mInternetSniffer.StartSniffCode;
				return "";
			}
		}

		string mEnteredKey;
		public string EnteredKey
		{
			get { return mEnteredKey; }
			set { mEnteredKey = value; }
		}

		/// <summary>
		/// Forwards to the network sniffer and keeps no copy here.
		/// </summary>
		public int ListenPort
		{
			get { return mNetworkSniffer.ListenPort; }
			set { mNetworkSniffer.ListenPort = value; }
		}

		public LicenseController()
			: this(null)
		{ }

		/// <summary>
		/// A null root uses the shared registry, and any other root gets its own application
		/// registry. The not-for-resale public key defaults to a resource path that callers may
		/// replace.
		/// </summary>
		public LicenseController( string regroot )
		{
			if (regroot != null)
			{
				mParentRegistry = Registry.CreateApplicationRegistry(regroot);
			}
			else
			{
				mParentRegistry = Registry.Shared;
			}

			mNetworkSniffer.CurrentUserCountChanged += new EventHandler(mNetworkSniffer_CurrentUserCountChanged);
			mNetworkSniffer.CurrentTorbeTraUserCountChanged += new EventHandler(mNetworkSniffer_CurrentTorbeTraUserCountChanged);
			mInternetSniffer.CurrentUserCountChanged += new EventHandler(mInternetSniffer_CurrentUserCountChanged);
			mInternetSniffer.CurrentTorbeTraUserCountChanged += new EventHandler(mInternetSniffer_CurrentTorbeTraUserCountChanged);
			mNotForResalePublicKey = new Url("resources:License/NotForResale/Public.xml");
		}

		/// <summary>
		/// Shows the wizard modally and copies its trial choice back; returns true if the wizard
		/// accepted a license or the user chose the trial.
		/// </summary>
		public bool RunDialog(object refw)
		{
			mOwner = refw as Control;

			using (EnterLicenseWizardDialog dlg = new EnterLicenseWizardDialog())
			{
				dlg.LicenseController = this;

				if (mWizardIcon != null)
					dlg.WizardIcon = ExternalImageManager.Shared.GetImage(mWizardIcon);

				dlg.Run(mOwner);

				mInTrial = dlg.InTrial;
				return dlg.LicenseOK || dlg.InTrial;
			}
		}

		/// <summary>
		/// Each sniffer is shut down in its own try block, so an exception from the first cannot
		/// skip the second.
		/// </summary>
		public void Shutdown()
		{
			try
			{
				if (mNetworkSniffer != null)
					mNetworkSniffer.Shutdown();
			}
			catch (Exception)
			{
				// Eat the exception when shutting down.
			}

			try
			{
				if (mInternetSniffer != null)
					mInternetSniffer.Shutdown();
			}
			catch (Exception)
			{
				// Eat the exception when sutting down.
			}
		}

		/// <summary>
		/// Returns true when the program may go on running under a license or a trial, and false
		/// when it should not.
		/// </summary>
		public bool Start( object refw )
		{
			bool okActionsToFollow = false;

			mOwner = refw as Control;

			///////////////////////////////////////////////////////////////////
			// Check for license
			///////////////////////////////////////////////////////////////////

			if (mRegistry == null)
					mRegistry = new Registry(mParentRegistry, "License");

			string uiRegistrationCode = mRegistry.GetString(RegistrationCodeName, "");
			string uiKey = mRegistry.GetString(LicenseKeyName, "");
			string uiEmail = mRegistry.GetString("EmailAddress", "");

			// Passed into the registration check together with the key and the email.
			string ip = InternetSniffer.GetCurrentUserIPAddressId();

			if (String.IsNullOrEmpty(mCustomerEmailSubject))
				mCustomerEmailSubject = string.Format("{0} {1}", GlobalVariables.ProgramTitle, LocalizedStrings.Get(96, "Registration"));

			// The default body keeps a literal $$$LINK$$$ token in the link's href.
			if (String.IsNullOrEmpty(mCustomerEmailBody))
			{
				StringBuilder buf = new StringBuilder();
				buf.AppendLine(String.Format("<p><b><u>{0} {1}</u></b></p>", GlobalVariables.ProgramTitle, LocalizedStrings.Get(97, "Registration")));
				buf.AppendLine(String.Format("<p>{0}</p>", LocalizedStrings.Get(98, "Click the link below to complete the registration process.")));
				buf.AppendLine(String.Format("<p><a href='$$$LINK$$$'>{0}</a></p>", LocalizedStrings.Get(99, "Complete Registration")));
				mCustomerEmailBody = buf.ToString();
			}

			XmlDocument pub = new XmlDocument();
			pub.Load(mPublicKey.ToFileSystemPath());

			// The trial name comes from the public key XML's hash plus the trial version. For
			// example, a hash of 1000 with version 2 gives 1002, and with KeyVersion "5" the name
			// is "Trial_10025".
			int version = pub.OuterXml.GetHashCode() + mTrialVersion;
			mTrialKey = String.Format("Trial_{0}" + mKeyVersion, version);

			// Trial bookkeeping is stored under this path in the current user's hive, apart from
			// the License registry that holds the key.
			const string tag1 = @"Software/Microsoft/ImageLists";
			using (Registry r0 = new Registry(Microsoft.Win32.Registry.CurrentUser), r1 = new Registry(r0, tag1))
			{
				//
				// For a trial we need to start a different StartDate for the full version and the eval version,
				// because the expire dates are different.
				//
				string startStr = mTrialKey + @"_StartDate";
				string endedStr = startStr + @"_Ended";
				string lastStr = startStr + @"_Last";
				string sTime = r1.GetString(startStr, null);
				// On the first run no start date exists yet, so the current time is stored as the
				// trial start.
				if (sTime == null)
				{
					sTime = Value.GetStringValue(DateTime.Now);
					r1.Set(startStr, sTime);
				}

				// A start date that cannot be parsed becomes DateTime.MinValue, which makes the
				// elapsed span huge and the day count negative.
				DateTime startTime = Value.GetDateTimeValue(sTime, DateTime.MinValue);
				TimeSpan span = (DateTime.Now - startTime);

				// For example, a 20-day trial started 5.5 days ago gives TotalDays 5.5, truncated
				// to 5, so 15 days are left. A clock set before the release date forces -1.
				mTrialDaysLeft = mTrialLength - (int)span.TotalDays;
				if (DateTime.Now.CompareTo(GlobalVariables.ApplicationReleaseDate) < 0)
					mTrialDaysLeft = -1;

				// Record the smallest number of trial days in the last runs.  This keeps someone from playing
				// with their CLOCK backwards to get extra days.
				if (mTrialDaysLeft > 0)
				{
					// The default int.MaxValue keeps the first run from lowering the count. If the
					// last run stored 12 and 15 is computed now, 12 is kept.
					int lastTrialDaysLeft = r1.GetInt(lastStr, int.MaxValue);
					if (lastTrialDaysLeft < mTrialDaysLeft)
						mTrialDaysLeft = lastTrialDaysLeft;
				}
				// Stored even when the value is 0 or -1. Zero days left does not set the ended
				// flag, because only a negative count does.
				r1.Set(lastStr, mTrialDaysLeft);

				// Once you've run out of trial days, or run out of trial days in any run
				// after that, you can't run your trial anymore.
				if (mTrialDaysLeft < 0 || r1.GetBool(endedStr, false))
				{
					// This flag is sticky: once it is written, every later run gets -1, whatever
					// the clock says.
					r1.Set(endedStr, "true");
					mTrialDaysLeft = -1;
				}
			}

			// The email is lowercased before it goes into the first registration check.
			uiEmail = uiEmail.ToLower();

			// An empty key skips every check. A key can be both valid and an evaluation key,
			// because VerifyUserKey also accepts not-for-resale keys that have not expired.
			bool validKey = uiKey != "" && VerifyUserKey(uiKey);
			bool evalKey = uiKey != "" && IsNotForResaleKey(uiKey);
			bool subscriptionKey = uiKey != "" && IsSubscriptionKey(uiKey);
			// Both flags are cleared first, so that an early return below cannot leave stale
			// values from a previous run.
			mRegistry.Set("InTrial", false);
			mRegistry.Set("InEval", false);
			mEnteredKey = uiKey;

			if (validKey)
			{
				// Check to see if this version of the key has been 'blacklisted' due to it being used in warez versions
				if (BlackList.IsBlacklisted(uiKey))
				{
					UserAssistent assist = new UserAssistent(mOwner);
					assist.Format(LocalizedStrings.Get(78, "Your license key has been 'blacklisted'.\n\n{0} will now exit."), GlobalVariables.ProgramTitle);
					assist.ReportException();
					return false;
				}
				
				// Only a non-evaluation key with a stored code that verifies against the key, the
				// IP id and the email skips the wizard entirely. A valid key without such a code
				// goes on to the wizard unless one of the prompts below is declined.
				if (!evalKey && uiRegistrationCode != "" && VerifyRegistrationCode(uiRegistrationCode, uiKey, ip, uiEmail))
				{
					mIsRegistered = true;
					StartSniffing();
					return true;
				}

				// Answering No keeps running under the evaluation key; answering Yes falls through
				// to the wizard.
				if (evalKey)
				{
					DateTime endDate = GetKeyEndDate(uiKey);
					UserAssistent assist = new UserAssistent(mOwner);
					assist.Format(LocalizedStrings.Get(79, "Your Evaluation Key will expire on {0}.\n\nDo you want to enter or purchase another license key?"), endDate.ToLongDateString());

					okActionsToFollow = assist.ConfirmYesNo();
					if (!okActionsToFollow)
					{
						mRegistry.Set("InEval", evalKey);
						StartSniffing();
						return true;
					}
				}

				if (subscriptionKey)
				{
					DateTime endDate = GetKeyEndDate(uiKey);

					// Only keys ending within seven days prompt. For example, an end date 10 days
					// away gives no prompt and goes straight to the wizard, while 3 days away asks
					// first.
					if ((endDate - DateTime.Now).TotalDays < 7)
					{
						UserAssistent assist = new UserAssistent(mOwner);
						assist.Format(LocalizedStrings.Get(101, "Your Subscription Key will expire on {0}.\n\nDo you want to enter or purchase another license key?"), endDate.ToLongDateString());

						okActionsToFollow = assist.ConfirmYesNo();
						if (!okActionsToFollow)
						{
							StartSniffing();
							return true;
						}
					}
				}
			}
			if (!validKey)
			{
				// A key that fails VerifyUserKey but still has a valid not-for-resale signature is
				// an evaluation key that has expired or been flagged, so the user is told before
				// the wizard opens.
				if (evalKey)
				{
					UserAssistent assist = new UserAssistent(mOwner);
					assist.Format(LocalizedStrings.Get(80, "Your Evaluation Key has expired"), GlobalVariables.ProgramTitle);
					assist.ReportException();
				}
			}

			mInTrial = false;

			// When no email is stored, contact details are copied from the License registries of
			// the listed products under the same company. A product is used only if it has an
			// email address, and later products overwrite values copied from earlier ones.
			if (String.IsNullOrEmpty(uiEmail))
			{
				foreach (string product in new string[] {
				// Products
				"Analyzer", "Blaze", "Capture", "Contributor", "Draw", "Echo", "Equations", "Flare", "Mimic", "MovieSync", "SearchOptimizer", "XEdit", "XEditReview", "XEditContribute", "XEditDita", "TeamServer" })
				{
					using (Registry cu = new ReadOnlyRegistry(Microsoft.Win32.Registry.CurrentUser))
					{
						string path = new PropertyPath("Software", GlobalVariables.Company, product, "License").ToString();
						using (Registry reg = new ReadOnlyRegistry(cu, path))
						{
							// This is the email address they entered. It is not validated in any way.
							string value = reg.GetString("EmailAddress", null);
							if (value != null)
							{
								foreach (string prop in new string[] {
								// Well Known
								"Address1", "Address2", "City", "Country", "EmailAddress", "FirstName", "LastName", "MiddleInitial", "Phone", "State", "ZipCode" })
								{
									value = reg.GetString(prop, null);
									if (value != null)
									{
										mRegistry.Set(prop, value);
									}
								}
							}
						}
					}
				}
			}

			// Run our modal wizard dialog so that we can determine our trial status
			// The trial calculations are calculated above in the original Start code.
			RunDialog(refw);
			// The trial choice is published globally and saved before the trial shortcut returns.
			TELTATRO.CoreKit.GlobalVariables.InTrial = mInTrial;
			mRegistry.Set("InTrial", mInTrial);
			if (mInTrial)
				return true;


			// Read again because the wizard may have stored a new key or email.
			uiKey = mRegistry.GetString(LicenseKeyName, "");
			uiEmail = mRegistry.GetString("EmailAddress", "");
			bool okLicenseKey = uiKey != "" && VerifyUserKey(uiKey);

			if (okLicenseKey)
			{
				mEnteredKey = uiKey;
				evalKey = uiKey != "" && IsNotForResaleKey(uiKey);

				// Track usage
				mRegistry.Set("InEval", evalKey);

				uiRegistrationCode = mRegistry.GetString(RegistrationCodeName, "");
				// Here a failed registration check does not stop the run; a valid key still starts
				// sniffing and returns true, just unregistered.
				if (!evalKey && uiRegistrationCode != "" && VerifyRegistrationCode(uiRegistrationCode, uiKey, ip, uiEmail))
				{
					mIsRegistered = true;
				}
				StartSniffing();
			}
			return okLicenseKey;
		}

		/// <summary>
		/// Returns 0 without a key and 999 for keys starting with "X"; otherwise it asks the key
		/// manager and also pushes the count into the network sniffer. Needs mRegistry, which Start
		/// creates.
		/// </summary>
		protected int GetMaxUserCount()
		{
			string uiKey = mRegistry.GetString(LicenseKeyName, "");
			if (string.IsNullOrEmpty(uiKey))
				return 0;

			if (uiKey.StartsWith("X"))
				return 999;

			int maxUserCount = mNetworkSniffer.MaxUserCount = mKeyManager.GetUserCount(uiKey);
			return maxUserCount;
		}

		/// <summary>
		/// The network sniffer is configured and started first, and the internet sniffer then
		/// reuses its user key. The registration code is null when none is stored.
		/// </summary>
		protected void StartSniffing()
		{
			mNetworkSniffer.ExecContext = ExecContext;
			mNetworkSniffer.UserKey = mRegistry.GetString(LicenseKeyName, "");
			mNetworkSniffer.MaxUserCount = mKeyManager.GetUserCount(mNetworkSniffer.UserKey);
			mNetworkSniffer.Start(mOwner);

			mInternetSniffer.ExecContext = ExecContext;
			mInternetSniffer.UserKey = mNetworkSniffer.UserKey;
			mInternetSniffer.RegistrationCode = mRegistry.GetString(RegistrationCodeName, null);
			mInternetSniffer.MaxUserCount = mKeyManager.GetUserCount(mInternetSniffer.UserKey);
			mInternetSniffer.Start(mOwner);
		}

		/// <summary>
		/// Tries the main public key, then the subscription key, then the not-for-resale key. A
		/// subscription or not-for-resale key is accepted only while its end date has not passed,
		/// its per-key flag is unset and the clock is not before the release date; otherwise the
		/// flag is set and the key is rejected from then on.
		/// </summary>
		public bool VerifyUserKey(string uiKey)
		{
			if (uiKey == null)
				return false;

			mKeyManager.ExecContext = ExecContext;
			bool result = mKeyManager.VerifyUserKey(mPublicKey, uiKey);
			if (!result && mSubscriptionPublicKey != null)
			{
				result = mKeyManager.VerifyUserKey(mSubscriptionPublicKey, uiKey);
				if (result)
				{
					DateTime dt = mKeyManager.GetKeyEndDate(uiKey);
					using (Registry r0 = new Registry(Microsoft.Win32.Registry.CurrentUser), r1 = new Registry(r0, @"Software/Microsoft/ImageLists"))
					{
						// The different prefixes keep the subscription and not-for-resale flags
						// for the same key apart.
						string rek = "LaveS" + uiKey.GetHashCode();
						// All three conditions must hold for the key to be accepted; the empty
						// branch leaves the result true.
						if (dt.CompareTo(DateTime.Now) >= 0 && !r1.GetBool(rek, false) && DateTime.Now.CompareTo(GlobalVariables.ApplicationReleaseDate) >= 0)
						{
						}
						else
						{
							r1.Set(rek, "true");
							return false;
						}
					}
				}
			}
			if (!result)
			{
				result = mKeyManager.VerifyUserKey(mNotForResalePublicKey, uiKey);
				if (result)
				{
					DateTime dt = mKeyManager.GetKeyEndDate(uiKey);
					using (Registry r0 = new Registry(Microsoft.Win32.Registry.CurrentUser), r1 = new Registry(r0, @"Software/Microsoft/ImageLists"))
					{
						string rek = "Lave" + uiKey.GetHashCode();
						if (dt.CompareTo(DateTime.Now) >= 0 && !r1.GetBool(rek, false) && DateTime.Now.CompareTo(GlobalVariables.ApplicationReleaseDate) >= 0)
						{
						}
						else
						{
							r1.Set(rek, "true");
							return false;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Checks only the signature, with no date or flag test, so an expired evaluation key still
		/// returns true here, which is what lets Start report its expiry.
		/// </summary>
		public bool IsNotForResaleKey(string uiKey)
		{
			if (uiKey == null)
				return false;

			mKeyManager.ExecContext = ExecContext;
			return mKeyManager.VerifyUserKey(mNotForResalePublicKey, uiKey);
		}

		/// <summary>
		/// Returns false when no subscription public key is configured.
		/// </summary>
		public bool IsSubscriptionKey(string uiKey)
		{
			if (uiKey == null)
				return false;

			if (mSubscriptionPublicKey == null)
				return false;

			mKeyManager.ExecContext = ExecContext;
			return mKeyManager.VerifyUserKey(mSubscriptionPublicKey, uiKey);
		}

		/// <summary>
		/// A null key yields the current time, so a caller counting days to expiry gets about zero.
		/// </summary>
		public DateTime GetKeyEndDate(string uiKey)
		{
			if (uiKey == null)
				return DateTime.Now;

			mKeyManager.ExecContext = ExecContext;
			return mKeyManager.GetKeyEndDate(uiKey);
		}

		/// <summary>
		/// The first parameter is the registration code and licKey is the license key. A hash of
		/// the key, the IP id and the email is checked against the code with the registration
		/// public key.
		/// </summary>
		public bool VerifyRegistrationCode(string uiKey, string licKey, string ip, string email)
		{
			if (uiKey == null)
				return false;

			mKeyManager.ExecContext = ExecContext;
			string hashCode = mKeyManager.CreateRegistrationHash(licKey, ip, email);
			return mKeyManager.VerifyRegistrationCode(mRegistrationPublicKey, uiKey, hashCode);
		}

		/// <summary>
		/// The local count is also passed to the internet sniffer before this controller raises its
		/// own event.
		/// </summary>
		private void mNetworkSniffer_CurrentUserCountChanged(object sender, EventArgs e)
		{
			mCurrentUserCount = mNetworkSniffer.CurrentUserCount;

			if (mInternetSniffer != null)
				mInternetSniffer.CurrentLocalUserCount = mCurrentUserCount;

			if (CurrentUserCountChanged != null)
			{
				CurrentUserCountChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Copies the network sniffer's count and raises the matching event of this controller.
		/// </summary>
		private void mNetworkSniffer_CurrentTorbeTraUserCountChanged(object sender, EventArgs e)
		{
			mCurrentTorbeTraUserCount = mNetworkSniffer.CurrentTorbeTraUserCount;
			if (CurrentTorbeTraUserCountChanged != null)
			{
				CurrentTorbeTraUserCountChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Copies the internet sniffer's count into the global count and raises the matching event.
		/// </summary>
		private void mInternetSniffer_CurrentUserCountChanged(object sender, EventArgs e)
		{
			mCurrentGlobalUserCount = mInternetSniffer.CurrentUserCount;
			if (CurrentGlobalUserCountChanged != null)
			{
				CurrentGlobalUserCountChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Copies the internet sniffer's count into the global count and raises the matching event.
		/// </summary>
		private void mInternetSniffer_CurrentTorbeTraUserCountChanged(object sender, EventArgs e)
		{
			mCurrentGlobalTorbeTraUserCount = mInternetSniffer.CurrentTorbeTraUserCount;
			if (CurrentGlobalTorbeTraUserCountChanged != null)
			{
				CurrentGlobalTorbeTraUserCountChanged(this, new EventArgs());
			}
		}
	}
}
