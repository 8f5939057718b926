/*
 * Drives the Feedback Explorer admin editor and its configuration grids and dialogs without a
 * server. OpenWithServerAnswer opens an in-memory file through the AdminEditor subclass. It then
 * calls the editor's private completion handler with a GetTarget worker whose Document and Version
 * were set by reflection, so the editor takes that XML and version as the server's answer. The
 * tests read the resulting dialog pages, FeedbackExplorerFile.CurrentFile and the editor's local
 * target. Modal forms are answered through GridViewEditorTests.Answering, and the grid tests load
 * XML into a grid, edit it and read GetXml back.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Client.Service.FeedbackExplorer;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.TaskSchedulerKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class AdminEditorTests
	{
		class AdminEditor : FeedbackExplorerEditor
		{
			/// <summary>
			/// Passes the in-memory file to Open1 on the Url's Tag.
			/// </summary>
			public void OpenFile(FeedbackExplorerFile file)
			{
				Open1(new Url("/tmp/test.fbconf") { Tag = file });
			}
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all nested controls; if no control has that name, indexing the empty array
			// throws, and a control of another type fails the cast, so either way the test fails
			// at the lookup.
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// GetTarget's answer merged as the editor's completion handler does, with the server's
		/// document and version put into the worker directly.
		/// </summary>
		static AdminEditor OpenWithServerAnswer(int version, string serverXml)
		{
			AdminEditor editor = new AdminEditor();
			editor.Init();
			FeedbackExplorerFile local = new FeedbackExplorerFile();
			local.LiveHelpKey = "KEY";
			local.LiveHelpServer = "localhost:1";
			editor.OpenFile(local);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(serverXml);
			// The worker is never run; only its Document and Version are filled in before the
			// completion handler reads them.
			GetTargetCustomBackgroundWorker worker = new GetTargetCustomBackgroundWorker(editor.ExecContext, local.CreateServiceUrlSecure(), "KEY");
			// Document is declared on the base worker class, so the property is looked up there
			// and not on GetTargetCustomBackgroundWorker.
			typeof(OpenXmlDocumentCustomBackgroundWorker).GetProperty("Document").SetValue(worker, doc);
			typeof(GetTargetCustomBackgroundWorker).GetProperty("Version").SetValue(worker, version);
			// Arguments with no result, no error and no cancellation take the handler's success
			// path.
			typeof(FeedbackExplorerEditor).GetMethod("worker_RunWorkerCompleted", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(editor, new object[] { worker, new RunWorkerCompletedEventArgs(null, null, false) });
			return editor;
		}

		/// <summary>
		/// A refresh that fails is reported and keeps the settings and pages of the last download.
		/// </summary>
		[Fact]
		public void FailedRefreshKeepsTheServerSettings()
		{
			AdminEditor editor = OpenWithServerAnswer(4, "<FeedbackConfiguration HelpSystemName='Demo'><ProjectUsers>" + User + "</ProjectUsers></FeedbackConfiguration>");
			// A fresh worker with no document stands for the failed refresh.
			GetTargetCustomBackgroundWorker worker = new GetTargetCustomBackgroundWorker(editor.ExecContext, editor.LocalTarget.CreateServiceUrlSecure(), "KEY");
			// The WebException is passed as the completion error, and the report form it raises is
			// answered with Accept.
			GridViewEditorTests.Answering(() => typeof(FeedbackExplorerEditor).GetMethod("worker_RunWorkerCompleted", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(editor, new object[] { worker, new RunWorkerCompletedEventArgs(null, new System.Net.WebException("refused"), false) }), GridViewEditorTests.Accept);

			// Five pages is the version 4 page list from the first answer; the count, the version
			// and the user's address all survive the error.
			Assert.Equal(5, editor.PropertiesDialog.TabSheet.Pages.Count);
			Assert.Equal(4, FeedbackExplorerFile.CurrentFile.ServerVersion);
			Assert.Contains("a@x.org", editor.LocalTarget.Root.InnerXml);
		}

		/// <summary>
		/// One project user whose NotifyManifest is true; the grid test reads that flag back both
		/// as a cell Tag and as XML.
		/// </summary>
		const string User = "<ProjectUser EmailAddress='a@x.org' NotifySearchNoResultsEnabled='true' NotifyTopicRatedEnabled='false' " +
			"NotifyCshCallEnabled='false' NotifyCommentSubmittedEnabled='true' NotifyCommentStatusChangedEnabled='false' NotifyManifest='true'/>";

		[Theory]
		[InlineData(3, "BasicDialogPage ReviewersDialogPage AdministratorsDialogPage ExcludeDialogPage NotificationsDialogPage")]
		[InlineData(4, "BasicDialogPage UserDialogPage EmailDialogPage ManifestDialogPage ExcludeDialogPage")]
		public void ServerVersionPrunesPagesAndServerSettingsReachThePages(int version, string pages)
		{
			AdminEditor editor = OpenWithServerAnswer(version,
				"<FeedbackConfiguration LiveHelpKey='OTHER' HelpSystemName='Demo' Administrators='a@x.org;b@x.org'>" +
				"<ProjectUsers>" + User + "</ProjectUsers></FeedbackConfiguration>");

			string names = "";
			foreach (Dialog page in editor.PropertiesDialog.TabSheet.Pages)
				names += " " + page.GetType().Name;
			Assert.Equal(" " + pages, names);
			Assert.Equal(version, FeedbackExplorerFile.CurrentFile.ServerVersion);
			// The server document names the key OTHER, but the local file's key KEY is the one
			// kept.
			Assert.Equal("KEY", editor.LocalTarget.LiveHelpKey);
			Assert.Equal("Demo", editor.LocalTarget.Root.GetAttribute("HelpSystemName"));

			Dialog admins = (Dialog)editor.PropertiesDialog.FindPage("Administrators");
			// The page is initialised before its controls are searched.
			admins.EnsureDialogInit();
			// Below version 4, the semicolon list of administrators shows in a text box, one
			// address per line; the carriage returns are dropped so the check holds for either
			// line ending.
			if (version < 4)
				Assert.Equal("a@x.org\nb@x.org", Find<TextBox>(admins, "sync_attribute_Administrators").Text.Replace("\r", ""));
			else
				Assert.Equal("a@x.org", Find<UserDataGridView>(admins, "sync_outerXml_ProjectUsers").Rows[0].Cells["EmailAddress"].Value);
		}

		[Fact]
		public void UsersGridRoundTripsProjectUsers()
		{
			// The grid comes from a fresh page, so no editor or server answer is involved.
			UserDataGridView grid = Find<UserDataGridView>(new UserDialogPage(), "sync_outerXml_ProjectUsers");
			grid.LoadXml("<ProjectUsers>" + User + "</ProjectUsers>");

			Assert.Single(grid.Rows);
			// The grid keeps the flag as the bool true in the cell's Tag, while GetXml writes it
			// back as the text true.
			Assert.Equal(true, grid.Rows[0].Cells["NotifyManifest"].Tag);
			XmlElement user = (XmlElement)grid.GetXml().FirstChild;
			Assert.Equal("a@x.org", user.GetAttribute("EmailAddress"));
			Assert.Equal("true", user.GetAttribute("NotifySearchNoResultsEnabled"));
			Assert.Equal("false", user.GetAttribute("NotifyTopicRatedEnabled"));
			Assert.Equal("true", user.GetAttribute("NotifyManifest"));
		}

		[Fact]
		public void ManifestTaskGridRoundTripsTaskWithTrigger()
		{
			ManifestDialogPage page = new ManifestDialogPage();
			ManifestTaskDataGridView grid = Find<ManifestTaskDataGridView>(page, "sync_outerXml_ManifestTasks");
			// The third argument is the interval in days: the Description column reads Every 2
			// days, and DaysInterval comes back as 2.
			string trigger = StartableTrigger.Serialize(new DailyTrigger(9, 30, 2));
			grid.LoadXml("<ManifestTasks><Task id='t1' DateFilterEnabled='true' DateFilterType='2' DateFilterFromDays='7'>" + trigger + "</Task></ManifestTasks>");

			// The date filter dialog's cancel button (Escape) drops its edits.
			grid.Rows[0].Selected = true;
			// The From days value is changed to 9 in the dialog and then cancelled, so the task
			// must still hold 7.
			GridViewEditorTests.Answering(() => CommandRouter.TryInvoke(page, page, new EditManifestDateFilterCommand()), delegate (Form f)
			{
				Find<NumericUpDown>(f, "mFromDays").Value = 9;
				GridViewEditorTests.Cancel(f);
			});

			Assert.Equal("Every 2 days", grid.Rows[0].Cells["Description"].Value);
			XmlElement task = (XmlElement)grid.GetXml().FirstChild;
			Assert.Equal("Task", task.Name);
			Assert.Equal("t1", task.GetAttribute("id"));
			Assert.Equal("7", task.GetAttribute("DateFilterFromDays"));
			// Description is shown in the grid only and is not written back as an attribute.
			Assert.False(task.HasAttribute("Description"));
			// The trigger travels as the task's inner XML and deserializes back to a DailyTrigger.
			Assert.Equal(2, ((DailyTrigger)StartableTrigger.Deserialize(task.InnerXml)).DaysInterval);
		}

		/// <summary>
		/// An e-mail grid of one selected notification, whose body lacks the given required items.
		/// </summary>
		static EmailDataGridView EmailGrid(string items)
		{
			EmailDataGridView grid = Find<EmailDataGridView>(new EmailDialogPage(), "sync_outerXml_EmailNotifications");
			// The body is HTML escaped into an attribute and contains none of the placeholders, so
			// every required item in Items counts as missing.
			grid.LoadXml("<EmailNotifications><EmailNotification ID='1' Subject='New comment' Body='&lt;html&gt;&lt;body&gt;&lt;div&gt;Hi&lt;/div&gt;&lt;/body&gt;&lt;/html&gt;'>" +
				"<Items>" + items + "</Items></EmailNotification></EmailNotifications>");
			grid.Rows[0].Selected = true;
			return grid;
		}

		[Fact]
		public void EmailDialogRequiresItemsAndWritesBackToTheRow()
		{
			// The item asks for |TopicUrl| as the class attribute of a span, which is the markup
			// checked at the end.
			EmailDataGridView grid = EmailGrid("<Item name='|TopicUrl|' tag='span' attribute='class' required='true'/>");
			using (EditEmailDialog dialog = new EditEmailDialog { View = grid })
			{
				dialog.EnsureDialogInit();
				Button ok = Find<Button>(dialog, "mOk");
				// OK stays disabled while a required item is missing from the body.
				Assert.False(ok.Enabled);

				// TryInvoke returns true only when a handler took the command; this one inserts
				// the TopicUrl item and so enables OK.
				Assert.True(CommandRouter.TryInvoke(dialog, dialog, new EditEmailTextCommand("Add TopicUrl")));
				Assert.True(ok.Enabled);
				// Accepting writes the edited body back into the selected row, which GetXml then
				// shows.
				Assert.True(dialog.AcceptAll());
			}
			XmlElement email = (XmlElement)grid.GetXml().FirstChild;
			Assert.Equal("1", email.GetAttribute("ID"));
			Assert.Contains("<span class=\"|TopicUrl|\"", email.GetAttribute("Body"));
		}

		/// <summary>
		/// Resolve Issues adds every missing item, though each addition refills the issues grid.
		/// </summary>
		[Fact]
		public void EmailDialogResolvesSeveralMissingItems()
		{
			using (EditEmailDialog dialog = new EditEmailDialog { View = EmailGrid("<Item name='|TopicUrl|' tag='span' attribute='class' required='true'/><Item name='|TopicTitle|' required='true'/>") })
			{
				dialog.EnsureDialogInit();
				// One issue row per missing required item.
				Assert.Equal(2, Find<DataGridView>(dialog, "mIssuesGrid").Rows.Count);
				Assert.True(CommandRouter.TryInvoke(dialog, dialog, new MiscResolveIssuesCommand()));
				// OK is enabled only when no required item is missing, which proves both were
				// added.
				Assert.True(Find<Button>(dialog, "mOk").Enabled);
			}
		}
	}
}
