// Stand-in for the maker's key signing and activation service: every key and code is refused, no server is called.
using System;
using System.Security.Cryptography;
using System.Text;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.LicensingKeyKit
{
	/// <summary>
	/// Checks signed licence keys and registration codes against a public key file. No key format and
	/// no signing key ship with the program, so every key and every code is refused.
	/// </summary>
	public class DsaKeyManager
	{
		public ExecContext ExecContext { get; set; }

		/// <summary>
		/// Always false: no key exists that verifies.
		/// </summary>
		public bool VerifyUserKey(IUrl publicKeyXml, string key)
		{
			return false;
		}

		/// <summary>
		/// A key that does not verify carries no end date: it ended long ago.
		/// </summary>
		public DateTime GetKeyEndDate(string key)
		{
			return DateTime.MinValue;
		}

		/// <summary>
		/// A key that does not verify grants no seats.
		/// </summary>
		public int GetUserCount(string key)
		{
			return 0;
		}

		/// <summary>
		/// The hash a registration code is bound to: the key, the address id and the e-mail.
		/// </summary>
		public string CreateRegistrationHash(string licKey, string ipId, string email)
		{
			using (SHA1 sha = SHA1.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(licKey + "\n" + ipId + "\n" + email));
				return BitConverter.ToString(hash).Replace("-", "");
			}
		}

		/// <summary>
		/// Always false: no registration code exists that verifies.
		/// </summary>
		public bool VerifyRegistrationCode(IUrl publicKeyXml, string code, string hash)
		{
			return false;
		}
	}

	/// <summary>
	/// Keys withdrawn from use. None is listed.
	/// </summary>
	public static class BlackList
	{
		public static bool IsBlacklisted(string key)
		{
			return false;
		}
	}
}
