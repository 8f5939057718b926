using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using App.FeedbackExplorerTopicEditorKit;
using FeedbackServer;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerGridViewEditorKit;
using Client.Service.FeedbackExplorer;
using Xunit;

namespace FeedbackExplorer.Tests
{
	/// <summary>
	/// Feedback panes and the topic editor loading from the in-process stand-in server.
	/// </summary>
	public class PaneJobTests : IDisposable
	{
		readonly string mDataFile = Path.GetTempFileName();
		readonly FeedbackServerHost mServer;
		readonly FeedbackExplorerFile mProject;
		readonly MdiEditor mRoot = new MdiEditor { SupportsCharting = true };
		readonly Form mHost = new Form();

		public PaneJobTests()
		{
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeedbackData.xml"), mDataFile, true);
			mServer = new FeedbackServerHost(mDataFile, 0);
			mServer.Start();
			mProject = new FeedbackExplorerFile { LiveHelpServer = mServer.Address, LiveHelpKey = "DEMO-4" };
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
		}

		public void Dispose()
		{
			FeedbackExplorerFile.CurrentFile = null;
			mHost.Dispose();
			mRoot.Dispose();
			mServer.Dispose();
			File.Delete(mDataFile);
		}

		static void WaitFor(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end)
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(done());
		}

		static string Cell(DataGridView grid, string keyColumn, string key, string column)
		{
			foreach (DataGridViewRow row in grid.Rows)
			{
				object k = row.Cells[keyColumn].Value, value = row.Cells[column].Value;
				if (k != null && k.ToString() == key)
					return value == null ? null : value.ToString();
			}
			throw new InvalidOperationException("No row has " + key);
		}

		/// <summary>
		/// The first combo box of the command (known by its tool tip) on a tool strip within the control.
		/// </summary>
		static ToolStripComboBox Combo(Control c, Command command)
		{
			foreach (Control x in c.Controls)
			{
				if (x is ToolStrip)
					foreach (ToolStripItem item in ((ToolStrip)x).Items)
						if (item is ToolStripComboBox && item.ToolTipText == command.ToolTipText)
							return (ToolStripComboBox)item;
				ToolStripComboBox found = Combo(x, command);
				if (found != null)
					return found;
			}
			return null;
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Places the editor in the shown host window as a pane of the root.
		/// </summary>
		void Host(Editor editor)
		{
			editor.PreInitAsComponent();
			editor.ParentEditor = mRoot;
			mHost.Controls.Add(editor);
			mHost.Show();
		}

		/// <summary>
		/// A pane started while a project is current gets its columns before the first rows, and
		/// its grid sits below the chart.
		/// </summary>
		[Fact]
		public void TopicsPaneStartedWithACurrentProjectLoadsBelowItsChart()
		{
			FeedbackExplorerFile.CurrentFile = mProject;
			FeedbackExplorerTopicsGridViewEditor pane = new FeedbackExplorerTopicsGridViewEditor();
			Host(pane);
			pane.Run();
			pane.BeginLoadProject();
			WaitFor(() => pane.GridView.Rows.Count == 2);
			Assert.Equal("15", Cell(pane.GridView, "Path", "/Content/Welcome.htm", "ViewCount"));
			Assert.IsType<SplitterPanel>(pane.GridView.Parent);
			Assert.True(pane.Visible);

			// A chart column the grid doesn't hold (a stale setting) charts nothing.
			pane.GridView.GraphColumns = new StringList("Removed");
			pane.GridView.Sort(pane.GridView.Columns["ViewCount"], System.ComponentModel.ListSortDirection.Ascending);
		}

		/// <summary>
		/// The comment preview shows the row selected when the rows load.
		/// </summary>
		[Fact]
		public void CommentsPanePreviewsTheFirstRowAfterLoading()
		{
			FeedbackExplorerFile.CurrentFile = mProject;
			FeedbackExplorerCommentsGridViewEditor pane = new FeedbackExplorerCommentsGridViewEditor();
			Host(pane);
			pane.Run();
			pane.BeginLoadProject();
			WaitFor(() => pane.GridView.Rows.Count == 4);
			string subject = pane.GridView.SelectedRows[0].Cells["Subject"].Value.ToString();
			Assert.Equal(subject, Find<TextBox>(pane, "sync_attribute_Subject").Text);

			// The status filter combo shows its choice ("All Comments" is the null item).
			mProject.ServerVersion = 4;
			CommandRouter.UpdateUI(pane);
			ToolStripComboBox filter = Combo(pane, new TELTATRO.FeedbackExplorerMdiEditorApi.EditFilterCommentStatusCommand());
			Assert.NotNull(filter.SelectedItem);

			// All Comments, chosen after Pending, is kept for the next start as all comments.
			filter.SelectedIndex = 1;
			filter.SelectedIndex = 0;
			FeedbackExplorerCommentsGridViewEditor next = new FeedbackExplorerCommentsGridViewEditor();
			Host(next);
			next.Run();
			next.BeginLoadProject();
			WaitFor(() => next.GridView.Rows.Count == 4);
		}

		/// <summary>
		/// A topic opens with its Comments page and its Feedback page: ratings grid and average.
		/// File > Close from the grid of its Comments page closes the topic editor.
		/// </summary>
		[Fact]
		public void TopicEditorShowsCommentsAndRatings()
		{
			FeedbackExplorerTopicEditor editor = new FeedbackExplorerTopicEditor();
			Host(editor);
			editor.Init();
			editor.Open(new Url("/Content/Welcome.htm") { OpenAs = "lhtopic", Tag = mProject });
			editor.Run();
			CommentsDialogPage comments = (CommentsDialogPage)editor.PropertiesDialog.FindPage("Comments");
			FeedbackDialogPage feedback = (FeedbackDialogPage)editor.PropertiesDialog.FindPage("Feedback");
			comments.EnsureDialogInit();
			editor.PropertiesDialog.SelectPage("Feedback");
			WaitFor(() => feedback.RatingGridView.GridView.Rows.Count == 2);
			WaitFor(() => Find<TextBox>(feedback, "mAverage").Text == "93");
			WaitFor(() => comments.CommentsDialog.GridView.Rows.Count == 3);
			CommandRouter.TryInvoke(comments.CommentsDialog.GridView, null, new FileCloseCommand());
			Assert.True(editor.IsDisposed);
		}

		/// <summary>
		/// With no connection open the synonyms pane holds no change (its grids' new-row
		/// placeholders are none).
		/// </summary>
		[Fact]
		public void SynonymsPaneWithoutAConnectionIsUnmodified()
		{
			FeedbackExplorerIndexingSynonymEditor pane = new FeedbackExplorerIndexingSynonymEditor();
			Host(pane);
			pane.Run();
			pane.InitiateUpdate();
			Assert.Equal(0, pane.Modified);
		}

		/// <summary>
		/// The synonyms pane downloads the project's synonym file, and Save uploads the edits.
		/// </summary>
		[Fact]
		public void SynonymsPaneDownloadsAndSaveUploadsTheEdits()
		{
			FeedbackExplorerFile.CurrentFile = mProject;
			FeedbackExplorerIndexingSynonymEditor pane = new FeedbackExplorerIndexingSynonymEditor();
			Host(pane);
			pane.Run();
			pane.InitiateUpdate();
			WaitFor(() => pane.CurrentUrl != null);
			Dialog page = (Dialog)pane.PropertiesDialog.FindPage("Directional");
			page.EnsureDialogInit();
			DataGridView grid = Find<DataGridView>(page, "sync_outerXml_Directional");
			Assert.Equal("install", grid.Rows[0].Cells["To"].Value);
			grid.Rows[0].Cells["To"].Value = "installation";
			Assert.True(pane.Modified > 0);
			Assert.True(pane.Save());
			Assert.Contains("To=\"installation\"", File.ReadAllText(mDataFile));
		}
	}
}
