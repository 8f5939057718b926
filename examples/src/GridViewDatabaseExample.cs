using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.GridViewEditorKit;
using TELTATRO.SqlKit;

namespace FeedbackExplorer.Examples
{
	/// <summary>
	/// A grid view editor over a database of the caller's: the search filter, Empty Database,
	/// Save and the colour column. Closing it asks to save; the table is printed at the end.
	/// </summary>
	static class GridViewDatabaseExample
	{
		/// <summary>
		/// A table in memory: items with an ID, a Name, a Count and a Color.
		/// </summary>
		class ItemsDatabase : IDatabaseWrapper
		{
			public readonly XmlDocument Items = new XmlDocument();

			public ItemsDatabase()
			{
				Items.LoadXml("<Items><item ID='1' Name='apple' Count='3' /><item ID='2' Name='apricot' Count='5' /><item ID='3' Name='banana' Count='2' /></Items>");
			}

			public void Connect()
			{
			}

			public XmlDocument Search(string filter)
			{
				Regex match = StringHelpers.GetRegexFromWildcard(filter, false);
				XmlDocument found = new XmlDocument();
				found.LoadXml("<Items />");
				foreach (XmlElement item in Items.DocumentElement.ChildNodes)
				{
					if (match.IsMatch(item.GetAttribute("Name")))
						found.DocumentElement.AppendChild(found.ImportNode(item, true));
				}
				found.DocumentElement.SetAttribute("FullCount", found.DocumentElement.ChildNodes.Count.ToString());
				found.DocumentElement.SetAttribute("Count", found.DocumentElement.ChildNodes.Count.ToString());
				return found;
			}

			public void Upload(XmlDocument document)
			{
				foreach (XmlElement item in document.DocumentElement.ChildNodes)
				{
					foreach (XmlElement old in Items.DocumentElement.ChildNodes)
					{
						if (old.GetAttribute("ID") == item.GetAttribute("ID"))
						{
							Items.DocumentElement.ReplaceChild(Items.ImportNode(item, true), old);
							break;
						}
					}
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

		class ItemsEditor : GridViewEditor
		{
			protected override void LoadColumns(GridViewPaneView view)
			{
				view.AddStandardTextColumn("Name", "Name");
				view.AddStandardTextColumn("Count", "Count");
				DataGridViewColorColumn color = new DataGridViewColorColumn();
				color.Name = "Color";
				color.HeaderText = "Colour";
				view.Columns.Add(color);
			}

			protected override void BuildStandardToolStripItems(ToolStrip strip)
			{
				base.BuildStandardToolStripItems(strip);
				new ViewSearchFilterCommand().AddTo(this, strip);
				new ViewSearchViewCountCommand().AddTo(this, strip);
				new FileEmptyDatabaseCommand().AddTo(this, strip);
			}
		}

		/// <summary>
		/// The main window, whose File menu saves the editor.
		/// </summary>
		class ExampleWindow : MdiEditor
		{
			protected override Editor NewContainedEditor(IUrl url)
			{
				ItemsEditor editor = new ItemsEditor();
				// A database caller hands in the editor's document as well as the database.
				editor.Document = new XmlDocument();
				editor.Document.LoadXml("<Items />");
				return editor;
			}
		}

		public static void Run()
		{
			ItemsDatabase database = new ItemsDatabase();
			Url url = new Url(Path.Combine(Path.GetTempPath(), "Items.db"));
			url.Tag = database;
			ExampleWindow window = new ExampleWindow();
			window.ClientSize = new Size(800, 480);
			window.Shown += delegate { window.OpenContainedEditor(url); };
			TELTATRO.AppKit.Application.Shared.RunEditor(window);
			Console.WriteLine(database.Items.OuterXml);
		}
	}
}
