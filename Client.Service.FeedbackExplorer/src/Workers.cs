/*
 * Runs each Feedback Server operation of ServiceClient on a background worker. Download workers
 * store the XML the operation returns as Document, while call workers run an operation and keep no
 * document. Each base builds its own ServiceClient from the service URL in its constructor. In
 * OnDoWork, after the base step, it tests once for a pending cancel, and only when none is pending
 * does it run the operation through a delegate. Most subclasses just pass a lambda over their
 * constructor arguments; GetTarget and GetRating pass null and override Download or Call to keep a
 * second result, Version or Rating, which starts at -1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.LiveHelpCommonKit;

namespace Client.Service.FeedbackExplorer
{
	/// <summary>
	/// A download from the Feedback Server in the background; the answer becomes the Document.
	/// A cancel before the call starts sends nothing.
	/// </summary>
	public class ServiceDownloadBackgroundWorker : OpenXmlDocumentCustomBackgroundWorker
	{
		/// <summary>
		/// The operation to run; a subclass that overrides Download passes null here, and then the
		/// delegate is never invoked.
		/// </summary>
		readonly Func<ServiceClient, XmlDocument> mDownload;

		public ServiceDownloadBackgroundWorker(ExecContext context, IUrl serviceUrl, Func<ServiceClient, XmlDocument> download)
			: base(context)
		{
			Client = new ServiceClient(serviceUrl.ToString());
			mDownload = download;
		}

		/// <summary>
		/// Each worker gets its own client from its constructor; subclasses reach it through this
		/// property from Download or Call.
		/// </summary>
		protected ServiceClient Client { get; private set; }

		/// <summary>
		/// Runs on the worker thread. An exception from the client, such as an
		/// InvalidOperationException carrying the server's reason or a rethrown WebException,
		/// leaves OnDoWork without assigning Document.
		/// </summary>
		protected virtual XmlDocument Download()
		{
			return mDownload(Client);
		}

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			base.OnDoWork(e);
			// The cancel is tested only here, before the request; a cancel that arrives while the
			// call is running does not stop it. Setting e.Cancel marks the run as cancelled
			// instead of completed.
			if (CancellationPending)
				e.Cancel = true;
			else
				Document = Download();
		}
	}

	/// <summary>
	/// A call to the Feedback Server in the background. A cancel before the call starts sends
	/// nothing.
	/// </summary>
	public class ServiceCallBackgroundWorker : CustomBackgroundWorker
	{
		readonly Action<ServiceClient> mCall;

		public ServiceCallBackgroundWorker(ExecContext context, IUrl serviceUrl, Action<ServiceClient> call)
			: base(context)
		{
			Client = new ServiceClient(serviceUrl.ToString());
			mCall = call;
		}

		protected ServiceClient Client { get; private set; }

		/// <summary>
		/// Default body that runs the delegate; a subclass that passes a null delegate must
		/// override this.
		/// </summary>
		protected virtual void Call()
		{
			mCall(Client);
		}

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			base.OnDoWork(e);
			// Same order as the download worker: one cancel test, then the call. No result is
			// kept, so a caller learns of success only from the run ending without an exception.
			if (CancellationPending)
				e.Cancel = true;
			else
				Call();
		}
	}

	/// <summary>
	/// Downloads the configuration the server keeps for the key (Document) and the server's
	/// version (Version, -1 until known).
	/// </summary>
	public class GetTargetCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		readonly string mKey;

		/// <summary>
		/// The delegate is null because Download is overridden, and the key is kept in mKey
		/// instead.
		/// </summary>
		public GetTargetCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key)
			: base(context, serviceUrl, null)
		{
			mKey = key;
			// -1 also remains when the run was cancelled or failed, and when the answer's root has
			// no Version attribute, since GetTarget falls back to -1.
			Version = -1;
		}

		public int Version { get; private set; }

		protected override XmlDocument Download()
		{
			int version;
			// Only the first child element of the answer's root is kept. When there is none, the
			// returned document is empty rather than null.
			XmlDocument doc = Client.GetTarget(mKey, out version);
			Version = version;
			return doc;
		}
	}

	/// <summary>
	/// Replaces the server's configuration of the key with the document.
	/// </summary>
	public class ConfigureTargetFileCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		/// <summary>
		/// The lambda captures key and document. The document is imported into the request only
		/// when the worker runs, so changes made to it before then are what gets sent.
		/// </summary>
		public ConfigureTargetFileCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, XmlDocument document)
			: base(context, serviceUrl, c => c.ConfigureTargetFile(key, document))
		{
		}
	}

	/// <summary>
	/// Deletes all feedback data of the key on the server.
	/// </summary>
	public class ClearDataCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		public ClearDataCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key)
			: base(context, serviceUrl, c => c.ClearData(key))
		{
		}
	}

	public class GetTopicsCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetTopicsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetTopics(key, from, to))
		{
		}
	}

	public class ResetTopicViewsCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		/// <summary>
		/// The list is read when the worker runs. Each path becomes one Item element, and an empty
		/// list sends a request with no items.
		/// </summary>
		public ResetTopicViewsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, List<string> topicPaths)
			: base(context, serviceUrl, c => c.ResetTopicViews(key, topicPaths))
		{
		}
	}

	public class ResetTopicRatingsCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		public ResetTopicRatingsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, List<string> topicPaths)
			: base(context, serviceUrl, c => c.ResetTopicRatings(key, topicPaths))
		{
		}
	}

	public class GetCshCallsCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetCshCallsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetCshCalls(key, from, to))
		{
		}
	}

	public class ResetCshCallCountsCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		public ResetCshCallCountsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, List<string> cshIds)
			: base(context, serviceUrl, c => c.ResetCshCallCounts(key, cshIds))
		{
		}
	}

	public class GetCommentsCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetCommentsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, CommentStatus? status, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetComments(key, status, from, to))
		{
		}
	}

	public class GetAllTopicCommentsCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetAllTopicCommentsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, string topicPath)
			: base(context, serviceUrl, c => c.GetAllTopicComments(key, topicPath))
		{
		}
	}

	public class SetCommentStatusCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		/// <summary>
		/// The status goes as its integer value in the Status attribute, alongside one Item per
		/// comment id.
		/// </summary>
		public SetCommentStatusCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, List<string> commentIds, CommentStatus status)
			: base(context, serviceUrl, c => c.SetCommentStatus(key, commentIds, status))
		{
		}
	}

	/// <summary>
	/// Changes a comment's subject, text and status (0 Pending, 1 Approved, 2 Rejected).
	/// </summary>
	public class UpdateCommentBackgroundWorker : ServiceCallBackgroundWorker
	{
		/// <summary>
		/// Sends no feedback key, because commentId alone names the comment; the body travels as
		/// the text of a Body child element rather than as an attribute.
		/// </summary>
		public UpdateCommentBackgroundWorker(ExecContext context, IUrl serviceUrl, string commentId, string subject, string commentBody, byte status)
			: base(context, serviceUrl, c => c.UpdateComment(commentId, subject, commentBody, status))
		{
		}
	}

	public class GetRegisteredUsersCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetRegisteredUsersCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetRegisteredUsers(key, from, to))
		{
		}
	}

	/// <summary>
	/// Search phrases; resultCount -1 gives all of them, 0 those that found nothing.
	/// </summary>
	public class GetSearchQueriesCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetSearchQueriesCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, int resultCount, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetSearchQueries(key, resultCount, from, to))
		{
		}
	}

	/// <summary>
	/// Zeroes the search count of each query with the result count at the same index.
	/// </summary>
	public class ResetSearchCountsCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		/// <summary>
		/// resultCounts needs at least as many entries as queries, since entry i is read as the N
		/// attribute of query i's Item. For example, queries ["a","b"] with counts [0,3] send Item
		/// "a" with N=0 and Item "b" with N=3.
		/// </summary>
		public ResetSearchCountsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, List<string> queries, List<int> resultCounts)
			: base(context, serviceUrl, c => c.ResetSearchCounts(key, queries, resultCounts))
		{
		}
	}

	public class GetBrowserStatisticsCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetBrowserStatisticsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetBrowserStatistics(key, from, to))
		{
		}
	}

	public class EditResetBrowserStatisticsBackgroundWorker : ServiceCallBackgroundWorker
	{
		public EditResetBrowserStatisticsBackgroundWorker(ExecContext context, IUrl serviceUrl, string key)
			: base(context, serviceUrl, c => c.ResetBrowserStatistics(key))
		{
		}
	}

	public class GetOSStatisticsCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		public GetOSStatisticsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetOSStatistics(key, from, to))
		{
		}
	}

	public class EditResetOperatingSystemStatisticsBackgroundWorker : ServiceCallBackgroundWorker
	{
		public EditResetOperatingSystemStatisticsBackgroundWorker(ExecContext context, IUrl serviceUrl, string key)
			: base(context, serviceUrl, c => c.ResetOperatingSystemStatistics(key))
		{
		}
	}

	/// <summary>
	/// The ratings of the topic that the encrypted topic id names.
	/// </summary>
	public class GetTopicRatingsCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		/// <summary>
		/// No key is sent; the encrypted topic id is the only thing that identifies the topic.
		/// </summary>
		public GetTopicRatingsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string encryptedTopicId, DateTime? from, DateTime? to)
			: base(context, serviceUrl, c => c.GetTopicRatings(encryptedTopicId, from, to))
		{
		}
	}

	public class DeleteTopicRatingsCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		/// <summary>
		/// Each rating id becomes one Item whose text is the number in invariant culture.
		/// </summary>
		public DeleteTopicRatingsCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, List<int> ratingIds)
			: base(context, serviceUrl, c => c.DeleteTopicRatings(key, ratingIds))
		{
		}
	}

	/// <summary>
	/// The average rating (Rating) of the topic that the encrypted topic id names; -1 when it has
	/// none.
	/// </summary>
	public class GetRatingCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		readonly string mTopicId;

		/// <summary>
		/// The delegate is null because Call is overridden, with the id kept in mTopicId.
		/// </summary>
		public GetRatingCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string encryptedTopicId)
			: base(context, serviceUrl, null)
		{
			mTopicId = encryptedTopicId;
			// The -1 shown before the call matches the server's -1 for a topic with no rating, so
			// a cancelled or failed run cannot be told apart from an unrated topic by this value
			// alone.
			Rating = -1;
		}

		public double Rating { get; private set; }

		protected override void Call()
		{
			// The answer's root text is parsed with the invariant culture, so "4.5" gives 4.5
			// under any locale. Text that is not a number throws FormatException, and Rating keeps
			// -1.
			Rating = Client.GetRating(mTopicId);
		}
	}

	/// <summary>
	/// The synonym file of the key in the encrypted output id; Document stays null when the server
	/// has none changed since the given time.
	/// </summary>
	public class GetTargetSynonymFileCustomBackgroundWorker : ServiceDownloadBackgroundWorker
	{
		/// <summary>
		/// Document stays null when the first node under the answer's root is not an element.
		/// Otherwise it holds that element copied into a document of its own.
		/// </summary>
		public GetTargetSynonymFileCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string encryptedOutputId, DateTime since)
			: base(context, serviceUrl, c => c.GetTargetSynonymFile(encryptedOutputId, since))
		{
		}
	}

	public class SetTargetSynonymFileCustomBackgroundWorker : ServiceCallBackgroundWorker
	{
		public SetTargetSynonymFileCustomBackgroundWorker(ExecContext context, IUrl serviceUrl, string key, XmlDocument synonyms)
			: base(context, serviceUrl, c => c.SetTargetSynonymFile(key, synonyms))
		{
		}
	}
}
