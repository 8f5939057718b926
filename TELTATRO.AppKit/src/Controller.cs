// Part of the key-check stand-in (TELTATRO.LicensingKeyKit): IsOldKeyType, IsEvaluationKey and VerifyLiveHelpKey give fixed answers.
namespace TELTATRO.AppKit
{
	/// <summary>
	/// Base of the application's controllers: it carries the context their background work runs in.
	/// It knows only signed (old-type) licence keys and no activation service, so it takes every key
	/// for old-type, none for an evaluation key, and verifies no Live Help key.
	/// </summary>
	public class Controller
	{
		public ExecContext ExecContext { get; set; }

		public virtual bool IsOldKeyType(string key)
		{
			return true;
		}

		public virtual bool IsEvaluationKey(string key)
		{
			return false;
		}

		public virtual bool VerifyLiveHelpKey(string key, bool isTorbeTraMode)
		{
			return false;
		}
	}
}
