/*
 * Drives the client's background workers against an in-process FeedbackServerHost started on a
 * temporary copy of FeedbackData.xml. Every test therefore starts from the same data, and its
 * writes reach only the copy. The constructor copies the file, starts the host and builds the
 * secure service url from the host's address; Dispose stops the host and deletes the copy. Run
 * starts a worker, waits for it to finish and rethrows its error. Row, Elements, Values and
 * Attributes pull rows and attribute values out of the documents returned, and the expected
 * numbers come from the sample data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Xml;
using Client.Service.FeedbackExplorer;
using FeedbackServer;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.LiveHelpCommonKit;
using TELTATRO.LiveHelpKeyKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	/// <summary>
	/// The client's workers against the stand-in Feedback Server, started in-process on a copy of
	/// its sample data.
	/// </summary>
	public class FeedbackServerTests : IDisposable
	{
		/// <summary>
		/// GetTempFileName creates an empty file, which File.Copy with overwrite true then fills.
		/// </summary>
		readonly string mDataFile = Path.GetTempFileName();
		readonly FeedbackServerHost mServer;
		readonly ExecContext mContext = new ExecContext();
		readonly IUrl mUrl;

		public FeedbackServerTests()
		{
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeedbackData.xml"), mDataFile, true);
			mServer = new FeedbackServerHost(mDataFile, 0);
			mServer.Start();
			// The url is built from the address the running host reports, so it must follow Start.
			mUrl = new FeedbackExplorerFile { LiveHelpServer = mServer.Address }.CreateServiceUrlSecure();
		}

		public void Dispose()
		{
			mServer.Dispose();
			File.Delete(mDataFile);
		}

		/// <summary>
		/// Runs the worker and waits for it; its failure is thrown.
		/// </summary>
		static T Run<T>(T worker) where T : BackgroundWorker
		{
			Exception error = null;
			SynchronizationContext old = SynchronizationContext.Current;
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				worker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs e) { error = e.Error; done.Set(); };
				// BackgroundWorker captures the current context when RunWorkerAsync is called.
				// Installing a plain SynchronizationContext for that call makes RunWorkerCompleted
				// run on a pool thread, instead of being posted to a message loop this thread
				// never pumps. The old context is restored right after.
				SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
				worker.RunWorkerAsync();
				SynchronizationContext.SetSynchronizationContext(old);
				// The 30-second cap makes a stuck worker fail the test instead of hanging it.
				Assert.True(done.WaitOne(30000));
			}
			// Rethrowing on the test thread lets Assert.Throws see the worker's own exception
			// type.
			if (error != null)
				throw error;
			return worker;
		}

		XmlDocument Get(Func<ServiceDownloadBackgroundWorker> worker)
		{
			return Run(worker()).Document;
		}

		static XmlElement Row(XmlDocument doc, string attribute, string value)
		{
			foreach (XmlNode n in doc.DocumentElement.ChildNodes)
			{
				// Comments and whitespace are skipped; the first element whose attribute matches
				// wins, or null if none does.
				XmlElement e = n as XmlElement;
				if (e != null && e.GetAttribute(attribute) == value)
					return e;
			}
			return null;
		}

		static List<XmlElement> Elements(XmlDocument doc)
		{
			List<XmlElement> list = new List<XmlElement>();
			// Every child of the document element must be an element here, or the cast in the
			// foreach throws.
			foreach (XmlElement e in doc.DocumentElement.ChildNodes)
				list.Add(e);
			return list;
		}

		static List<string> Values(XmlDocument doc, string attribute)
		{
			List<string> list = new List<string>();
			foreach (XmlElement e in Elements(doc))
				list.Add(e.GetAttribute(attribute));
			return list;
		}

		static List<string> Attributes(XmlElement e, params string[] names)
		{
			List<string> list = new List<string>();
			// A name the element lacks gives "", which some expected lists contain.
			foreach (string name in names)
				list.Add(e.GetAttribute(name));
			return list;
		}

		static string Topic(string path)
		{
			// Encodes a DEMO-4 topic path as the id that the rating workers take.
			return new LiveHelpTopicEncryptedId("DEMO-4", null, path, null).Encoded;
		}

		[Fact]
		public void TargetIsDownloadedReplacedAndItsDataCleared()
		{
			GetTargetCustomBackgroundWorker get = Run(new GetTargetCustomBackgroundWorker(mContext, mUrl, "DEMO-4"));
			// Each project's key returns its own target: DEMO-4 reports version 4 and DEMO-2
			// version 2.
			Assert.Equal(4, get.Version);
			Assert.Equal("Demo Help", get.Document.DocumentElement.GetAttribute("HelpSystemName"));
			Assert.Equal(2, Run(new GetTargetCustomBackgroundWorker(mContext, mUrl, "DEMO-2")).Version);

			get.Document.DocumentElement.SetAttribute("HelpSystemName", "Changed");
			// The changed document is uploaded and DEMO-4's data is then cleared. The
			// configuration keeps "Changed" and the synonym file still downloads, while the saved
			// file has no DEMO-4 topics and DEMO-2's one topic untouched.
			Run(new ConfigureTargetFileCustomBackgroundWorker(mContext, mUrl, "DEMO-4", get.Document));
			Run(new ClearDataCustomBackgroundWorker(mContext, mUrl, "DEMO-4"));
			Assert.Equal("Changed", Run(new GetTargetCustomBackgroundWorker(mContext, mUrl, "DEMO-4")).Document.DocumentElement.GetAttribute("HelpSystemName"));
			Assert.False(Get(() => new GetTopicsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, null)).DocumentElement.HasChildNodes);
			Assert.NotNull(Get(() => new GetTargetSynonymFileCustomBackgroundWorker(mContext, mUrl, new LiveHelpOutputEncryptedId("DEMO-4", null).Encoded, DateTime.MinValue)));

			XmlDocument saved = new XmlDocument();
			saved.Load(mDataFile);
			Assert.Equal(0, saved.SelectNodes("//Project[@Key='DEMO-4']/Topic").Count);
			Assert.Equal(1, saved.SelectNodes("//Project[@Key='DEMO-2']/Topic").Count);
		}

		[Fact]
		public void TopicsCountInTheRangeAndReset()
		{
			XmlElement welcome = Row(Get(() => new GetTopicsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, null)), "Path", "/Content/Welcome.htm");
			Assert.Equal(new[] { "15", "3", "93.33", "3" }, Attributes(welcome, "ViewCount", "CommentCount", "Rating", "FeedbackCount"));
			DateTime from = new DateTime(2024, 5, 10);
			// With only a start date, Welcome's views count from that date on: 15 in all, 3 in the
			// range.
			Assert.Equal("3", Row(Get(() => new GetTopicsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", from, null)), "Path", "/Content/Welcome.htm").GetAttribute("ViewCount"));

			List<string> paths = new List<string> { "/Content/Welcome.htm" };
			// Both resets take the project key and a list of paths. Afterwards Welcome has 0 views
			// and 0 feedback but keeps its 3 comments, and Install, which is not in the list,
			// keeps 7 views.
			Run(new ResetTopicViewsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", paths));
			Run(new ResetTopicRatingsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", paths));
			XmlDocument topics = Get(() => new GetTopicsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, null));
			Assert.Equal(new[] { "0", "3", "0" }, Attributes(Row(topics, "Path", "/Content/Welcome.htm"), "ViewCount", "CommentCount", "FeedbackCount"));
			Assert.Equal("7", Row(topics, "Path", "/Content/Install.htm").GetAttribute("ViewCount"));
		}

		[Fact]
		public void CshCallsCountInTheRangeAndReset()
		{
			XmlDocument calls = Get(() => new GetCshCallsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", new DateTime(2024, 5, 10), null));
			// From the start date Install has 2 calls and Welcome has none, so Welcome gets no
			// row. After Install is reset, the unfiltered list holds only Welcome.
			Assert.Equal("2", Row(calls, "CSHID", "Install").GetAttribute("CshCallCount"));
			Assert.Null(Row(calls, "CSHID", "Welcome"));
			Run(new ResetCshCallCountsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", new List<string> { "Install" }));
			calls = Get(() => new GetCshCallsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, null));
			Assert.Equal("Welcome", Assert.Single(Elements(calls)).GetAttribute("CSHID"));
		}

		[Fact]
		public void CommentsFilterChangeStatusAndEdit()
		{
			// Filtering on Pending returns c2 and c3 in that order, and c2 is a reply to c1.
			XmlDocument pending = Get(() => new GetCommentsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", CommentStatus.Pending, null, null));
			Assert.Equal(new[] { "c2", "c3" }, Values(pending, "CommentID"));
			Assert.Equal("c1", Row(pending, "CommentID", "c2").GetAttribute("ParentID"));

			Run(new SetCommentStatusCustomBackgroundWorker(mContext, mUrl, "DEMO-4", new List<string> { "c3" }, CommentStatus.Unreviewed));
			Run(new SetCommentStatusCustomBackgroundWorker(mContext, mUrl, "DEMO-4", new List<string> { "c1" }, CommentStatus.Discarded));
			// After c1 is discarded and c2 is updated, c2 has the new subject, body and status 2
			// and an empty ParentID. c1 no longer appears among the topic's comments, and updating
			// it throws.
			Run(new UpdateCommentBackgroundWorker(mContext, mUrl, "c2", "New subject", "New text", 2));
			XmlDocument topic = Get(() => new GetAllTopicCommentsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", "/Content/Welcome.htm"));
			XmlElement c2 = Row(topic, "CommentID", "c2");
			Assert.Equal(new[] { "New subject", "2", "" }, Attributes(c2, "Subject", "Status", "ParentID"));
			Assert.Equal("New text", c2["Body"].InnerText);
			// c3, set to Unreviewed above, reads back with Status 1.
			Assert.Equal("1", Row(topic, "CommentID", "c3").GetAttribute("Status"));
			Assert.Null(Row(topic, "CommentID", "c1"));
			Assert.Throws<InvalidOperationException>(() => Run(new UpdateCommentBackgroundWorker(mContext, mUrl, "c1", "s", "b", 0)));
		}

		[Fact]
		public void UsersInTheRangeWithTheirProfiles()
		{
			// From this start date only one user remains. Profile fields are Field children of
			// Profile, each with Name and Value.
			XmlDocument users = Get(() => new GetRegisteredUsersCustomBackgroundWorker(mContext, mUrl, "DEMO-4", new DateTime(2024, 5, 1), null));
			XmlElement bob = Assert.Single(Elements(users));
			Assert.Equal("Pending", bob.GetAttribute("Status"));
			Assert.Equal("Bob", bob.SelectSingleNode("Profile/Field[@Name='FirstName']/@Value").Value);
		}

		[Fact]
		public void SearchPhrasesByResultCountAndReset()
		{
			// A result count of -1 returns all three sample phrases. 0 keeps only phrases that
			// found nothing, so licence is listed and install is not.
			Assert.Equal(3, Get(() => new GetSearchQueriesCustomBackgroundWorker(mContext, mUrl, "DEMO-4", -1, null, null)).DocumentElement.ChildNodes.Count);
			XmlDocument noResults = Get(() => new GetSearchQueriesCustomBackgroundWorker(mContext, mUrl, "DEMO-4", 0, null, null));
			Assert.Equal("3", Row(noResults, "Query", "licence").GetAttribute("SearchCount"));
			Assert.Null(Row(noResults, "Query", "install"));
			// The reset takes parallel lists of phrase and result count. Only licence had a
			// 0-result row, so it disappears, while install keeps its count of 6.
			Run(new ResetSearchCountsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", new List<string> { "licence", "install" }, new List<int> { 0, 0 }));
			XmlDocument all = Get(() => new GetSearchQueriesCustomBackgroundWorker(mContext, mUrl, "DEMO-4", -1, null, null));
			Assert.Null(Row(all, "Query", "licence"));
			Assert.Equal("6", Row(all, "Query", "install").GetAttribute("SearchCount"));
		}

		[Fact]
		public void BrowserAndOperatingSystemStatisticsAndReset()
		{
			// The OS query with only an end date gives Windows 10 all of the views up to then. The
			// two resets then empty both statistics lists.
			Assert.Equal("10", Row(Get(() => new GetBrowserStatisticsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, null)), "BrowserID", "Firefox.125.0").GetAttribute("ViewCount"));
			XmlDocument os = Get(() => new GetOSStatisticsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, new DateTime(2024, 5, 2)));
			Assert.Equal("100", Row(os, "OperatingSystem", "Windows 10").GetAttribute("ViewPercentage"));
			Run(new EditResetBrowserStatisticsBackgroundWorker(mContext, mUrl, "DEMO-4"));
			Run(new EditResetOperatingSystemStatisticsBackgroundWorker(mContext, mUrl, "DEMO-4"));
			Assert.False(Get(() => new GetBrowserStatisticsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, null)).DocumentElement.HasChildNodes);
			Assert.False(Get(() => new GetOSStatisticsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", null, null)).DocumentElement.HasChildNodes);
		}

		[Fact]
		public void TopicRatingsByEncryptedTopicAndDelete()
		{
			// Ratings are fetched by encrypted topic id: Welcome has two ratings of 100, and the
			// DEMO-2 topic lists rating ids 5 and 6.
			XmlDocument ratings = Get(() => new GetTopicRatingsCustomBackgroundWorker(mContext, mUrl, Topic("/Content/Welcome.htm"), null, null));
			Assert.Equal("2", Row(ratings, "Rating", "100").GetAttribute("RatingCount"));
			string old = new LiveHelpTopicEncryptedId("DEMO-2", null, "/Old/Start.htm", null).Encoded;
			Assert.Equal(new[] { "5", "6" }, Values(Get(() => new GetTopicRatingsCustomBackgroundWorker(mContext, mUrl, old, null, null)), "ID"));

			// Deleting rating id 1 under DEMO-4 brings Welcome's rating to 90. A topic with no
			// ratings reports -1.
			Run(new DeleteTopicRatingsCustomBackgroundWorker(mContext, mUrl, "DEMO-4", new List<int> { 1 }));
			Assert.Equal(90, Run(new GetRatingCustomBackgroundWorker(mContext, mUrl, Topic("/Content/Welcome.htm"))).Rating);
			Assert.Equal(-1, Run(new GetRatingCustomBackgroundWorker(mContext, mUrl, Topic("/Content/None.htm"))).Rating);
		}

		[Fact]
		public void SynonymFileIsDownloadedAndReplaced()
		{
			string output = new LiveHelpOutputEncryptedId("DEMO-4", null).Encoded;
			// Given the earliest time the file is returned. Given a time after its last change,
			// the worker's Document is null.
			XmlDocument file = Get(() => new GetTargetSynonymFileCustomBackgroundWorker(mContext, mUrl, output, DateTime.MinValue));
			Assert.Equal("install", file.SelectSingleNode("//DirectionalSynonym/@To").Value);
			Assert.Null(Get(() => new GetTargetSynonymFileCustomBackgroundWorker(mContext, mUrl, output, new DateTime(2030, 1, 1))));
			XmlDocument changed = new XmlDocument();
			changed.LoadXml("<Synonyms><Directional /><Groups><SynonymGroup><Word>car</Word><Word>auto</Word></SynonymGroup></Groups></Synonyms>");
			// Set takes the project key while Get takes the encrypted output id; the round trip is
			// compared by OuterXml.
			Run(new SetTargetSynonymFileCustomBackgroundWorker(mContext, mUrl, "DEMO-4", changed));
			Assert.Equal(changed.OuterXml, Get(() => new GetTargetSynonymFileCustomBackgroundWorker(mContext, mUrl, output, DateTime.MinValue)).OuterXml);
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			// The client is called directly. The server compares a hash of the password, and a
			// wrong hash returns false rather than throwing.
			ServiceClient client = new ServiceClient(mUrl.ToString());
			Assert.True(client.GetServerPasswordEnabled());
			Assert.False(client.ValidateServerPassword(HashAlgorithmWrapper.ComputeHash("wrong")));
			Assert.True(client.ValidateServerPassword(HashAlgorithmWrapper.ComputeHash("feedback")));
		}

		[Fact]
		public void UnknownKeyIsRefused()
		{
			// An unknown key surfaces as an InvalidOperationException naming the key, both for
			// reading a target and for clearing data.
			InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => Run(new GetTargetCustomBackgroundWorker(mContext, mUrl, "NO-SUCH-KEY")));
			Assert.Contains("'NO-SUCH-KEY' is unknown", e.Message);
			Assert.Throws<InvalidOperationException>(() => Run(new ClearDataCustomBackgroundWorker(mContext, mUrl, "NO-SUCH-KEY")));
		}
	}
}
