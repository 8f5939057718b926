/*
 * Shows a search phrase's query, search count and result count as three read-only label and
 * text-box rows: the constructor lays out each row through AddRow, and InitLocalizedStrings fills
 * in the label texts afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
	/// <summary>
	/// Properties page of a search phrase: the query with its search and result counts, read only.
	/// </summary>
	public class SearchPhraseDialogPage : Dialog
	{
		private Label mQueryLabel = new Label();
		private Label mSearchCountLabel = new Label();
		private Label mResultCountLabel = new Label();
		private TextBox sync_attribute_Query = new TextBox();
		private TextBox sync_attribute_SearchCount = new TextBox();
		private TextBox sync_attribute_ResultCount = new TextBox();

		public SearchPhraseDialogPage()
		{
			ClientSize = new Size(440, 110);
			Text = S.Get(129, "Search Phrase");
			// Rows sit 30 pixels apart, at y 12, 42 and 72, which fits the 110-pixel-high client
			// area.
			AddRow(mQueryLabel, sync_attribute_Query, "sync_attribute_Query", 12);
			AddRow(mSearchCountLabel, sync_attribute_SearchCount, "sync_attribute_SearchCount", 42);
			AddRow(mResultCountLabel, sync_attribute_ResultCount, "sync_attribute_ResultCount", 72);
		}

		private void AddRow(Label label, TextBox box, string name, int y)
		{
			// The label sits 3 pixels lower than its box so the texts line up. The box starts at x
			// 148, after the 130-wide label and a 6-pixel gap.
			label.SetBounds(12, y + 3, 130, 20);
			box.SetBounds(148, y, 280, 20);
			box.Name = name;
			box.ReadOnly = true;
			// Anchoring to the right stretches the box when the dialog is widened.
			box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(label);
			Controls.Add(box);
		}

		public override void InitLocalizedStrings()
		{
			// The constructor leaves the labels empty, so their texts appear only once this has
			// run.
			base.InitLocalizedStrings();
			mQueryLabel.Text = S.Get(26, "Search query");
			mSearchCountLabel.Text = S.Get(27, "Number of searches");
			mResultCountLabel.Text = S.Get(32, "Number of results");
		}
	}
}
