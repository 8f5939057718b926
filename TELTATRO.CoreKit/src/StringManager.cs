using System;

namespace TELTATRO.CoreKit
{
	/// <summary>
	/// Base of each kit's string class (S). A string is looked up by the owning type and its id;
	/// while no string table is installed the fallback text is the string.
	/// </summary>
	public abstract class StringManager
	{
		public static string Get(Type owner, int id, string fallback)
		{
			return fallback;
		}

		public static string Get(StringList langs, Type owner, int id, string fallback)
		{
			return Get(owner, id, fallback);
		}

		/// <summary>
		/// The string in the source language, which is the fallback text.
		/// </summary>
		public static string GetSL(Type owner, int id, string fallback)
		{
			return fallback;
		}
	}
}
