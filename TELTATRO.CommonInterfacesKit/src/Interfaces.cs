using System;
using System.Drawing;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
	/// <summary>
	/// A control's placement, as seen through an interface.
	/// </summary>
	public interface IControl
	{
		int Left { get; set; }
		bool Visible { get; set; }
		Point Location { get; set; }
		Size Size { get; set; }
	}

	/// <summary>
	/// A movie player component: plays a movie file into a control that is also an IControl.
	/// </summary>
	public interface IFlashPlayer
	{
		event ReadyStateChangeEventHandler ReadyStateChange;
		event ProgressEventHandler Progress;
		void LoadMovie(int layer, string url);
		void Play();
		void Stop();
	}

	public delegate void ReadyStateChangeEventHandler(object sender, ReadyStateChangeEventArgs e);

	public class ReadyStateChangeEventArgs : EventArgs
	{
		public int newState;
	}

	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	public class ProgressEventArgs : EventArgs
	{
	}
}

namespace TELTATRO.CssKit
{
	/// <summary>
	/// Supplies the stylesheets a document can link to.
	/// </summary>
	public interface IStylesheetProvider
	{
		void CollectNonTableStylesheets(UrlList list, bool includeTables);
		object RunAddStylesheetDialog(System.Windows.Forms.IWin32Window owner);
	}
}
