/*
 * Static lookups that pass typeof(LocalizedStrings) to StringManager together with a numeric id
 * and the default text s.
 */
using TELTATRO.CoreKit;


namespace TELTATRO.LicensingKit
{
	internal abstract class LocalizedStrings : StringManager
	{
		public static string Get(int id, string s)
		{
			return StringManager.Get(typeof(LocalizedStrings), id, s);
		}


		public static string Get(StringList langs, int id, string s)
		{
			return StringManager.Get(langs, typeof(LocalizedStrings), id, s);
		}


		public static string GetSL(int id, string s)
		{
			return StringManager.GetSL(typeof(LocalizedStrings), id, s);
		}
	}
}
