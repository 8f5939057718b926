using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// A control shown in a pane: an editor or a view.
	/// </summary>
	public interface IPaneView
	{
		Pane Pane { get; }
		string Name { get; }
		bool PerformClose();
	}

	public enum PaneStyle
	{
		Default,
		TreeView
	}

	/// <summary>
	/// A window of the main window: docked at a side, a tab of the document area (Dock Fill), or
	/// floating in its own window. It holds one view.
	/// </summary>
	public class Pane : Panel
	{
		Form mFloatingForm;

		/// <summary>
		/// The pane the control sits in, or null.
		/// </summary>
		public static Pane Of(Control control)
		{
			for (Control c = control.Parent; c != null; c = c.Parent)
			{
				if (c is Pane)
					return (Pane)c;
			}
			return null;
		}

		public Pane()
		{
			Dock = DockStyle.Fill;
		}

		public PaneStyle PaneStyle { get; set; }

		public Image Image { get; set; }

		public string ToolTipText { get; set; }

		public PaneDock PaneDock { get; internal set; }

		/// <summary>
		/// Where the pane sits when docked: Fill is a tab of the document area, Left, Right, Top or
		/// Bottom a docked side.
		/// </summary>
		public DockStyle DockPosition { get; internal set; }

		public bool IsFloating => mFloatingForm != null;

		public bool AutoHide { get; internal set; }

		public IPaneView View
		{
			get
			{
				foreach (Control c in Controls)
				{
					if (c is IPaneView)
						return (IPaneView)c;
				}
				return null;
			}
		}

		/// <summary>
		/// Takes the caption, image and tooltip from the command that opens the pane.
		/// </summary>
		public void InitFromCommand(Command cmd)
		{
			Text = (cmd.MenuTitle ?? "").Replace("&", "");
			Image = cmd.Image;
			ToolTipText = cmd.ToolTipText;
			if (Parent is TabPage)
			{
				Parent.Text = Text;
				if (PaneDock != null)
					PaneDock.RefreshCaption(this);
			}
		}

		/// <summary>
		/// Shows the pane (its tab, its side or its window) and gives its view the focus.
		/// </summary>
		public void BringPaneToFrontAndFocus()
		{
			if (mFloatingForm != null)
				mFloatingForm.Activate();
			else if (PaneDock != null)
				PaneDock.BringToFront(this);
			Editor editor = View as Editor;
			if (editor != null)
				editor.SelectPrimary();
			else if (View is Control)
				((Control)View).Focus();
		}

		internal void SetFloating(bool floating)
		{
			if (floating == IsFloating)
				return;
			if (floating)
			{
				PaneDock.Detach(this);
				mFloatingForm = new Form();
				mFloatingForm.Text = Text;
				mFloatingForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				mFloatingForm.ShowInTaskbar = false;
				mFloatingForm.Size = new Size(Math.Max(Width, 300), Math.Max(Height, 300));
				mFloatingForm.Owner = PaneDock.FindForm();
				mFloatingForm.Controls.Add(this);
				Dock = DockStyle.Fill;
				mFloatingForm.FormClosing += OnFloatingFormClosing;
				mFloatingForm.Show();
			}
			else
			{
				Form f = mFloatingForm;
				mFloatingForm = null;
				f.FormClosing -= OnFloatingFormClosing;
				f.Controls.Remove(this);
				f.Close();
				f.Dispose();
				PaneDock.Attach(this);
			}
		}

		void OnFloatingFormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the floating window closes the pane's view.
			IPaneView view = View;
			if (view != null && !view.PerformClose())
				e.Cancel = true;
		}

		internal void CloseFloating()
		{
			if (mFloatingForm == null)
				return;
			mFloatingForm.FormClosing -= OnFloatingFormClosing;
			mFloatingForm.Controls.Remove(this);
			mFloatingForm.Close();
			mFloatingForm.Dispose();
			mFloatingForm = null;
		}
	}

	/// <summary>
	/// The main window's pane area: a tabbed document area in the middle and docked panes at its
	/// sides, each side a set of tabs.
	/// </summary>
	public class PaneDock : Panel
	{
		readonly TabControl mDocuments = new TabControl();
		readonly Dictionary<DockStyle, TabControl> mSides = new Dictionary<DockStyle, TabControl>();
		readonly List<Pane> mPanes = new List<Pane>();

		public PaneDock()
		{
			mDocuments.Dock = DockStyle.Fill;
			mDocuments.SelectedIndexChanged += delegate
			{
				if (PaneActivated != null)
					PaneActivated(this, EventArgs.Empty);
			};
			mDocuments.MouseClick += FocusFrontPane;
			Controls.Add(mDocuments);
		}

		/// <summary>
		/// Raised when another tab comes to the front.
		/// </summary>
		public event EventHandler PaneActivated;

		public IList<Pane> Panes => mPanes.AsReadOnly();

		/// <summary>
		/// The pane of the document area's front tab.
		/// </summary>
		public Pane SelectedDocumentPane => FrontPane(mDocuments);

		/// <summary>
		/// The pane of the front tab (none while a tab is still being added).
		/// </summary>
		static Pane FrontPane(TabControl tabs)
		{
			int i = tabs.SelectedIndex;
			if (i < 0 || i >= tabs.TabPages.Count)
				return null;
			TabPage page = tabs.TabPages[i];
			return page.Controls.Count > 0 ? page.Controls[0] as Pane : null;
		}

		/// <summary>
		/// A click on a tab gives its pane the focus, as choosing the pane from the menu does.
		/// </summary>
		static void FocusFrontPane(object sender, MouseEventArgs e)
		{
			Pane pane = FrontPane((TabControl)sender);
			if (pane != null)
				pane.BringPaneToFrontAndFocus();
		}

		/// <summary>
		/// Adds the pane where its Dock says, or returns the pane already there under its name.
		/// </summary>
		public Pane InstallPane(Pane pane)
		{
			Pane existing = FindPane(pane.Name);
			if (existing != null)
				return existing;
			pane.PaneDock = this;
			pane.DockPosition = pane.Dock;
			mPanes.Add(pane);
			Attach(pane);
			return pane;
		}

		public Pane FindPane(string name)
		{
			foreach (Pane pane in mPanes)
			{
				if (pane.Name == name)
					return pane;
			}
			return null;
		}

		public void RemovePane(Pane pane)
		{
			if (!mPanes.Remove(pane))
				return;
			pane.CloseFloating();
			Detach(pane);
			pane.PaneDock = null;
		}

		internal void Attach(Pane pane)
		{
			TabControl tabs = pane.DockPosition == DockStyle.Fill || pane.DockPosition == DockStyle.None ? mDocuments : GetSide(pane.DockPosition, pane.Width);
			TabPage page = new TabPage(pane.Text);
			page.ToolTipText = pane.ToolTipText;
			pane.Dock = DockStyle.Fill;
			page.Controls.Add(pane);
			tabs.TabPages.Add(page);
			tabs.SelectedTab = page;
			tabs.Parent.Visible = true;
			ApplyAutoHide(tabs, false);
		}

		internal void Detach(Pane pane)
		{
			TabPage page = pane.Parent as TabPage;
			if (page == null)
				return;
			TabControl tabs = (TabControl)page.Parent;
			page.Controls.Remove(pane);
			tabs.TabPages.Remove(page);
			page.Dispose();
			// Mono leaves the tab selected in place of a removed one hidden.
			int selected = tabs.SelectedIndex;
			if (selected >= 0)
			{
				tabs.SelectedIndex = -1;
				tabs.SelectedIndex = selected;
			}
			if (tabs != mDocuments && tabs.TabPages.Count == 0)
				tabs.Parent.Visible = false;
		}

		TabControl GetSide(DockStyle side, int size)
		{
			TabControl tabs;
			if (mSides.TryGetValue(side, out tabs))
				return tabs;
			Panel host = new Panel();
			host.Dock = side;
			if (side == DockStyle.Left || side == DockStyle.Right)
				host.Width = size > 0 ? size : 250;
			else
				host.Height = 200;
			tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;
			tabs.Enter += delegate { ApplyAutoHide(tabs, true); };
			tabs.Leave += delegate { ApplyAutoHide(tabs, false); };
			tabs.MouseClick += FocusFrontPane;
			host.Controls.Add(tabs);
			Splitter splitter = new Splitter();
			splitter.Dock = side;
			Controls.Add(splitter);
			Controls.Add(host);
			mDocuments.BringToFront();
			mSides[side] = tabs;
			return tabs;
		}

		internal void RefreshCaption(Pane pane)
		{
			TabPage page = pane.Parent as TabPage;
			if (page != null)
			{
				page.Text = pane.Text;
				page.ToolTipText = pane.ToolTipText;
			}
		}

		internal new void BringToFront(Pane pane)
		{
			TabPage page = pane.Parent as TabPage;
			if (page == null)
				return;
			TabControl tabs = (TabControl)page.Parent;
			tabs.SelectedTab = page;
			if (tabs != mDocuments)
				ApplyAutoHide(tabs, true);
		}

		/// <summary>
		/// Moves a side pane into the document area, or a document pane to the right side.
		/// </summary>
		public void ToggleDockable(Pane pane)
		{
			Detach(pane);
			pane.DockPosition = pane.DockPosition == DockStyle.Fill ? DockStyle.Right : DockStyle.Fill;
			Attach(pane);
			BringToFront(pane);
		}

		/// <summary>
		/// A side whose panes hide shrinks to its tab strip until one of its tabs is clicked.
		/// </summary>
		public void ToggleAutoHide(Pane pane)
		{
			pane.AutoHide = !pane.AutoHide;
			TabControl tabs = pane.Parent is TabPage ? pane.Parent.Parent as TabControl : null;
			if (tabs != null)
				ApplyAutoHide(tabs, tabs.ContainsFocus);
		}

		void ApplyAutoHide(TabControl tabs, bool expanded)
		{
			if (tabs == mDocuments)
				return;
			Control host = tabs.Parent;
			Pane front = FrontPane(tabs);
			bool hide = front != null && front.AutoHide && !expanded;
			if (host.Dock == DockStyle.Left || host.Dock == DockStyle.Right)
				host.Width = hide ? tabs.ItemSize.Height + 8 : Math.Max(front == null ? 250 : front.Width, 150);
		}

		public void ToggleFloating(Pane pane)
		{
			pane.SetFloating(!pane.IsFloating);
		}

		/// <summary>
		/// Puts every pane back in the document area, docked and showing.
		/// </summary>
		public void ResetLayout()
		{
			foreach (Pane pane in mPanes.ToArray())
			{
				pane.SetFloating(false);
				pane.AutoHide = false;
				if (pane.DockPosition != DockStyle.Fill)
					ToggleDockable(pane);
			}
		}
	}
}
