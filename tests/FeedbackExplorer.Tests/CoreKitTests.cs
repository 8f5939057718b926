/*
 * Covers CoreKit and XmlKit helpers: Url parsing, comparison and extension checks, StringList
 * splitting and joining, typed registry values, culture-independent date strings, XmlNode lookups
 * and the installer's file type registration. Each test stands alone. The registry tests write
 * under the current user hive, one of them under a key made unique for each run.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.InstallFeedbackExplorerKit;
using TELTATRO.XmlKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	public class CoreKitTests
	{
		[Fact]
		public void UrlsResolveAndCompareByLocation()
		{
			Url resource = new Url("resources:License/LiveHelpId/Public.xml");
			// A resources: url maps below Url.ResourcesFolder, and its file path builds an equal
			// Url. The next check shows that ".." segments are resolved before comparing.
			Assert.Equal(Path.Combine(Url.ResourcesFolder, "License", "LiveHelpId", "Public.xml"), resource.ToFileSystemPath());
			Assert.Equal("Public.xml", resource.GetFileNameAndExtension());
			Assert.Equal(new Url(resource.ToFileSystemPath()), resource);
			Assert.Equal(new Url("/tmp/a/b.fbconf"), new Url("/tmp/a/../a/b.fbconf"));
			Assert.NotEqual(new Url("/tmp/a/b.fbconf"), new Url("/tmp/a/c.fbconf"));
			// For an http url the last path segment is returned even though it has no extension.
			Assert.Equal("b", new Url("http://host:8080/a/b").GetFileNameAndExtension());
		}

		[Fact]
		public void ExtensionCheckIgnoresCaseAndDot()
		{
			Assert.True(new Url("/x/Site.FBCONF").HasExtensionIn("fbconf"));
			Assert.True(new Url("/x/a.csv").HasExtensionIn("txt", ".csv"));
			// Only the final extension counts, and a dot in a folder name is not an extension.
			Assert.False(new Url("/x/a.fbconf.bak").HasExtensionIn("fbconf"));
			Assert.False(new Url("/x.d/noext").HasExtensionIn("d"));
		}

		[Fact]
		public void LineBreakSeparatorSplitsAndJoinsLines()
		{
			// LineBreak splits on both CRLF and a lone LF, and the empty line between them is
			// dropped. ToString joins with Environment.NewLine, and the ";" list also drops its
			// empty item.
			StringList list = new StringList("a=b\r\n\nc", StringList.LineBreak, false);
			Assert.Equal(new[] { "a=b", "c" }, list);
			Assert.Equal("a=b" + Environment.NewLine + "c", list.ToString());
			Assert.Equal("x;y", new StringList("x;;y", ';').ToString());
		}

		[Fact]
		public void RegistryRoundTripsTypedValuesUnderSubPaths()
		{
			// The "N" Guid keeps each run's key apart from earlier runs.
			string root = "FeedbackExplorerTests" + Guid.NewGuid().ToString("N");
			using (Registry reg = Registry.CreateApplicationRegistry(root))
			{
				DateTime when = new DateTime(2011, 4, 15, 10, 30, 0);
				// The "/" places FilterEnabled under a Filter subkey.
				reg.Set("Filter/FilterEnabled", true);
				reg.Set("Count", 12);
				reg.Set("When", when);
				reg.Set("Status", DayOfWeek.Friday.ToString());
				Assert.True(reg.GetBool("Filter/FilterEnabled", false));
				Assert.Equal(12, reg.GetInt("Count", 0));
				Assert.Equal(when, reg.GetDateTime("When", null));
				Assert.Equal(DayOfWeek.Friday, reg.GetEnumValue("Status", DayOfWeek.Monday));
				// A name that was never set returns the default passed in.
				Assert.Equal(7, reg.GetInt("Missing", 7));
			}
			using (Registry user = new Registry(Microsoft.Win32.Registry.CurrentUser))
			using (Registry missing = new ReadOnlyRegistry(user, "Software/" + root + "/None"))
				Assert.Equal("d", missing.GetString("x", "d"));
		}

		[Fact]
		public void DateValuesRoundTripWhateverTheCulture()
		{
			DateTime when = new DateTime(2011, 6, 1, 23, 59, 58);
			// The string form of a date parses back to the same value. An English long date also
			// parses, and unparsable text yields the default.
			Assert.Equal(when, Value.GetDateTimeValue(Value.GetStringValue(when), DateTime.MinValue));
			Assert.Equal(new DateTime(2011, 4, 15), Value.GetDateTimeValue("April 15, 2011", DateTime.MinValue));
			Assert.Equal(DateTime.MinValue, Value.GetDateTimeValue("not a date", DateTime.MinValue));
		}

		[Fact]
		public void XmlNodeWrapperLooksUpAndReadsTypedAttributes()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<R a='3' b='True' d='2.5'><!--c--><X id='1'/><Y><Items><I name='n'/></Items></Y><X id='2'/></R>");
			XmlNode root = doc.DocumentElement;
			Assert.Equal(3, root.GetAttributeInt("a", 0));
			// b holds "True", which is not a number, so GetAttributeInt returns the default 9,
			// while GetAttributeBool reads it as true.
			Assert.Equal(9, root.GetAttributeInt("b", 9));
			Assert.True(root.GetAttributeBool("b", false));
			Assert.Equal(2.5, root.GetAttributeDouble("d", 0));
			// A missing attribute gives null when asked for a string and false when asked for a
			// bool.
			Assert.Null(XmlNodeWrapper.GetAttributeOfType(typeof(string), root, "missing"));
			Assert.Equal(false, XmlNodeWrapper.GetAttributeOfType(typeof(bool), root, "missing"));
			Assert.Equal(true, XmlNodeWrapper.GetAttributeOfType(typeof(bool), root, "b"));
			// The comment is skipped, so the non-white children are X, Y, X and index 2 is the
			// second X.
			Assert.Equal("2", XmlNodeWrapper.GetNonWhiteChildAt(root, 2).GetAttributeString("id"));
			Assert.Equal("n", XmlNodeWrapper.LookupDecendant(root, "Items").FirstChild.GetAttributeString("name"));
			Assert.Equal(1, XmlNodeWrapper.LookupDescendantsWithAttribute(root, "X", "id", "2").Count);
			Assert.Equal("Y", XmlNodeWrapper.LookupSimplePath(root, new PropertyPath("Y/Items")).ParentNode.Name);
			// A path stops at its first missing step, None, and returns null. CreateSimplePath
			// instead builds Z and W, and SetAttribute writes true as "true".
			Assert.Null(XmlNodeWrapper.LookupSimplePath(root, new PropertyPath("Y", "None")));
			XmlNodeWrapper.CreateSimplePath(root, new PropertyPath("Z/W")).SetAttribute("v", true);
			Assert.Equal("true", root.SelectSingleNode("Z/W/@v").Value);
		}

		[Fact]
		public void InstallerCommitRegistersTheFbconfFileType()
		{
			// Commit, given an empty Hashtable, writes under the current user's Classes key.
			// .fbconf maps to the program id, whose open command quotes the executable beside the
			// test assembly and passes "%1".
			new FeedbackExplorerCustomInstaller().Commit(new Hashtable());
			using (Registry user = new Registry(Microsoft.Win32.Registry.CurrentUser))
			using (Registry ext = new ReadOnlyRegistry(user, "Software/Classes/.fbconf"))
			using (Registry command = new ReadOnlyRegistry(user, "Software/Classes/B3.FeedbackExplorer/shell/open/command"))
			{
				Assert.Equal("B3.FeedbackExplorer", ext.GetString("", null));
				string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, new FeedbackExplorerCustomInstaller().ApplicationExecutable);
				Assert.Equal("\"" + exe + "\" \"%1\"", command.GetString("", ""));
			}
		}
	}
}
