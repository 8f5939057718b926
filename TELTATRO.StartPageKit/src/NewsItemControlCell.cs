/*
 * Lays out and paints one news entry inside a cell-based control: a bold caption row, optionally
 * led by an image, above a word-wrapped body text. OnLayout runs the shared measuring routine and
 * keeps the caption font and the caption and body rectangles it produces in fields.
 * OnPaintCellInner later offsets those cell-relative rectangles by the cell's Bounds and draws
 * into them. The public MeasureSize runs the same routine with throwaway values and disposes the
 * font it created, so measuring leaves the stored layout as it was. Painting depends on a layout
 * pass having run first, since only OnLayout fills mCaptionFont.
 */
namespace TELTATRO.StartPageKit
{
    using System;
    using System.Drawing;
    using TELTATRO.AppKit;
    using System.Windows.Forms;
    using System.Drawing.Imaging;
    using System.Drawing.Text;

    public class NewsItemControlCell : ControlCell
	{
        /// <summary>
        /// Bold variant of the control's font, created on the first layout and reused by later
        /// layouts and by painting.
        /// </summary>
        Font mCaptionFont;
        /// <summary>
        /// Body and caption rectangles relative to the cell's own origin, as computed by the last
        /// layout.
        /// </summary>
        Rectangle mBodyBounds;
        Rectangle mCaptionBounds;
        public string BodyText
        {
            get { return this.mBodyText; }
            set { this.mBodyText = value; }
        }



        /// <summary>
        /// Caption color used in the Normal state; in any other state the caption is painted in the
        /// control's hyperlink color instead.
        /// </summary>
        Color mCaptionForeColor = Color.DarkSlateGray;

        public Color CaptionForeColor
        {
            get { return mCaptionForeColor; }
            set { mCaptionForeColor = value; }
        }
        

        #region Construction
        public NewsItemControlCell()
		{
			this.CellStyle = CellStyle.Default;
			this.Cursor = Cursors.Hand;
		}
        #endregion

        #region Position
        /// <summary>
        /// Measures into local variables only, so the stored layout fields stay untouched; the bold
        /// font the helper creates for this call is disposed before returning.
        /// </summary>
        public override System.Drawing.Size MeasureSize(CellBasedControl c)
        {
            Font captionFont = null;
            Rectangle captionBounds = new Rectangle();
            Rectangle bodyBounds = new Rectangle();
            Size size = MeasureSize(c, ref captionFont, ref captionBounds, ref bodyBounds);
            captionFont.Dispose();
            return size;
        }

        /// <summary>
        /// Height is the caption row (caption font height plus top and bottom padding, raised to
        /// IconWidth when icons are on), plus the wrapped body height, plus 4. Width is always the
        /// control's full CellsRectangle width. Example: font height 13, padding 3 and 3, body
        /// measuring 28 gives a caption row of 19 and a total of 19 + 28 + 4 = 51.
        /// </summary>
        Size MeasureSize(
            CellBasedControl c, 
            ref Font captionFont, 
            ref Rectangle captionBounds,
            ref Rectangle bodyBounds)
        {
            // A font is created only when the caller passes null, which lets OnLayout keep one
            // instance in mCaptionFont across layouts while MeasureSize gets a fresh one that it
            // must dispose.
            if (captionFont == null)
                captionFont = new Font(c.Font, FontStyle.Bold);

            int width = c.CellsRectangle.Width;
            int totalHeight = captionFont.Height;

            Padding p = this.GetPadding(c);
            totalHeight += p.Top;
            totalHeight += p.Bottom;

            if (this.EnableIcon && c.EnableCellIcons)
                totalHeight = Math.Max(totalHeight, this.IconWidth);

            captionBounds = new Rectangle();
            captionBounds.Height = totalHeight;
            captionBounds.X = p.Left;
            captionBounds.Y = p.Top;
            // The caption width is the cells area minus horizontal padding; the body rectangle
            // reuses this width.
            captionBounds.Width = c.CellsRectangle.Width - (p.Left + p.Right);

            // Body text is wrapped at 30 pixels less than the caption width, while it is later
            // drawn into the full caption width.
            Size size = new Size(captionBounds.Width - 30, 400);
            TextFormatFlags flags = TextFormatFlags.WordBreak;
            Size szBody = TextRenderer.MeasureText(this.BodyText, c.Font, size, flags);

            const int padding = 4;
            totalHeight += szBody.Height;
            totalHeight += padding;

            bodyBounds = new Rectangle();
            bodyBounds.Height = szBody.Height;
            bodyBounds.X = p.Left;
            // The body starts 4 pixels below the caption row, whose height holds both paddings.
            bodyBounds.Y = captionBounds.Height + padding;
            bodyBounds.Width = captionBounds.Width;
            return new Size(width, totalHeight);
        }

        public override void OnLayout(CellLayoutEventArgs e)
        {
            // Passing the fields by ref stores the font and both rectangles for OnPaintCellInner.
            Size sz = this.MeasureSize(e.Control, ref this.mCaptionFont, ref this.mCaptionBounds, ref this.mBodyBounds);
            this.Width = sz.Width;
            this.Height = sz.Height;
        }
        #endregion

        #region Painting
        /// <summary>
        /// Draws the caption row, then the body. Text color comes from the cell's ForeColor,
        /// falling back to the control's, and any state other than Normal switches both texts to
        /// the control's HyperlinkForeColor.
        /// </summary>
        public override void OnPaintCellInner(CellPaintEventArgs e)
        {
            Graphics g = e.ControlEventArgs.Graphics;
            
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            CellBasedControl ctrl = e.Control;
            StringFormat format = ctrl.StringFormat;
            Font render = e.Control.Font;
            Font renderBold = null;
            Font captionFont = this.mCaptionFont;
            Color color = this.ForeColor;
            if (color == Color.Empty)
                color = e.Control.ForeColor;

            if (this.State != CellState.Normal)
                color = e.Control.HyperlinkForeColor;

            try
            {
                Rectangle captionBounds = this.mCaptionBounds;
                // The stored rectangles are relative to the cell, so adding the cell's Bounds
                // offset turns them into control coordinates.
                captionBounds.X += this.Bounds.X;
                captionBounds.Y += this.Bounds.Y;

                Image img = this.Image;
                // The hot image replaces the normal one only in the Hot state and only when one is
                // set.
                if (this.State == CellState.Hot && this.HotImage != null)
                    img = this.HotImage;

                if (img != null)
                {
                    // Centers the image vertically in the caption row, then draws it one pixel
                    // lower. Example: row height 24 and image height 16 give 12 - 8 = 4 below the
                    // row top, drawn at 5.
                    int yOffset = captionBounds.Y + ((this.mCaptionBounds.Height / 2) - (img.Height / 2));
                    using (ImageAttributes attr = new ImageAttributes())
                    {
                        // Lime pixels in the image are drawn as transparent.
                        attr.SetColorKey(Color.Lime, Color.Lime);
                        Rectangle dst = new Rectangle(captionBounds.X, yOffset + 1, img.Width, img.Height);
                        g.DrawImage(img, dst, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
                    }
                    // The caption text shifts right by the width of the drawn image plus 5 pixels.
                    captionBounds.X += img.Width;
                    captionBounds.X += 5;
                    captionBounds.Width -= img.Width;
                    captionBounds.Width -= 5;
                }

                // The caption text is centered over the row's stored height using the control's
                // regular font height, not the bold caption font.
                captionBounds.Y = this.Bounds.Y + ((this.mCaptionBounds.Height / 2) - (ctrl.Font.Height / 2));
                Color captionColor = this.mCaptionForeColor;
                if (this.State != CellState.Normal)
                    captionColor = color;
                using (Brush b = new SolidBrush(captionColor))
                    g.DrawString(this.Text, captionFont, b, captionBounds, format);
            }
            finally
            {
                if (renderBold != null)
                    renderBold.Dispose();
            }

            try
            {
                Rectangle bodyBounds = this.mBodyBounds;
                bodyBounds.X += this.Bounds.X;
                bodyBounds.Y += this.Bounds.Y;

                // NoClip lets body text that runs beyond bodyBounds still be drawn; the cloned
                // format is disposed after use.
                using (StringFormat sfmt = (StringFormat)StringFormat.GenericDefault.Clone())
                {
                    sfmt.FormatFlags = StringFormatFlags.NoClip | sfmt.FormatFlags;
                    // The body uses the control's regular font and the state-dependent color
                    // chosen above.
                    using (Brush b = new SolidBrush(color))
                        g.DrawString(this.BodyText, render, b, bodyBounds, sfmt);
                }
            }
            finally
            {
                if (renderBold != null)
                    renderBold.Dispose();
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Backing store for BodyText, read by both measuring and painting.
        /// </summary>
        private string mBodyText;

        #endregion
	}
}
