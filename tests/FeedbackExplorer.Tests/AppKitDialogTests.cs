/*
 * Exercises dialog pages, the properties editor, the XML-synced grid and the progress dialog.
 * Controls named sync_attribute_<path> are bound to attributes of the editor's document, and an
 * underscore inside the path steps into a child element, as Manifest_Enabled does. SettingsEditor
 * shows one page, takes its XmlDocument from the url's Tag and saves it as UTF-8. The grid tests
 * load rows from XML, write edits back and export text. The progress tests run a worker through
 * ThreadProgressDialog and read the DialogResult it ends with.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class AppKitDialogTests
	{
		/// <summary>
		/// A settings page named as the admin editor's pages are: root and child attributes, a
		/// check box, a number and a list kept as one ";" attribute.
		/// </summary>
		class SettingsPage : Dialog
		{
			/// <summary>
			/// Title binds to the root's Title attribute. The two controls inside the group box
			/// bind to the Manifest child, so nesting in a container does not break the binding.
			/// </summary>
			public TextBox Title = new TextBox { Name = "sync_attribute_Title" };
			public CheckBox Enabled = new CheckBox { Name = "sync_attribute_Manifest_Enabled" };
			/// <summary>
			/// The range 1 to 100 holds both the loaded 5 and the saved 7.
			/// </summary>
			public NumericUpDown Count = new NumericUpDown { Name = "sync_attribute_Manifest_Count", Minimum = 1, Maximum = 100 };
			public TextBox Reviewers = new TextBox { Name = "sync_attribute_Reviewers", Multiline = true };

			public SettingsPage()
			{
				GroupBox box = new GroupBox();
				box.Controls.Add(Enabled);
				box.Controls.Add(Count);
				Controls.AddRange(new Control[] { Title, box, Reviewers });
				// These properties make Reviewers a list kept in one ";" attribute. "a@x;b@y" is
				// shown as two lines, and the lines are joined with ";" again on save.
				SetControlProperty(Reviewers, "valueList", true);
				SetControlProperty(Reviewers, "delimiter", ";");
				SetControlProperty(Reviewers, "displayDelimiter", "N");
			}
		}

		class SettingsEditor : PropertiesEditor
		{
			public SettingsPage Page = new SettingsPage();

			protected override void LoadPropertyPages()
			{
				// StartupPage names the page added below under the same caption.
				StartupPage = "Settings";
				PropertiesDialog.AddPage(Page, "Settings");
			}

			protected override void Open1(IUrl url)
			{
				// The test passes its XmlDocument in the url's Tag, so opening reads nothing from
				// disk.
				Document = (XmlDocument)url.Tag;
			}

			public override MemoryStream SaveToMemory(IUrl url)
			{
				return XmlDocumentWrapper.SaveToMemory(Document, Encoding.UTF8);
			}
		}

		[Fact]
		public void PageControlsShowAttributesAndSaveWritesThemBack()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Config Title='Old' Reviewers='a@x;b@y'><Manifest Enabled='true' Count='5'/></Config>");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			using (SettingsEditor editor = new SettingsEditor())
			{
				editor.Run();
				editor.Open(new Url(file) { Tag = doc });
				SettingsPage page = editor.Page;
				Assert.Equal("Old", page.Title.Text);
				Assert.True(page.Enabled.Checked);
				Assert.Equal(5, page.Count.Value);
				Assert.Equal(new[] { "a@x", "b@y" }, page.Reviewers.Lines);
				// Filling the controls from the document does not count as an edit.
				Assert.Equal(0, editor.Modified);

				page.Title.Text = "New";
				page.Enabled.Checked = false;
				page.Count.Value = 7;
				// This text holds an empty line and a padded " d@w ". The save expects "c@z;d@w",
				// so empty entries are dropped and items are trimmed.
				page.Reviewers.Text = "c@z" + Environment.NewLine + Environment.NewLine + " d@w ";
				Assert.True(editor.Modified > 0);

				// The file is read back only after the editor is disposed, and is deleted before
				// the asserts run.
				Assert.True(editor.SaveTo(new Url(file)));
			}
			XmlDocument saved = new XmlDocument();
			saved.Load(file);
			File.Delete(file);
			Assert.Equal("New", saved.DocumentElement.GetAttribute("Title"));
			Assert.Equal("c@z;d@w", saved.DocumentElement.GetAttribute("Reviewers"));
			XmlElement manifest = (XmlElement)saved.DocumentElement.SelectSingleNode("Manifest");
			Assert.Equal("false", manifest.GetAttribute("Enabled"));
			Assert.Equal("7", manifest.GetAttribute("Count"));
		}

		[Fact]
		public void PageThatRefusesItsInputKeepsTheDocument()
		{
			RefusingPage page = new RefusingPage();
			PropertiesDialog dialog = new PropertiesDialog();
			dialog.AddPage(page, "Refusing");
			// The OK button is found by its name, searching nested controls; the check is that it
			// fits inside its parent's client width.
			Button ok = (Button)dialog.Controls.Find("mOK", true)[0];
			Assert.True(ok.Right <= ok.Parent.ClientSize.Width);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Config Title='Old'/>");
			SettingsEditor holder = new SettingsEditor { Document = doc };
			// The holder editor is never run; it only supplies the Document that the dialog
			// reloads from.
			dialog.ReloadFromPropertyBag(new LazyPropertyBag(holder));
			page.Title.Text = "";
			// An empty Title makes RefusingPage cancel validation, so AcceptAll returns false and
			// the attribute keeps "Old".
			Assert.False(dialog.AcceptAll());
			Assert.Equal("Old", doc.DocumentElement.GetAttribute("Title"));
			page.Title.Text = "Fine";
			Assert.True(dialog.AcceptAll());
			Assert.Equal("Fine", doc.DocumentElement.GetAttribute("Title"));
		}

		class RefusingPage : Dialog
		{
			public TextBox Title = new TextBox { Name = "sync_attribute_Title" };

			public RefusingPage()
			{
				Controls.Add(Title);
			}

			protected override void OnValidateInput(CancelEventArgs e)
			{
				// Cancels only when Title is empty.
				e.Cancel = Title.Text.Length == 0;
			}
		}

		static CustomDataGridView NewGrid()
		{
			// With AllowUserToAddRows false there is no new-row line, so row counts and exports
			// hold only the loaded rows.
			CustomDataGridView grid = new CustomDataGridView { SyncXml = true, SyncXmlRoot = "ProjectUsers", SyncXmlChild = "ProjectUser", AllowUserToAddRows = false };
			grid.AddStandardTextColumn("EmailAddress", "Admin");
			grid.AddStandardCheckboxColumn("NotifyManifest", "Manifest");
			// The filler column appears neither in GetXml nor in the exported text.
			grid.AddFillerColumn();
			return grid;
		}

		[Fact]
		public void GridLoadsRowsFromXmlAndWritesThemBack()
		{
			const string xml = "<ProjectUsers><ProjectUser EmailAddress=\"a@x\" NotifyManifest=\"true\" /><Other /><ProjectUser EmailAddress=\"b@y\" NotifyManifest=\"false\" /></ProjectUsers>";
			using (CustomDataGridView grid = NewGrid())
			{
				grid.LoadXml(xml);
				// The Other element is not a ProjectUser, so only 2 rows load, and GetXml drops it
				// when it writes the rows back. The check box cell holds a bool, not the text
				// "true".
				Assert.Equal(2, grid.Rows.Count);
				Assert.Equal(true, grid.Rows[0].Cells["NotifyManifest"].Value);
				grid.Rows[1].Cells["NotifyManifest"].Value = true;
				Assert.Equal("<ProjectUsers><ProjectUser EmailAddress=\"a@x\" NotifyManifest=\"true\" /><ProjectUser EmailAddress=\"b@y\" NotifyManifest=\"true\" /></ProjectUsers>", grid.GetXml().OuterXml);
			}
		}

		[Fact]
		public void GridExportsQuotedTextWithHeader()
		{
			using (CustomDataGridView grid = NewGrid())
			{
				grid.LoadXml("<ProjectUsers><ProjectUser EmailAddress='a, &quot;b&quot;' NotifyManifest='true'/><ProjectUser EmailAddress='c' /></ProjectUsers>");
				string csv = new StreamReader(grid.ExportText(true, ",")).ReadToEnd();
				// A field holding a comma or quote is wrapped in quotes with its inner quotes
				// doubled. A missing NotifyManifest exports as false, and lines end in CRLF.
				// Passing false leaves out the header line.
				Assert.Equal("Admin,Manifest\r\n\"a, \"\"b\"\"\",true\r\nc,false\r\n", csv);
				string tabbed = new StreamReader(grid.ExportText(false, "\t")).ReadToEnd();
				Assert.Equal("\"a, \"\"b\"\"\"\ttrue\r\nc\tfalse\r\n", tabbed);
			}
		}

		class Job : CustomBackgroundWorker
		{
			readonly Action<DoWorkEventArgs> mWork;

			public Job(Action<DoWorkEventArgs> work)
				: base(new ExecContext())
			{
				mWork = work;
			}

			protected override void OnDoWork(DoWorkEventArgs e)
			{
				// The base handler runs first. The action then decides the result by returning,
				// setting e.Cancel or throwing.
				base.OnDoWork(e);
				mWork(e);
			}
		}

		static DialogResult RunJob(Action<DoWorkEventArgs> work, bool rethrow)
		{
			using (Job job = new Job(work))
			using (ThreadProgressDialog dlg = new ThreadProgressDialog { BackgroundWorker = job, ReportBackgroundThreadExceptions = false, RethrowExceptions = rethrow })
				return dlg.Run(null);
		}

		static void Fail(DoWorkEventArgs e)
		{
			throw new InvalidOperationException("down");
		}

		[Fact]
		public void ProgressDialogEndsWithTheWorker()
		{
			// A normal finish gives OK, e.Cancel gives Cancel and a thrown exception gives Abort.
			// When rethrown, the exception keeps its type and message.
			Assert.Equal(DialogResult.OK, RunJob(e => System.Threading.Thread.Sleep(50), false));
			Assert.Equal(DialogResult.Cancel, RunJob(e => e.Cancel = true, false));
			Assert.Equal(DialogResult.Abort, RunJob(Fail, false));
			InvalidOperationException ex = Assert.Throws<InvalidOperationException>(() => RunJob(Fail, true));
			Assert.Equal("down", ex.Message);
		}
	}
}
