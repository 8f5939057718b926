/*
 * Each lookup passes this class's type to StringManager, so an id and its fallback text resolve
 * against this type's strings, optionally for the given languages.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.LiveHelpKeyGeneratorKit
{
	abstract class LocalizedStrings
		: StringManager
	{
		public static new string Get (int id, string s) { return StringManager.Get (typeof(LocalizedStrings), id, s); }
		public static new string Get (StringList langs, int id, string s) { return StringManager.Get (langs, typeof(LocalizedStrings), id, s); }
		public static new string GetSL (int id, string s) { return StringManager.GetSL (typeof(LocalizedStrings), id, s); }
	}
}
