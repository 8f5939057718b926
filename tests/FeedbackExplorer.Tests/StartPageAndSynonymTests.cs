/*
 * Exercises the synonym editor, the start page news pod and the stylesheet links dialog by driving
 * their real controls. The Find helper searches the control tree, so the tests can reach grids and
 * buttons by name or type. Temporary files are written for the synonym and news tests. Each test
 * then checks the saved file, the cells the pod built, or the semicolon-joined links the dialog
 * passes to its property holder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CommonDialogsKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.IndexingBaseKit;
using TELTATRO.IndexingSynonymEditorKit;
using TELTATRO.StartPageKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class StartPageAndSynonymTests
	{
		/// <summary>
		/// Depth-first search in child order that returns the first control of type T whose name
		/// matches, or any T when name is null; the parent itself is never tested.
		/// </summary>
		static T Find<T>(Control parent, string name) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = c is T && (name == null || c.Name == name) ? (T)c : Find<T>(c, name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Collects each node's trimmed inner text in document order.
		/// </summary>
		static List<string> Texts(XmlNodeList nodes)
		{
			List<string> texts = new List<string>();
			foreach (XmlNode n in nodes)
				texts.Add(n.InnerText.Trim());
			return texts;
		}

		[Fact]
		public void SynonymEditorEditsAndSavesALocalFile()
		{
			// A unique temp file with one directional pair (car to ferrari) and one group (bike,
			// bicycle), both stemmed.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mcsyns");
			File.WriteAllText(path, "<Synonyms><Directional><DirectionalSynonym From=\"car\" To=\"ferrari\" Stem=\"true\" /></Directional>"
				+ "<Groups><SynonymGroup Stem=\"true\"><Word>bike</Word><Word>bicycle</Word></SynonymGroup></Groups></Synonyms>");
			try
			{
				Url url = new Url(path);
				// No editor is made for a .fbconf url, only for the synonym file.
				Assert.Null(IndexingSynonymEditor.CreateEditor(new Url("/x/a.fbconf")));
				IndexingSynonymEditor editor = (IndexingSynonymEditor)IndexingSynonymEditor.CreateEditor(url);
				// PreInitAsComponent, Run and Open are called in the same order the start page
				// uses.
				editor.PreInitAsComponent();
				editor.Run();
				editor.Open(url);
				Dialog directional = (Dialog)editor.PropertiesDialog.FindPage("Directional");
				Dialog groups = (Dialog)editor.PropertiesDialog.FindPage("Groups");
				// Both pages are initialised so that their grids exist and hold the loaded rows.
				directional.EnsureDialogInit();
				groups.EnsureDialogInit();
				DirectionalDataGridView dgrid = Find<DirectionalDataGridView>(directional, "sync_outerXml_Directional");
				GroupsDataGridView ggrid = Find<GroupsDataGridView>(groups, "sync_outerXml_Groups");
				Assert.Equal("ferrari", dgrid.Rows[0].Cells["To"].Value);
				// The words of a group are shown in one cell, joined by "=".
				Assert.Equal("bike=bicycle", ggrid.Rows[0].Cells["Group"].Value);

				dgrid.Rows.Add("bus", "car", false);
				// The row with no target is left out of the saved file, which holds only two
				// pairs.
				dgrid.Rows.Add("lonely", null, true);
				// Ctrl+V on a selected row, with no Synonym cell current, replaces its word alone.
				Clipboard.SetText("auto");
				dgrid.ClearSelection();
				dgrid.Rows[1].Selected = true;
				// ProcessCmdKey is not public, so it is invoked through reflection with an empty
				// Message.
				typeof(DirectionalDataGridView).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(dgrid, new object[] { new Message(), Keys.Control | Keys.V });
				// Spaces around "=" are trimmed on save, giving the words bike, bicycle and cycle.
				ggrid.Rows[0].Cells["Group"].Value = "bike = bicycle = cycle";
				Assert.True(editor.Save());

				SynonymFile saved = new SynonymFile();
				saved.Load(url);
				XmlNodeList pairs = saved.Document.SelectNodes("//Directional/DirectionalSynonym");
				List<string> arrows = new List<string>();
				foreach (XmlElement e in pairs)
					arrows.Add(e.GetAttribute("From") + ">" + e.GetAttribute("To"));
				Assert.Equal(new[] { "car>ferrari", "auto>car" }, arrows);
				Assert.Equal("false", ((XmlElement)pairs[1]).GetAttribute("Stem"));
				Assert.Equal(new[] { "bike", "bicycle", "cycle" }, Texts(saved.Document.SelectNodes("//Groups/SynonymGroup/Word")));
			}
			finally
			{
				// The temp file is deleted even when an assert fails.
				File.Delete(path);
			}
		}

		[Fact]
		public void GroupRowsSplitOnLinesAndEqualsOnly()
		{
			GroupsDataGridView grid = new GroupsDataGridView();
			grid.Init();
			// The text is split at line breaks and at "=", empty pieces are dropped, and "New
			// York" keeps its inner space, giving three words.
			grid.Rows.Add("New York = NYC\r\n= big apple =", true);
			XmlNode xml = grid.GetXml();
			Assert.Equal(new[] { "New York", "NYC", "big apple" }, Texts(xml.SelectNodes("SynonymGroup/Word")));
			Assert.Equal("true", xml.SelectSingleNode("SynonymGroup/@Stem").Value);

			// Loading the produced XML and reading it back must give exactly the same XML.
			grid.LoadXml(xml.OuterXml);
			Assert.Equal(2, grid.Rows.Count);
			Assert.Equal(true, grid.Rows[0].Cells["Stem"].Value);
			Assert.Equal(xml.OuterXml, grid.GetXml().OuterXml);
		}

		static NewsPodRoundCornerCellControl OpenStartPage(string newsXml)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, newsXml);
			// As the main window does: on a UI thread the page goes into a shown window, then runs
			// and opens.
			System.Threading.SynchronizationContext old = System.Threading.SynchronizationContext.Current;
			// A WindowsForms synchronization context is installed so that work posted by the page
			// returns to this thread while DoEvents pumps messages; the previous context is
			// restored at the end.
			System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			Form host = new Form();
			host.Show();
			StartPage page = new StartPage();
			page.PreInitAsComponent();
			// The page goes into a shown window before Run, and the pod is found before Open
			// starts loading.
			host.Controls.Add(page);
			page.Run();
			NewsPodRoundCornerCellControl pod = Find<NewsPodRoundCornerCellControl>(page, null);
			page.Open(new Url(path));
			// Polls up to 500 times with 10 ms sleeps, about five seconds, until the pod has
			// cells.
			for (int i = 0; i < 500 && pod.Cells.Count == 0; i++)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			File.Delete(path);
			host.Dispose();
			System.Threading.SynchronizationContext.SetSynchronizationContext(old);
			return pod;
		}

		[Fact]
		public void StartPageShowsTheNewsFileAsPodItems()
		{
			// news.xml is read from the test output folder and must give two items, with the
			// second item's link held in its Tag.
			NewsPodRoundCornerCellControl pod = OpenStartPage(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news.xml")));
			Assert.Equal("Feedback Explorer News", pod.Text);
			NewsItemControlCell first = (NewsItemControlCell)pod.Cells[0];
			Assert.Equal(2, pod.Cells.Count);
			Assert.Equal("Feedback Server running on this machine", first.Text);
			Assert.StartsWith("The start page reads", first.BodyText);
			Assert.Equal("http://127.0.0.1/synonyms", pod.Cells[1].Tag);

			// A hot item with a hot image and no other paints beside that image.
			first.HotImage = new System.Drawing.Bitmap(16, 16);
			first.State = CellState.Hot;
			// This part has no assert and passes when painting into a 400 by 200 bitmap throws
			// nothing.
			using (System.Drawing.Bitmap canvas = new System.Drawing.Bitmap(400, 200))
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(canvas))
				first.OnPaintCellInner(new CellPaintEventArgs(pod, new PaintEventArgs(g, new System.Drawing.Rectangle(0, 0, 400, 200))));
		}

		[Fact]
		public void StartPageReportsANewsFileThatIsNoFeed()
		{
			// A file that is not a feed yields one message cell with no link.
			NewsPodRoundCornerCellControl pod = OpenStartPage("<html/>");
			Assert.Single(pod.Cells);
			Assert.Null(pod.Cells[0].Tag);
			Assert.Equal("The news could not be loaded.", pod.Cells[0].Text);
		}

		/// <summary>
		/// Always offers /p/a.css and /p/b.css, whatever includeTables says; the add dialog returns
		/// null.
		/// </summary>
		class Provider : IStylesheetProvider
		{
			public void CollectNonTableStylesheets(UrlList list, bool includeTables)
			{
				list.Add(new Url("/p/a.css"));
				list.Add(new Url("/p/b.css"));
			}

			public object RunAddStylesheetDialog(IWin32Window owner)
			{
				return null;
			}
		}

		/// <summary>
		/// Records only the primaryStylesheet value, as Links; every read returns the given
		/// default.
		/// </summary>
		class Holder : IPropertyHolder
		{
			public string Links;

			public object TryGetProperty(PropertyPath path, object defValue)
			{
				return defValue;
			}

			public void SetProperty(PropertyPath path, object value)
			{
				if (path.ToString() == "prop/primaryStylesheet")
					Links = (string)value;
			}
		}

		static ManageStylesheetLinksDialog ShowLinksDialog(Holder holder, params string[] links)
		{
			// The dialog is shown modelessly with /p as its base, so each caller must dispose it.
			ManageStylesheetLinksDialog dlg = new ManageStylesheetLinksDialog(new Url("/p"));
			dlg.StylesheetProvider = new Provider();
			foreach (string link in links)
				dlg.LinkList.Add(new Url(link));
			dlg.Holder = holder;
			dlg.Show();
			return dlg;
		}

		[Fact]
		public void StylesheetLinksDialogLinksTheSelectedStylesheet()
		{
			Holder holder = new Holder();
			ManageStylesheetLinksDialog dlg = ShowLinksDialog(holder, "/p/b.css");
			DataGridView available = Find<DataGridView>(dlg, "mStylesheetsTable");
			available.ClearSelection();
			available.Rows[0].Selected = true;
			// The selected stylesheet is added after the existing link, so AcceptAll writes
			// "/p/b.css;/p/a.css".
			Find<Button>(dlg, "mAddLink").PerformClick();
			Assert.True(dlg.AcceptAll());
			Assert.Equal("/p/b.css;/p/a.css", holder.Links);
			dlg.Dispose();
		}

		/// <summary>
		/// Selects the given rows of the current links grid in the given order, then clicks the
		/// named button.
		/// </summary>
		static void MoveLinks(ManageStylesheetLinksDialog dlg, string button, params int[] rows)
		{
			DataGridView current = Find<DataGridView>(dlg, "mCurrent");
			current.ClearSelection();
			foreach (int row in rows)
				current.Rows[row].Selected = true;
			Find<Button>(dlg, button).PerformClick();
		}

		/// <summary>
		/// Move Down with the first and then the last link selected (only the last alone disables
		/// it) moves the first link one place down and leaves the last link last; two neighbours
		/// selected upper one first move up together. The grid shows what is saved.
		/// </summary>
		[Fact]
		public void StylesheetLinksDialogMovesTheSelectedLinks()
		{
			Holder holder = new Holder();
			ManageStylesheetLinksDialog dlg = ShowLinksDialog(holder, "/p/a.css", "/p/b.css", "/p/c.css");
			// a,b,c: Down on rows 0 and 2 gives b,a,c; Up on rows 1 and 2, that is a and c, gives
			// a,c,b.
			MoveLinks(dlg, "mDown", 0, 2);
			MoveLinks(dlg, "mUp", 1, 2);
			string shown = "";
			// The order shown is read from the Tag of each row's first cell.
			foreach (DataGridViewRow row in Find<DataGridView>(dlg, "mCurrent").Rows)
				shown += (shown.Length > 0 ? ";" : "") + row.Cells[0].Tag;
			Assert.Equal("/p/a.css;/p/c.css;/p/b.css", shown);
			Assert.True(dlg.AcceptAll());
			Assert.Equal("/p/a.css;/p/c.css;/p/b.css", holder.Links);
			dlg.Dispose();
		}
	}
}
