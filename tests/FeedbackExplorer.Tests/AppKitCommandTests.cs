/*
 * Checks that the command router sends a command first to the focused document inside an MDI
 * window and then to the window itself. It also checks that an update pass copies Enabled and
 * Checked from OnCommand into menu and tool strip items. Each editor's OnCommand answers an update
 * pass (InUpdate) by setting state, and answers a real run by counting. NewWindowWithDocument runs
 * the window before opening a document, so the document is the active editor when commands are
 * routed.
 */
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class AppKitCommandTests
	{
		/// <summary>
		/// A document that takes Accept and Refresh, as the comment grids do.
		/// </summary>
		class DocEditor : Editor
		{
			/// <summary>
			/// During an update pass DocEditor reports this as Enabled for both Accept and Refresh;
			/// the tests set it to switch those items on.
			/// </summary>
			public bool AcceptEnabled;
			/// <summary>
			/// Counts runs of Accept and Refresh alike. Checked reports it as nonzero, so after one
			/// click every Accept item shows checked.
			/// </summary>
			public int Accepted;
			public ToolStripItem AcceptButton;

			protected override void BuildStandardToolStripItems(ToolStrip strip)
			{
				AcceptButton = new EditCommentAcceptCommand().AddTo(this, strip);
			}

			public override bool OnCommand(CommandContext cc)
			{
				// Returning true for both commands ends routing here, so Refresh never reaches
				// RootEditor while this document is open.
				if (cc.Command is EditCommentAcceptCommand || cc.Command is ViewRefreshCommand)
				{
					if (cc.InUpdate)
					{
						cc.Enabled = AcceptEnabled;
						cc.Checked = Accepted > 0;
					}
					else
						Accepted++;
					return true;
				}
				// Any other command, such as Hide, falls through to the base handler.
				return base.OnCommand(cc);
			}
		}

		/// <summary>
		/// A main window whose View menu holds the MDI editor API's pane and comment commands; it opens any url
		/// in a DocEditor and takes the pane command and Refresh itself.
		/// </summary>
		class RootEditor : MdiEditor
		{
			/// <summary>
			/// Counts runs of the pane command and also drives that item's Checked state.
			/// </summary>
			public int PaneOpened;
			public int Refreshed;
			public ToolStripItem PaneItem;
			public ToolStripItem AcceptItem;
			public ToolStripItem HideItem;

			protected override void BuildViewMenuItems(ToolStripMenuItem menu)
			{
				// The three items are kept so the tests can read their Enabled and Checked after
				// CommandRouter.UpdateUI.
				PaneItem = new ViewOpenLiveHelpTopicsPaneCommand().AddTo(this, menu);
				AcceptItem = new EditCommentAcceptCommand().AddTo(this, menu);
				HideItem = new EditCommentHideCommand().AddTo(this, menu);
			}

			protected override Editor NewContainedEditor(IUrl url)
			{
				// Every url yields a DocEditor, which is what lets NewWindowWithDocument cast
				// ActiveEditor to one.
				return new DocEditor();
			}

			public override bool OnCommand(CommandContext cc)
			{
				if (cc.Command is ViewOpenLiveHelpTopicsPaneCommand || cc.Command is ViewRefreshCommand)
				{
					if (cc.InUpdate)
					{
						cc.Enabled = true;
						cc.Checked = PaneOpened > 0;
					}
					else if (cc.Command is ViewRefreshCommand)
						Refreshed++;
					else
						PaneOpened++;
					return true;
				}
				return base.OnCommand(cc);
			}
		}

		static RootEditor NewWindowWithDocument(out DocEditor doc)
		{
			RootEditor root = new RootEditor();
			root.Run();
			// Run comes first; the document opened here becomes the ActiveEditor that the next
			// line casts.
			Assert.True(root.OpenContainedEditor(new Url("/tmp/appkit-test.fbconf")));
			doc = (DocEditor)root.ActiveEditor;
			return root;
		}

		[Fact]
		public void CommandsRunInTheFocusedEditorFirstThenInItsRoot()
		{
			DocEditor doc;
			using (RootEditor root = NewWindowWithDocument(out doc))
			{
				// Refresh sent from the root is taken by the focused document: its counter becomes
				// 1 and the root's stays 0.
				Assert.True(CommandRouter.TryInvoke(root, root, new ViewRefreshCommand()));
				Assert.Equal(1, doc.Accepted);
				Assert.Equal(0, root.Refreshed);

				Assert.True(CommandRouter.TryInvoke(root, root, new ViewOpenLiveHelpTopicsPaneCommand()));
				Assert.Equal(1, root.PaneOpened);

				// Neither editor claims Hide, so TryInvoke returns false.
				Assert.False(CommandRouter.TryInvoke(root, root, new EditCommentHideCommand()));

				// With the document closed, Refresh reaches the root.
				Assert.True(doc.PerformClose());
				Assert.True(CommandRouter.TryInvoke(root, root, new ViewRefreshCommand()));
				Assert.Equal(1, root.Refreshed);
			}
		}

		[Fact]
		public void UpdatePassSetsEnabledAndCheckedOfMenuAndToolStripItems()
		{
			DocEditor doc;
			using (RootEditor root = NewWindowWithDocument(out doc))
			{
				CommandRouter.UpdateUI(root);
				// On the first pass AcceptEnabled is false, so both the root's menu item and the
				// document's tool button are off. Hide stays off because no editor claims it.
				Assert.False(root.AcceptItem.Enabled);
				Assert.False(doc.AcceptButton.Enabled);
				Assert.True(root.PaneItem.Enabled);
				Assert.False(((ToolStripMenuItem)root.PaneItem).Checked);
				Assert.False(root.HideItem.Enabled);

				doc.AcceptEnabled = true;
				CommandRouter.UpdateUI(root);
				// The click runs Accept in the document, making Accepted 1, so the next pass
				// checks both Accept items. The pane click raises PaneOpened, which checks the
				// pane item.
				doc.AcceptButton.PerformClick();
				Assert.Equal(1, doc.Accepted);
				root.PaneItem.PerformClick();
				CommandRouter.UpdateUI(root);
				Assert.True(root.AcceptItem.Enabled);
				Assert.True(((ToolStripMenuItem)root.AcceptItem).Checked);
				Assert.True(doc.AcceptButton.Enabled);
				Assert.True(((ToolStripButton)doc.AcceptButton).Checked);
				Assert.True(((ToolStripMenuItem)root.PaneItem).Checked);
				Assert.False(root.HideItem.Enabled);
			}
		}
	}
}
