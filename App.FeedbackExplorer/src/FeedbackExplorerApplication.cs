/*
 * Defines the desktop application's entry point and its fixed settings: registry root, title,
 * about and splash images, and release status. The constructor sets splash, localization,
 * branding, a conditional expiry and the icon, and InitShared adds the release date, the update
 * checker, the start page and the help, forum and bug-report links. Main creates the application,
 * calls StartUpShared, and only then runs the MDI editor through Application.Shared.
 */
using System;
using System.Globalization;

using TELTATRO.AppKit;
using B3.CheckForUpdatesKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerMdiEditorKit;
using TELTATRO.InstallFeedbackExplorerKit;

namespace App.FeedbackExplorer
{
    public class FeedbackExplorerApplication : TELTATRO.AppKit.Application
    {
        #region Properties

        /// <summary>
        /// The same name is passed to the CheckForUpdatesController in InitShared, so both use one
        /// registry root.
        /// </summary>
        public override String RegistryRoot { get { return "FeedbackExplorer"; } }

        public override String Title { get { return "TorbeTra Feedback Explorer V4"; } }

        public override String AboutImageFile { get { return "resources:Images/About.bmp"; } }

        public override String SplashImageFile { get { return "resources:Images/About.bmp"; } }

        /// <summary>
        /// The constructor checks this value to decide whether to set an expiry date.
        /// </summary>
        public override ReleaseStatus ReleaseStatus { get { return ReleaseStatus.Release; } }

        #endregion Properties

        #region Public Methods

        public FeedbackExplorerApplication()
        {
            // These flags are set in the constructor, so they are already in place when Main calls
            // StartUpShared.
            RunSplash = true;
            SupportsLocalization = true;
            SupportsLocalizationEditor = true;

            // Brand
            Branding.Name = Brand.ZenreTra;

            // Expiration
            if ( ReleaseStatus != ReleaseStatus.Release )
            {
                // Parsed with a NumberFormatInfo as the format provider; only non-release builds
                // get ExpiresOn.
                ExpiresOn = DateTime.Parse( "June 1, 2011", new NumberFormatInfo() );
            }

            // Set Shared.Icon
            Icon = ApplicationResources.Shared.GetSharedIcon( typeof( TELTATRO.FeedbackExplorerMdiEditorApi.Resources ), "Application.Icon" );
        }

        protected override void RegisterFileExtensions()
        {
            // The registration work is handed off entirely to
            // FeedbackExplorerFileExtensions.Install.
            FeedbackExplorerFileExtensions.Install();
        }

        protected override void InitShared()
        {
            // The base setup runs first, and the assignments below follow it.
            base.InitShared();

            // ApplicationReleaseDate
            GlobalVariables.ApplicationReleaseDate = Value.GetDateTimeValue( "April 15, 2011", DateTime.MinValue );

            // Create Check For Updates Controller
            CheckForUpdatesController = new CheckForUpdatesController( RegistryRoot );

            // Set StartPageUrl
            StartPageUrl = new Url( "http://register.zenretra.example/StartPage/FeedbackExplorer/RTM_4.0/TorbeTraFeedbackExplorer.xml" );

            // Set HelpGuides
            GettingStartedGuideUrl = new Url( "resources:Guides/FeedbackExplorerGettingStartedGuide.pdf" );

            // Set Url's to properties.
            UserForumsUrl = new Url( "http://forums.zenretra.example/" );
            // The product and version travel as query parameters on the bug-report address.
            DebugReportUrl = new Url("http://www.zenretra.example/bugs/submit.aspx?p=FeedbackExplorer&v=4.0");

            // Set Help Guides
            HelpGuides.Add( Url.CreateWithTitle( "resources:Guides/FeedbackExplorerQuickGuide.pdf", "Quick Guide" ) );
            // The same PDF is also assigned to GettingStartedGuideUrl above, so it is reachable
            // both ways.
            HelpGuides.Add( Url.CreateWithTitle( "resources:Guides/FeedbackExplorerGettingStartedGuide.pdf", "Getting Started Guide" ) );
            HelpGuides.Add( Url.CreateWithTitle( "resources:Guides/FeedbackExplorerWhatsNewGuide.pdf", "What’s New Guide" ) );
            HelpGuides.Add( Url.CreateWithTitle( "resources:Guides/FeedbackExplorerKeyFeaturesGuide.pdf", "Key Features Guide" ) );
            HelpGuides.Add( Url.CreateWithTitle( "resources:Guides/FeedbackExplorerShortcuts.pdf", "Shortcuts" ) );
        }

        #endregion Public Methods

        /// <summary>
        /// Windows UI components need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Process Main
            new FeedbackExplorerApplication().StartUpShared();
            // The editor is started only after StartUpShared has returned.
            Application.Shared.RunEditor( new FeedbackExplorerMdiEditor() );
        }
    }
}
