/*
 * Declares the commands of a feedback explorer editor as classes that override only display
 * properties: caption, tooltip, image, shortcut, control type and display style. Most derive from
 * Command, and MenuEmailTextCommand derives from MenuCommand. Many captions and tooltips go
 * through S.Get with a numeric id and a literal. Others are plain literals that never reach S.
 * Images come from LoadImage, given the Resources type and a backslash-separated resource path.
 * Apart from the static helpers on MiscSetChartDataFilterCommand, no class here runs any logic of
 * its own.
 */
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.FeedbackExplorerMdiEditorApi
{
	//
	// File menu
	//
	[ViewCommandGroup]
	public class FileOpenLiveTopicCommand : Command
	{
		/// <summary>
		/// Id 43 goes to S.Get with its literal. No S.Get id is used twice in this file, so reusing
		/// one would tie two captions to the same lookup.
		/// </summary>
		public override string MenuTitle => S.Get(43, "Open Live Topic");

		/// <summary>
		/// Image is expression-bodied, so every read calls LoadImage again. The Resources type and
		/// the path string are the only inputs that pick the picture.
		/// </summary>
		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\FileOpenLiveTopicCommand.Image"
		);

		public override string ToolTipText => S.Get(44, "Open Live Topic in the default web browser");
	}
	/// <summary>
	/// Passes the same resource path as FileExportToCSVCommand, so both export commands get
	/// identical LoadImage arguments. Its texts are literals that skip S.Get.
	/// </summary>
	public class FileExportSynonymCommand : Command
	{
		public override string MenuTitle => "Export";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\FileExportToCSVCommand.Image"
		);

		public override string ToolTipText => "Export the synonym file";
	}
	/// <summary>
	/// Like the synonym export above, it has no ViewCommandGroup attribute and uses literal texts
	/// rather than S ids.
	/// </summary>
	public class FileExportToCSVCommand:Command
	{
		public override string MenuTitle => "Export to csv";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\FileExportToCSVCommand.Image"
		);

		public override string ToolTipText => "Export the data to a csv file";
	}

	//
	// Edit menu
	//
	[ViewCommandGroup]
	public class EditFilterCommentStatusCommand : Command
	{
		/// <summary>
		/// Has no Image override. It is rendered as a ComboBox whose drop-down auto-sizes, and the
		/// control type alone decides its toolbar form.
		/// </summary>
		public override string MenuTitle => S.Get(41, "Filter Comment Status...");

		public override CommandControlType PrimaryControlType => CommandControlType.ComboBox;
		public override bool AutoSizeComboBoxDropDown => true;
		public override string ToolTipText => S.Get(42, "Filter comment status");
	}
	/// <summary>
	/// Uses DropDownComboBox rather than the plain ComboBox of the filter command above. It also
	/// fixes Width at 150 instead of auto-sizing a drop-down.
	/// </summary>
	[ViewCommandGroup]
	public class EditCommentStatusCommand : Command
	{
		public override string MenuTitle => S.Get(17, "Set comment status...");
		public override string ToolTipText => S.Get(18, "Set comment status");
		public override CommandControlType PrimaryControlType => CommandControlType.DropDownComboBox;
		public override int Width => 150;
	}
	/// <summary>
	/// Has literal texts and an image but no ViewCommandGroup attribute, unlike the comment status
	/// commands that follow.
	/// </summary>
	public class EditCommentEditCommand : Command
	{
		public override string MenuTitle => "Edit Comment";
		public override string ToolTipText => "Edit the text and status of the comment.";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditCommentEditCommand.Image"
		);
	}
	/// <summary>
	/// Pending Review and Hide override neither Image nor DisplayStyle, so only caption and tooltip
	/// tell them apart. Accept and Discard also carry images.
	/// </summary>
	[ViewCommandGroup]
	public class EditCommentNeedsReviewCommand:Command
	{
		public override string MenuTitle => S.Get(39, "Pending Review");
		public override string ToolTipText => S.Get(40, "Set status of selected comments to Pending Review");
	}
	[ViewCommandGroup]
	public class EditCommentAcceptCommand: Command
	{
		public override string MenuTitle => S.Get(35, "Accept Comment");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditCommentAcceptCommand.Image"
		);

		/// <summary>
		/// The tooltip id 6 is unrelated to the caption id 35. Each S.Get call is a separate
		/// lookup, so the two ids need not be adjacent.
		/// </summary>
		public override string ToolTipText => S.Get(6, "Accept selected comments");
	}
	[ViewCommandGroup]
	public class EditCommentDiscardCommand: Command
	{
		public override string MenuTitle => S.Get(3, "Discard Comment...");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditCommentDiscardCommand.Image"
		);

		public override string ToolTipText => S.Get(36, "Discard selected comments");
	}
	[ViewCommandGroup]
	public class EditCommentHideCommand: Command
	{
		public override string MenuTitle => S.Get(37, "Hide Comment");

		public override string ToolTipText => S.Get(38, "Hide selected comments");
	}
	/// <summary>
	/// With DisplayStyle Image, the toolbar item shows only the picture. The tooltip from id 7 is
	/// then the only text a user gets there.
	/// </summary>
	[ViewCommandGroup]
	public class EditResetCshCallCountsCommand: Command
	{
		public override string MenuTitle => S.Get(4, "Reset CSH Call Counts...");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditResetCshCallCountsCommand.Image"
		);

		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;

		public override string ToolTipText => S.Get(7, "Reset CSH call counts");
	}
	/// <summary>
	/// Shares the image-only display style with the other reset and discard commands. The caption
	/// from id 28 appears in menus but not on the toolbar button.
	/// </summary>
	[ViewCommandGroup]
	public class EditResetTopicViewsCommand: Command
	{
		public override string MenuTitle => S.Get(28, "Reset Topic Views...");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditResetTopicViewsCommand.Image"
		);

		public override string ToolTipText => S.Get(29, "Reset topic views");

		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;
	}
	[ViewCommandGroup]
	public class EditResetSearchCountsCommand: Command
	{
		public override string MenuTitle => S.Get(24, "Reset Search Counts...");

		public override Image Image =>
			LoadImage(
				typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditResetSearchCountsCommand.Image"
			);
		/// <summary>
		/// Member order inside these classes has no effect, because each property is an independent
		/// override.
		/// </summary>
		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;

		public override string ToolTipText => S.Get(25, "Reset search counts");
	}
	[ViewCommandGroup]
	public class EditResetTopicRatingsCommand: Command
	{
		public override string MenuTitle => S.Get(22, "Reset Topic Ratings...");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditResetTopicRatingsCommand.Image"
		);

		public override string ToolTipText => S.Get(23, "Reset topic ratings");

		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;
	}
	/// <summary>
	/// The caption comes from id 8 and reads Discard, while the class name says Delete. Only the
	/// ids tie it to its strings.
	/// </summary>
	[ViewCommandGroup]
	public class EditDeleteTopicRatingsCommand: Command
	{
		public override string MenuTitle => S.Get(8, "Discard Topic Ratings...");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditDeleteTopicRatingsCommand.Image"
		);

		public override string ToolTipText => S.Get(21, "Discard selected topic rating(s)");
		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;
	}
	/// <summary>
	/// Uses literal captions and no ViewCommandGroup attribute, unlike the localized reset commands
	/// above. Declaring ToolTipText before MenuTitle changes nothing.
	/// </summary>
	public class EditResetOperatingSystemStatisticsCommand: Command
	{
		public override string ToolTipText => "Reset Operating System statistics";
		public override string MenuTitle => "Reset Operating System statistics...";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditResetOperatingSystemStatisticsCommand.Image"
		);
	}
	/// <summary>
	/// Mirrors the operating system reset command: literal texts and an image, with base values for
	/// display style and control type.
	/// </summary>
	public class EditResetBrowserStatisticsCommand:Command
	{
		public override string ToolTipText => "Reset browser statistics";
		public override string MenuTitle => "Reset Browser statistics...";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditResetBrowserStatisticsCommand.Image"
		);
	}
	/// <summary>
	/// The only command in this file set to ImageAndText, so its toolbar item shows the caption
	/// beside the picture.
	/// </summary>
	[ViewCommandGroup]
	public class EditClearDataCommand: Command
	{
		public override string MenuTitle => S.Get(19, "Clear Data...");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditClearDataCommand.Image"
		);

		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

		public override string ToolTipText => S.Get(20, "Clear all data");
	}
	
	/// <summary>
	/// The only command here using DisplayStyle.Text and a DropDownButton. It shows its caption
	/// with no image and defines no image to load.
	/// </summary>
	[ViewCommandGroup]
	public class EditDateFilterCommand:Command
	{
		public override string MenuTitle => S.Get(26, "Date Filter...");

		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Text;

		public override CommandControlType PrimaryControlType => CommandControlType.DropDownButton;

		public override string ToolTipText => S.Get(27, "Date Filter");
	}
	/// <summary>
	/// Caption and tooltip are the same literal. It has an image but keeps the base control type
	/// and display style.
	/// </summary>
	public class EditManifestDateFilterCommand : Command
	{
		public override string MenuTitle => "Date Filter";
		public override string ToolTipText => "Date Filter";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditManifestDateFilterCommand.Image"
		);
	}
	/// <summary>
	/// The new, modify and delete schedule commands share one pattern: literal texts and an image,
	/// with no shortcut, control type or display style override.
	/// </summary>
	public class EditNewManifestScheduleCommand : Command
	{
		public override string MenuTitle => "New schedule..";
		public override string ToolTipText => "Create a new schedule to run the manifest.";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditNewManifestScheduleCommand.Image"
		);
	}
	public class EditModifyManifestScheduleCommand : Command
	{
		public override string MenuTitle => "Modify Manifest Schedule";
		public override string ToolTipText => "Modify the scheduled running of the manifest";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditModifyManifestScheduleCommand.Image"
		);
	}
	public class EditDeleteManifestScheduleCommand : Command
	{
		public override string MenuTitle => "Delete Manifest Schedule";
		public override string ToolTipText => "Delete the selected schedules";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditDeleteManifestScheduleCommand.Image"
		);
	}
	//
	// View menu
	//
	[ViewCommandGroup]
	public class ViewOpenLiveHelpSynonymsPaneCommand: Command
	{
		/// <summary>
		/// Each View command below opens a pane and binds a shortcut. The ten shortcuts in this
		/// file are all distinct.
		/// </summary>
		public override string MenuTitle => S.Get(1, "Synonyms");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpSynonymsPaneCommand.Image"
		);
		/// <summary>
		/// Keys.W | Keys.Control ORs key code 0x57 with the Control modifier bit 0x20000, giving
		/// 0x20057 for Ctrl+W.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.W | Keys.Control);
		public override string ToolTipText => S.Get(2, "Open the Synonyms window");
	}
	[ViewCommandGroup]
	public class ViewOpenLiveHelpSearchPhrasesPaneCommand: Command
	{
		public override string MenuTitle => S.Get(11, "Search Phrases");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpSearchPhrasesPaneCommand.Image"
		);

		/// <summary>
		/// Ctrl+H, built the same way as the Synonyms shortcut.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.H | Keys.Control);

		public override string ToolTipText => S.Get(12, "Open the Search Phrases window");
	}
	[ViewCommandGroup]
	public class ViewOpenLiveHelpTopicsPaneCommand: Command
	{
		public override string MenuTitle => S.Get(13, "Topics");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpTopicsPaneCommand.Image"
		);

		/// <summary>
		/// Shift adds bit 0x10000, so Ctrl+Shift+T is a different value from Ctrl+T. No other
		/// command in this file binds T.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.T| Keys.Shift | Keys.Control);

		public override string ToolTipText => S.Get(14, "Open the Topics List window");
	}
	[ViewCommandGroup]
	public class ViewOpenLiveHelpUsersPaneCommand: Command
	{
		public override string MenuTitle => S.Get(15, "Active Users");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpUsersPaneCommand.Image"
		);
		public override Keys ShortcutKeys => (Keys.U | Keys.Control);

		public override string ToolTipText => S.Get(16, "Open the Active Users window");
	}

	[ViewCommandGroup]
	public class ViewOpenLiveHelpBrowserStatisticsPaneCommand:Command
	{
		public override string MenuTitle => S.Get(55, "Browser Statistics");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpBrowserStatisticsPaneCommand.Image"
		);

		/// <summary>
		/// Ctrl+B differs from the operating system pane's shortcut only by Shift, so changing
		/// either must keep the two values distinct.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.B| Keys.Control);

		public override string ToolTipText => S.Get(56, "Open the Browser Statistics window");
	}
	[ViewCommandGroup]
	public class ViewOpenLiveHelpOSStatisticsPaneCommand : Command
	{
		public override string MenuTitle => S.Get(57, "Operating System Statistics");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpOSStatisticsPaneCommand.Image"
		);
		/// <summary>
		/// Ctrl+Shift+B: the browser pane's Ctrl+B plus the Shift bit.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.B | Keys.Shift | Keys.Control);

		public override string ToolTipText => S.Get(58, "Open the Operating System Statistics window");
	}
	[ViewCommandGroup]
	public class ViewOpenLiveHelpCommentsPaneCommand: Command
	{
		public override string MenuTitle => S.Get(59, "Comments");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpCommentsPaneCommand.Image"
		);

		/// <summary>
		/// Ctrl+E opens the comments pane.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.E | Keys.Control);

		public override string ToolTipText => S.Get(60, "Open the Comments window");
	}

	[ViewCommandGroup]
	public class ViewOpenLiveHelpNoSearchResultsPaneCommand: Command
	{
		public override string MenuTitle => S.Get(33, "Search Phrases with No Results");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpNoSearchResultsPaneCommand.Image"
		);

		/// <summary>
		/// Ctrl+R opens the pane for searches that found nothing.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.R | Keys.Control);

		public override string ToolTipText => S.Get(34, "Open the Search Phrases with No Results window");
	}
	[ViewCommandGroup]
	public class ViewOpenLiveHelpCshCallsPaneCommand: Command
	{
		public override string MenuTitle => S.Get(30, "Context-Sensitive Help Calls");

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\ViewOpenLiveHelpCshCallsPaneCommand.Image"
		);

		/// <summary>
		/// Ctrl+L opens the context-sensitive help calls pane.
		/// </summary>
		public override Keys ShortcutKeys => (Keys.L | Keys.Control);

		public override string ToolTipText => S.Get(31, "Open the Context-Sensitive Help Calls window");
	}
	// Context Menus
	[MenuCommandGroup]
	public class MenuEmailTextCommand:MenuCommand
	{
		/// <summary>
		/// Holds the constructor argument unchanged. MenuTitle returns it as is, so a null title
		/// reaches the menu as null.
		/// </summary>
		string mTitle;
		/// <summary>
		/// The only class here deriving from MenuCommand under MenuCommandGroup. Because the
		/// caption is set per instance, one class can back several context-menu items with
		/// different titles.
		/// </summary>
		public MenuEmailTextCommand(string title)
		{
			mTitle = title;
		}
		public override string MenuTitle => mTitle;
		/// <summary>
		/// Forces a Button control and has no image or tooltip, unlike the EditEmailTextCommand
		/// below.
		/// </summary>
		public override CommandControlType PrimaryControlType => CommandControlType.Button;
	}

	public class EditEmailTextCommand : Command
	{
		string mTitle;
		/// <summary>
		/// Uses the same per-instance caption pattern as MenuEmailTextCommand, but derives from
		/// Command and keeps a fixed tooltip shared by every instance.
		/// </summary>
		public EditEmailTextCommand(string title)
		{
			mTitle = title;
		}
		public override string MenuTitle => mTitle;
		public override string ToolTipText => "Add this option to the email.";
	}
	public class EditResetEmailTextCommand : Command
	{
		public override string ToolTipText => "Restore this email to the default text format.";
		public override string MenuTitle => "Restore default";
		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditResetEmailTextCommand.Image"
		);
		/// <summary>
		/// Image-only display, so on a toolbar the tooltip is the only text.
		/// </summary>
		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;
	}
	/// <summary>
	/// The administrator commands use literal texts and images. None is routed through S.
	/// </summary>
	public class EditCreateAdministratorCommand : Command
	{
		public override string ToolTipText => "Add New Administrator";
		public override string MenuTitle => "Add New Administrator";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditCreateAdministratorCommand.Image"
		);
	}
	public class EditModifyAdministratorCommand : Command
	{
		public override string ToolTipText => "Modify the notifications for the selected administrator";
		public override string MenuTitle => "Administrator Properties";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditModifyAdministratorCommand.Image"
		);
		/// <summary>
		/// F4 with no modifier. It is the only shortcut in this file without Control.
		/// </summary>
		public override Keys ShortcutKeys => Keys.F4;
	}
	public class EditDeleteAdministratorCommand : Command
	{
		public override string ToolTipText => "Delete Selected Administrators";
		public override string MenuTitle => "Delete Selected Administrators";
		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditDeleteAdministratorCommand.Image"
		);
	}
	/// <summary>
	/// Literal texts and an image, with no shortcut or display overrides.
	/// </summary>
	public class EditModifyEmailNotificationCommand : Command
	{
		public override string ToolTipText => "Modify the emails that are sent to users of your help system";
		public override string MenuTitle => "Modify Email";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditModifyEmailNotificationCommand.Image"
		);
	}

	// Charts
	public class MiscChartOptionsCommand:Command
	{
		public override string MenuTitle => "Chart Options";
		/// <summary>
		/// The tooltip differs from the caption only by its trailing ellipsis.
		/// </summary>
		public override string ToolTipText => "Chart Options...";
		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\MiscChartOptionsCommand.Image"
		);
	}
	[ViewCommandGroup]
	public class MiscSetChartTypeCommand:Command
	{
		public override string MenuTitle => S.Get(53, "Chart type...");
		/// <summary>
		/// Label is a literal, while MenuTitle and ToolTipText go through S.Get with ids 53 and 54.
		/// </summary>
		public override string Label => "Chart type:";
		public override string ToolTipText => S.Get(54, "Select the chart type");
		public override CommandControlType PrimaryControlType => CommandControlType.ComboBox;
		public override bool AutoSizeComboBoxDropDown => true;
	}
	[ViewCommandGroup]
	public class MiscSetChartDataFilterCommand : Command
	{
		/// <summary>
		/// Members take values 0 to 5 in declaration order: All is 0, SelectedRows 1, Top10 2,
		/// Top25 3, Top50 4, Custom 5. The counts in the Top names appear only in the names and
		/// captions.
		/// </summary>
		public enum ChartDataFilterType { All, SelectedRows, Top10, Top25, Top50, Custom }
		public override string MenuTitle => S.Get(45, "Chart data...");
		public override string Label => "Chart data:";
		public override string ToolTipText => S.Get(46, "Select the data for the chart");
		public override CommandControlType PrimaryControlType => CommandControlType.ComboBox;
		public override bool AutoSizeComboBoxDropDown => true;

		/// <summary>
		/// Builds a new list on each call and adds each of the six members once, in declaration
		/// order, with its caption. A new member needs both an Add here and a branch in
		/// GetUIForFilterType, or it will be missing or captioned null.
		/// </summary>
		public static DialogItemList GetFilterDialogItems()
		{
			DialogItemList list = new DialogItemList();
			list.Add(ChartDataFilterType.All, GetUIForFilterType(ChartDataFilterType.All));
			list.Add(ChartDataFilterType.SelectedRows, GetUIForFilterType(ChartDataFilterType.SelectedRows));
			list.Add(ChartDataFilterType.Top10, GetUIForFilterType(ChartDataFilterType.Top10));
			list.Add(ChartDataFilterType.Top25, GetUIForFilterType(ChartDataFilterType.Top25));
			list.Add(ChartDataFilterType.Top50, GetUIForFilterType(ChartDataFilterType.Top50));
			list.Add(ChartDataFilterType.Custom, GetUIForFilterType(ChartDataFilterType.Custom));
			return list;
		}
		/// <summary>
		/// Tests filter against each member in turn. For example, Top25 fails the first three tests
		/// and returns S.Get(50, "Top 25"). A value outside the six members, such as
		/// (ChartDataFilterType)9, matches no branch and returns null.
		/// </summary>
		public static string GetUIForFilterType(ChartDataFilterType filter)
		{
			// Starts as null, so any unmatched value falls through to the final return as null.
			string result = null;
			if (filter == ChartDataFilterType.All)
			{
				result = S.Get(47, "All");
			}
			else if (filter == ChartDataFilterType.SelectedRows)
			{
				result = S.Get(48, "Selected Rows");
			}
			else if (filter == ChartDataFilterType.Top10)
			{
				result = S.Get(49, "Top 10");
			}
			else if (filter == ChartDataFilterType.Top25)
			{
				result = S.Get(50, "Top 25");
			}
			else if (filter == ChartDataFilterType.Top50)
			{
				result = S.Get(51, "Top 50");
			}
			else if (filter == ChartDataFilterType.Custom)
			{
				result = S.Get(52, "Custom...");
			}
			return result;
		}
	}
	/// <summary>
	/// The chart data and legend commands use auto-sized ComboBoxes with literal Label, caption and
	/// tooltip. Neither has a ViewCommandGroup attribute.
	/// </summary>
	public class MiscSetChartDataCommand:Command
	{
		public override string MenuTitle => "Chart";
		public override string Label => "Chart:";
		public override string ToolTipText => "Select the column to chart";
		public override CommandControlType PrimaryControlType => CommandControlType.ComboBox;
		public override bool AutoSizeComboBoxDropDown => true;
	}
	/// <summary>
	/// Same shape as MiscSetChartDataCommand; only the three strings differ.
	/// </summary>
	public class MiscSetChartLegendCommand : Command
	{
		public override string MenuTitle => "Legend";
		public override string Label => "Legend:";
		public override string ToolTipText => "Select the column to use as the legend text";
		public override CommandControlType PrimaryControlType => CommandControlType.ComboBox;
		public override bool AutoSizeComboBoxDropDown => true;
	}
	/// <summary>
	/// The add and delete chart color commands each have an image and literal texts, with base
	/// display style.
	/// </summary>
	public class EditAddChartColorCommand : Command
	{
		public override string ToolTipText => "Add a custom chart color";

		public override string MenuTitle => "Add color";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditAddChartColorCommand.Image"
		);
	}
	public class EditDeleteChartColorCommand : Command
	{
		public override string MenuTitle => "Delete selected";
		public override string ToolTipText => "Delete the selected color values";
		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\EditDeleteChartColorCommand.Image"
		);
	}

	//
	// Misc commands
	//
	public class MiscResolveIssuesCommand : Command
	{
		public override string MenuTitle => "Resolve Issues";

		public override Image Image => LoadImage(
			typeof(TELTATRO.FeedbackExplorerMdiEditorApi.Resources), "FeedbackExplorer\\MiscResolveIssuesCommand.Image"
		);

		/// <summary>
		/// Image-only display, so the tooltip is the only text on the toolbar item.
		/// </summary>
		public override ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;

		public override string ToolTipText => "Resolve all issues with the email message";
	}
}
