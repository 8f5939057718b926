using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace TELTATRO.CoreKit
{
	/// <summary>
	/// Values the running application sets once and the kits read.
	/// </summary>
	public static class GlobalVariables
	{
		public static string ProgramTitle { get; set; } = "";
		public static string Company { get; set; } = "TorbeTra";
		public static string RegistryRoot { get; set; } = "";
		public static DateTime ApplicationReleaseDate { get; set; }
		public static bool InTrial { get; set; }
		public static bool IsFlashInstalled { get; set; }
	}

	public enum Brand
	{
		ZenreTra,
		FeedbackExplorer,
		FeedbackExplorerCE,
		ProSource,
		LiveHelp,
		B3Help,
		STUDIO,
		HELPAPP,
		APPLET,
		HTMLHELP,
		OLH,
		OLHPANE,
		PRINTED,
		HELPSERVICES,
		CONTEXT
	}

	public static class Branding
	{
		public static Brand Name { get; set; }
	}

	public static class HashAlgorithmWrapper
	{
		/// <summary>
		/// The SHA-256 of the text's UTF-8 bytes, as upper-case hex.
		/// </summary>
		public static string ComputeHash(string text)
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
				return BitConverter.ToString(hash).Replace("-", "");
			}
		}
	}

	public static class StringHelpers
	{
		/// <summary>
		/// A regex for a wildcard pattern: '*' matches any run, '?' one character.
		/// </summary>
		public static Regex GetRegexFromWildcard(string pattern, bool ignoreCase)
		{
			string rx = "^" + Regex.Escape(pattern ?? "*").Replace("\\*", ".*").Replace("\\?", ".") + "$";
			return new Regex(rx, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
		}

		/// <summary>
		/// "ViewCount" becomes "View Count".
		/// </summary>
		public static string CamelToCaptilizedUIString(string name)
		{
			if (string.IsNullOrEmpty(name))
				return name;
			string s = Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
			return char.ToUpper(s[0]) + s.Substring(1);
		}
	}

	/// <summary>
	/// A path of names, written joined by '/': "attribute/Name", "row/1/attribute/Name".
	/// </summary>
	public class PropertyPath
	{
		public const char Delimiter = '/';

		readonly List<string> mParts = new List<string>();

		public PropertyPath(params string[] parts)
		{
			foreach (string part in parts)
			{
				if (part != null)
					mParts.AddRange(part.Split(new[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries));
			}
		}

		public int Count => mParts.Count;

		public string Last => mParts.Count > 0 ? mParts[mParts.Count - 1] : null;

		public string TryGetAt(int i)
		{
			return i >= 0 && i < mParts.Count ? mParts[i] : null;
		}

		public PropertyPath Subpath(int start, int count)
		{
			return new PropertyPath(mParts.GetRange(start, Math.Max(0, count)).ToArray());
		}

		public override string ToString()
		{
			return string.Join(Delimiter.ToString(), mParts);
		}
	}

	/// <summary>
	/// Named values of a dialog or a selection, keyed by property path text.
	/// </summary>
	public class PropertyBag : Dictionary<string, object>
	{
		public PropertyBag()
		{
		}

		public PropertyBag(char delimiter)
		{
		}

		public new virtual object this[string key]
		{
			get { object v; return TryGetValue(key, out v) ? v : null; }
			set { base[key] = value; }
		}
	}

	public interface IPropertyHolder
	{
		object TryGetProperty(PropertyPath path, object defValue);
		void SetProperty(PropertyPath path, object value);
	}
}
