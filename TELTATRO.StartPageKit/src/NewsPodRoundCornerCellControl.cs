/*
 * Extends the rounded-corner pod with a logo at its top left, shown either as a static image or as
 * a movie hosted in an embedded player control. The constructor loads the static logo and widens
 * the left padding to keep cells clear of it. When the global flag reports the player installed,
 * it also creates the player off-screen. LoadMovie starts loading into that player, and the
 * ReadyStateChange handler moves it over the logo spot and plays it once ready. Until then, or
 * whenever the player is missing, hidden or still off-screen, OnPaint draws the static logo in
 * that spot.
 */
namespace TELTATRO.StartPageKit
{
    using TELTATRO.AppKit;
    using TELTATRO.CommonInterfacesKit;
    using TELTATRO.CoreKit;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class NewsPodRoundCornerCellControl : RoundCornerCellControl
    {
        private System.Drawing.Image mLogo;
        private IFlashPlayer mLogoMovie;
        /// <summary>
        /// Movie locations for the local resource and the remote copy; LoadMovie prefers the remote
        /// one whenever it is set.
        /// </summary>
        private IUrl mLocalMovie;
        private IUrl mRemoteMovie;

        public Image Logo
        {
            get { return mLogo; }
            set { mLogo = value; }
        }

        public IFlashPlayer LogoMoviePlayer
        {
            get { return mLogoMovie; }
            set { mLogoMovie = value; }
        }
        public NewsPodRoundCornerCellControl()
        {
            this.SuspendLayout();
            
            Url logoUrl = new Url("resources:Images/NewsIcon.bmp", UrlParseOptions.Default, UriKind.RelativeOrAbsolute);
            this.Logo = ExternalImageManager.Shared.GetImage(logoUrl);
            
            // Left padding is the logo width plus 10, so the cells start right of the logo column.
            // Example: a 48-pixel-wide logo gives a left padding of 58.
            this.Padding = new System.Windows.Forms.Padding(this.Logo.Width + 10, 5, 5, 5);

            this.mLocalMovie = new Url("resources:Images/StartPageLogo.swf", UrlParseOptions.Default, UriKind.RelativeOrAbsolute);
            this.mRemoteMovie = new Url("https://register.vendor.example/StartPage/StartPageLogo.swf", UrlParseOptions.Default, UriKind.RelativeOrAbsolute);

            if (GlobalVariables.IsFlashInstalled)
            {
                try
                {
                    // Any failure while loading or wiring the player leaves mLogoMovie null, so
                    // each public movie method returns early and OnPaint keeps drawing the static
                    // logo.
                    this.mLogoMovie = AppComponentLoader.TryLoadFlashPlayer();
                    this.mLogoMovie.ReadyStateChange += new ReadyStateChangeEventHandler(mLogoMovie_ReadyStateChange);
                    this.mLogoMovie.Progress += new ProgressEventHandler(mLogoMovie_Progress);

                    ((IControl)this.mLogoMovie).Left = -200;
                    ((IControl)this.mLogoMovie).Visible = true;
                    // The player is added while parked at Left -200, outside the visible area;
                    // OnPaint treats a negative Left as not yet placed and draws the static logo.
                    this.Controls.Add((System.Windows.Forms.Control)this.mLogoMovie);
                }
                catch (Exception)
                {
                    this.mLogoMovie = null;
                }
            }

            this.ResumeLayout(false);
        }



        protected override void Dispose(bool disposing)
        {
             base.Dispose(disposing);
        }



        #region Flash Movie

        private void mLogoMovie_ReadyStateChange(object sender, ReadyStateChangeEventArgs e)
        {
            // Only ready state 4 places the player over the logo spot (LeftMargin, top of the
            // cells area), sizes it to the logo image and plays it; other states are ignored.
            if (e.newState == 4)
            {
                ((IControl)this.mLogoMovie).Location = new Point(RoundCornerCellControl.Constants.LeftMargin, this.CellsRectangle.Y);
                ((IControl)this.mLogoMovie).Size = this.Logo.Size;
                ((IControl)this.mLogoMovie).Visible = true;
                this.mLogoMovie.Play();
            }
        }

        private void mLogoMovie_Progress(object sender, ProgressEventArgs e)
        {
        }

        #endregion


        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // The static logo is painted at the same point the player takes once ready, so one
            // replaces the other.
            if (this.mLogoMovie == null || ((IControl)this.mLogoMovie).Left < 0 || !((IControl)this.mLogoMovie).Visible)
            {
                Point loc = new Point(RoundCornerCellControl.Constants.LeftMargin, this.CellsRectangle.Y);
                e.Graphics.DrawImage(this.Logo, loc);
            }
        }



        #region Play Movie


        public void LoadMovie()
        {
            if (this.mLogoMovie == null)
                return;
            try
            {
                // The remote address is used whenever it is set; if loading throws, the method
                // returns without calling StartMovie.
                if (this.mRemoteMovie != null)
                    this.mLogoMovie.LoadMovie(0, this.mRemoteMovie.ToString());
                else
                    this.mLogoMovie.LoadMovie(0, this.mLocalMovie.ToString());
            }
            catch (Exception)
            {
                return;
            }
            StartMovie();
        }

        public void StartMovie()
        {
            if (this.mLogoMovie == null)
                return;
            try
            {
                // Playback is skipped while the player is not yet attached under a top-level
                // control.
                if (((System.Windows.Forms.Control)this.mLogoMovie).GetTopLevelControl() == null)
                    return;
                this.mLogoMovie.Play();
                // If the player is hidden, for example after StopMovie, it is made visible again
                // through Win32Wrapper; any exception here is swallowed.
                if (!((IControl)this.mLogoMovie).Visible)
                    Win32Wrapper.ShowControlWithoutActivation((System.Windows.Forms.Control)this.mLogoMovie);
            }
            catch (Exception)
            {
            }
        }

        public void StopMovie()
        {
            if (this.mLogoMovie == null)
                return;
            try
            {
                ((IControl)this.mLogoMovie).Visible = false;
                // Hiding the player before stopping makes OnPaint fall back to the static logo;
                // errors are swallowed.
                this.mLogoMovie.Stop();
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
