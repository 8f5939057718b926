using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.ControlsKit
{
	/// <summary>
	/// Picks a colour: Color is the starting colour, and after OK the chosen one.
	/// </summary>
	public class CustomColorDialog : IDisposable
	{
		private ColorDialog mDialog = new ColorDialog();

		public CustomColorDialog()
		{
			mDialog.FullOpen = true;
		}

		public Color Color
		{
			get { return mDialog.Color; }
			set { mDialog.Color = value; }
		}

		public DialogResult Run(Control owner)
		{
			return owner == null ? mDialog.ShowDialog() : mDialog.ShowDialog(owner);
		}

		public void Dispose()
		{
			mDialog.Dispose();
		}
	}
}
