// Stand-in for the Feedback Server: the console program. "FeedbackServer.exe PORT DATAFILE" serves the
// data file's projects on http://127.0.0.1:PORT/ until Enter is pressed (or the process ends).
using System;
using System.Threading;

namespace FeedbackServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: FeedbackServer.exe PORT DATAFILE");
				return 2;
			}
			using (FeedbackServerHost host = new FeedbackServerHost(args[1], port))
			{
				host.Start();
				Console.WriteLine("Feedback Server on {0} (server field: {1}), data in {2}", host.ServiceUrl, host.Address, args[1]);
				if (Console.ReadLine() == null)
					Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
