using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// Lets the user pick a colour.
	/// </summary>
	public class PickColorDialog : IDisposable
	{
		readonly ColorDialog mDialog = new ColorDialog { FullOpen = true };

		public Color Color
		{
			get { return mDialog.Color; }
			set { mDialog.Color = value; }
		}

		public DialogResult Run(IWin32Window owner)
		{
			return owner == null ? mDialog.ShowDialog() : mDialog.ShowDialog(owner);
		}

		public void Dispose()
		{
			mDialog.Dispose();
		}
	}

	/// <summary>
	/// A web browser inside a border of its own colour.
	/// </summary>
	public class CustomWebBrowser : UserControl
	{
		readonly WebBrowser mBrowser = new WebBrowser();
		Color mBorderColor = SystemColors.ControlDark;

		public CustomWebBrowser()
		{
			mBrowser.Dock = DockStyle.Fill;
			Controls.Add(mBrowser);
			Padding = new Padding(1);
		}

		public Color BorderColor
		{
			get { return mBorderColor; }
			set { mBorderColor = value; Invalidate(); }
		}

		public Stream DocumentStream
		{
			get { return mBrowser.DocumentStream; }
			set { if (value != null) mBrowser.DocumentStream = value; }
		}

		public string DocumentText
		{
			get { return mBrowser.DocumentText; }
			set { if (value != null) mBrowser.DocumentText = value; }
		}

		public Uri Url
		{
			get { return mBrowser.Url; }
			set { if (value != null) mBrowser.Url = value; }
		}

		public void Navigate(string url)
		{
			mBrowser.Navigate(url);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (BorderStyle == BorderStyle.None)
			{
				using (Pen pen = new Pen(mBorderColor))
					e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
		}
	}

	/// <summary>
	/// A split container that keeps its splitter from taking the focus.
	/// </summary>
	public class CustomSplitContainer : SplitContainer
	{
		public CustomSplitContainer()
		{
			TabStop = false;
		}
	}

	/// <summary>
	/// A strip with an icon and a line of information, shown above a view.
	/// </summary>
	public class InfoBarControl : Control
	{
		Image mImage;

		public InfoBarControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Info;
			ForeColor = SystemColors.InfoText;
			Height = 24;
		}

		public Image Image
		{
			get { return mImage; }
			set { mImage = value; Invalidate(); }
		}

		public string InfoText
		{
			get { return Text; }
			set { Text = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int x = 4;
			if (mImage != null)
			{
				e.Graphics.DrawImage(mImage, x, (Height - mImage.Height) / 2, mImage.Width, mImage.Height);
				x += mImage.Width + 4;
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(x, 0, Width - x - 4, Height), ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
			using (Pen pen = new Pen(SystemColors.ControlDark))
				e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
		}
	}

	/// <summary>
	/// The system clipboard.
	/// </summary>
	public class Pasteboard
	{
		public static Pasteboard Shared { get; } = new Pasteboard();

		/// <summary>
		/// The clipboard's data in the format ("text" for plain text), or null.
		/// </summary>
		public object GetData(string format)
		{
			if (format == "text")
				return Clipboard.ContainsText() ? Clipboard.GetText() : null;
			return Clipboard.GetData(format);
		}
	}

	/// <summary>
	/// Sizes for the screen's resolution (96 dpi is 1:1).
	/// </summary>
	public static class DpiScaleHelper
	{
		static float? mScaleY;

		public static int GetScaledIntY(int value)
		{
			if (mScaleY == null)
			{
				using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
					mScaleY = g.DpiY / 96f;
			}
			return (int)Math.Round(value * mScaleY.Value);
		}
	}

	/// <summary>
	/// Window calls the program makes.
	/// </summary>
	public static class Win32Wrapper
	{
		/// <summary>
		/// Shows the control without taking the focus from the active window.
		/// </summary>
		public static void ShowControlWithoutActivation(Control control)
		{
			control.Visible = true;
			control.BringToFront();
		}
	}

	public static class ControlExtensions
	{
		/// <summary>
		/// The control's top-level window, or null while it sits in none.
		/// </summary>
		public static Control GetTopLevelControl(this Control control)
		{
			return control.TopLevelControl;
		}
	}

	/// <summary>
	/// Creates optional components the program can do without.
	/// </summary>
	public static class AppComponentLoader
	{
		/// <summary>
		/// The movie player, or null: its ActiveX control exists only on Windows with the player
		/// installed, and none is registered here.
		/// </summary>
		public static IFlashPlayer TryLoadFlashPlayer()
		{
			return null;
		}
	}
}
