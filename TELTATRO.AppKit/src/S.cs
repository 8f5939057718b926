using System;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// The kit's strings (ids below 500 in the editor, command and window files, 500 and up in the
	/// dialog, grid and worker files).
	/// </summary>
	internal abstract class S : StringManager
	{
		public static string Get(int id, string text)
		{
			return Get(typeof(S), id, text);
		}
	}
}
