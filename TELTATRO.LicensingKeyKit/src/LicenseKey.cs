// Stand-in for the maker's key signing and activation service: every key and code is refused, no server is called.
using System;
using System.Text;

namespace TELTATRO.ActivationCommonKit
{
	/// <summary>
	/// Activation-style licence keys: letters and hex digits in groups of five, joined by '-'.
	/// </summary>
	public static class LicenseKey
	{
		const char Divider = '-';
		const int GroupLength = 5;

		/// <summary>
		/// Removes any dividers, then puts one between every group of five characters.
		/// </summary>
		public static string InjectDividers(string key)
		{
			string plain = key.Replace(Divider.ToString(), "");
			StringBuilder buf = new StringBuilder();
			for (int i = 0; i < plain.Length; i++)
			{
				if (i > 0 && i % GroupLength == 0)
					buf.Append(Divider);
				buf.Append(plain[i]);
			}
			return buf.ToString();
		}
	}
}
