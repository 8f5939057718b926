using System;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.StartPageKit
{
	/// <summary>
	/// The start page body: the news pod, filled from the news file at the start-page address.
	/// The news file is RSS 2.0: channel/title is the pod caption, each item gives a cell with
	/// its title, description (the body) and link (opened when the cell is clicked).
	/// </summary>
	public class StartPagePaneView : UserControl, IStartPageView, IPaneView
	{
		private NewsPodRoundCornerCellControl mNewsPod;

		public StartPagePaneView()
		{
			mNewsPod = new NewsPodRoundCornerCellControl();
			mNewsPod.Location = new Point(20, 20);
			mNewsPod.Text = S.Get(1, "News");
			mNewsPod.CellClicked += new EventHandler(OnNewsItemClicked);
			Controls.Add(mNewsPod);
			BackColor = Color.White;
			AutoScroll = true;
		}

		public Pane Pane
		{
			get
			{
				Editor editor = CommandRouter.FindEditor(this);
				return editor != null ? editor.Pane : null;
			}
		}

		public bool PerformClose()
		{
			Editor editor = CommandRouter.FindEditor(this);
			return editor == null || editor.PerformClose();
		}

		public void SelectPrimary()
		{
			mNewsPod.Focus();
		}

		public void StopMovie()
		{
			mNewsPod.StopMovie();
		}

		/// <summary>
		/// The news address: the appSettings value "StartPageUrl" when set (it points the start
		/// page at another server), else the url the start page was opened with (the
		/// application's StartPageUrl).
		/// </summary>
		IUrl NewsUrl
		{
			get
			{
				string setting = ConfigurationManager.AppSettings["StartPageUrl"];
				if (!string.IsNullOrEmpty(setting))
					return new Url(setting);
				Editor editor = CommandRouter.FindEditor(this);
				return editor != null ? editor.CurrentUrl : null;
			}
		}

		/// <summary>
		/// Downloads the news file in the background and shows it in the pod when it arrives.
		/// </summary>
		public void StartDownload()
		{
			mNewsPod.LoadMovie();
			IUrl url = NewsUrl;
			if (url == null)
				return;
			WebClient client = new WebClient();
			client.Encoding = Encoding.UTF8;
			client.DownloadStringCompleted += delegate (object sender, DownloadStringCompletedEventArgs e)
			{
				client.Dispose();
				if (IsDisposed || e.Cancelled)
					return;
				try
				{
					if (e.Error != null)
						throw e.Error;
					LoadNews(e.Result);
				}
				catch (Exception ex)
				{
					ShowNewsError(ex.Message);
				}
			};
			try
			{
				client.DownloadStringAsync(new Uri(url.ToString(), UriKind.RelativeOrAbsolute));
			}
			catch (Exception ex)
			{
				client.Dispose();
				ShowNewsError(ex.Message);
			}
		}

		void LoadNews(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode channel = doc.SelectSingleNode("/rss/channel");
			if (channel == null)
				throw new FormatException(S.Get(2, "The news file is not an RSS feed."));
			mNewsPod.Cells.Clear();
			XmlNode title = channel.SelectSingleNode("title");
			if (title != null)
				mNewsPod.Text = title.InnerText.Trim();
			foreach (XmlNode item in channel.SelectNodes("item"))
			{
				NewsItemControlCell cell = new NewsItemControlCell();
				cell.Text = InnerText(item, "title");
				cell.BodyText = InnerText(item, "description");
				cell.Tag = InnerText(item, "link");
				mNewsPod.Cells.Add(cell);
			}
			RefreshPod();
		}

		static string InnerText(XmlNode node, string name)
		{
			XmlNode child = node.LookupChild(name);
			return child != null ? child.InnerText.Trim() : "";
		}

		void ShowNewsError(string message)
		{
			mNewsPod.Cells.Clear();
			NewsItemControlCell cell = new NewsItemControlCell();
			cell.Text = S.Get(3, "The news could not be loaded.");
			cell.BodyText = message;
			cell.Cursor = Cursors.Default;
			mNewsPod.Cells.Add(cell);
			RefreshPod();
		}

		void RefreshPod()
		{
			mNewsPod.PerformLayout();
			mNewsPod.Invalidate();
		}

		void OnNewsItemClicked(object sender, EventArgs e)
		{
			string link = ((ControlCell)sender).Tag as string;
			if (string.IsNullOrEmpty(link))
				return;
			try
			{
				FileSystem.SendFile("open", new Url(link));
			}
			catch (Exception ex)
			{
				Editor editor = CommandRouter.FindEditor(this);
				if (editor != null)
					editor.UA.ReportException(ex.Message);
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// The pod spans the view's width, at most 600 pixels; its height follows its cells.
			int width = Math.Min(600, ClientSize.Width - 40);
			if (width > 100 && mNewsPod.Width != width)
				mNewsPod.Width = width;
		}
	}
}
