namespace TELTATRO.LiveHelpCommonKit
{
	/// <summary>
	/// The e-mails the server sends; the numbers are the IDs of the e-mail rows in the server's
	/// configuration.
	/// </summary>
	public enum EmailNotification
	{
		smCommentAddedToTopic = 1,
		smCommentReply = 2,
		smNewComment = 3,
		smRegistrationEmail = 4,
		smSameHelpSystem = 5
	}

	/// <summary>
	/// One placeholder an e-mail may hold: its name (as "|Name|"), the element that carries it (Tag
	/// with Attribute = name) inside a parent element (ParentTag with id ParentID), the text it
	/// starts with, and whether it goes in the "body" or the subject.
	/// </summary>
	public class EmailConfigOption
	{
		public EmailConfigOption(string name, string tag, string attribute, string parentTag, string parentId, string defaultText, string optionsType, bool required)
		{
			Name = name;
			Tag = tag;
			Attribute = attribute;
			ParentTag = parentTag;
			ParentID = parentId;
			DefaultText = defaultText;
			OptionsType = optionsType;
			Required = required;
		}

		public string Name { get; private set; }
		public string Tag { get; private set; }
		public string Attribute { get; private set; }
		public string ParentTag { get; private set; }
		public string ParentID { get; private set; }
		public string DefaultText { get; private set; }
		public string OptionsType { get; private set; }
		public bool Required { get; private set; }
	}

	/// <summary>
	/// The default subject and body (XHTML) of each e-mail; "|Name|" marks where the server puts a
	/// value.
	/// </summary>
	public static class EmailNotifications
	{
		public const string smCommentAddedToTopicSubject = "New comment on |TopicTitle|";
		public const string smCommentAddedToTopicNotification = "<html><body><div><p>|UserName| added a comment to |TopicTitle|:</p><p>|CommentSubject|</p><p>|CommentBody|</p><p>|TopicUrl|</p></div></body></html>";
		public const string smCommentReplySubject = "Reply to your comment: |CommentSubject|";
		public const string smCommentReplyNotification = "<html><body><div><p>|UserName| replied to your comment on |TopicTitle|:</p><p>|CommentSubject|</p><p>|CommentBody|</p><p>|TopicUrl|</p></div></body></html>";
		public const string smNewCommentSubject = "A comment waits for review: |CommentSubject|";
		public const string smNewCommentNotification = "<html><body><div><p>|UserName| submitted a comment on |TopicTitle| that waits for review:</p><p>|CommentSubject|</p><p>|CommentBody|</p></div></body></html>";
		public const string smRegistrationEmailSubject = "Your registration for |HelpSystemName|";
		public const string smRegistrationEmail = "<html><body><div><p>Welcome, |UserName|.</p><p>Confirm your registration for |HelpSystemName| here: |ConfirmationUrl|</p></div></body></html>";
		public const string smSameHelpSystemSubject = "New comment in |HelpSystemName|";
		public const string smSameHelpSystemNotification = "<html><body><div><p>|UserName| commented on |TopicTitle| in |HelpSystemName|:</p><p>|CommentSubject|</p><p>|CommentBody|</p></div></body></html>";
	}

	/// <summary>
	/// How a manifest task limits its dates: not at all, to a range from a time, or to a preset
	/// number of days.
	/// </summary>
	public enum ManifestDateFilterType
	{
		None,
		Range,
		Preset
	}
}
