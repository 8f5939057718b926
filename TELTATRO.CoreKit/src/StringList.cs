using System;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
	/// <summary>
	/// A list of strings that reads and writes itself as one text joined by a separator. The
	/// separator 'N' stands for a line break.
	/// </summary>
	public class StringList : List<string>
	{
		public const char LineBreak = 'N';

		char mSeparator = ';';

		public StringList()
		{
		}

		public StringList(string item)
		{
			if (item != null)
				Add(item);
		}

		public StringList(string text, char separator)
			: this(text, separator, false)
		{
		}

		public StringList(string text, char separator, bool keepEmpty)
		{
			mSeparator = separator;
			if (string.IsNullOrEmpty(text))
				return;
			string[] parts = separator == LineBreak
				? text.Replace("\r\n", "\n").Split('\n')
				: text.Split(separator);
			foreach (string part in parts)
			{
				if (keepEmpty || part.Length > 0)
					Add(part);
			}
		}

		public void TrimToCount(int count)
		{
			if (Count > count)
				RemoveRange(count, Count - count);
		}

		public override string ToString()
		{
			return string.Join(mSeparator == LineBreak ? Environment.NewLine : mSeparator.ToString(), ToArray());
		}
	}
}
