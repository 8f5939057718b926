/*
 * Lays out and paints a vertical list of cells inside a double-buffered, user-painted control, and
 * tracks which cell is under the mouse. Each cell is a line of text with an optional image. The
 * control's layout pass computes the cells rectangle, stacks the cells from its top, lets each
 * cell size itself and records the placed cells. Painting, hit testing and hover all use those
 * stored bounds. Hovering marks one cell Hot, which swaps in its hot image and link color, and a
 * left click raises CellClicked with that cell as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
	public enum CellState
	{
		Normal,
		Hot
	}

	public enum CellStyle
	{
		Default
	}

	public class CellLayoutEventArgs : EventArgs
	{
		public CellLayoutEventArgs(CellBasedControl control, LayoutEventArgs e)
		{
			Control = control;
			LayoutEventArgs = e;
		}

		public CellBasedControl Control { get; }
		public LayoutEventArgs LayoutEventArgs { get; }
	}

	public class CellPaintEventArgs : EventArgs
	{
		public CellPaintEventArgs(CellBasedControl control, PaintEventArgs e)
		{
			Control = control;
			ControlEventArgs = e;
		}

		public CellBasedControl Control { get; }
		public PaintEventArgs ControlEventArgs { get; }
	}

	/// <summary>
	/// One item drawn inside a CellBasedControl: a text with an optional image, which turns Hot
	/// under the mouse.
	/// </summary>
	public class ControlCell
	{
		public CellStyle CellStyle { get; set; }
		public Cursor Cursor { get; set; }
		public string Text { get; set; }
		public Image Image { get; set; }
		public Image HotImage { get; set; }
		public Color ForeColor { get; set; }
		public CellState State { get; set; }
		public bool EnableIcon { get; set; }
		public int IconWidth { get; set; } = 16;
		public object Tag { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }

		public Rectangle Bounds
		{
			get { return new Rectangle(X, Y, Width, Height); }
		}

		public virtual Padding GetPadding(CellBasedControl c)
		{
			return new Padding(2);
		}

		/// <summary>
		/// Width always spans the control's whole cells rectangle. Height is the taller of the text
		/// line and the image, plus the vertical padding: text 15 px high, a 16 px image and the
		/// default padding of 2 on each side give 16 + 4 = 20. The measured text width is not used.
		/// </summary>
		public virtual Size MeasureSize(CellBasedControl c)
		{
			Padding p = GetPadding(c);
			Size text = TextRenderer.MeasureText(Text ?? "", c.Font);
			return new Size(c.CellsRectangle.Width, Math.Max(text.Height, Image == null ? 0 : Image.Height) + p.Vertical);
		}

		public virtual void OnLayout(CellLayoutEventArgs e)
		{
			Size size = MeasureSize(e.Control);
			Width = size.Width;
			Height = size.Height;
		}

		/// <summary>
		/// Paints the cell's content; the base draws the image and the text.
		/// </summary>
		public virtual void OnPaintCellInner(CellPaintEventArgs e)
		{
			Graphics g = e.ControlEventArgs.Graphics;
			Padding p = GetPadding(e.Control);
			Rectangle r = Bounds;
			r.X += p.Left;
			r.Y += p.Top;
			// The hot image replaces the normal one only while the cell is Hot and a hot image is
			// set; otherwise the normal image, possibly null, is drawn at its own size, with the
			// text starting 4 px past it.
			Image img = State == CellState.Hot && HotImage != null ? HotImage : Image;
			if (img != null)
			{
				g.DrawImage(img, r.X, r.Y, img.Width, img.Height);
				r.X += img.Width + 4;
			}
			// Any state other than Normal draws in the control's link color; in Normal, an unset
			// (Empty) cell color falls back to the control's ForeColor.
			Color color = State != CellState.Normal ? e.Control.HyperlinkForeColor : ForeColor == Color.Empty ? e.Control.ForeColor : ForeColor;
			// The text box ends at the cell's right and bottom edges, so the control's no-wrap
			// ellipsis format cuts over-long text at the cell border.
			using (Brush b = new SolidBrush(color))
				g.DrawString(Text ?? "", e.Control.Font, b, new RectangleF(r.X, r.Y, Bounds.Right - r.X, Bounds.Bottom - r.Y), e.Control.StringFormat);
		}
	}

	/// <summary>
	/// A control that lays out and paints a list of cells, tracks the cell under the mouse and
	/// reports clicks on cells.
	/// </summary>
	public class CellBasedControl : UserControl
	{
		readonly List<ControlCell> mCells = new List<ControlCell>();
		/// <summary>
		/// Rebuilt from Cells on each layout pass. Painting, hit testing and hover read only this
		/// list, so a cell added to Cells is not drawn or clickable until the next layout.
		/// </summary>
		readonly List<ControlCell> mDisplayCells = new List<ControlCell>();
		readonly StringFormat mStringFormat = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter };
		ControlCell mHotCell;

		public CellBasedControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			HyperlinkForeColor = Color.Blue;
		}

		/// <summary>
		/// Raised with the clicked cell as sender.
		/// </summary>
		public event EventHandler CellClicked;

		public List<ControlCell> Cells => mCells;

		/// <summary>
		/// The cells the last layout placed (those that fit).
		/// </summary>
		public List<ControlCell> DisplayCells => mDisplayCells;

		public Rectangle CellsRectangle { get; set; }
		public bool EnableCellIcons { get; set; }
		public bool EnableMultiSelection { get; set; }
		public Size CellMinImageSize { get; set; }
		public Color HyperlinkForeColor { get; set; }
		public StringFormat StringFormat => mStringFormat;

		/// <summary>
		/// Client area minus the control's Padding: a 200 by 100 client with padding 5 on every
		/// side gives (5, 5, 190, 90).
		/// </summary>
		protected virtual void ComputeCellsRectangle()
		{
			Rectangle r = ClientRectangle;
			r.X += Padding.Left;
			r.Y += Padding.Top;
			r.Width -= Padding.Horizontal;
			r.Height -= Padding.Vertical;
			CellsRectangle = r;
		}

		/// <summary>
		/// Stacks the cells from the top of the cells rectangle.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// Must run before the cells measure themselves, since each cell takes its width from
			// CellsRectangle.
			ComputeCellsRectangle();
			CellLayoutEventArgs cle = new CellLayoutEventArgs(this, e);
			mDisplayCells.Clear();
			int y = CellsRectangle.Y;
			foreach (ControlCell c in mCells)
			{
				c.X = CellsRectangle.X;
				c.Y = y;
				c.OnLayout(cle);
				// Each cell starts where the previous one ends, so cells never overlap and the
				// stack can run past the bottom of the cells rectangle.
				y += c.Height;
				mDisplayCells.Add(c);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			CellPaintEventArgs cpe = new CellPaintEventArgs(this, e);
			foreach (ControlCell c in mDisplayCells)
			{
				// Cells outside the invalidated area are skipped, which keeps the per-cell
				// invalidations done on hover changes cheap.
				if (c.Bounds.IntersectsWith(e.ClipRectangle))
					c.OnPaintCellInner(cpe);
			}
		}

		public ControlCell CellAt(Point p)
		{
			foreach (ControlCell c in mDisplayCells)
			{
				if (c.Bounds.Contains(p))
					return c;
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			SetHotCell(CellAt(e.Location));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SetHotCell(null);
		}

		void SetHotCell(ControlCell cell)
		{
			// Moving within the same cell does nothing, so the cell is not repainted on every
			// mouse move.
			if (cell == mHotCell)
				return;
			if (mHotCell != null)
			{
				mHotCell.State = CellState.Normal;
				Invalidate(mHotCell.Bounds);
			}
			mHotCell = cell;
			// The cursor follows the hot cell's own cursor and reverts to the default one when the
			// cell has none or the mouse is over no cell.
			Cursor = cell != null && cell.Cursor != null ? cell.Cursor : Cursors.Default;
			if (cell != null)
			{
				cell.State = CellState.Hot;
				Invalidate(cell.Bounds);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			ControlCell cell = CellAt(e.Location);
			EventHandler h = CellClicked;
			// Only left clicks on a cell raise the event. The handler is copied first, so an
			// unsubscription between the check and the call cannot leave it null.
			if (cell != null && h != null && e.Button == MouseButtons.Left)
				h(cell, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			// The string format is created and owned by this control, so it is released here with
			// it.
			if (disposing)
				mStringFormat.Dispose();
			base.Dispose(disposing);
		}
	}
}
