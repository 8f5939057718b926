using System;
using TELTATRO.CoreKit;
using TELTATRO.LicensingKit;
using TELTATRO.LicensingKeyKit;
using TELTATRO.AppKit;

namespace TELTATRO.LiveHelpKeyGeneratorKit
{
	/// <summary>
	/// Verifies Live Help keys. Old signed keys are checked against signing keys here, and newer
	/// keys are handed to the shared licence controller.
	/// </summary>
	public class LiveHelpLicenseController : Controller
	{
		private IUrl mPublicKey;
		/// <summary>The URL of the signing key to verify an eval Live Help key with</summary>
		private IUrl mLiveHelpEvalPublicKey;

		private bool mIsTorbeTraMode;

		public IUrl PublicKey
		{
			get { return mPublicKey; }
			set { mPublicKey = value; }
		}

		public IUrl LiveHelpEvalPublicKey
		{
			get { return mLiveHelpEvalPublicKey; }
			set { mLiveHelpEvalPublicKey = value; }
		}

		private ILicenseController mLicenseController;
		public ILicenseController LicenseController
		{
			get
			{
				// Created on first use. When an application exists, its shared controller is
				// reused, and created there if absent, so every caller works with the same
				// instance.
				if (mLicenseController == null)
				{
					if (Application.Shared == null)
						mLicenseController = new LicenseController(null);
					else
					{
						if (Application.Shared.LicenseController == null)
							Application.Shared.LicenseController = new LicenseController(null);
						mLicenseController = Application.Shared.LicenseController;
					}
				}
				return mLicenseController;
			}
		}

		private DsaKeyManager mKeyManager = new DsaKeyManager();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="isTorbeTraMode">Whether or not this controller is to verify a TorbeTra product</param>
		public LiveHelpLicenseController(string server, bool isTorbeTraMode)
		{
			// The mode chooses the signing key for full keys only. The evaluation signing key is
			// the same in both modes.
			if (isTorbeTraMode)
				mPublicKey = new Url("resources:License/LiveHelpService/Public.xml");
			else
				mPublicKey = new Url("resources:License/FeedbackServiceServer/Public.xml");
			mLiveHelpEvalPublicKey = new Url("resources:License/LiveHelpEval/Public.xml");
			mIsTorbeTraMode = isTorbeTraMode;
		}

		/// <summary>
		/// <para>Verifies the given key</para>
		/// </summary>
		/// <param name="uiKey">The key to verify</param>
		/// <returns><c>true</c> if the key is valid or <c>false</c> if not</returns>
		public bool VerifyUserKey(string uiKey)
		{
			bool dummy = false;
			return VerifyUserKey(uiKey, out dummy);
		}

		/// <summary>
		/// <para>Verifies the given key</para>
		/// </summary>
		/// <param name="uiKey">The key to verify</param>
		/// <param name="isEvalKey">Whether or noth the given key is an evaluation key</param>
		/// <returns><c>true</c> if the key is valid or <c>false</c> if not</returns>
		public bool VerifyUserKey(string uiKey, out bool isEvalKey)
		{
			isEvalKey = false;

			if (String.IsNullOrEmpty(uiKey))
				return false;

			if (LicenseController.IsOldKeyType(uiKey))
			{
				// The execution context is copied in before every key manager call, so the manager
				// always runs with this controller's current context.
				mKeyManager.ExecContext = ExecContext;

				//Try to verify the key with the default server's public key
				bool result = mKeyManager.VerifyUserKey(mPublicKey, uiKey);
				// The full signing key is tried first, so a key that verifies under both signing
				// keys counts as a full key and is never checked for expiry.
				if (!result)
				{
					//Try to verify the key with the eval server's public key next
					result = mKeyManager.VerifyUserKey(mLiveHelpEvalPublicKey, uiKey);
					if (result)
					{
						isEvalKey = true;
						//Get the end date of the licensed product and check to see if it's still useable
						if (mKeyManager.GetKeyEndDate(uiKey) <= DateTime.Now)
							return false;
					}
				}
				return result;
			}
			else
			{
				isEvalKey = LicenseController.IsEvaluationKey(uiKey);
				// For newer keys, the evaluation flag and validity are worked out separately. The
				// flag can be true for a key that fails verification.
				return LicenseController.VerifyLiveHelpKey(uiKey, mIsTorbeTraMode);
			}
		}

		public bool IsLiveHelpEvalKey(string uiKey)
		{
			if (String.IsNullOrEmpty(uiKey))
				return false;

			if (LicenseController.IsOldKeyType(uiKey))
			{
				mKeyManager.ExecContext = ExecContext;
				return mKeyManager.VerifyUserKey(mLiveHelpEvalPublicKey, uiKey);
			}
			else
				return LicenseController.IsEvaluationKey(uiKey);
		}

		public DateTime GetKeyEndDate(string uiKey)
		{
			// Empty and newer-type keys have no end date here, so the current time is returned.
			if (String.IsNullOrEmpty(uiKey) || !LicenseController.IsOldKeyType(uiKey))
				return DateTime.Now;

			mKeyManager.ExecContext = ExecContext;
			return mKeyManager.GetKeyEndDate(uiKey);
		}
	}
}
