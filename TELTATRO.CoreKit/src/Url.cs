/*
 * Models a location held as its original text and classified by prefix: http(s) addresses,
 * 'resources:' addresses resolved under ResourcesFolder, and everything else, including 'file:'
 * URIs, as a file path. Most members start from ToFileSystemPath or GetFileNameAndExtension, so
 * those two decide how each kind is resolved. Equality and hashing compare http text ignoring case
 * and files by their full, forward-slash path, which UrlList relies on in AddUnique and
 * RemoveEqual.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TELTATRO.CoreKit
{
	/// <summary>
	/// A location: a file path, an http(s) address, or a "resources:" address, which names a file
	/// under the Resources folder shipped beside the program.
	/// </summary>
	public interface IUrl
	{
		string OpenAs { get; set; }
		object Tag { get; set; }
		string Name { get; }
		bool HasExtensionIn(params string[] extensions);
		bool DoesDirectoryExist();
		string ToFileSystemPath();
		string GetFileNameAndExtension();
		Url ToUrl();
	}

	public enum UrlParseOptions
	{
		Default
	}

	public class Url : IUrl
	{
		public const string ResourcesScheme = "resources:";

		string mText;

		public string OpenAs { get; set; }
		public object Tag { get; set; }
		public string Title { get; set; }

		/// <summary>
		/// The folder that "resources:" addresses resolve to: Resources beside the program.
		/// </summary>
		public static string ResourcesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

		public Url(string text)
		{
			// Null becomes empty text, so the string methods below never see a null mText.
			mText = text ?? "";
		}

		public Url(string text, UrlParseOptions options, UriKind kind)
			: this(text)
		{
		}

		public static Url CreateWithTitle(string url, string title)
		{
			return new Url(url) { Title = title };
		}

		public static Url GenerateTemporary(string ext)
		{
			// Random name in the temp folder: ext 'xml' gives 32 hex digits followed by '.xml';
			// nothing is created on disk.
			return new Url(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + ext));
		}

		public bool IsResource => mText.StartsWith(ResourcesScheme, StringComparison.OrdinalIgnoreCase);

		public bool IsHttp => mText.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || mText.StartsWith("https://", StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// A 'resources:' address also counts as a file, since only http(s) is excluded.
		/// </summary>
		public bool IsFile => !IsHttp;

		/// <summary>
		/// The path with forward slashes, as written in links and in the file system here.
		/// </summary>
		public string NormalizedPlainPath => IsHttp ? mText : ToFileSystemPath().Replace('\\', '/');

		public string Name => GetFileNameAndExtension();

		public string GetFileNameAndExtension()
		{
			string s = IsHttp ? new Uri(mText).AbsolutePath : mText;
			int i = s.Replace('\\', '/').LastIndexOf('/');
			s = i >= 0 ? s.Substring(i + 1) : s;
			// 'resources:logo.png' has no slash, so the scheme is cut off to give 'logo.png'; in
			// 'resources:img/logo.png' it already went with 'img/'.
			return IsResource && i < 0 ? s.Substring(ResourcesScheme.Length) : s;
		}

		public string GetExtension()
		{
			string name = GetFileNameAndExtension();
			// Only the last dot counts: 'a.tar.gz' gives 'gz', 'README' gives ''.
			int i = name.LastIndexOf('.');
			return i >= 0 ? name.Substring(i + 1) : "";
		}

		public bool HasExtensionIn(params string[] extensions)
		{
			string ext = GetExtension();
			foreach (string e in extensions)
			{
				// Leading dots are ignored, so '.xml' and 'xml' both match 'XML'.
				if (string.Equals(ext, e.TrimStart('.'), StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		public string ToFileSystemPath()
		{
			string path = mText;
			// Leading slashes are trimmed because Path.Combine returns a rooted second part alone,
			// which would escape ResourcesFolder.
			if (IsResource)
				path = Path.Combine(ResourcesFolder, path.Substring(ResourcesScheme.Length).TrimStart('/', '\\'));
			else if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				path = new Uri(path).LocalPath;
			// On systems with '/' as separator, backslashes are rewritten; elsewhere the text
			// keeps its separators.
			if (Path.DirectorySeparatorChar == '/')
				path = path.Replace('\\', '/');
			return path;
		}

		public bool DoesDirectoryExist()
		{
			return Directory.Exists(ToFileSystemPath());
		}

		public void SetFileName(string name)
		{
			string ext = GetExtension();
			string folder = ToFolder().mText;
			// Keeps the old extension: 'C:\docs\a.txt' with name 'b' becomes 'C:\docs\b.txt'.
			mText = Path.Combine(folder, name + (ext.Length > 0 ? "." + ext : ""));
		}

		public Url ToFolder()
		{
			string s = mText.Replace('\\', '/');
			int i = s.LastIndexOf('/');
			// Text with no slash has no folder part and yields an empty Url.
			return new Url(i >= 0 ? mText.Substring(0, i) : "");
		}

		public Url ToRelative(IUrl root)
		{
			// Both sides get one trailing slash so MakeRelativeUri treats the root as a folder:
			// root 'C:/data' and this 'C:/data/sub/x.txt' give 'sub/x.txt'.
			string me = ToFileSystemPath().Replace('\\', '/').TrimEnd('/') + "/";
			string baseFolder = root.ToFileSystemPath().Replace('\\', '/').TrimEnd('/') + "/";
			Uri rel = new Uri("file:///" + baseFolder.TrimStart('/')).MakeRelativeUri(new Uri("file:///" + me.TrimStart('/')));
			// MakeRelativeUri escapes characters such as spaces as '%20'; they are unescaped and
			// the added trailing slash is removed.
			return new Url(Uri.UnescapeDataString(rel.ToString()).TrimEnd('/'));
		}

		public Uri ToSystemUri()
		{
			return IsHttp ? new Uri(mText) : new Uri(Path.GetFullPath(ToFileSystemPath()));
		}

		public Url ToUrl()
		{
			return this;
		}

		public override bool Equals(object obj)
		{
			IUrl other = obj as IUrl;
			if (other == null)
				return false;
			if (IsHttp)
				return string.Equals(mText, other.ToString(), StringComparison.OrdinalIgnoreCase);
			return string.Equals(Canonical(ToFileSystemPath()), Canonical(other.ToFileSystemPath()), StringComparison.OrdinalIgnoreCase);
		}

		static string Canonical(string path)
		{
			// GetFullPath throws on some malformed paths; then the slash-normalised text is
			// compared instead.
			try { return Path.GetFullPath(path).Replace('\\', '/'); }
			catch (Exception) { return path.Replace('\\', '/'); }
		}

		public override int GetHashCode()
		{
			// Lowercased so the hash agrees with the case-insensitive comparison in Equals.
			return IsHttp ? mText.ToLowerInvariant().GetHashCode() : Canonical(ToFileSystemPath()).ToLowerInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return mText;
		}
	}

	/// <summary>
	/// A list of Url, compared by value.
	/// </summary>
	public class UrlList : List<Url>
	{
		public void AddUnique(Url url)
		{
			// Contains uses Url.Equals, so another spelling of the same path is not added twice.
			if (!Contains(url))
				Add(url);
		}

		public void RemoveEqual(Url url)
		{
			RemoveAll(u => u.Equals(url));
		}

		public void RemoveUrls(UrlList urls)
		{
			foreach (Url u in urls)
				RemoveEqual(u);
		}

		public string ToString(string separator)
		{
			return string.Join(separator, ConvertAll(u => u.ToString()));
		}
	}

	public static class UrlExtensions
	{
		public static Url ToUrl(this string text)
		{
			return new Url(text);
		}
	}
}
