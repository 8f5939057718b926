using TELTATRO.AppKit;

namespace TELTATRO.LiveHelpCommonKit
{
	/// <summary>
	/// The review state of a feedback comment, stored by the server as its number. A state has
	/// several names: the comment filter says Accepted and Hidden, the comment editor Approved and
	/// Rejected, and the Accept and Pending Review commands send Unreviewed and NeedsReview.
	/// Discarded removes the comment for good.
	/// </summary>
	public enum CommentStatus
	{
		Pending = 0,
		NeedsReview = 0,
		Accepted = 1,
		Approved = 1,
		Unreviewed = 1,
		Hidden = 2,
		Rejected = 2,
		Discarded = 3
	}

	public class Comment
	{
		/// <summary>
		/// The name a status is shown with; a number that is no status gives "Unknown".
		/// </summary>
		public static string GetStatusName(CommentStatus status)
		{
			switch (status)
			{
				case CommentStatus.Pending:
					return S.Get(1, "Pending");
				case CommentStatus.Accepted:
					return S.Get(2, "Accepted");
				case CommentStatus.Hidden:
					return S.Get(3, "Hidden");
				case CommentStatus.Discarded:
					return S.Get(4, "Discarded");
				default:
					return S.Get(5, "Unknown");
			}
		}
	}

	public static class CommentStatusDialogItems
	{
		/// <summary>
		/// The states a comment can be set to, each with its boxed CommentStatus as the value.
		/// </summary>
		public static DialogItemList GetStatusDialogItems()
		{
			DialogItemList list = new DialogItemList();
			foreach (CommentStatus status in new[] { CommentStatus.Pending, CommentStatus.Accepted, CommentStatus.Hidden })
				list.Add(status, Comment.GetStatusName(status));
			return list;
		}
	}
}
