// Stand-in for the Feedback Server: its data and every operation on it. The data file holds the server's
// password (as the hash the client sends) and one <Project> per feedback key with the configuration, the
// version the server reports for it, and the feedback with timestamps; each answer is computed from it and
// each change is written back to the file at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.LiveHelpKeyKit;
using TELTATRO.XmlKit;

namespace FeedbackServer
{
	public class FeedbackData
	{
		const int Discarded = 3;

		readonly string mFile;
		readonly XmlDocument mData = new XmlDocument();
		readonly object mLock = new object();
		XmlDocument mAnswer;
		DateTime? mFrom;
		DateTime? mTo;

		public FeedbackData(string file)
		{
			mFile = file;
			mData.Load(file);
		}

		/// <summary>
		/// The answer to one call; a refused call throws RefusedException.
		/// </summary>
		public XmlDocument Answer(string operation, XmlElement request)
		{
			lock (mLock)
			{
				mAnswer = new XmlDocument();
				mFrom = Date(request, "From");
				mTo = Date(request, "To");
				if (!Change(operation, request) && !Query(operation, request))
					throw new RefusedException("The Feedback Server has no operation '" + operation + "'.");
				return mAnswer;
			}
		}

		bool Query(string operation, XmlElement request)
		{
			switch (operation)
			{
				case "GetServerPasswordEnabled":
					Add(null, "Result").InnerText = PasswordHash != "" ? "true" : "false";
					break;
				case "ValidateServerPassword":
					bool valid = PasswordHash == "" || string.Equals(PasswordHash, request.GetAttribute("PasswordHash"), StringComparison.OrdinalIgnoreCase);
					Add(null, "Result").InnerText = valid ? "true" : "false";
					break;
				case "GetTarget":
					GetTarget(Project(request));
					break;
				case "GetTopics":
					GetTopics(Project(request));
					break;
				case "GetCshCalls":
					GetCshCalls(Project(request));
					break;
				case "GetComments":
					GetComments(Project(request), request.HasAttribute("Status") ? request.GetAttributeInt("Status", 0) : (int?)null);
					break;
				case "GetAllTopicComments":
					GetAllTopicComments(Topic(Project(request), request.GetAttribute("TopicPath")));
					break;
				case "GetRegisteredUsers":
					GetRegisteredUsers(Project(request));
					break;
				case "GetSearchQueries":
					GetSearchQueries(Project(request), request.GetAttributeInt("ResultCount", -1));
					break;
				case "GetBrowserStatistics":
					GetStatistics(Project(request), "Browser", "BrowserStatistics", "BrowserID");
					break;
				case "GetOSStatistics":
					GetStatistics(Project(request), "OperatingSystem", "OperatingSystemStatistics", "OperatingSystem");
					break;
				case "GetTopicRatings":
					GetTopicRatings(request.GetAttribute("TopicID"));
					break;
				case "GetRating":
					GetRating(request.GetAttribute("TopicID"));
					break;
				case "GetTargetSynonymFile":
					GetTargetSynonymFile(request.GetAttribute("OutputID"), Date(request, "Since") ?? DateTime.MinValue);
					break;
				default:
					return false;
			}
			return true;
		}

		bool Change(string operation, XmlElement request)
		{
			switch (operation)
			{
				case "ConfigureTargetFile":
					XmlElement holder = Acquire(Project(request), "Configuration");
					XmlElement uploaded = Upload(request);
					KeepEmailItems(holder, uploaded);
					Replace(holder, uploaded);
					break;
				case "SetTargetSynonymFile":
					Replace(Acquire(Project(request), "Synonyms"), Upload(request));
					break;
				case "ClearData":
					XmlElement project = Project(request);
					foreach (XmlElement e in Elements(project, null))
					{
						if (e.Name != "Configuration" && e.Name != "Synonyms")
							project.RemoveChild(e);
					}
					break;
				case "ResetTopicViews":
					ResetNamed(Project(request), request, "Topic", "Path", "View");
					break;
				case "ResetTopicRatings":
					ResetNamed(Project(request), request, "Topic", "Path", "Rating");
					break;
				case "ResetCshCallCounts":
					ResetNamed(Project(request), request, "Csh", "CSHID", "Call");
					break;
				case "ResetSearchCounts":
					XmlElement searches = Project(request);
					foreach (XmlElement item in Elements(request, "Item"))
					{
						foreach (XmlElement search in Elements(searches, "Search"))
						{
							if (search.GetAttribute("Query") == item.InnerText && search.GetAttributeInt("ResultCount", 0) == item.GetAttributeInt("N", 0))
								RemoveAll(search, "Call");
						}
					}
					break;
				case "ResetBrowserStatistics":
					foreach (XmlElement browser in Elements(Project(request), "Browser"))
						RemoveAll(browser, "View");
					break;
				case "ResetOperatingSystemStatistics":
					foreach (XmlElement os in Elements(Project(request), "OperatingSystem"))
						RemoveAll(os, "View");
					break;
				case "SetCommentStatus":
					SetCommentStatus(Project(request), request);
					break;
				case "UpdateComment":
					XmlElement comment = FindComment(mData.DocumentElement, request.GetAttribute("CommentID"));
					int status = request.GetAttributeInt("Status", -1);
					if (status < 0 || status >= Discarded)
						throw new RefusedException("A comment's status can't be set to " + status + ".");
					comment.SetAttribute("Subject", request.GetAttribute("Subject"));
					comment.SetAttribute("Status", status.ToString(CultureInfo.InvariantCulture));
					Acquire(comment, "Body").InnerText = request.LookupChild("Body").InnerText;
					break;
				case "DeleteTopicRatings":
					XmlElement ratings = Project(request);
					List<XmlElement> deleted = new List<XmlElement>();
					foreach (XmlElement item in Elements(request, "Item"))
					{
						XmlElement rating = WithAttribute(Descendants(ratings, "Rating"), "ID", item.InnerText);
						if (rating == null)
							throw new RefusedException("There is no rating " + item.InnerText + ".");
						deleted.Add(rating);
					}
					foreach (XmlElement rating in deleted)
						rating.ParentNode.RemoveChild(rating);
					break;
				default:
					return false;
			}
			mData.Save(mFile);
			Add(null, "OK");
			return true;
		}

		#region Answers

		void GetTarget(XmlElement project)
		{
			XmlElement target = Add(null, "Target", "Version", Version(project));
			XmlElement configuration = FirstElement(First(project, "Configuration"));
			if (configuration != null)
				target.AppendChild(mAnswer.ImportNode(configuration, true));
			else
				Add(target, "FeedbackConfiguration");
		}

		void GetTopics(XmlElement project)
		{
			XmlElement root = Add(null, "Topics");
			foreach (XmlElement topic in Elements(project, "Topic"))
			{
				List<int> ratings = Ratings(topic, true);
				int comments = 0;
				foreach (XmlElement comment in Descendants(topic, "Comment"))
				{
					if (InRange(comment, "Date"))
						comments++;
				}
				Add(root, "Topic", "Path", topic.GetAttribute("Path"), "Title", topic.GetAttribute("Title"), "ViewCount", Count(topic, "View"),
					"CommentCount", comments, "Rating", ratings.Count > 0 ? Math.Round(Average(ratings), 2) : 0, "FeedbackCount", ratings.Count);
			}
		}

		void GetCshCalls(XmlElement project)
		{
			XmlElement root = Add(null, "CshCalls");
			foreach (XmlElement csh in Elements(project, "Csh"))
			{
				if (Count(csh, "Call") == 0)
					continue;
				string path = csh.GetAttribute("Path");
				XmlElement topic = Topic(project, path);
				Add(root, "CshCall", "CSHID", csh.GetAttribute("CSHID"), "Path", path, "Title", topic != null ? topic.GetAttribute("Title") : "", "CshCallCount", Count(csh, "Call"));
			}
		}

		/// <summary>
		/// Every comment of the key in the range (of one status), each with its topic and the comment
		/// it answers.
		/// </summary>
		void GetComments(XmlElement project, int? status)
		{
			XmlElement root = Add(null, "Comments");
			foreach (XmlElement topic in Elements(project, "Topic"))
			{
				foreach (XmlElement comment in Descendants(topic, "Comment"))
				{
					if (!InRange(comment, "Date") || (status != null && comment.GetAttributeInt("Status", 0) != status))
						continue;
					XmlElement row = (XmlElement)root.AppendChild(mAnswer.ImportNode(comment, false));
					row.SetAttribute("TopicPath", topic.GetAttribute("Path"));
					row.SetAttribute("ParentID", ((XmlElement)comment.ParentNode).GetAttribute("CommentID"));
					XmlNode body = comment.LookupChild("Body");
					if (body != null)
						row.AppendChild(mAnswer.ImportNode(body, true));
				}
			}
		}

		/// <summary>
		/// The topic's comments with the replies inside the comment they answer.
		/// </summary>
		void GetAllTopicComments(XmlElement topic)
		{
			XmlElement root = Add(null, "Comments");
			if (topic == null)
				return;
			foreach (XmlElement comment in Elements(topic, "Comment"))
				root.AppendChild(mAnswer.ImportNode(comment, true));
			foreach (XmlElement reply in Descendants(root, "Comment"))
			{
				if (reply.ParentNode.Name == "Comment")
					reply.SetAttribute("ParentID", ((XmlElement)reply.ParentNode).GetAttribute("CommentID"));
			}
		}

		/// <summary>
		/// The users registered in the range; from version 2 with their profile element, before that
		/// with the profile fields as attributes.
		/// </summary>
		void GetRegisteredUsers(XmlElement project)
		{
			XmlElement root = Add(null, "Users");
			bool profiles = Version(project) >= 2;
			foreach (XmlElement user in Elements(project, "User"))
			{
				if (!InRange(user, "Timestamp"))
					continue;
				XmlElement row = (XmlElement)root.AppendChild(mAnswer.ImportNode(user, profiles));
				if (!profiles)
				{
					foreach (XmlElement field in Descendants(user, "Field"))
						row.SetAttribute(field.GetAttribute("Name"), field.GetAttribute("Value"));
				}
			}
		}

		void GetSearchQueries(XmlElement project, int resultCount)
		{
			XmlElement root = Add(null, "SearchQueries");
			foreach (XmlElement search in Elements(project, "Search"))
			{
				if (Count(search, "Call") == 0)
					continue;
				int results = search.GetAttributeInt("ResultCount", 0);
				if (resultCount < 0 || results == resultCount)
					Add(root, "SearchQuery", "Query", search.GetAttribute("Query"), "SearchCount", Count(search, "Call"), "ResultCount", results);
			}
		}

		/// <summary>
		/// The views in the range per browser or operating system, with their share in percent.
		/// </summary>
		void GetStatistics(XmlElement project, string name, string rootName, string idName)
		{
			XmlElement root = Add(null, rootName);
			List<XmlElement> items = new List<XmlElement>();
			double total = 0;
			foreach (XmlElement item in Elements(project, name))
			{
				if (Count(item, "View") > 0)
					items.Add(item);
				total += Count(item, "View");
			}
			foreach (XmlElement item in items)
				Add(root, name, idName, item.GetAttribute("Name"), "ViewCount", Count(item, "View"), "ViewPercentage", Math.Round(100 * Count(item, "View") / total, 2));
		}

		/// <summary>
		/// The ratings in the range of the topic the encrypted id names: from version 3 one element per
		/// rating value with its count, before that one per rating.
		/// </summary>
		void GetTopicRatings(string encryptedTopicId)
		{
			XmlElement project;
			XmlElement topic = EncryptedTopic(encryptedTopicId, out project);
			XmlElement root = Add(null, "LiveHelpTopicRatings");
			if (topic == null)
				return;
			if (Version(project) >= 3)
			{
				// One element per value, in the order the values first come.
				List<int> values = new List<int>();
				Dictionary<int, int> counts = new Dictionary<int, int>();
				foreach (int value in Ratings(topic, true))
				{
					if (!counts.ContainsKey(value))
					{
						values.Add(value);
						counts[value] = 0;
					}
					counts[value]++;
				}
				foreach (int value in values)
					Add(root, "Rating", "Rating", value, "RatingCount", counts[value]);
			}
			else
			{
				foreach (XmlElement rating in Elements(topic, "Rating"))
				{
					if (InRange(rating, "Timestamp"))
						Add(root, "Rating", "ID", rating.GetAttribute("ID"), "Rating", rating.GetAttributeInt("Value", 0));
				}
			}
		}

		void GetRating(string encryptedTopicId)
		{
			XmlElement project;
			XmlElement topic = EncryptedTopic(encryptedTopicId, out project);
			List<int> ratings = topic != null ? Ratings(topic, false) : new List<int>();
			Add(null, "Result").InnerText = (ratings.Count > 0 ? Average(ratings) : -1).ToString(CultureInfo.InvariantCulture);
		}

		void GetTargetSynonymFile(string encryptedOutputId, DateTime since)
		{
			string key;
			try
			{
				key = new LiveHelpOutputDecryptedId(encryptedOutputId).Key;
			}
			catch (Exception e)
			{
				throw new RefusedException("The output id can't be read: " + e.Message);
			}
			XmlElement synonyms = First(Project(key), "Synonyms");
			XmlElement root = Add(null, "SynonymFile");
			XmlElement file = FirstElement(synonyms);
			if (file != null && (Date(synonyms, "Timestamp") ?? DateTime.MaxValue) > since)
				root.AppendChild(mAnswer.ImportNode(file, true));
		}

		#endregion

		#region Changes

		/// <summary>
		/// Sets the status of the key's comments; Discarded deletes a comment, and its replies then
		/// answer the comment it answered.
		/// </summary>
		void SetCommentStatus(XmlElement project, XmlElement request)
		{
			int status = request.GetAttributeInt("Status", -1);
			if (status < 0 || status > Discarded)
				throw new RefusedException("A comment's status can't be set to " + status + ".");
			List<XmlElement> comments = new List<XmlElement>();
			foreach (XmlElement item in Elements(request, "Item"))
				comments.Add(FindComment(project, item.InnerText));
			foreach (XmlElement comment in comments)
			{
				if (status != Discarded)
				{
					comment.SetAttribute("Status", status.ToString(CultureInfo.InvariantCulture));
					continue;
				}
				foreach (XmlElement reply in Elements(comment, "Comment"))
					comment.ParentNode.InsertBefore(reply, comment);
				comment.ParentNode.RemoveChild(comment);
			}
		}

		/// <summary>
		/// Removes the events (childName) of the elements whose attribute is one of the items.
		/// </summary>
		void ResetNamed(XmlElement project, XmlElement request, string name, string attribute, string childName)
		{
			HashSet<string> names = new HashSet<string>();
			foreach (XmlElement item in Elements(request, "Item"))
				names.Add(item.InnerText);
			foreach (XmlElement e in Elements(project, name))
			{
				if (names.Contains(e.GetAttribute(attribute)))
					RemoveAll(e, childName);
			}
		}

		XmlElement Upload(XmlElement request)
		{
			XmlElement document = FirstElement(request);
			if (document == null)
				throw new RefusedException("The request holds no document.");
			return document;
		}

		/// <summary>
		/// The client uploads its e-mails without their placeholder definitions (Items): each
		/// e-mail keeps the Items it had by its ID.
		/// </summary>
		static void KeepEmailItems(XmlElement holder, XmlElement uploaded)
		{
			foreach (XmlElement email in Descendants(uploaded, "EmailNotification"))
			{
				XmlElement old = WithAttribute(Descendants(holder, "EmailNotification"), "ID", email.GetAttribute("ID"));
				XmlElement items = old == null ? null : First(old, "Items");
				if (items != null && First(email, "Items") == null)
					email.AppendChild(email.OwnerDocument.ImportNode(items, true));
			}
		}

		void Replace(XmlElement holder, XmlElement document)
		{
			holder.RemoveAll();
			holder.SetAttribute("Timestamp", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
			holder.AppendChild(mData.ImportNode(document, true));
		}

		#endregion

		#region Lookups

		string PasswordHash
		{
			get { return mData.DocumentElement.GetAttribute("PasswordHash"); }
		}

		XmlElement Project(XmlElement request)
		{
			return Project(request.GetAttribute("Key"));
		}

		XmlElement Project(string key)
		{
			XmlElement project = WithAttribute(Elements(mData.DocumentElement, "Project"), "Key", key);
			if (project == null)
				throw new RefusedException(string.Format("The feedback key '{0}' is unknown to this Feedback Server.", key));
			return project;
		}

		static int Version(XmlElement project)
		{
			return project.GetAttributeInt("Version", 4);
		}

		static XmlElement Topic(XmlElement project, string path)
		{
			return WithAttribute(Elements(project, "Topic"), "Path", path);
		}

		/// <summary>
		/// The topic (null if the key has none of that path) and project that an encrypted topic id
		/// names.
		/// </summary>
		XmlElement EncryptedTopic(string encryptedTopicId, out XmlElement project)
		{
			LiveHelpTopicDecryptedId id;
			try
			{
				id = new LiveHelpTopicDecryptedId(encryptedTopicId);
			}
			catch (Exception e)
			{
				throw new RefusedException("The topic id can't be read: " + e.Message);
			}
			project = Project(id.Key);
			return Topic(project, id.Topic);
		}

		static XmlElement FindComment(XmlElement scope, string id)
		{
			XmlElement comment = WithAttribute(Descendants(scope, "Comment"), "CommentID", id);
			if (comment == null)
				throw new RefusedException("There is no comment " + id + ".");
			return comment;
		}

		List<int> Ratings(XmlElement topic, bool inRange)
		{
			List<int> ratings = new List<int>();
			foreach (XmlElement rating in Elements(topic, "Rating"))
			{
				if (!inRange || InRange(rating, "Timestamp"))
					ratings.Add(rating.GetAttributeInt("Value", 0));
			}
			return ratings;
		}

		static double Average(List<int> values)
		{
			double sum = 0;
			foreach (int value in values)
				sum += value;
			return sum / values.Count;
		}

		/// <summary>
		/// The sum of the Count (1 when absent) of the events in the range.
		/// </summary>
		int Count(XmlElement parent, string name)
		{
			int count = 0;
			foreach (XmlElement e in Elements(parent, name))
			{
				if (InRange(e, "Timestamp"))
					count += e.GetAttributeInt("Count", 1);
			}
			return count;
		}

		bool InRange(XmlElement e, string attribute)
		{
			DateTime t = Date(e, attribute) ?? DateTime.MinValue;
			return (!mFrom.HasValue || t >= mFrom.Value) && (!mTo.HasValue || t < mTo.Value);
		}

		static DateTime? Date(XmlElement e, string attribute)
		{
			return e.HasAttribute(attribute) ? Value.GetDateTimeValue(e.GetAttribute(attribute), DateTime.MinValue) : (DateTime?)null;
		}

		/// <summary>
		/// The child elements of that name (all when name is null), as a list of their own.
		/// </summary>
		static List<XmlElement> Elements(XmlElement parent, string name)
		{
			List<XmlElement> list = new List<XmlElement>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node is XmlElement && (name == null || node.Name == name))
					list.Add((XmlElement)node);
			}
			return list;
		}

		static List<XmlElement> Descendants(XmlElement parent, string name)
		{
			List<XmlElement> list = new List<XmlElement>();
			foreach (XmlElement e in parent.GetElementsByTagName(name))
				list.Add(e);
			return list;
		}

		static XmlElement First(XmlElement parent, string name)
		{
			List<XmlElement> list = Elements(parent, name);
			return list.Count > 0 ? list[0] : null;
		}

		static XmlElement WithAttribute(List<XmlElement> list, string attribute, string value)
		{
			foreach (XmlElement e in list)
			{
				if (e.GetAttribute(attribute) == value)
					return e;
			}
			return null;
		}

		static XmlElement FirstElement(XmlElement parent)
		{
			return parent == null ? null : First(parent, null);
		}

		static XmlElement Acquire(XmlElement parent, string name)
		{
			return First(parent, name) ?? (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
		}

		static void RemoveAll(XmlElement parent, string name)
		{
			foreach (XmlElement e in Elements(parent, name))
				parent.RemoveChild(e);
		}

		/// <summary>
		/// A new element of the answer, under the parent (the answer itself when null), with the
		/// attributes given as name, value pairs.
		/// </summary>
		XmlElement Add(XmlNode parent, string name, params object[] attributes)
		{
			XmlElement e = mAnswer.CreateElement(name);
			for (int i = 0; i + 1 < attributes.Length; i += 2)
				e.SetAttribute((string)attributes[i], Convert.ToString(attributes[i + 1], CultureInfo.InvariantCulture));
			(parent ?? mAnswer).AppendChild(e);
			return e;
		}

		#endregion
	}
}
