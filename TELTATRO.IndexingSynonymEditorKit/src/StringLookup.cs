/*
 * Looks up this kit's localized strings by forwarding each call to StringManager with
 * typeof(StringLookup), the numeric id and the given text; one overload also passes a language
 * list.
 */
namespace TELTATRO.IndexingSynonymEditorKit {
	using TELTATRO.CoreKit;



	internal abstract class StringLookup : StringManager {
		public static string Get(int id, string s) { return StringManager.Get(typeof (StringLookup),id,s); }
		public static string Get(StringList langs, int id, string s) { return (StringManager.Get(langs, typeof(StringLookup),id,s) ); }
		public static string GetSL(int id, string s) { return (StringManager.GetSL(typeof(StringLookup), id, s)); }
	}

}
