/*
 * Declares the program's standard commands as small Command subclasses that only supply what a
 * menu or tool strip shows: each overrides MenuTitle and ToolTipText with S.Get given a number and
 * English text, and some add ShortcutKeys or a PrimaryControlType. None of them holds behaviour;
 * the dialogs shown elsewhere handle a command by testing its type in OnCommand, so each class is
 * matched by type, not by instance. The numbers pair up: every tooltip number is its title's
 * number plus 100, and each group keeps its own block of tens. The last two classes take a Url in
 * their constructor and derive texts from it.
 */
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	// File

	public class FileNewCommand : Command
	{
		/// <summary>
		/// An '&amp;' in a menu title marks the letter used as the access key, so '&amp;New...' is
		/// reached with N; a trailing '...' follows the convention that the command opens a dialog
		/// before acting.
		/// </summary>
		public override string MenuTitle => S.Get(130, "&New...");
		public override string ToolTipText => S.Get(230, "Create a new file");
		/// <summary>
		/// Keys values are flags, so modifiers combine with '|': Control | N gives Ctrl+N.
		/// </summary>
		public override Keys ShortcutKeys => Keys.Control | Keys.N;
	}

	public class FileOpenCommand : Command
	{
		public override string MenuTitle => S.Get(131, "&Open...");
		public override string ToolTipText => S.Get(231, "Open a file");
		public override Keys ShortcutKeys => Keys.Control | Keys.O;
	}

	/// <summary>
	/// Sets no ShortcutKeys, so it keeps whatever the Command base returns, as every class here
	/// without that override does.
	/// </summary>
	public class FileSetStartUpFileCommand : Command
	{
		public override string MenuTitle => S.Get(132, "Set as Start-up File");
		public override string ToolTipText => S.Get(232, "Open this file when the program starts");
	}

	public class FileCloseCommand : Command
	{
		public override string MenuTitle => S.Get(133, "&Close");
		public override string ToolTipText => S.Get(233, "Close the window");
		/// <summary>
		/// Ctrl+F4 is the common shortcut for closing a child window, which matches the tooltip.
		/// </summary>
		public override Keys ShortcutKeys => Keys.Control | Keys.F4;
	}

	public class FileSaveCommand : Command
	{
		public override string MenuTitle => S.Get(134, "&Save");
		public override string ToolTipText => S.Get(234, "Save the file");
		public override Keys ShortcutKeys => Keys.Control | Keys.S;
	}

	public class FileSaveAsCommand : Command
	{
		public override string MenuTitle => S.Get(135, "Save &As...");
		public override string ToolTipText => S.Get(235, "Save the file under a new name");
	}

	/// <summary>
	/// Differs from FileSaveAsCommand only in its texts and numbers; the tooltip says this one
	/// writes a copy.
	/// </summary>
	public class FileSaveToCommand : Command
	{
		public override string MenuTitle => S.Get(136, "Save &To...");
		public override string ToolTipText => S.Get(236, "Save a copy of the file");
	}

	public class FileSaveAllCommand : Command
	{
		public override string MenuTitle => S.Get(137, "Save A&ll");
		public override string ToolTipText => S.Get(237, "Save all files");
		/// <summary>
		/// Adds Shift to the Ctrl+S of FileSaveCommand, so the two shortcuts differ only by that
		/// key.
		/// </summary>
		public override Keys ShortcutKeys => Keys.Control | Keys.Shift | Keys.S;
	}

	public class FilePrintPageSetupCommand : Command
	{
		public override string MenuTitle => S.Get(138, "Page Set&up...");
		public override string ToolTipText => S.Get(238, "Set up the page for printing");
	}

	public class FilePrintCommand : Command
	{
		public override string MenuTitle => S.Get(139, "&Print...");
		public override string ToolTipText => S.Get(239, "Print");
		public override Keys ShortcutKeys => Keys.Control | Keys.P;
	}

	public class FilePrintPreviewCommand : Command
	{
		public override string MenuTitle => S.Get(140, "Print Pre&view...");
		public override string ToolTipText => S.Get(240, "Preview the printout");
	}

	/// <summary>
	/// Has fixed texts; FileOpenThisFileCommand below is the per-file form, with texts taken from
	/// its Url.
	/// </summary>
	public class FileOpenRecentFileCommand : Command
	{
		public override string MenuTitle => S.Get(141, "Recent File");
		public override string ToolTipText => S.Get(241, "Open a recent file");
	}

	public class FileExitCommand : Command
	{
		public override string MenuTitle => S.Get(142, "E&xit");
		public override string ToolTipText => S.Get(242, "Quit the program");
	}

	/// <summary>
	/// The title ends in '...' but has no '&amp;', so this menu item has no access key.
	/// </summary>
	public class FileEmptyDatabaseCommand : Command
	{
		public override string MenuTitle => S.Get(143, "Empty Database...");
		public override string ToolTipText => S.Get(243, "Remove every record from the database");
	}

	// Edit

	public class EditUndoCommand : Command
	{
		public override string MenuTitle => S.Get(150, "&Undo");
		public override string ToolTipText => S.Get(250, "Undo the last change");
	}

	public class EditRedoCommand : Command
	{
		public override string MenuTitle => S.Get(151, "&Redo");
		public override string ToolTipText => S.Get(251, "Redo the last undone change");
	}

	public class EditCutCommand : Command
	{
		public override string MenuTitle => S.Get(152, "Cu&t");
		public override string ToolTipText => S.Get(252, "Cut the selection to the clipboard");
	}

	public class EditCopyCommand : Command
	{
		public override string MenuTitle => S.Get(153, "&Copy");
		public override string ToolTipText => S.Get(253, "Copy the selection to the clipboard");
	}

	public class EditPasteCommand : Command
	{
		public override string MenuTitle => S.Get(154, "&Paste");
		public override string ToolTipText => S.Get(254, "Paste from the clipboard");
	}

	public class EditDeleteCommand : Command
	{
		public override string MenuTitle => S.Get(155, "&Delete");
		public override string ToolTipText => S.Get(255, "Delete the selection");
	}

	public class EditSelectAllCommand : Command
	{
		public override string MenuTitle => S.Get(156, "Select &All");
		public override string ToolTipText => S.Get(256, "Select everything");
	}

	public class EditPropertiesCommand : Command
	{
		public override string MenuTitle => S.Get(157, "P&roperties...");
		public override string ToolTipText => S.Get(257, "Show the properties of the selection");
		/// <summary>
		/// Alt+Enter is the only shortcut in these classes that uses Alt.
		/// </summary>
		public override Keys ShortcutKeys => Keys.Alt | Keys.Enter;
	}

	/// <summary>
	/// Distinct from FileNewCommand; handlers tell the two apart by type even though both titles
	/// contain 'New'.
	/// </summary>
	public class EditNewCommand : Command
	{
		public override string MenuTitle => S.Get(158, "&New Item");
		public override string ToolTipText => S.Get(258, "Add a new item");
	}

	// View

	public class ViewRefreshCommand : Command
	{
		public override string MenuTitle => S.Get(160, "&Refresh");
		public override string ToolTipText => S.Get(260, "Reload the data");
		/// <summary>
		/// F5 and F1 on HelpContentsCommand are the only shortcuts here that use a function key
		/// with no modifier.
		/// </summary>
		public override Keys ShortcutKeys => Keys.F5;
	}

	public class ViewOpenStartPageCommand : Command
	{
		public override string MenuTitle => S.Get(161, "&Start Page");
		public override string ToolTipText => S.Get(261, "Open the Start Page");
	}

	/// <summary>
	/// Holds no on/off state of its own; the class only supplies texts.
	/// </summary>
	public class ViewToggleShowStatusBarCommand : Command
	{
		public override string MenuTitle => S.Get(162, "Status &Bar");
		public override string ToolTipText => S.Get(262, "Show or hide the status bar");
	}

	public class ViewToggleShowInfoBarCommand : Command
	{
		public override string MenuTitle => S.Get(163, "Info Bar");
		public override string ToolTipText => S.Get(263, "Show or hide the info bar");
	}

	public class ViewSearchFilterCommand : Command
	{
		public override string MenuTitle => S.Get(164, "Search Filter");
		public override string ToolTipText => S.Get(264, "Show the rows that match the filter");
		/// <summary>
		/// The only command here that overrides PrimaryControlType, asking for a drop-down combo
		/// box in place of the base's choice of control.
		/// </summary>
		public override CommandControlType PrimaryControlType => CommandControlType.DropDownComboBox;
	}

	public class ViewSearchViewCountCommand : Command
	{
		public override string MenuTitle => S.Get(165, "Search Results");
		public override string ToolTipText => S.Get(265, "The number of search results");
	}

	/// <summary>
	/// Named Misc but placed in the View block, and its numbers 166 and 266 continue that block.
	/// </summary>
	public class MiscSelectChartingColumnCommand : Command
	{
		public override string MenuTitle => S.Get(166, "Select Charting Column...");
		public override string ToolTipText => S.Get(266, "Select the column the chart shows");
	}

	// Tools and Debug

	public class ToolsManageRecentFilesCommand : Command
	{
		public override string MenuTitle => S.Get(170, "&Manage Recent Files...");
		public override string ToolTipText => S.Get(270, "Remove files from the recent files");
	}

	/// <summary>
	/// A debug command whose numbers 171 and 271 follow the Tools block.
	/// </summary>
	public class DebugSlowDownThreadsCommand : Command
	{
		public override string MenuTitle => S.Get(171, "Slow Down Threads");
		public override string ToolTipText => S.Get(271, "Make background work wait before it starts");
	}

	// Window

	public class PaneToggleDockableCommand : Command
	{
		public override string MenuTitle => S.Get(180, "&Dockable");
		public override string ToolTipText => S.Get(280, "Dock the window at the side, or make it a tab");
	}

	public class PaneToggleAutoHideCommand : Command
	{
		public override string MenuTitle => S.Get(181, "&Auto Hide");
		public override string ToolTipText => S.Get(281, "Hide the docked window while it is not in use");
	}

	public class PaneToggleFloatingCommand : Command
	{
		public override string MenuTitle => S.Get(182, "&Floating");
		public override string ToolTipText => S.Get(282, "Show the window in its own frame");
	}

	public class WindowResetPaneLayoutCommand : Command
	{
		public override string MenuTitle => S.Get(183, "&Reset Layout");
		public override string ToolTipText => S.Get(283, "Put every window back into the document area");
	}

	public class WindowActivateCommand : Command
	{
		public override string MenuTitle => S.Get(184, "Ne&xt Window");
		public override string ToolTipText => S.Get(284, "Activate the next window");
		/// <summary>
		/// Ctrl+F6 pairs with the Ctrl+F4 of FileCloseCommand: one moves to the next window, the
		/// other closes the current one.
		/// </summary>
		public override Keys ShortcutKeys => Keys.Control | Keys.F6;
	}

	public class WindowManageCommand : Command
	{
		public override string MenuTitle => S.Get(185, "&Windows...");
		public override string ToolTipText => S.Get(285, "Activate or close windows");
	}

	public class WindowCloseAllCommand : Command
	{
		public override string MenuTitle => S.Get(186, "C&lose All");
		public override string ToolTipText => S.Get(286, "Close all windows but the start page");
	}

	public class WindowCloseAllExceptThisOneCommand : Command
	{
		public override string MenuTitle => S.Get(187, "Close All &Except This One");
		public override string ToolTipText => S.Get(287, "Close all other windows");
	}

	// Help

	public class HelpContentsCommand : Command
	{
		public override string MenuTitle => S.Get(190, "&Contents");
		public override string ToolTipText => S.Get(290, "Open the help");
		public override Keys ShortcutKeys => Keys.F1;
	}

	public class HelpAboutCommand : Command
	{
		public override string MenuTitle => S.Get(191, "&About...");
		public override string ToolTipText => S.Get(291, "About the program");
	}

	// Submenus

	public class MenuSendToCommand : MenuCommand
	{
		/// <summary>
		/// Submenu entries derive from MenuCommand instead of Command and, like the others, define
		/// only texts.
		/// </summary>
		public override string MenuTitle => S.Get(200, "Sen&d To");
		public override string ToolTipText => S.Get(300, "Send the file");
	}

	public class MenuRecentFilesCommand : MenuCommand
	{
		public override string MenuTitle => S.Get(201, "Recent &Files");
		public override string ToolTipText => S.Get(301, "Recent files");
	}

	public class MenuPaneLayoutCommand : MenuCommand
	{
		public override string MenuTitle => S.Get(202, "Pane &Layout");
		public override string ToolTipText => S.Get(302, "Pane layout");
	}

	public class MenuToolbarsCommand : MenuCommand
	{
		public override string MenuTitle => S.Get(203, "&Toolbars");
		public override string ToolTipText => S.Get(303, "Tool strips");
	}

	public class MenuHelpGuidesCommand : MenuCommand
	{
		public override string MenuTitle => S.Get(204, "&Guides");
		public override string ToolTipText => S.Get(304, "Guides");
	}

	/// <summary>
	/// Opens a file of its own (a url) in its editor.
	/// </summary>
	public class FileOpenThisFileCommand : Command
	{
		public FileOpenThisFileCommand(Url url)
		{
			// Both texts are computed from this Url on every read, so they follow any later change
			// to the same Url object, such as SetFileName.
			Url = url;
		}

		public Url Url { get; }

		/// <summary>
		/// Name is the file name with extension: for 'C:\docs\report.xml' the menu shows
		/// 'report.xml' while the tooltip shows the whole text.
		/// </summary>
		public override string MenuTitle => Url.Name;
		public override string ToolTipText => Url.ToString();
	}

	/// <summary>
	/// Opens a help address (a guide, the forums) in its program.
	/// </summary>
	public class HelpOpenUrlCommand : Command
	{
		/// <summary>
		/// Unlike FileOpenThisFileCommand, the menu title is given by the caller and not taken from
		/// Url.Name; only the tooltip uses the Url.
		/// </summary>
		readonly string mTitle;

		public HelpOpenUrlCommand(Url url, string title)
		{
			Url = url;
			mTitle = title;
		}

		public Url Url { get; }

		public override string MenuTitle => mTitle;
		public override string ToolTipText => Url.ToString();
	}
}
