/*
 * A grid listing email issues whose context menu is rebuilt on every read. Each row with a real
 * issue and an EmailConfigOption tag gets its own "Add ..." command. When the menu ends up with
 * more than one item, a separator and a resolve-all command are appended.
 */
using TELTATRO.AppKit;
using TELTATRO.FeedbackExplorerEditorKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.LiveHelpCommonKit;
using System.Windows.Forms;

namespace TELTATRO.FeedbackExplorerEditorKit
{
	public class EmailIssuesDataGridView : CustomDataGridView
	{
		public override ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return CreateContextMenuStrip();
			}
			set
			{
				base.ContextMenuStrip = value;
			}
		}

		#region Construction
		public EmailIssuesDataGridView()
			: base()
		{

		}
		#endregion

		#region Command Stuff
		protected ContextMenuStrip CreateContextMenuStrip()
		{
			ContextMenuStrip strip = Command.NewContextMenuStrip(this);

			foreach (DataGridViewRow row in Rows)
			{
				// Unboxes the first cell's Tag, so every row must carry an EmailIssue there; a
				// null Tag throws. Rows marked None or InvalidXml get no command.
				if ((EditEmailDialog.EmailIssue)row.Cells[0].Tag == EditEmailDialog.EmailIssue.InvalidXml ||
					(EditEmailDialog.EmailIssue)row.Cells[0].Tag == EditEmailDialog.EmailIssue.None) continue;

				EmailConfigOption data = row.Tag as EmailConfigOption;
				if (data != null)
				{
					// Pipe characters are trimmed from both ends of the name, so "|X|" becomes
					// "Add X".
					string title = string.Format("{0} {1}",
						"Add",
						data.Name.Trim('|'));

					new EditEmailTextCommand(title).AddTo(this, strip);
				}
			}

			// The separator and the resolve command appear only when the strip already holds more
			// than one item.
			if (strip.Items.Count > 1)
			{
				Command.AddSeparatorTo(strip);
				new MiscResolveIssuesCommand().AddTo(this, strip);
			}

			return strip;
		}
		#endregion
	}
}
