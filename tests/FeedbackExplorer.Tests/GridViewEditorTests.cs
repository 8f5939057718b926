/*
 * Tests GridViewEditor over an in-memory Database that implements IDatabaseWrapper. Open stores
 * the filter "*" and runs an ItemsEditor, then opens a url whose Tag carries the database, so the
 * grid is filled from Search. ItemsEditor declares Name, Count and Color columns with Name as the
 * unique key, and loads Count as an int. Its properties dialog holds one NamePage bound to the
 * Name attribute. Run executes a command directly through OnCommand, and Answering clicks through
 * the modal windows that a command opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.SqlKit;
using TELTATRO.XmlKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	/// <summary>
	/// Runs alone, because its tests answer whatever modal window is open.
	/// </summary>
	[CollectionDefinition("GridViewEditor", DisableParallelization = true)]
	public class GridViewEditorCollection
	{
	}

	[Collection("GridViewEditor")]
	public class GridViewEditorTests
	{
		/// <summary>
		/// A database of items (Name, Count, Color) that returns at most MaxCount matches.
		/// </summary>
		class Database : IDatabaseWrapper
		{
			/// <summary>
			/// Items holds the stored data. Filters records every filter passed to Search, in
			/// order, so tests can tell when the editor reloads.
			/// </summary>
			public XmlDocument Items = new XmlDocument();
			public int MaxCount = 100;
			public List<string> Filters = new List<string>();

			public Database()
			{
				Items.LoadXml("<Items><item Name='b2' Count='1' /><item Name='a, \"x\"' Count='3' /><item Name='c' Count='2' /><item Name='b1' Count='5' /></Items>");
			}

			public void Connect()
			{
			}

			public XmlDocument Search(string filter)
			{
				Filters.Add(filter);
				// Each item's Name is matched against the wildcard filter converted to a regex.
				System.Text.RegularExpressions.Regex rx = StringHelpers.GetRegexFromWildcard(filter, false);
				XmlDocument doc = new XmlDocument();
				doc.LoadXml("<Items />");
				int count = 0;
				foreach (XmlNode n in Items.DocumentElement.ChildNodes)
				{
					// count counts every match, but the post-increment copies only the first
					// MaxCount. With MaxCount 1 and filter b*, both b2 and b1 match, so count ends
					// at 2 and only b2 is copied.
					if (rx.IsMatch(n.GetAttributeString("Name")) && count++ < MaxCount)
						doc.DocumentElement.AppendChild(doc.ImportNode(n, true));
				}
				// FullCount is every match and Count is the number copied; the caption "Found 2
				// results. Showing 1." is built from these.
				doc.DocumentElement.SetAttribute("FullCount", count.ToString());
				doc.DocumentElement.SetAttribute("Count", Math.Min(count, MaxCount).ToString());
				return doc;
			}

			public void Upload(XmlDocument document)
			{
				foreach (XmlNode n in document.DocumentElement.ChildNodes)
				{
					// Each uploaded item replaces the stored item with the same Name.
					XmlNode old = Items.DocumentElement.LookupChildWithAttribute("item", "Name", n.GetAttributeString("Name"));
					Items.DocumentElement.ReplaceChild(Items.ImportNode(n, true), old);
				}
			}

			public void Empty()
			{
				Items.DocumentElement.RemoveAll();
			}

			public void Dispose()
			{
			}
		}

		class NamePage : Dialog
		{
			public TextBox Box = new TextBox { Name = "sync_attribute_Name" };

			public NamePage()
			{
				Controls.Add(Box);
			}
		}

		class ItemsEditor : GridViewEditor
		{
			public NamePage Page;

			public override string RegistryRoot => "GridViewEditorTests";

			public override bool CanRunProperties => true;

			protected override void LoadColumns(GridViewPaneView view)
			{
				view.AddStandardTextColumn("Name", "Name");
				view.AddStandardTextColumn("Count", "Count");
				view.Columns.Add(new DataGridViewColorColumn { Name = "Color", HeaderText = "Colour" });
				view.UniqueKeyColumns.Add("Name");
			}

			protected override void LoadNode(XmlNode node, DataGridViewRow row)
			{
				base.LoadNode(node, row);
				// Reading Count as an int makes it sort numerically and gives ExtractDataTable an
				// int column.
				row.Cells["Count"].Value = node.GetAttributeInt("Count", 0);
			}

			public override void SetupPropertiesDialog(PropertiesDialog dialog, Selection sel)
			{
				// The page is kept so a test can read and fill its box while the dialog is open.
				dialog.AddPage(Page = new NamePage());
			}
		}

		static ItemsEditor Open(Database db)
		{
			ItemsEditor editor = new ItemsEditor();
			// The filter is stored before Run, so the first load shows all four items.
			editor.Registry.Set("Filter", "*");
			editor.Run();
			// An empty Items document is set before Open; the url's Tag carries the database.
			editor.Document = new XmlDocument();
			editor.Document.LoadXml("<Items />");
			editor.Open(new Url(Path.Combine(Path.GetTempPath(), "items.db")) { Tag = db });
			return editor;
		}

		static List<string> Names(GridViewPaneView grid)
		{
			List<string> names = new List<string>();
			foreach (DataGridViewRow row in grid.Rows)
				names.Add((string)row.Cells["Name"].Value);
			return names;
		}

		static void Select(GridViewPaneView grid, params string[] names)
		{
			grid.ClearSelection();
			foreach (DataGridViewRow row in grid.Rows)
				row.Selected = Array.IndexOf(names, (string)row.Cells["Name"].Value) >= 0;
		}

		/// <summary>
		/// Runs the action while answering each modal window that opens, in turn.
		/// </summary>
		internal static void Answering(Action action, params Action<Form>[] answers)
		{
			// answered holds the forms already seen. Each tick answers every newly visible modal
			// form with the next answer, in the order the forms are met. A form beyond the last
			// answer is recorded but left alone, which makes the final assert fail.
			HashSet<Form> answered = new HashSet<Form>();
			// This is the Windows Forms timer, so its ticks run on this thread inside the modal
			// loop of the dialog that the action opens.
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// OpenForms is copied first because answering closes forms and changes the
					// collection.
					foreach (Form f in new ArrayList(System.Windows.Forms.Application.OpenForms))
					{
						if (f.Modal && f.Visible && answered.Add(f) && answered.Count <= answers.Length)
							answers[answered.Count - 1](f);
					}
				};
				timer.Start();
				action();
			}
			// Every answer must have been used exactly once.
			Assert.Equal(answers.Length, answered.Count);
		}

		internal static void Accept(Form f) => f.AcceptButton.PerformClick();

		internal static void Cancel(Form f) => f.CancelButton.PerformClick();

		static List<object> Column(DataTable table, string column)
		{
			List<object> values = new List<object>();
			foreach (DataRow row in table.Rows)
				values.Add(row[column]);
			return values;
		}

		static bool Run(Editor editor, Command command, object argument = null)
		{
			// InUpdate false makes the editor execute the command; Argument carries, for example,
			// the filter text.
			return editor.OnCommand(new CommandContext(command, null, false) { Argument = argument });
		}

		[Fact]
		public void GridExportsAndChartsItsVisibleColumnsInGridOrder()
		{
			using (ItemsEditor editor = Open(new Database()))
			{
				GridViewPaneView grid = editor.GridView;
				grid.Columns["Color"].Visible = false;
				string csv = new StreamReader(grid.ExportText(true, ",")).ReadToEnd();
				// The hidden Color column is left out. Rows come in Name order even though the
				// database holds b2, a, c, b1.
				Assert.Equal("Name,Count\r\n\"a, \"\"x\"\"\",3\r\nb1,5\r\nb2,1\r\nc,2\r\n", csv);

				grid.Sort(grid.Columns["Count"], ListSortDirection.Descending);
				// After sorting by Count descending and reloading with "*", Resort applies the
				// sort again, so the two top rows are b1 (5) and a (3).
				Run(editor, new ViewSearchFilterCommand(), "*");
				grid.Resort();
				DataTable top = grid.ExtractDataTable(2);
				Assert.Equal(2, top.Columns.Count);
				Assert.Equal("Name", top.Columns[0].ColumnName);
				Assert.Equal("Count", top.Columns[1].ColumnName);
				Assert.Equal(typeof(int), top.Columns["Count"].DataType);
				Assert.Equal(new object[] { 5, 3 }, Column(top, "Count"));

				Select(grid, "c", "b1");
				// Selected rows come out in grid order: in the Count sort b1 (5) is above c (2).
				Assert.Equal(new object[] { "b1", "c" }, Column(grid.ExtractDataTable(true), "Name"));
			}
		}

		[Fact]
		public void PropertiesEditTheSelectedRowAsOneUndoableOperation()
		{
			Database db = new Database();
			using (ItemsEditor editor = Open(db))
			{
				GridViewPaneView grid = editor.GridView;
				Select(grid, "b1", "c");
				// With two rows that differ in Name selected, the bag reads null for that
				// attribute.
				Assert.Null(new LazyPropertyBag(grid.Selection)["attribute/Name"]);
				Select(grid, "c");
				// The single answer checks that the page shows c, types " d " and accepts.
				Answering(() => Run(editor, new EditPropertiesCommand()), delegate (Form f)
				{
					Assert.Equal("c", editor.Page.Box.Text);
					editor.Page.Box.Text = " d ";
					Accept(f);
				});
				// The padded text is stored as "d" and Count stays 2. The row moves to the end of
				// the Name order, and the whole edit counts as one modification, undone by one
				// Undo.
				XmlNode node = editor.DatabaseDocument.DocumentElement.LookupChildWithAttribute("item", "Name", "d");
				Assert.Equal("2", node.GetAttributeString("Count"));
				Assert.Equal(new[] { "a, \"x\"", "b1", "b2", "d" }, Names(grid));
				Assert.Equal(1, editor.Modified);

				editor.OperationManager.Undo();
				Assert.Equal("c", node.GetAttributeString("Name"));
				Assert.Equal("c", Names(grid)[3]);
			}
		}

		[Fact]
		public void EditedColourIsSavedToTheDatabase()
		{
			Database db = new Database();
			using (ItemsEditor editor = Open(db))
			{
				DataGridViewRow row = editor.GridView.Rows[3];
				((DataGridViewColorCell)row.Cells["Color"]).SetColor(row.Index, Color.FromArgb(255, 1, 2, 3));
				Assert.Equal(1, editor.Modified);
				Assert.True(editor.Save());
				Assert.Equal("#010203", db.Items.DocumentElement.LookupChildWithAttribute("item", "Name", "c").GetAttributeString("Color"));
				// Search has run twice by now: once when the editor opened and once more after
				// Save.
				Assert.Equal(2, db.Filters.Count);
				Assert.Equal(0, editor.Modified);
			}
		}

		[Fact]
		public void SearchFilterReloadsTheMatchesAndCountsThem()
		{
			Database db = new Database { MaxCount = 1 };
			using (ItemsEditor editor = Open(db))
			{
				// With MaxCount 1 only b2 is shown. The filter is stored under Filter and heads
				// the SearchFilters list.
				Assert.True(Run(editor, new ViewSearchFilterCommand(), "b*"));
				Assert.Equal("b*", db.Filters[db.Filters.Count - 1]);
				Assert.Equal(new[] { "b2" }, Names(editor.GridView));
				Assert.Equal("b*", editor.Registry.GetString("Filter", null));
				using (Registry mru = new Registry(editor.Registry, "SearchFilters"))
					Assert.Equal("b*", mru.GetStringList()[0]);

				// An update-pass context; the editor fills its Caption from the counts the last
				// search returned.
				CommandContext count = new CommandContext(new ViewSearchViewCountCommand(), null, true);
				editor.OnCommand(count);
				Assert.Equal("Found 2 results. Showing 1.", count.Caption);

				// On a tool strip the filter is a combo box of "All" and the recent filters.
				ToolStrip strip = new ToolStrip();
				new ViewSearchFilterCommand().AddTo(editor, strip);
				ToolStripComboBox combo = Assert.IsType<ToolStripComboBox>(strip.Items[0]);
				CommandRouter.UpdateUI(editor);
				// Index 0 is "All", so selecting it runs a search with "*" and stores "*" as the
				// filter.
				combo.SelectedIndex = 0;
				Assert.Equal("*", db.Filters[db.Filters.Count - 1]);
				Assert.Equal("*", editor.Registry.GetString("Filter", null));
			}
		}

		[Fact]
		public void EmptyDatabaseNeedsBothConfirmations()
		{
			Database db = new Database();
			using (ItemsEditor editor = Open(db))
			{
				// The command asks twice. Accept then Cancel leaves all four rows; two Accepts
				// empty both the database and the grid.
				Answering(() => Run(editor, new FileEmptyDatabaseCommand()), Accept, Cancel);
				Assert.Equal(4, editor.GridView.Rows.Count);
				Answering(() => Run(editor, new FileEmptyDatabaseCommand()), Accept, Accept);
				Assert.False(db.Items.DocumentElement.HasChildNodes);
				Assert.Equal(0, editor.GridView.Rows.Count);
			}

			// An editor opened on the database alone offers the command too.
			using (ItemsEditor editor = new ItemsEditor())
			{
				editor.Run();
				// Opened with no Document set beforehand, the editor still enables the command
				// during an update pass.
				editor.Open(new Url(Path.Combine(Path.GetTempPath(), "items.db")) { Tag = db });
				CommandContext cc = new CommandContext(new FileEmptyDatabaseCommand(), null, true);
				editor.OnCommand(cc);
				Assert.True(cc.Enabled);
			}
		}
	}
}
