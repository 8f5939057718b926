using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.LiveHelpCommonKit;
using TELTATRO.XmlKit;

namespace Client.Service.FeedbackExplorer
{
	/// <summary>
	/// Calls the Feedback Server: each operation is a POST of a &lt;Request&gt; document to the
	/// service URL followed by the operation's name; the answer is an XML document, or an
	/// &lt;Error&gt; with the reason the server refused the call, which is thrown.
	/// Key, From, To and the other arguments go as attributes of the request, lists as &lt;Item&gt;
	/// children, uploaded documents as its child element.
	/// </summary>
	public class ServiceClient
	{
		readonly string mServiceUrl;

		public ServiceClient(string serviceUrl)
		{
			mServiceUrl = serviceUrl;
		}

		public bool GetServerPasswordEnabled()
		{
			return GetResult("GetServerPasswordEnabled", NewRequest(null)) == "true";
		}

		public bool ValidateServerPassword(string passwordHash)
		{
			XmlElement request = NewRequest(null);
			request.SetAttribute("PasswordHash", passwordHash);
			return GetResult("ValidateServerPassword", request) == "true";
		}

		/// <summary>
		/// The configuration the server keeps for the key, and the server's version.
		/// </summary>
		public XmlDocument GetTarget(string key, out int version)
		{
			XmlDocument answer = Invoke("GetTarget", NewRequest(key));
			version = answer.DocumentElement.GetAttributeInt("Version", -1);
			XmlDocument doc = new XmlDocument();
			foreach (XmlNode child in answer.DocumentElement.ChildNodes)
			{
				if (child is XmlElement)
				{
					doc.AppendChild(doc.ImportNode(child, true));
					break;
				}
			}
			return doc;
		}

		public void ConfigureTargetFile(string key, XmlDocument document)
		{
			Invoke("ConfigureTargetFile", WithDocument(NewRequest(key), document));
		}

		public void ClearData(string key)
		{
			Invoke("ClearData", NewRequest(key));
		}

		public XmlDocument GetTopics(string key, DateTime? from, DateTime? to)
		{
			return Invoke("GetTopics", NewRequest(key, from, to));
		}

		public void ResetTopicViews(string key, List<string> topicPaths)
		{
			Invoke("ResetTopicViews", WithItems(NewRequest(key), topicPaths, null));
		}

		public void ResetTopicRatings(string key, List<string> topicPaths)
		{
			Invoke("ResetTopicRatings", WithItems(NewRequest(key), topicPaths, null));
		}

		public XmlDocument GetCshCalls(string key, DateTime? from, DateTime? to)
		{
			return Invoke("GetCshCalls", NewRequest(key, from, to));
		}

		public void ResetCshCallCounts(string key, List<string> cshIds)
		{
			Invoke("ResetCshCallCounts", WithItems(NewRequest(key), cshIds, null));
		}

		/// <summary>
		/// The key's comments, of one status or (null) all.
		/// </summary>
		public XmlDocument GetComments(string key, CommentStatus? status, DateTime? from, DateTime? to)
		{
			XmlElement request = NewRequest(key, from, to);
			if (status.HasValue)
				request.SetAttribute("Status", ((int)status.Value).ToString(CultureInfo.InvariantCulture));
			return Invoke("GetComments", request);
		}

		/// <summary>
		/// A topic's comments, replies inside the comment they answer.
		/// </summary>
		public XmlDocument GetAllTopicComments(string key, string topicPath)
		{
			XmlElement request = NewRequest(key);
			request.SetAttribute("TopicPath", topicPath);
			return Invoke("GetAllTopicComments", request);
		}

		public void SetCommentStatus(string key, List<string> commentIds, CommentStatus status)
		{
			XmlElement request = WithItems(NewRequest(key), commentIds, null);
			request.SetAttribute("Status", ((int)status).ToString(CultureInfo.InvariantCulture));
			Invoke("SetCommentStatus", request);
		}

		/// <summary>
		/// Changes a comment's subject, text and status; the comment id alone names it.
		/// </summary>
		public void UpdateComment(string commentId, string subject, string commentBody, byte status)
		{
			XmlElement request = NewRequest(null);
			request.SetAttribute("CommentID", commentId);
			request.SetAttribute("Subject", subject);
			request.SetAttribute("Status", status.ToString(CultureInfo.InvariantCulture));
			request.AppendChild(request.OwnerDocument.CreateElement("Body")).InnerText = commentBody;
			Invoke("UpdateComment", request);
		}

		public XmlDocument GetRegisteredUsers(string key, DateTime? from, DateTime? to)
		{
			return Invoke("GetRegisteredUsers", NewRequest(key, from, to));
		}

		/// <summary>
		/// Search phrases with their counts; resultCount -1 gives all of them, 0 those that found
		/// nothing.
		/// </summary>
		public XmlDocument GetSearchQueries(string key, int resultCount, DateTime? from, DateTime? to)
		{
			XmlElement request = NewRequest(key, from, to);
			request.SetAttribute("ResultCount", resultCount.ToString(CultureInfo.InvariantCulture));
			return Invoke("GetSearchQueries", request);
		}

		/// <summary>
		/// Zeroes the search count of each query with the result count at the same index.
		/// </summary>
		public void ResetSearchCounts(string key, List<string> queries, List<int> resultCounts)
		{
			Invoke("ResetSearchCounts", WithItems(NewRequest(key), queries, resultCounts));
		}

		public XmlDocument GetBrowserStatistics(string key, DateTime? from, DateTime? to)
		{
			return Invoke("GetBrowserStatistics", NewRequest(key, from, to));
		}

		public void ResetBrowserStatistics(string key)
		{
			Invoke("ResetBrowserStatistics", NewRequest(key));
		}

		public XmlDocument GetOSStatistics(string key, DateTime? from, DateTime? to)
		{
			return Invoke("GetOSStatistics", NewRequest(key, from, to));
		}

		public void ResetOperatingSystemStatistics(string key)
		{
			Invoke("ResetOperatingSystemStatistics", NewRequest(key));
		}

		/// <summary>
		/// The ratings of the topic that the encrypted topic id names (with its key).
		/// </summary>
		public XmlDocument GetTopicRatings(string encryptedTopicId, DateTime? from, DateTime? to)
		{
			XmlElement request = NewRequest(null, from, to);
			request.SetAttribute("TopicID", encryptedTopicId);
			return Invoke("GetTopicRatings", request);
		}

		public void DeleteTopicRatings(string key, List<int> ratingIds)
		{
			Invoke("DeleteTopicRatings", WithItems(NewRequest(key), ratingIds, null));
		}

		/// <summary>
		/// The average rating of the topic the encrypted topic id names; -1 when it has none.
		/// </summary>
		public double GetRating(string encryptedTopicId)
		{
			XmlElement request = NewRequest(null);
			request.SetAttribute("TopicID", encryptedTopicId);
			return double.Parse(GetResult("GetRating", request), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The synonym file of the key in the encrypted output id, or null when it has none
		/// changed since the given time.
		/// </summary>
		public XmlDocument GetTargetSynonymFile(string encryptedOutputId, DateTime since)
		{
			XmlElement request = NewRequest(null);
			request.SetAttribute("OutputID", encryptedOutputId);
			request.SetAttribute("Since", Value.GetStringValue(since));
			XmlDocument answer = Invoke("GetTargetSynonymFile", request);
			XmlElement file = answer.DocumentElement.FirstChild as XmlElement;
			if (file == null)
				return null;
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.ImportNode(file, true));
			return doc;
		}

		public void SetTargetSynonymFile(string key, XmlDocument synonyms)
		{
			Invoke("SetTargetSynonymFile", WithDocument(NewRequest(key), synonyms));
		}

		#region Requests

		static XmlElement NewRequest(string key, DateTime? from = null, DateTime? to = null)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement request = doc.CreateElement("Request");
			doc.AppendChild(request);
			if (key != null)
				request.SetAttribute("Key", key);
			if (from.HasValue)
				request.SetAttribute("From", Value.GetStringValue(from.Value));
			if (to.HasValue)
				request.SetAttribute("To", Value.GetStringValue(to.Value));
			return request;
		}

		/// <summary>
		/// One &lt;Item&gt; per value, with the number of the same index (if any) as its N.
		/// </summary>
		static XmlElement WithItems<T>(XmlElement request, List<T> values, List<int> numbers)
		{
			for (int i = 0; i < values.Count; i++)
			{
				XmlElement item = request.OwnerDocument.CreateElement("Item");
				item.InnerText = Convert.ToString(values[i], CultureInfo.InvariantCulture);
				if (numbers != null)
					item.SetAttribute("N", numbers[i].ToString(CultureInfo.InvariantCulture));
				request.AppendChild(item);
			}
			return request;
		}

		static XmlElement WithDocument(XmlElement request, XmlDocument document)
		{
			request.AppendChild(request.OwnerDocument.ImportNode(document.DocumentElement, true));
			return request;
		}

		string GetResult(string operation, XmlElement request)
		{
			return Invoke(operation, request).DocumentElement.InnerText;
		}

		XmlDocument Invoke(string operation, XmlElement request)
		{
			HttpWebRequest http = (HttpWebRequest)WebRequest.Create(mServiceUrl.TrimEnd('/') + "/" + operation);
			http.Method = "POST";
			http.ContentType = "text/xml; charset=utf-8";
			byte[] body = Encoding.UTF8.GetBytes(request.OwnerDocument.OuterXml);
			using (Stream s = http.GetRequestStream())
				s.Write(body, 0, body.Length);
			try
			{
				using (WebResponse response = http.GetResponse())
					return ReadDocument(response);
			}
			catch (WebException e)
			{
				// A refused call answers with the reason as XML; other failures go on as they are.
				if (e.Response == null || !e.Response.ContentType.StartsWith("text/xml", StringComparison.Ordinal))
					throw;
				XmlDocument error;
				using (e.Response)
					error = ReadDocument(e.Response);
				throw new InvalidOperationException(error.DocumentElement.InnerText, e);
			}
		}

		static XmlDocument ReadDocument(WebResponse response)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			using (Stream s = response.GetResponseStream())
				doc.Load(s);
			return doc;
		}

		#endregion
	}
}
