using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// How far a build is from its release: only Shipping builds hide the developer menus.
	/// </summary>
	public enum ReleaseStatus
	{
		Release,
		Shipping
	}

	/// <summary>
	/// The licence checks an application runs (set by a licensing kit).
	/// </summary>
	public interface ILicenseController
	{
		bool IsOldKeyType(string key);
		bool IsEvaluationKey(string key);
		bool VerifyLiveHelpKey(string key, bool isTorbeTraMode);
	}

	/// <summary>
	/// The running program: its title, settings root, help addresses and start-up. One instance
	/// is made in Main; it becomes Shared.
	/// </summary>
	public class Application
	{
		Form mSplash;

		public Application()
		{
			Shared = this;
			GlobalVariables.RegistryRoot = RegistryRoot;
			GlobalVariables.ProgramTitle = Title;
			HelpGuides = new List<Url>();
		}

		public static Application Shared { get; private set; }

		public virtual string RegistryRoot => "Application";

		public virtual string Title => "Application";

		public virtual string AboutImageFile => null;

		public virtual string SplashImageFile => null;

		public virtual ReleaseStatus ReleaseStatus => ReleaseStatus.Shipping;

		public bool RunSplash { get; set; }
		public bool SupportsLocalization { get; set; }
		public bool SupportsLocalizationEditor { get; set; }

		/// <summary>
		/// After this day the program no longer starts; the default never expires.
		/// </summary>
		public DateTime ExpiresOn { get; set; }

		public Icon Icon { get; set; }

		/// <summary>
		/// The update checker (its kit is not referenced here).
		/// </summary>
		public object CheckForUpdatesController { get; set; }

		public ILicenseController LicenseController { get; set; }

		public Url StartPageUrl { get; set; }
		public Url GettingStartedGuideUrl { get; set; }
		public Url UserForumsUrl { get; set; }
		public Url DebugReportUrl { get; set; }

		/// <summary>
		/// The guides the Help menu lists, each with its title.
		/// </summary>
		public ICollection<Url> HelpGuides { get; }

		/// <summary>
		/// The main window RunEditor runs.
		/// </summary>
		public MdiEditor PrimaryMdiEditor { get; private set; }

		public bool IsExpired => ExpiresOn != default(DateTime) && DateTime.Now > ExpiresOn;

		protected virtual void InitShared()
		{
		}

		protected virtual void RegisterFileExtensions()
		{
		}

		/// <summary>
		/// Start-up before the main window: the splash, the shared settings, the file types.
		/// </summary>
		public void StartUpShared()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			if (RunSplash)
				ShowSplash();
			InitShared();
			RegisterFileExtensions();
		}

		void ShowSplash()
		{
			Image image = SplashImageFile == null ? null : ExternalImageManager.Shared.GetImage(new Url(SplashImageFile));
			if (image == null)
				return;
			mSplash = new Form();
			mSplash.FormBorderStyle = FormBorderStyle.None;
			mSplash.StartPosition = FormStartPosition.CenterScreen;
			mSplash.ShowInTaskbar = false;
			mSplash.BackgroundImage = image;
			mSplash.ClientSize = image.Size;
			mSplash.Text = Title;
			mSplash.Show();
			System.Windows.Forms.Application.DoEvents();
		}

		void CloseSplash()
		{
			if (mSplash == null)
				return;
			mSplash.Close();
			mSplash.Dispose();
			mSplash = null;
		}

		/// <summary>
		/// Shows the root editor as the main window and runs the message loop until it closes.
		/// </summary>
		public void RunEditor(Editor editor)
		{
			if (IsExpired)
			{
				CloseSplash();
				new UserAssistent(null).ReportException(string.Format(S.Get(10, "This version of {0} expired on {1}."), Title, ExpiresOn.ToShortDateString()));
				return;
			}
			PrimaryMdiEditor = editor as MdiEditor;
			// The command line names a file only when this application is the program started.
			string[] args = Environment.GetCommandLineArgs();
			if (PrimaryMdiEditor != null && args.Length > 1 && System.Reflection.Assembly.GetEntryAssembly() == GetType().Assembly)
				PrimaryMdiEditor.StartUpUrl = new Url(args[1]);
			if (Icon != null)
				editor.Icon = Icon;
			editor.Text = Title;
			editor.Run();
			editor.Shown += delegate { CloseSplash(); };
			System.Windows.Forms.Application.Run(editor);
			CloseSplash();
		}
	}

	/// <summary>
	/// Images and icons the program ships: embedded resources and files under Resources.
	/// </summary>
	public class ApplicationResources
	{
		public static ApplicationResources Shared { get; } = new ApplicationResources();

		/// <summary>
		/// The icon embedded in the type's assembly under the name, or null.
		/// </summary>
		public Icon GetSharedIcon(Type type, string name)
		{
			using (Stream s = FindResource(type, name))
				return s == null ? null : new Icon(s);
		}

		internal static Image LoadEmbeddedImage(Type type, string name)
		{
			Stream s = FindResource(type, name);
			return s == null ? null : Image.FromStream(s);
		}

		/// <summary>
		/// The manifest resource of the type's assembly whose name ends with the name ('\' read
		/// as '.').
		/// </summary>
		static Stream FindResource(Type type, string name)
		{
			string suffix = name.Replace('\\', '.').Replace('/', '.');
			foreach (string res in type.Assembly.GetManifestResourceNames())
			{
				if (res.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
					return type.Assembly.GetManifestResourceStream(res);
			}
			return null;
		}

		/// <summary>
		/// Adds the url's image to the list and returns its index. A missing image adds an empty
		/// one, so the indices stay in order.
		/// </summary>
		public static int AddToImageList(IUrl url, ImageList list)
		{
			list.Images.Add(ExternalImageManager.Shared.GetImage(url) ?? ExternalImageManager.NewBlankImage(list.ImageSize));
			return list.Images.Count - 1;
		}
	}

	/// <summary>
	/// Images read from files (resources: addresses resolve under the Resources folder), kept once
	/// read.
	/// </summary>
	public class ExternalImageManager
	{
		readonly Dictionary<string, Image> mImages = new Dictionary<string, Image>();
		readonly Dictionary<string, ImageList> mLists = new Dictionary<string, ImageList>();

		public static ExternalImageManager Shared { get; } = new ExternalImageManager();

		/// <summary>
		/// The image in the url's file, or null when there is none. Bitmaps take their lower left
		/// pixel as transparent.
		/// </summary>
		public Image GetImage(IUrl url)
		{
			string path = url.ToFileSystemPath();
			Image image;
			if (mImages.TryGetValue(path, out image))
				return image;
			if (File.Exists(path))
			{
				try
				{
					using (FileStream fs = File.OpenRead(path))
						image = new Bitmap(Image.FromStream(fs));
					if (path.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase))
						((Bitmap)image).MakeTransparent(((Bitmap)image).GetPixel(0, image.Height - 1));
				}
				catch (Exception)
				{
					image = null;
				}
			}
			mImages[path] = image;
			return image;
		}

		public Image GetImageDpiScaled(IUrl url)
		{
			Image image = GetImage(url);
			if (image == null)
				return null;
			float scale;
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
				scale = g.DpiY / 96f;
			return scale <= 1.01f ? image : new Bitmap(image, (int)(image.Width * scale), (int)(image.Height * scale));
		}

		/// <summary>
		/// The shared list made from the url's image strip: square images of the strip's height.
		/// A missing file gives one empty image.
		/// </summary>
		public ImageList GetImageList(IUrl url)
		{
			string path = url.ToFileSystemPath();
			ImageList list;
			if (mLists.TryGetValue(path, out list))
				return list;
			list = new ImageList();
			list.ColorDepth = ColorDepth.Depth32Bit;
			Image image = GetImage(url);
			if (image == null)
				list.Images.Add(NewBlankImage(list.ImageSize));
			else if (image.Width % image.Height == 0 && image.Height <= 256)
			{
				list.ImageSize = new Size(image.Height, image.Height);
				list.Images.AddStrip(image);
			}
			else
				list.Images.Add(image);
			mLists[path] = list;
			return list;
		}

		internal static Image NewBlankImage(Size size)
		{
			return new Bitmap(size.Width, size.Height);
		}
	}
}
