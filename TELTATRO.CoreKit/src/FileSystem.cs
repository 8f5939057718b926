using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace TELTATRO.CoreKit
{
	/// <summary>
	/// File work that reports failure instead of throwing, and handing files to their default
	/// programs.
	/// </summary>
	public class FileSystem
	{
		public static FileSystem Shared { get; } = new FileSystem();

		public static bool TryCreateDirectory(IUrl url)
		{
			try
			{
				Directory.CreateDirectory(url.ToFileSystemPath());
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool TryWriteToDisk(string text, IUrl url)
		{
			try
			{
				File.WriteAllText(url.ToFileSystemPath(), text, Encoding.UTF8);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public string ReadStringFromDisk(IUrl url)
		{
			return File.ReadAllText(url.ToFileSystemPath());
		}

		/// <summary>
		/// Hands the url to the program the desktop registers for the verb ("open"): a browser for
		/// web addresses, the default viewer for files.
		/// </summary>
		public static void SendFile(string verb, IUrl url)
		{
			string target = url.ToString().StartsWith("http", StringComparison.OrdinalIgnoreCase) ? url.ToString() : url.ToFileSystemPath();
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start(new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = false });
			else
				Process.Start(new ProcessStartInfo(target) { Verb = verb, UseShellExecute = true });
		}
	}
}
