// Stand-in for the maker's key signing and activation service: every key and code is refused, no server is called.
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using TELTATRO.AppKit;

namespace TELTATRO.LicensingKeyKit
{
	/// <summary>
	/// Counts the users of a key on the local network. Only this copy is known: it counts itself.
	/// </summary>
	public class NetworkSniffer
	{
		public event EventHandler CurrentUserCountChanged;
		public event EventHandler CurrentTorbeTraUserCountChanged;

		public int ListenPort { get; set; }
		public int MaxUserCount { get; set; }
		public ExecContext ExecContext { get; set; }
		public string UserKey { get; set; }
		public int CurrentUserCount { get; private set; }
		public int CurrentTorbeTraUserCount { get; private set; }

		public void Start(Control owner)
		{
			CurrentUserCount = 1;
			if (CurrentUserCountChanged != null)
				CurrentUserCountChanged(this, EventArgs.Empty);
		}

		public void Shutdown()
		{
			CurrentUserCount = 0;
		}
	}

	/// <summary>
	/// Counts the users of a key online. No counting service is known, so the global count is the
	/// local one.
	/// </summary>
	public class InternetSniffer
	{
		public event EventHandler CurrentUserCountChanged;
		public event EventHandler CurrentTorbeTraUserCountChanged;

		public string StartSniffCode { get; private set; } = "";
		public ExecContext ExecContext { get; set; }
		public string UserKey { get; set; }
		public string RegistrationCode { get; set; }
		public int MaxUserCount { get; set; }
		public int CurrentLocalUserCount { get; set; }
		public int CurrentUserCount { get; private set; }
		public int CurrentTorbeTraUserCount { get; private set; }

		/// <summary>
		/// The first IPv4 address of an active network interface of this machine, or "".
		/// </summary>
		public static string GetCurrentUserIPAddressId()
		{
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
					if (a.Address.AddressFamily == AddressFamily.InterNetwork)
						return a.Address.ToString();
			}
			return "";
		}

		public void Start(Control owner)
		{
			CurrentUserCount = CurrentLocalUserCount;
			if (CurrentUserCountChanged != null)
				CurrentUserCountChanged(this, EventArgs.Empty);
		}

		public void Shutdown()
		{
		}
	}
}
