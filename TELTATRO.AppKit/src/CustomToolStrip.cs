using System;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// A tool strip for command items.
	/// </summary>
	public class CustomToolStrip : ToolStrip
	{
		/// <summary>
		/// The user may hide the strip (View > Toolbars).
		/// </summary>
		public bool Closeable { get; set; }

		/// <summary>
		/// Buttons show their text beside their image.
		/// </summary>
		public bool ForceButtonLabels { get; set; }

		/// <summary>
		/// The display style of command items added later; null keeps each command's own.
		/// </summary>
		public ToolStripItemDisplayStyle? PreferredItemDisplayStyle { get; set; }

		/// <summary>
		/// The last combo box widens to fill the rest of the strip.
		/// </summary>
		public bool StretchLastCombo { get; set; }

		protected override void OnLayout(LayoutEventArgs e)
		{
			if (StretchLastCombo)
				Stretch();
			base.OnLayout(e);
		}

		void Stretch()
		{
			ToolStripComboBox last = null;
			int used = Padding.Horizontal + 8;
			foreach (ToolStripItem item in Items)
			{
				if (!item.Available)
					continue;
				if (item is ToolStripComboBox)
					last = (ToolStripComboBox)item;
				used += item.Width + item.Margin.Horizontal;
			}
			if (last == null)
				return;
			int width = last.Width + DisplayRectangle.Width - used;
			if (width > 50 && width != last.Width)
				last.Width = width;
		}
	}
}
