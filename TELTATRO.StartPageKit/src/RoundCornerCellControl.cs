/*
 * Paints a panel with a drop shadow, rounded outline, gradient caption bar, footer strip and a
 * body in which it stacks cells vertically. OnLayout computes mInnerBounds (the control's area
 * inset for border and shadow) and the cells rectangle from padding, caption, footer and margins.
 * It then lays out each cell in turn and resizes the control to fit them within MinimumSize and
 * MaximumSize. OnPaint draws each layer from back to front over mInnerBounds and records the
 * caption and caption-text rectangles while drawing the caption, which the caption color setters
 * later invalidate. DrawBackground, DrawCaption and DrawFooter build Bezier-cornered shapes from
 * mCornerWidth, while DrawRoundedBackground and DrawRoundedCaption use 5-pixel arcs.
 */
namespace TELTATRO.StartPageKit
{
    using System;
    using TELTATRO.AppKit;
    using System.Windows.Forms;
    using System.Drawing;
    using TELTATRO.CoreKit;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;

    public class RoundCornerCellControl : CellBasedControl
	{
        public Color BodyColor
        {
            get { return this.mBodyColor; }
            set 
            {  
                this.mBodyColor = value;
                // Changing the body color repaints the whole control.
                this.Invalidate();
            }
        }

        public Color CaptionColorEnd
        {
            get { return this.mCaptionColorEnd; }
            set 
            {  
                this.mCaptionColorEnd = value;
                // Only the caption rectangle recorded at the last paint is invalidated; it is
                // still empty before the first paint.
                this.Invalidate(this.mCaptionBounds);
            }
        }

        public Color CaptionColorStart
        {
            get { return this.mCaptionColorStart; }
            set 
            {  
                this.mCaptionColorStart = value;
                this.Invalidate(this.mCaptionBounds);
            }
        }

        public int CellSpacing
        {
            get { return this.mCellSpacing; }
            // Gap in pixels placed below each cell during layout; the setter does not invalidate,
            // so a new value shows at the next layout.
            set { this.mCellSpacing = value; }
        }

		public RoundCornerCellControl()
		{
			this.SuspendLayout();

            // Caption gradients per brand group; brands in neither group keep the green defaults
            // from the field initializers, which run before this constructor body.
            if (Branding.Name == Brand.STUDIO || Branding.Name == Brand.HELPAPP ||
                Branding.Name == Brand.APPLET || Branding.Name == Brand.HTMLHELP)
            {
                mCaptionColorStart = Color.FromArgb(110, 207, 229);
                mCaptionColorEnd = Color.FromArgb(16, 181, 233);
            }
            else if (Branding.Name == Brand.OLH || Branding.Name == Brand.OLHPANE ||
                     Branding.Name == Brand.PRINTED || Branding.Name == Brand.HELPSERVICES ||
                     Branding.Name == Brand.CONTEXT)
            {
                mCaptionColorEnd = Color.FromArgb(255, 133, 0);
                mCaptionColorStart = Color.FromArgb(255, 177, 100);
            }
            this.CellMinImageSize = new Size(20, 16);
            this.EnableMultiSelection = false;
            DoubleBuffered = true;

            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The caption font is owned by this control and disposed in Dispose; the body Font
            // uses the same face at regular weight.
            this.mCaptionFont = new Font("Verdana", 8.5f, FontStyle.Bold);
            this.Font = new Font("Verdana", 8.5f, FontStyle.Regular);

            this.Text = S.Get(10, "This is a test");
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            
			this.ResumeLayout(false);

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				mCaptionFont.Dispose();
			base.Dispose(disposing);
		}

		#region Utilities
		
        /// <summary>
        /// Does nothing; OnLayout computes and assigns CellsRectangle itself.
        /// </summary>
        protected override void ComputeCellsRectangle()
		{
        }
		
		/// <summary>
		/// Traces the inner bounds, shifted right and down by dx, as a closed outline. Each corner
		/// is a Bezier whose two middle control points both sit on the rectangle's corner, so the
		/// curve starts w = mCornerWidth pixels in from both edges. Fill and border are each
		/// skipped when given Color.Empty. DrawShadow calls it with dx of 2 and then 1.
		/// </summary>
		protected void DrawBackground(Graphics g, Color bodyColor, Color borderColor, int dx)
		{
            Rectangle r = this.mInnerBounds;
            int w = this.mCornerWidth;

            r.X += dx;
            r.Y += dx;

            Point from = new Point();
            // The path starts on the top edge w pixels right of the left corner and runs
            // clockwise.
            Point to = new Point(r.X + w, r.Y);
            Point ctrlPt = to;
            GraphicsPath path = new GraphicsPath();

            // Top Edge
            ctrlPt.X = r.X + r.Width - w;
            path.AddLine(to, ctrlPt);

            from = ctrlPt;
            ctrlPt.X = r.X + r.Width;
            ctrlPt.Y = r.Y + w;
            to.X = r.X + r.Width;
            to.Y = r.Y;    // Transparent point
            path.AddBezier(from, to, to, ctrlPt);

            // Right Edge
            from = ctrlPt;
            ctrlPt.Y = r.Y + r.Height - w;
            path.AddLine(from, ctrlPt);

            // Bottom Edge
            from = ctrlPt;
            ctrlPt.X = r.X + r.Width - w;
            ctrlPt.Y = r.Y + r.Height;
            to.X = r.X + r.Width;
            to.Y = r.Y + r.Height;    // Transparent point
            path.AddBezier(from, to, to, ctrlPt);

            // Left Edge
            from = ctrlPt;
            ctrlPt.X = r.X + w;
            path.AddLine(from, ctrlPt);

            from = ctrlPt;
            ctrlPt.X = r.X;
            ctrlPt.Y = r.Y + r.Height - w;
            to.X = r.X;
            to.Y = r.Y + r.Height;
            path.AddBezier(from, to, to, ctrlPt);

            from = ctrlPt;
            ctrlPt.Y = r.Y + w;
            path.AddLine(from, ctrlPt);

            // Top left corner
            from = ctrlPt;
            ctrlPt.X = r.X + w;
            ctrlPt.Y = r.Y;
            to.X = r.X;
            to.Y = r.Y;    // Transparent point
            path.AddBezier(from, to, to, ctrlPt);

            if (bodyColor != Color.Empty)
            {
                using (Brush b = new SolidBrush(bodyColor))
                    g.FillPath(b, path);
            }

            if (borderColor != Color.Empty)
            {
                using (Pen p = new Pen(borderColor))
                    g.DrawPath(p, path);
            }
            path.Dispose();
		}



		/// <summary>
		/// Draws a caption bar mCaptionHeight tall at the top of the inner bounds, with curved top
		/// corners and square bottom corners, filled with a vertical gradient. Like
		/// DrawRoundedCaption, it records mCaptionBounds and mTextBounds.
		/// </summary>
		protected void DrawCaption(Graphics g)
		{
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            Rectangle r = this.mInnerBounds;
            int w = this.mCornerWidth;
            r.Height = this.mCaptionHeight;
            this.mCaptionBounds = r;
            const int LEFT_INDENT = 10;

            this.mTextBounds = r;
            this.mTextBounds.X += LEFT_INDENT;
            // Text is indented 10 pixels on both sides and centered vertically by the body Font
            // height. Example: caption height 24 and font height 14 give Y = r.Y + 12 - 7 = r.Y +
            // 5.
            this.mTextBounds.Width -= LEFT_INDENT + LEFT_INDENT;
            this.mTextBounds.Height = this.Font.Height;
            this.mTextBounds.Y = r.Y + ((this.mCaptionHeight / 2) - (this.mTextBounds.Height / 2));

            Point from = new Point();
            Point to = new Point(r.X + w, r.Y);
            Point ctrlPt;
            GraphicsPath path = new GraphicsPath();

            // Top Edge
            ctrlPt = to;
            ctrlPt.X = r.X + r.Width - w;
            path.AddLine(to, ctrlPt);

            from = ctrlPt;
            ctrlPt.X = r.X + r.Width;
            ctrlPt.Y = r.Y + w;
            to.X = r.X + r.Width;
            to.Y = r.Y;    // Transparent point
            path.AddBezier(from, to, to, ctrlPt);

            // Right Edge
            from = ctrlPt;
            ctrlPt.Y = r.Y + r.Height;
            path.AddLine(from, ctrlPt);

            // Bottom Edge
            from = ctrlPt;
            ctrlPt.X = r.X;
            path.AddLine(from, ctrlPt);

            // Left Edge
            from = ctrlPt;
            ctrlPt.Y = r.Y + w;
            path.AddLine(from, ctrlPt);

            // Top left corner
            from = ctrlPt;
            ctrlPt.X = r.X + w;
            ctrlPt.Y = r.Y;
            to.X = r.X;
            to.Y = r.Y;    // Transparent point
            path.AddBezier(from, to, to, ctrlPt);

            const LinearGradientMode lgm = LinearGradientMode.Vertical;
            using (Brush b = new LinearGradientBrush(r, this.mCaptionColorStart, this.mCaptionColorEnd, lgm))
                g.FillPath(b, path);

            using (Brush b = new SolidBrush(this.mCaptionForeColor))
                g.DrawString(this.Text, this.mCaptionFont, b, this.mTextBounds, this.StringFormat);
		}


		/// <summary>
		/// Fills a footer band mFooterHeight tall at the bottom of the inner bounds, with square
		/// top corners and Bezier-curved bottom corners, in mFooterColor.
		/// </summary>
		protected void DrawFooter(Graphics g)
		{
            Rectangle r = this.mInnerBounds;
            int w = this.mCornerWidth;
            r.Height = this.mFooterHeight;
            r.Y = this.mInnerBounds.Bottom - this.mFooterHeight;

            Point from = new Point(r.X, r.Y);
            Point to = new Point(r.X, r.Y);
            Point ctrlPt = to;

            GraphicsPath path = new GraphicsPath();

            // Top Edge
            ctrlPt.X = r.Right;
            path.AddLine(to, ctrlPt);

            // Right Edge
            from = ctrlPt;
            ctrlPt.Y = r.Bottom - w;
            path.AddLine(from, ctrlPt);

            from = ctrlPt;
            ctrlPt.X = r.Right - w;
            ctrlPt.Y = r.Bottom;
            to.X = r.Right;
            to.Y = r.Bottom;    // Transparent point
            path.AddBezier(from, to, to, ctrlPt);

            // Bottom Edge
            from = ctrlPt;
            ctrlPt.X = r.X + w;
            path.AddLine(from, ctrlPt);

            // Left Edge
            from = ctrlPt;
            ctrlPt.X = r.X;
            ctrlPt.Y = r.Bottom - w;
            to.X = r.X;
            to.Y = r.Bottom;    // Transparent point
            path.AddBezier(from, to, to, ctrlPt);

            // Block
            from = ctrlPt;
            ctrlPt.Y = r.Y;
            path.AddLine(from, ctrlPt);

            using (Brush b = new SolidBrush(this.mFooterColor))
                g.FillPath(b, path);
            path.Dispose();
        }

		/// <summary>
		/// The shadow is the rounded shape painted twice, 2 and then 1 pixel down and right, each
		/// time with fill and border in the same color.
		/// </summary>
		protected void DrawShadow(Graphics g)
		{
            Rectangle r = this.mInnerBounds;
            int w = this.mCornerWidth;

            GraphicsPath path = new GraphicsPath();

            // mShadowColor2 is paired with offset 2 and mShadowColor1 with offset 1, since i
            // counts down from the array length.
            Color[] colors = new Color[] { mShadowColor2, mShadowColor1 };

            int i = colors.Length;
            foreach (Color c in colors)
            {
                this.DrawBackground(g, c, c, i);
                i--;
            }
            path.Dispose();
        }
		#endregion

		#region Layout
		
        /// <summary>
        /// Computes the inner bounds twice: once to derive the cells area from the current size,
        /// and again after Height has been changed to fit the cells.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
		{
            this.mInnerBounds = base.Bounds;
            this.mInnerBounds.X = 0;
            this.mInnerBounds.Y = 0;
            this.mInnerBounds.Inflate(-2, -2);
            this.mInnerBounds.Width -= this.mShadowHeight;
            this.mInnerBounds.Height -= this.mShadowHeight;

            int cellSpacing = this.mCellSpacing;

            Rectangle cellsRect = this.mInnerBounds;
            cellsRect.X += this.Padding.Left;
            cellsRect.Y += this.Padding.Top;
            cellsRect.Width -= (this.Padding.Left + this.Padding.Right);
            cellsRect.Height -= (this.Padding.Top + this.Padding.Bottom);
            cellsRect.Y += this.mCaptionHeight;
            // Example with a 300 x 200 control and zero padding: inner bounds (2, 2, 294, 194).
            // The cells area moves down 24 for the caption and loses 24 + 14 + 7 = 45 in height,
            // then the 15-pixel margins give (17, 41, 264, 119).
            cellsRect.Height -= this.mCaptionHeight + this.mFooterHeight + this.mFooterDividerHeight;
            cellsRect.Inflate(-Constants.LeftMargin, -Constants.TopMargin);
            this.CellsRectangle = cellsRect;

			int x = this.CellsRectangle.X;
			int y = this.CellsRectangle.Y;

            CellLayoutEventArgs cle = new CellLayoutEventArgs(this, e);

            // DisplayCells is rebuilt on each layout; cells past the height limit stay in Cells
            // but are left out of it.
            this.DisplayCells.Clear();

            // Space below the cells area (margin, divider, footer, padding, border and shadow)
            // that the control keeps when resized; 40 in the example above.
            int outsideHeight = this.Height - this.CellsRectangle.Bottom;
            int cellsOffsetY = this.CellsRectangle.Y;
            int totalHeight = 0;
			foreach (ControlCell c in base.Cells)
			{
				c.X = x;
				c.Y = y;
				
                c.OnLayout(cle);
                // Each cell gets 5 pixels added to its measured height and is stretched to the
                // full cells width; cell spacing then separates it from the next.
                c.Height += 5;
                c.Width = this.CellsRectangle.Width;

                totalHeight += c.Height;
                totalHeight += cellSpacing;
                y += c.Height;
                y += cellSpacing;

                if (this.MaximumSize.Height > 0)
                {
                    // With a MaximumSize height set, the first cell whose bottom plus spacing
                    // passes MaximumSize.Height - outsideHeight ends the loop. Its height is
                    // already counted in totalHeight, but it is not displayed.
                    if (y > this.MaximumSize.Height - outsideHeight)
                        break;
                }

                this.DisplayCells.Add(c);
			}

            Rectangle r = this.CellsRectangle;
            r.Height = totalHeight;
            // The cells area is resized to the stacked cell height rather than to the control's.
            this.CellsRectangle = r;

            // New height is the cells height plus the cells top plus the outside space, clamped to
            // MinimumSize and, when set, MaximumSize. Example: two cells measured at 30 give 2 ×
            // (35 + 3) = 76, and 76 + 41 + 40 = 157.
            totalHeight += cellsOffsetY;
            totalHeight += outsideHeight;
            totalHeight = Math.Max(this.MinimumSize.Height, totalHeight);
            if (this.MaximumSize.Height > 0)
                totalHeight = Math.Min(totalHeight, this.MaximumSize.Height);
            this.Height = totalHeight;

            // Recomputed because Height may have changed above, and painting uses these bounds.
            this.mInnerBounds = base.Bounds;
            this.mInnerBounds.X = 0;
            this.mInnerBounds.Y = 0;
            this.mInnerBounds.Inflate(-2, -2);
            this.mInnerBounds.Width -= this.mShadowHeight;
            this.mInnerBounds.Height -= this.mShadowHeight;
        }
		#endregion

		#region Painting
		
        /// <summary>
        /// Layers are drawn back to front: shadow, body fill, caption bar, a dark then a white line
        /// under the caption, the footer divider gradient, the footer, and finally the outline, so
        /// the outline lies over the edges of every fill. base.OnPaint runs after the frame is
        /// complete.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gfx = e.Graphics;
            this.DrawShadow(gfx);
            // Color.Empty as the border color has zero alpha, so this pass only fills.
            this.DrawRoundedBackground(gfx, Color.Empty, this.mBodyColor);
            this.DrawRoundedCaption(gfx);

            int y = this.mInnerBounds.Y + this.mCaptionHeight;
            using (Pen pen = new Pen(this.mCaptionBorderTop))
                gfx.DrawLine(pen, this.mInnerBounds.X, y, this.mInnerBounds.Right, y);
            y++;
            using (Pen pen = new Pen(this.mCaptionBorderBottom))
                gfx.DrawLine(pen, this.mInnerBounds.X, y, this.mInnerBounds.Right, y);

            Rectangle r = this.mInnerBounds;
            // The divider band, mFooterDividerHeight pixels tall, sits directly above the footer.
            r.Y = this.mInnerBounds.Bottom - (this.mFooterHeight + this.mFooterDividerHeight);
            r.Height = this.mFooterDividerHeight;
            LinearGradientMode lgm = LinearGradientMode.Vertical;

            using (Brush b = new LinearGradientBrush(r, this.mFooterDividerColorStart, this.mFooterDividerColorEnd, lgm))
                gfx.FillRectangle(b, r);
            this.DrawFooter(gfx);

            // This second pass strokes only the border, since the fill color is Color.Empty.
            this.DrawRoundedBackground(gfx, this.mBorderColor, Color.Empty);
            
            base.OnPaint(e);
        }

        /// <summary>
        /// Builds a rounded rectangle over mInnerBounds from 5-pixel-radius corner arcs joined by
        /// straight edges. It fills the shape with fillColor, then strokes it with borderColor, and
        /// leaves high-quality smoothing set on the Graphics.
        /// </summary>
        void DrawRoundedBackground(Graphics gfx, Color borderColor, Color fillColor)
        {
            Rectangle theCanvasToDrawOn = this.mInnerBounds;
            Pen penBorder = new Pen(borderColor);
            GraphicsPath path = new GraphicsPath();

            int iTheX = theCanvasToDrawOn.X;
            int iTheY = theCanvasToDrawOn.Y;
            int iTheWidth = theCanvasToDrawOn.Width;
            int iTheHeight = theCanvasToDrawOn.Height;
            const int iARCWidth = 5;
            const int iARCHeight = 5;

            path.AddArc(iTheX, iTheY, iARCWidth + iARCWidth, iARCHeight + iARCHeight, 180, 90);
            path.AddLine(iTheX + iARCWidth, iTheY, iTheX + iTheWidth - iARCWidth, iTheY);

            path.AddArc(iTheX + iTheWidth - (2 * iARCWidth), iTheY, (2 * iARCWidth), (2 * iARCHeight), 270, 90);
            path.AddLine(iTheX + iTheWidth, iTheY + iARCHeight, iTheX + iTheWidth, iTheY + iTheHeight - iARCHeight);

            path.AddArc(iTheX + iTheWidth - (2 * iARCWidth), iTheY + iTheHeight - (2 * iARCHeight), iARCWidth + iARCWidth, iARCHeight + iARCHeight, 0, 91);
            path.AddLine(iTheX + iARCWidth, iTheY + iTheHeight, iTheX + iTheWidth - iARCWidth, iTheY + iTheHeight);

            path.AddArc(iTheX, iTheY + iTheHeight - (2 * iARCHeight), (2 * iARCWidth), (2 * iARCHeight), 90, 91);
            path.CloseFigure();

            gfx.SmoothingMode = SmoothingMode.HighQuality;
            using (Brush b = new SolidBrush(fillColor))
                gfx.FillPath(b, path);
            gfx.DrawPath(penBorder, path);
            penBorder.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// Same caption geometry as DrawCaption, but built from arcs: 5-pixel corners at the top
        /// and 1-pixel corners at the bottom, so the bar meets the body almost square. It also
        /// records mCaptionBounds and mTextBounds, the rectangle the caption color setters
        /// invalidate.
        /// </summary>
        void DrawRoundedCaption(Graphics g)
        {
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            Rectangle r = this.mInnerBounds;
            int w = this.mCornerWidth;
            r.Height = this.mCaptionHeight;
            this.mCaptionBounds = r;
            const int LEFT_INDENT = 10;

            this.mTextBounds = r;
            this.mTextBounds.X += LEFT_INDENT;
            this.mTextBounds.Width -= LEFT_INDENT + LEFT_INDENT;
            this.mTextBounds.Height = this.Font.Height;
            this.mTextBounds.Y = r.Y + ((this.mCaptionHeight / 2) - (this.mTextBounds.Height / 2));

            GraphicsPath path = new GraphicsPath();
            LinearGradientMode lgm = LinearGradientMode.Vertical;
            Brush b = new LinearGradientBrush(r, this.mCaptionColorStart, this.mCaptionColorEnd, lgm);

            int iTheX = r.X;
            int iTheY = r.Y;
            int iTheWidth = r.Width;
            int iTheHeight = r.Height;
            int iARCWidth = 5;
            int iARCHeight = 5;

            path.AddArc(iTheX, iTheY, iARCWidth + iARCWidth, iARCHeight + iARCHeight, 180, 90);
            path.AddLine(iTheX + iARCWidth, iTheY, iTheX + iTheWidth - iARCWidth, iTheY);

            path.AddArc(iTheX + iTheWidth - (2 * iARCWidth), iTheY, (2 * iARCWidth), (2 * iARCHeight), 270, 90);
            path.AddLine(iTheX + iTheWidth, iTheY + iARCHeight, iTheX + iTheWidth, iTheY + iTheHeight - iARCHeight);

            iARCWidth = 1;
            iARCHeight = 1;
            path.AddArc(iTheX + iTheWidth - (2 * iARCWidth), iTheY + iTheHeight - (2 * iARCHeight), iARCWidth + iARCWidth, iARCHeight + iARCHeight, 0, 90);
            path.AddLine(iTheX + iARCWidth, iTheY + iTheHeight, iTheX + iTheWidth - iARCWidth, iTheY + iTheHeight);

            path.AddArc(iTheX, iTheY + iTheHeight - (2 * iARCHeight), (2 * iARCWidth), (2 * iARCHeight), 90, 90);
            path.CloseFigure();

            g.SmoothingMode = SmoothingMode.HighQuality;
            g.FillPath(b, path);
            b.Dispose();
            path.Dispose();

            using (Brush tb = new SolidBrush(this.mCaptionForeColor))
                g.DrawString(this.Text, this.mCaptionFont, tb, this.mTextBounds, this.StringFormat);
        }
		#endregion

		#region Inner Class : Constants
		/// <summary>
		/// Margins that inset the cells area inside the padded body; the logo pod also uses them to
		/// place its logo.
		/// </summary>
		protected class Constants
		{
			public const int LeftMargin = 15;
			public const int TopMargin = 15;
		}
		#endregion

		#region Instance Data
        /// <summary>
        /// Pixel sizes used in layout and painting: the caption, footer and divider heights are
        /// taken out of the cells area, mCornerWidth sets the Bezier corner size, and mShadowHeight
        /// is trimmed from the inner bounds' width and height.
        /// </summary>
        int mCaptionHeight = 24;
        int mCellSpacing = 3;
        int mCornerWidth = 21;
        int mFooterDividerHeight = 7;
        int mFooterHeight = 14;
        int mShadowHeight = 2;

        Color mBodyColor = Color.FromArgb(230, 229, 234);
        Color mBorderColor = Color.FromArgb(140, 140, 144);

        Color mCaptionBorderBottom = Color.White;
        Color mCaptionBorderTop = Color.FromArgb(107, 107, 117);

        Color mCaptionColorEnd = Color.FromArgb(173, 194, 40);
        Color mCaptionColorStart = Color.FromArgb(191, 214, 47);

        Color mCaptionForeColor = Color.Black;

        Color mFooterDividerColorEnd = Color.FromArgb(217, 217, 220);
        Color mFooterDividerColorStart = Color.FromArgb(230, 229, 234);

        Color mFooterColor = Color.FromArgb(240, 239, 244);

        Color mShadowColor1 = Color.FromArgb(115, 115, 118);
        Color mShadowColor2 = Color.FromArgb(140, 140, 144);

        Font mCaptionFont;
        Rectangle mCaptionBounds;
        /// <summary>
        /// Control-relative rectangle, inset 2 pixels on every side and then by mShadowHeight on
        /// the right and bottom; set in OnLayout and read by each draw method.
        /// </summary>
        Rectangle mInnerBounds;
		Rectangle mTextBounds;

        #endregion
	}
}
