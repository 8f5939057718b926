using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TELTATRO.CoreKit
{
	/// <summary>
	/// A settings key of the user's registry (kept in files under Mono). Sub-keys are named with
	/// '/' paths and are created when missing.
	/// </summary>
	public class Registry : IDisposable
	{
		protected RegistryKey mKey;

		static Registry mShared;

		/// <summary>
		/// The key of the running application: Software/Company/ProgramRegistryRoot.
		/// </summary>
		public static Registry Shared
		{
			get { return mShared ?? (mShared = CreateApplicationRegistry(GlobalVariables.RegistryRoot)); }
		}

		public static Registry CreateApplicationRegistry(string regroot)
		{
			using (Registry user = new Registry(Microsoft.Win32.Registry.CurrentUser))
				return new Registry(user, new PropertyPath("Software", GlobalVariables.Company, regroot).ToString());
		}

		public Registry(RegistryKey root)
		{
			mKey = root;
		}

		public Registry(Registry parent, string path)
			: this(parent, path, true)
		{
		}

		protected Registry(Registry parent, string path, bool create)
		{
			RegistryKey key = parent.mKey;
			path = path.Replace('/', '\\');
			mKey = key == null ? null : create ? key.CreateSubKey(path) : key.OpenSubKey(path, false);
		}

		public string GetString(string name, string def)
		{
			object v = mKey == null ? null : mKey.GetValue(name.Replace('/', '\\'));
			if (v == null && name.IndexOf('/') >= 0)
			{
				int i = name.LastIndexOf('/');
				using (Registry sub = new ReadOnlyRegistry(this, name.Substring(0, i)))
					return sub.GetString(name.Substring(i + 1), def);
			}
			return v == null ? def : v.ToString();
		}

		public int GetInt(string name, int def)
		{
			int v;
			return int.TryParse(GetString(name, null), out v) ? v : def;
		}

		public bool GetBool(string name, bool def)
		{
			bool v;
			return bool.TryParse(GetString(name, null), out v) ? v : def;
		}

		public DateTime? GetDateTime(string name, DateTime? def)
		{
			string s = GetString(name, null);
			return s == null ? def : Value.GetDateTimeValue(s, def ?? DateTime.MinValue);
		}

		public T GetEnumValue<T>(string name, T def) where T : struct
		{
			T v;
			return Enum.TryParse(GetString(name, null), out v) ? v : def;
		}

		public StringList GetStringList()
		{
			StringList list = new StringList();
			if (mKey == null)
				return list;
			SortedList<int, string> sorted = new SortedList<int, string>();
			foreach (string name in mKey.GetValueNames())
			{
				int i;
				if (int.TryParse(name, out i))
					sorted[i] = GetString(name, "");
			}
			list.AddRange(sorted.Values);
			return list;
		}

		/// <summary>
		/// Replaces the key's values with the list, one value a line numbered from 0.
		/// </summary>
		public void SetList(StringList list)
		{
			foreach (string name in mKey.GetValueNames())
				mKey.DeleteValue(name);
			for (int i = 0; i < list.Count; i++)
				Set(i.ToString(), list[i]);
		}

		public void Set(string name, object value)
		{
			int i = name.LastIndexOf('/');
			if (i >= 0)
			{
				using (Registry sub = new Registry(this, name.Substring(0, i)))
					sub.Set(name.Substring(i + 1), value);
				return;
			}
			if (value is DateTime)
				value = Value.GetStringValue((DateTime)value);
			mKey.SetValue(name, value == null ? "" : value.ToString());
		}

		/// <summary>
		/// Writes every bag entry, under its value name where the map names one.
		/// </summary>
		public void Set(PropertyBag bag, Dictionary<string, string> bagNameToValueName)
		{
			foreach (KeyValuePair<string, object> pair in bag)
			{
				string name;
				if (!bagNameToValueName.TryGetValue(pair.Key, out name))
					name = pair.Key;
				Set(name, pair.Value);
			}
		}

		/// <summary>
		/// Reads each value named in the map into the bag under its bag name.
		/// </summary>
		public void CopyToBag(PropertyBag bag, Dictionary<string, string> valueNameToBagName)
		{
			foreach (KeyValuePair<string, string> pair in valueNameToBagName)
			{
				string v = GetString(pair.Key, null);
				if (v != null)
					bag[pair.Value] = v;
			}
		}

		/// <summary>
		/// Associates the extension with the program: the extension names the ProgId, whose open
		/// command runs the program, appName.exe in the folder of the program's assemblies, with
		/// the file (the same from its installer and from the program itself).
		/// </summary>
		public static void RegisterFileExtension(string ext, string progId, string appName)
		{
			string exe = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(Registry).Assembly.CodeBase).LocalPath), appName + ".exe");
			using (Registry user = new Registry(Microsoft.Win32.Registry.CurrentUser))
			using (Registry classes = new Registry(user, "Software/Classes"))
			{
				using (Registry e = new Registry(classes, "." + ext))
					e.Set("", progId);
				using (Registry p = new Registry(classes, progId))
				{
					p.Set("", appName);
					using (Registry command = new Registry(p, "shell/open/command"))
						command.Set("", "\"" + exe + "\" \"%1\"");
				}
			}
		}

		public void Dispose()
		{
			if (mKey != null && mKey != Microsoft.Win32.Registry.CurrentUser && mKey != Microsoft.Win32.Registry.LocalMachine)
				mKey.Close();
			mKey = null;
		}
	}

	/// <summary>
	/// A registry key opened only for reading: a missing key reads as defaults.
	/// </summary>
	public class ReadOnlyRegistry : Registry
	{
		public ReadOnlyRegistry(RegistryKey root)
			: base(root)
		{
		}

		public ReadOnlyRegistry(Registry parent, string path)
			: base(parent, path, false)
		{
		}
	}
}
