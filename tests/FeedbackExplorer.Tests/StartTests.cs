using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using App.FeedbackExplorer;
using Client.Service.FeedbackExplorer;
using FeedbackServer;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	/// <summary>
	/// The program's start, its Window menu and opening a .fbconf, through the program's application
	/// (App.FeedbackExplorer) and the main window (TELTATRO.FeedbackExplorerMdiEditorKit).
	/// </summary>
	public class StartTests : IDisposable
	{
		static readonly string[] smDefaultPanes = { "LiveHelpTopics", "LiveHelpCshCalls", "LiveHelpComments", "LiveHelpUsers", "LiveHelpSearchPhrases", "LiveHelpNoSearchResults", "LiveHelpBrowserStatistics" };
		FeedbackExplorerMdiEditor mRoot;

		public StartTests()
		{
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\.fbconf", false);
			// The program starts with no file loaded, whatever file an earlier test left current.
			FeedbackExplorerFile.CurrentFile = null;
		}

		public void Dispose()
		{
			FeedbackExplorerFile.CurrentFile = null;
		}

		/// <summary>
		/// Starts the program as Main does (without the splash) and runs the job once the main
		/// window shows; then closes it. A failure of the job is thrown.
		/// </summary>
		void Start(Action job)
		{
			FeedbackExplorerApplication app = new FeedbackExplorerApplication();
			app.RunSplash = false;
			app.StartUpShared();
			mRoot = new FeedbackExplorerMdiEditor();
			StringList recent = mRoot.RecentFiles;
			Exception error = null;
			mRoot.Shown += delegate
			{
				try
				{
					job();
				}
				catch (Exception e)
				{
					error = e;
				}
				mRoot.RecentFiles = recent;
				mRoot.BeginInvoke((MethodInvoker)mRoot.Close);
			};
			app.RunEditor(mRoot);
			if (error != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
		}

		List<string> PaneNames()
		{
			List<string> names = new List<string>();
			foreach (Pane pane in mRoot.PaneDock.Panes)
				names.Add(pane.Name);
			return names;
		}

		List<FeedbackExplorerEditor> AdminEditors()
		{
			List<FeedbackExplorerEditor> editors = new List<FeedbackExplorerEditor>();
			foreach (Pane pane in mRoot.PaneDock.Panes)
			{
				if (pane.View is FeedbackExplorerEditor)
					editors.Add((FeedbackExplorerEditor)pane.View);
			}
			return editors;
		}

		static void WaitFor(Func<bool> done)
		{
			for (DateTime end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; Thread.Sleep(20))
				System.Windows.Forms.Application.DoEvents();
			Assert.True(done());
		}

		[Fact]
		public void StartShowsDefaultPanesAndStartPageAndRegistersFbconf()
		{
			Start(delegate
			{
				using (Microsoft.Win32.RegistryKey ext = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\.fbconf"))
					Assert.Equal("B3.FeedbackExplorer", ext.GetValue(""));
				Assert.Equal("TorbeTra Feedback Explorer V4", mRoot.Text);
				Assert.Equal(smDefaultPanes, PaneNames());
				Assert.Null(mRoot.StartUpUrl);
				CommandRouter.TryInvoke(mRoot, mRoot, new ViewOpenStartPageCommand());
				Assert.Contains("StartPage", PaneNames());
			});
		}

		[Fact]
		public void CloseAllKeepsStartPageAndCloseAllExceptKeepsTheFocusedPane()
		{
			Start(delegate
			{
				CommandRouter.TryInvoke(mRoot, mRoot, new ViewOpenStartPageCommand());
				Pane comments = mRoot.PaneDock.FindPane("LiveHelpComments");
				comments.BringPaneToFrontAndFocus();
				WaitFor(() => comments.ContainsFocus);
				CommandRouter.TryInvoke(mRoot, mRoot, new WindowCloseAllExceptThisOneCommand());
				List<string> names = PaneNames();
				names.Sort();
				Assert.Equal(new[] { "LiveHelpComments", "StartPage" }, names);
				CommandRouter.TryInvoke(mRoot, mRoot, new WindowCloseAllCommand());
				Assert.Equal(new[] { "StartPage" }, PaneNames());
				Assert.True(((Control)mRoot.PaneDock.FindPane("StartPage").View).Visible);
			});
		}

		/// <summary>
		/// A .fbconf moved away since (a recent file, say) is reported; the panes stay as they were.
		/// </summary>
		[Fact]
		public void OpeningAFbconfThatCantBeReadReportsItAndKeepsThePanes()
		{
			Start(delegate
			{
				CommandRouter.TryInvoke(mRoot, mRoot, new ViewOpenStartPageCommand());
				List<string> panes = PaneNames();
				GridViewEditorTests.Answering(() => Assert.False(mRoot.OpenContainedEditor(new Url("/tmp/moved-away.fbconf"))), GridViewEditorTests.Accept);
				Assert.Equal(panes, PaneNames());
			});
		}

		/// <summary>
		/// The same file again does nothing; another file whose open is cancelled in the save
		/// prompt of the changed editor leaves that editor alone.
		/// </summary>
		[Fact]
		public void OpeningAFbconfOpensTheAdminEditorOnceOnly()
		{
			string data = Path.GetTempFileName(), file = Path.GetTempFileName() + ".fbconf", other = Path.GetTempFileName() + ".fbconf";
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeedbackData.xml"), data, true);
			using (FeedbackServerHost server = new FeedbackServerHost(data, 0))
			{
				server.Start();
				File.WriteAllText(file, "<FeedbackConfiguration LiveHelpKey=\"DEMO-2\" LiveHelpServer=\"" + server.Address + "\" />");
				File.Copy(file, other, true);
				Url url = new Url(file);
				Start(delegate
				{
					Assert.True(mRoot.OpenContainedEditor(url));
					FeedbackExplorerEditor editor = Assert.Single(AdminEditors());
					WaitFor(() => FeedbackExplorerFile.CurrentFile != null);
					Assert.Equal(2, FeedbackExplorerFile.CurrentFile.ServerVersion);
					Assert.Equal("Old Help", editor.RootElement.GetAttribute("HelpSystemName"));
					Assert.NotNull(editor.PropertiesDialog.FindPage("Reviewers"));
					// The Basic page, inited before the download, sees the version-2 server.
					Control basic = (Control)editor.PropertiesDialog.FindPage("Basic");
					Assert.False(basic.Controls.Find("sync_attribute_ExpireComments", true)[0].Enabled);
					Assert.True(mRoot.OpenContainedEditor(new Url(file)));
					Assert.Same(editor, Assert.Single(AdminEditors()));
					Assert.False(editor.IsDisposed);
					editor.Modified++;
					bool opened = true;
					GridViewEditorTests.Answering(delegate
					{
						opened = mRoot.OpenContainedEditor(new Url(other));
						editor.Modified = 0;
					}, GridViewEditorTests.Cancel);
					Assert.False(opened);
					Assert.Same(editor, Assert.Single(AdminEditors()));
					// Exit cancelled in the save prompt leaves every pane open.
					List<string> panes = PaneNames(), left = null;
					editor.Modified++;
					GridViewEditorTests.Answering(delegate
					{
						mRoot.Close();
						left = PaneNames();
						editor.Modified = 0;
					}, GridViewEditorTests.Cancel);
					Assert.Equal(panes, left);
				});
			}
			File.Delete(data);
			File.Delete(file);
			File.Delete(other);
		}
	}
}
