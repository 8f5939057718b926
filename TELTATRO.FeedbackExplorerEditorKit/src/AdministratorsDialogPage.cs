namespace TELTATRO.FeedbackExplorerEditorKit
{
	/// <summary>
	/// Page editing the Administrators attribute (servers older than 4): the reviewers' page
	/// bound to the other list.
	/// </summary>
	public class AdministratorsDialogPage : ReviewersDialogPage
	{
		public AdministratorsDialogPage()
		{
			Controls["sync_attribute_Reviewers"].Name = "sync_attribute_Administrators";
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			this.Controls["label3"].Text = S.Get(9, "Enter list of administrators: (one line per email address)");
			this.Text = S.Get(10, "Administrators");
		}
	}
}
