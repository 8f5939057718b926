/*
 * Start page editor with no file behind it, showing a single StartPagePaneView created in the
 * constructor. When CanUsePanes allows it, NewPaneView hands out that view for the main pane;
 * otherwise Init adds it straight into EditorBody. Opening queues the view's download and closing
 * stops its movie; saving commands are turned off.
 */
namespace TELTATRO.StartPageKit
{
using System;
using TELTATRO.AppKit;
using System.Windows.Forms;
using TELTATRO.CoreKit;

public class StartPage : Editor, IStartPage
{
    private StartPagePaneView mPaneView;

    public IStartPageView StartPageView
    {
        get { return this.mPaneView; }
    }

	virtual public bool CanRunProperties
	{
		get { return false; }
	}

    public override string RegistryRoot
    {
        get { return "StartPage"; }
    }
    public override string TypeLabel
    {
        get
        {
            return S.Get(12, "Start Page");
        }
    }

	public StartPage()
	{
        this.HideExtension = true;
		this.HasFileBackend = false;
        this.mPaneView = new StartPagePaneView();
        this.mPaneView.Dock = DockStyle.Fill;
        this.mPaneView.Visible = true;
        
        this.HelpSystemCSHID = "Start_Page";
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}


	public override void Init()
	{
		base.Init();

		if (!this.CanUsePanes)
        {
			this.EditorBody.Controls.Add(this.mPaneView);
            // Index 0 puts the view at the front of EditorBody's z-order.
            this.EditorBody.Controls.SetChildIndex(this.mPaneView, 0);
        }
	}

	protected override void PostInitCapabilities()
	{
		base.PostInitCapabilities();
        // These run after the base call, so these values are the ones left in place.
        this.CanSave = false;
        this.CanSaveAs = false;
        this.CanSaveTo = false;
	}

	protected override IPaneView NewPaneView(Pane pane)
	{
		// Each request for the pane named _MainView returns the same view instance.
		if (pane.Name == "_MainView")
			return this.mPaneView; 
		else
			return base.NewPaneView(pane);
	}

	public override void SelectPrimary()
	{
		this.mPaneView.SelectPrimary();
	}

	protected override void OnClosed(EventArgs e)
	{
		base.OnClosed (e);

        this.mPaneView.StopMovie();
	}

    protected override void OnOpened()
    {
        base.OnOpened();

        this.SmallTypeImage = new ViewOpenStartPageCommand().Image;

        // BeginInvoke posts StartDownload to the view's message queue, so it runs after OnOpened
        // returns rather than inside it.
        this.mPaneView.BeginInvoke(new MethodInvoker(this.mPaneView.StartDownload));
    }

	protected override void Open1(IUrl url)
	{
	}


	protected override void BuildStandardToolStripItems(ToolStrip strip)
	{
	}

}
}
