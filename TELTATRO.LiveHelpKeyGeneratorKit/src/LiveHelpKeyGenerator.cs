/*
 * Builds a random 40-character lowercase key (four letters, a literal 1, three letters, then the
 * 32 hex digits of a fresh GUID) and passes it to LicenseKey.InjectDividers.
 */
using System;
using System.Text;
using TELTATRO.ActivationCommonKit;

namespace TELTATRO.LiveHelpKeyGeneratorKit
{
	public static class LiveHelpKeyGenerator
	{
		public static string GenerateKey()
		{
			StringBuilder builder = new StringBuilder();
			Guid guid = Guid.NewGuid();
			// The generator is seeded from a new GUID's hash, not the clock.
			Random r = new Random(guid.GetHashCode());
			// 26 * NextDouble() lies in [0, 26), so flooring after adding 65 gives 65–90, 'A' to
			// 'Z'; 0.5 gives 78, 'N'.
			for (int i = 0; i < 4; i++)
				builder.Append(Convert.ToChar(Convert.ToInt32(Math.Floor(26 * r.NextDouble() + 65))));

			builder.Append("1");

			for (int i = 0; i < 3; i++)
				builder.Append(Convert.ToChar(Convert.ToInt32(Math.Floor(26 * r.NextDouble() + 65))));

			string s = Guid.NewGuid().ToString().Replace("-", "");

			builder.Append(s);
			return LicenseKey.InjectDividers(builder.ToString().ToLower());
		}
	}
}
