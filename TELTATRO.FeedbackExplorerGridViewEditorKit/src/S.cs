/*
 * Looks up localized text for this kit. The numeric-id overloads go through StringManager keyed on
 * type S, with the given text as fallback, while the string-key overload returns the fallback
 * unchanged.
 */
namespace TELTATRO.FeedbackExplorerGridViewEditorKit {
	using TELTATRO.CoreKit;

	internal abstract class S : StringManager {

		public static string Get(int id, string s) {
			return StringManager.Get(typeof(S), id, s);
		}

		public static string Get(string key, string s) {
			return s;
		}

		public static string Get(StringList langs, int id, string s) {
			return StringManager.Get(langs, typeof(S), id, s);
		}

		public static string GetSL(int id, string s) {
			return StringManager.GetSL(typeof(S), id, s);
		}

		protected S() {
		}
	}
}
