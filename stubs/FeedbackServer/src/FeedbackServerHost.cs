// Stand-in for the Feedback Server: the HTTP side. It listens on http://127.0.0.1:PORT/, takes a POST of a
// <Request> document to /Service.FeedbackExplorer/OPERATION, lets FeedbackData answer it and sends the
// answer back; a refused call gets status 400 and <Error>reason</Error>. A GET of /news.xml gives the start
// page's news file, which lies beside the program.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace FeedbackServer
{
	public class FeedbackServerHost : IDisposable
	{
		public const string ServicePath = "/Service.FeedbackExplorer/";

		readonly HttpListener mListener = new HttpListener();
		readonly FeedbackData mData;
		Thread mThread;

		/// <summary>
		/// Serves the data file on the port; port 0 takes a free one.
		/// </summary>
		public FeedbackServerHost(string dataFile, int port)
		{
			mData = new FeedbackData(dataFile);
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Address = "http://127.0.0.1:" + port;
			mListener.Prefixes.Add(Address + "/");
		}

		/// <summary>
		/// What a connection file's server field holds for this server.
		/// </summary>
		public string Address { get; private set; }

		public string ServiceUrl
		{
			get { return Address + ServicePath; }
		}

		public void Start()
		{
			mListener.Start();
			mThread = new Thread(Serve) { IsBackground = true, Name = "FeedbackServer" };
			mThread.Start();
		}

		void Serve()
		{
			while (mListener.IsListening)
			{
				try
				{
					Answer(mListener.GetContext());
				}
				catch (Exception)
				{
					// The listener stopped, or the caller went away before its answer was sent.
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			XmlDocument answer;
			string path = context.Request.Url.AbsolutePath;
			if (context.Request.HttpMethod == "GET" && path == "/news.xml")
			{
				Send(context, File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news.xml")));
				return;
			}
			try
			{
				if (context.Request.HttpMethod != "POST" || !path.StartsWith(ServicePath, StringComparison.Ordinal))
					throw new RefusedException("There is no such service: " + path);
				XmlDocument request = new XmlDocument();
				request.XmlResolver = null;
				request.Load(context.Request.InputStream);
				answer = mData.Answer(path.Substring(ServicePath.Length), request.DocumentElement);
			}
			catch (Exception e)
			{
				context.Response.StatusCode = e is RefusedException ? 400 : 500;
				answer = new XmlDocument();
				answer.AppendChild(answer.CreateElement("Error")).InnerText = e.Message;
			}
			Send(context, Encoding.UTF8.GetBytes(answer.OuterXml));
		}

		static void Send(HttpListenerContext context, byte[] body)
		{
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			using (Stream s = context.Response.OutputStream)
				s.Write(body, 0, body.Length);
		}

		public void Dispose()
		{
			if (mListener.IsListening)
				mListener.Stop();
			mListener.Close();
		}
	}

	/// <summary>
	/// A call the server turns down, with the reason the client reports.
	/// </summary>
	public class RefusedException : Exception
	{
		public RefusedException(string message)
			: base(message)
		{
		}
	}
}
