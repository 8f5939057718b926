/*
 * Shows a grid cell whose value is a color stored as a formatted string, with a swatch and a
 * drop-down arrow. A click opens a context menu that either sets the value to "Normal" or opens a
 * color dialog. The chosen color is written back through SetColor. Painting draws the base text
 * cell, then fills an inset swatch unless the value is "Normal", "Transparent" or not a string,
 * and finally draws the arrow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TELTATRO.ControlsKit;
using TELTATRO.AppKit;

namespace TELTATRO.GridViewEditorKit
{
	public class DataGridViewColorCell : DataGridViewTextBoxCell
	{
		public DataGridViewColorCell()
		{
		}

		/// <summary>
		/// Draws a downward triangle 8 px wide and 4 px tall, 4 px from the cell's right edge. For
		/// a cell with Y=0 and Height=20, rec.Y is 6 and y is 8, so the points are (x-4,8), (x+4,8)
		/// and (x,12).
		/// </summary>
		protected void DrawArrow(Graphics g, Rectangle cellBounds)
		{
			Rectangle rec = new Rectangle();
			rec.Width = 8;
			rec.Height = 8;
			rec.Y = cellBounds.Y + (cellBounds.Height / 2 - rec.Height / 2);
			rec.X = cellBounds.Right - (rec.Width + 4);

			int x = rec.X + rec.Width / 2;
			int y = rec.Y + rec.Height / 2 - 2;

			Brush brush = Brushes.Black;
			Point[] points = new Point[3];
			points[0].X = x - 4;
			points[0].Y = y;
			points[1].X = x + 4;
			points[1].Y = y;
			points[2].X = x;
			points[2].Y = y + 4;
			g.FillPolygon(brush, points);
		}

		public Color GetColor(int row)
		{
			// A value that is not a string reaches ParseColor as null, with Color.Transparent
			// given as the fallback.
			return Dialog.ParseColor(GetValue(row) as string, Color.Transparent);
		}

		protected override void OnEnter(int rowIndex, bool throughMouseClick)
		{
		}

		/// <summary>
		/// No editing control: a second click on the current cell starts no text editing either.
		/// </summary>
		public override Type EditType
		{
			get { return null; }
		}

		protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
		{
			// Check if this cell has a context menu
			if (ContextMenuStrip == null)
			{
				// The menu is built only on the first click and reused afterwards, so each handler
				// is attached once.
				ContextMenuStrip = new ContextMenuStrip();
				ToolStripMenuItem item;

				item = new ToolStripMenuItem();
				item.Text = "Normal";
				item.Click += new EventHandler(OnNormalColor);
				ContextMenuStrip.Items.Add(item);

				item = new ToolStripMenuItem();
				item.Text = "Pick Color...";
				item.Click += new EventHandler(OnPickColor);

				ContextMenuStrip.Items.Add(item);
			}

			// The menu opens just below the cell's displayed rectangle, in grid coordinates.
			Rectangle rec = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
			ContextMenuStrip.Show(DataGridView, rec.Left, rec.Bottom);
		}

		protected void OnNormalColor(object sender, EventArgs e)
		{
			Value = "Normal";
		}

		protected void OnPickColor(object sender, EventArgs e)
		{
			using (CustomColorDialog dlg = new CustomColorDialog())
			{
				dlg.Color = GetColor(RowIndex);
				DialogResult result = dlg.Run(DataGridView);
				// Cancel leaves the cell value unchanged.
				if (result == DialogResult.Cancel)
					return;

				SetColor(RowIndex, dlg.Color);
			}
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object val, object formattedVal, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts parts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, val, formattedVal, errorText, cellStyle, advancedBorderStyle, parts);

			string value = val as string;
			if (value != null && value != "Normal" && value != "Transparent")
			{
				Color color = GetColor(rowIndex);
				using (Brush brush = new SolidBrush(color))
				{
					Rectangle rec = cellBounds;
					// The 2 px inset keeps the cell border visible around the swatch.
					rec.Inflate(-2, -2);
					graphics.FillRectangle(brush, rec);
				}
			}

			// The arrow is drawn last so it stays on top of the swatch.
			DrawArrow(graphics, cellBounds);
		}

		public void SetColor(int row, Color color)
		{
			SetValue(row, Dialog.FormatColor(color));
		}
	}
}
