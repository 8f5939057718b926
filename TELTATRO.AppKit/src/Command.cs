using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// How a command shows on a tool strip.
	/// </summary>
	public enum CommandControlType
	{
		Button,
		ComboBox,
		DropDownComboBox,
		DropDownButton
	}

	/// <summary>
	/// Marks a command that belongs to a view's own command group.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ViewCommandGroupAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a command that only opens a menu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class MenuCommandGroupAttribute : Attribute
	{
	}

	/// <summary>
	/// Something that handles commands: editors, dialogs, views.
	/// </summary>
	public interface IResponder
	{
		bool OnCommand(CommandContext cc);
	}

	/// <summary>
	/// A user command: its title, image, shortcut and control type. Handlers receive it in a
	/// CommandContext, first to update its items (InUpdate), then to run it.
	/// </summary>
	public class Command
	{
		public virtual string MenuTitle => GetType().Name;

		public virtual string ToolTipText => (MenuTitle ?? "").Replace("&", "").TrimEnd('.');

		/// <summary>
		/// Text placed before a combo box on a tool strip.
		/// </summary>
		public virtual string Label => null;

		public virtual Image Image => null;

		public virtual Keys ShortcutKeys => Keys.None;

		public virtual CommandControlType PrimaryControlType => CommandControlType.Button;

		public virtual bool AutoSizeComboBoxDropDown => false;

		public virtual int Width => 0;

		public virtual ToolStripItemDisplayStyle DisplayStyle => ToolStripItemDisplayStyle.Image;

		/// <summary>
		/// The image resource the type's assembly embeds under the name ('\' read as '.'), or null.
		/// </summary>
		public static Image LoadImage(Type type, string name)
		{
			return ApplicationResources.LoadEmbeddedImage(type, name);
		}

		/// <summary>
		/// Adds the command to a tool strip, menu strip or context menu. The owner is where routing
		/// starts when the item is used.
		/// </summary>
		public ToolStripItem AddTo(Control owner, ToolStrip parent)
		{
			ToolStripItem item = parent is MenuStrip || parent is ToolStripDropDownMenu ? NewMenuItem() : NewToolStripItem(parent);
			if (Label != null && !(item is ToolStripMenuItem))
				parent.Items.Add(new ToolStripLabel(Label));
			parent.Items.Add(item);
			CommandRouter.Bind(item, this, owner);
			return item;
		}

		public ToolStripItem AddTo(Control owner, ToolStripMenuItem parent)
		{
			ToolStripMenuItem item = NewMenuItem();
			parent.DropDownItems.Add(item);
			CommandRouter.Bind(item, this, owner);
			return item;
		}

		protected ToolStripMenuItem NewMenuItem()
		{
			ToolStripMenuItem item = new ToolStripMenuItem(MenuTitle, Image);
			item.ShortcutKeys = ShortcutKeys;
			item.ToolTipText = ToolTipText;
			return item;
		}

		ToolStripItem NewToolStripItem(ToolStrip parent)
		{
			ToolStripItem item;
			switch (PrimaryControlType)
			{
				case CommandControlType.ComboBox:
				case CommandControlType.DropDownComboBox:
					ToolStripComboBox combo = new ToolStripComboBox();
					combo.DropDownStyle = PrimaryControlType == CommandControlType.ComboBox ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
					if (Width > 0)
						combo.Width = Width;
					item = combo;
					break;
				case CommandControlType.DropDownButton:
					item = new ToolStripDropDownButton(MenuTitle, Image);
					break;
				default:
					item = new ToolStripButton(MenuTitle, Image);
					break;
			}
			ToolStripItemDisplayStyle style = DisplayStyle;
			CustomToolStrip custom = parent as CustomToolStrip;
			if (custom != null && custom.PreferredItemDisplayStyle != null)
				style = custom.PreferredItemDisplayStyle.Value;
			if (custom != null && custom.ForceButtonLabels && style == ToolStripItemDisplayStyle.Image)
				style = ToolStripItemDisplayStyle.ImageAndText;
			if (Image == null && style != ToolStripItemDisplayStyle.None)
				style = ToolStripItemDisplayStyle.Text;
			if (!(item is ToolStripComboBox))
				item.DisplayStyle = style;
			item.ToolTipText = ToolTipText;
			return item;
		}

		public static void AddSeparatorTo(ToolStrip parent)
		{
			parent.Items.Add(new ToolStripSeparator());
		}

		public static void AddSeparatorTo(ToolStripMenuItem parent)
		{
			parent.DropDownItems.Add(new ToolStripSeparator());
		}

		public static void AddLabelTo(ToolStrip parent, string text)
		{
			parent.Items.Add(new ToolStripLabel(text));
		}

		/// <summary>
		/// A context menu whose items update through the owner before it opens.
		/// </summary>
		public static ContextMenuStrip NewContextMenuStrip(Control owner)
		{
			ContextMenuStrip strip = new ContextMenuStrip();
			strip.Opening += delegate { CommandRouter.UpdateItems(strip.Items); };
			return strip;
		}

		/// <summary>
		/// Gives each item without an access key ('&amp;') the first letter not yet taken.
		/// </summary>
		public static void InjectAccessKeys(ToolStripItemCollection items)
		{
			HashSet<char> taken = new HashSet<char>();
			foreach (ToolStripItem item in items)
			{
				int i = (item.Text ?? "").IndexOf('&');
				if (i >= 0 && i + 1 < item.Text.Length)
					taken.Add(char.ToUpperInvariant(item.Text[i + 1]));
			}
			foreach (ToolStripItem item in items)
			{
				string text = item.Text ?? "";
				if (text.IndexOf('&') >= 0 || item is ToolStripSeparator)
					continue;
				for (int i = 0; i < text.Length; i++)
				{
					char c = char.ToUpperInvariant(text[i]);
					if (char.IsLetterOrDigit(c) && taken.Add(c))
					{
						item.Text = text.Insert(i, "&");
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// A command that only holds a submenu.
	/// </summary>
	public class MenuCommand : Command
	{
		public new ToolStripMenuItem AddTo(Control owner, ToolStrip parent)
		{
			ToolStripMenuItem item = NewMenuItem();
			parent.Items.Add(item);
			CommandRouter.Bind(item, this, owner);
			return item;
		}

		public ToolStripMenuItem AddMenuTo(Control owner, ToolStripMenuItem parent)
		{
			return (ToolStripMenuItem)AddTo(owner, parent);
		}
	}

	/// <summary>
	/// One command on its way to the handlers: either the update pass (InUpdate), which sets
	/// Enabled, Checked, Caption, Items and Value for the item, or the run.
	/// </summary>
	public class CommandContext
	{
		public CommandContext(Command command, object sender, bool inUpdate)
		{
			Command = command;
			Sender = sender;
			InUpdate = inUpdate;
			Visible = true;
		}

		public Command Command { get; }
		public object Sender { get; }
		public bool InUpdate { get; }
		public bool Enabled { get; set; }
		public bool Checked { get; set; }
		public bool Visible { get; set; }
		public bool Aborted { get; set; }
		public string Caption { get; set; }
		public string ToolTipText { get; set; }
		/// <summary>
		/// The value the item shows (combo boxes).
		/// </summary>
		public object Value { get; set; }
		/// <summary>
		/// The choices of a combo box; set while LoadNewItems is true.
		/// </summary>
		public DialogItemList Items { get; set; }
		public bool LoadNewItems { get; set; }
		/// <summary>
		/// The value the user chose (combo boxes), handed to the run.
		/// </summary>
		public object Argument { get; set; }
	}

	/// <summary>
	/// Sends commands to their handlers. A command runs in the focused editor first (its first
	/// responders, then the editor), then in the editors and dialogs around it up to the main
	/// window; the first handler that returns true ends the walk. The update pass asks the same
	/// chain for each command item's state.
	/// </summary>
	public static class CommandRouter
	{
		class Binding
		{
			public Command Command;
			public Control Owner;
		}

		static readonly Dictionary<ToolStripItem, Binding> sBindings = new Dictionary<ToolStripItem, Binding>();
		static readonly HashSet<Control> sHooked = new HashSet<Control>();
		static int sInUpdate;

		internal static void Bind(ToolStripItem item, Command command, Control owner)
		{
			sBindings[item] = new Binding { Command = command, Owner = owner };
			item.Disposed += delegate { sBindings.Remove(item); };
			ToolStripComboBox combo = item as ToolStripComboBox;
			ToolStripMenuItem menu = item as ToolStripMenuItem;
			if (combo != null)
			{
				combo.SelectedIndexChanged += delegate
				{
					DialogItem chosen = combo.SelectedItem as DialogItem;
					if (sInUpdate == 0 && chosen != null)
						Run(item, chosen.Value);
				};
				// An editable combo box runs its command with the typed text on Enter; the text of
				// a listed choice runs that choice's value, as choosing it does.
				combo.KeyDown += delegate (object sender, KeyEventArgs e)
				{
					if (e.KeyCode != Keys.Enter || combo.DropDownStyle != ComboBoxStyle.DropDown)
						return;
					object argument = combo.Text;
					foreach (DialogItem di in combo.Items)
					{
						if (di.Text == combo.Text)
						{
							argument = di.Value;
							break;
						}
					}
					Run(item, argument);
				};
				// The choices are asked for again as the list drops down, so choices added since show.
				combo.DropDown += delegate { UpdateItem(item, true); };
			}
			else
				item.Click += delegate { Run(item, null); };
			if (menu != null)
				menu.DropDownOpening += delegate { UpdateItems(menu.DropDownItems); };
		}

		static void Run(ToolStripItem item, object argument)
		{
			Binding b;
			if (!sBindings.TryGetValue(item, out b) || b.Owner.IsDisposed)
				return;
			CommandContext cc = new CommandContext(b.Command, item, false);
			cc.Argument = argument;
			Invoke(b.Owner, cc);
			if (!b.Owner.IsDisposed)
				UpdateUI(b.Owner);
		}

		/// <summary>
		/// Runs the command from the target's chain; false when no handler took it.
		/// </summary>
		public static bool TryInvoke(object target, object sender, Command command)
		{
			return Invoke(target, new CommandContext(command, sender, false));
		}

		static bool Invoke(object target, CommandContext cc)
		{
			foreach (IResponder r in GetResponderChain(target))
			{
				if (r.OnCommand(cc))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The responders a command from the target visits, in order.
		/// </summary>
		public static List<IResponder> GetResponderChain(object target)
		{
			List<IResponder> chain = new List<IResponder>();
			Control start = target as Control;
			if (start == null)
			{
				if (target is IResponder)
					chain.Add((IResponder)target);
				return chain;
			}
			Editor editor = start as Editor;
			if (editor != null)
				start = FindFocusedEditor(editor);
			HashSet<Control> seen = new HashSet<Control>();
			for (Control c = start; c != null && seen.Add(c); c = Up(c))
			{
				if (c is Editor)
					AddFirstResponders((Editor)c, chain, 0);
				if (c is IResponder && !chain.Contains((IResponder)c))
					chain.Add((IResponder)c);
			}
			return chain;
		}

		static void AddFirstResponders(Editor editor, List<IResponder> chain, int depth)
		{
			IResponder first = editor.GetFirstResponder();
			if (first == null || first == editor || chain.Contains(first) || depth > 8)
				return;
			if (first is Editor)
				AddFirstResponders((Editor)first, chain, depth + 1);
			chain.Add(first);
		}

		/// <summary>
		/// The innermost editor that holds the focus inside the editor; else the main window's
		/// active document; else the editor.
		/// </summary>
		static Control FindFocusedEditor(Editor editor)
		{
			Control focused = editor;
			ContainerControl cc = editor;
			while (cc != null && cc.ActiveControl != null)
			{
				focused = cc.ActiveControl;
				cc = focused as ContainerControl;
			}
			if (focused != editor && editor.ContainsFocus)
				return focused;
			MdiEditor mdi = editor as MdiEditor;
			if (mdi != null && mdi.ActiveEditor != null && !mdi.ActiveEditor.IsDisposed)
				return FindFocusedEditor(mdi.ActiveEditor);
			return editor;
		}

		/// <summary>
		/// The next control outward: the parent, a parentless editor's parent editor, a window's
		/// caller or owner.
		/// </summary>
		static Control Up(Control c)
		{
			if (c.Parent != null)
				return c.Parent;
			if (c is Editor && ((Editor)c).ParentEditor != null)
				return ((Editor)c).ParentEditor;
			if (c is Dialog && ((Dialog)c).Caller is Control)
				return (Control)((Dialog)c).Caller;
			return c is Form ? ((Form)c).Owner : null;
		}

		/// <summary>
		/// The editor around the control (the control itself when it is one); a dialog resolves to
		/// its caller's editor.
		/// </summary>
		public static Editor FindEditor(Control c)
		{
			HashSet<Control> seen = new HashSet<Control>();
			for (; c != null && seen.Add(c); c = Up(c))
			{
				if (c is Editor)
					return (Editor)c;
			}
			return null;
		}

		/// <summary>
		/// The control when it handles commands itself, else null (the editor then handles them).
		/// </summary>
		public static IResponder GetCurrentResponder(Editor editor, Control control)
		{
			return control as IResponder;
		}

		/// <summary>
		/// Re-runs the update pass whenever the focus moves inside the editor.
		/// </summary>
		public static void HookupControls(Editor editor)
		{
			Hookup(editor, editor);
		}

		static void Hookup(Control c, Editor editor)
		{
			if (sHooked.Add(c))
			{
				c.Enter += delegate { UpdateUI(editor); };
				c.Disposed += delegate { sHooked.Remove(c); };
			}
			foreach (Control child in c.Controls)
				Hookup(child, editor);
		}

		/// <summary>
		/// The update pass over every command item of the control's window.
		/// </summary>
		public static void UpdateUI(Control c)
		{
			Control top = Top(c);
			List<ToolStripItem> items = new List<ToolStripItem>();
			foreach (KeyValuePair<ToolStripItem, Binding> pair in sBindings)
			{
				if (!pair.Value.Owner.IsDisposed && Top(pair.Value.Owner) == top)
					items.Add(pair.Key);
			}
			foreach (ToolStripItem item in items)
				UpdateItem(item);
		}

		public static void UpdateItems(ToolStripItemCollection items)
		{
			ToolStripItem[] copy = new ToolStripItem[items.Count];
			items.CopyTo(copy, 0);
			foreach (ToolStripItem item in copy)
				UpdateItem(item);
		}

		static Control Top(Control c)
		{
			HashSet<Control> seen = new HashSet<Control>();
			while (seen.Add(c))
			{
				if (c.Parent != null)
					c = c.Parent;
				else if (c is Editor && ((Editor)c).ParentEditor != null)
					c = ((Editor)c).ParentEditor;
				else
					break;
			}
			return c;
		}

		/// <summary>
		/// Asks the item's chain for its state: enabled, checked, shown, caption, tooltip and a
		/// combo box's choices and value. An item no handler takes is disabled.
		/// </summary>
		public static void UpdateItem(ToolStripItem item)
		{
			UpdateItem(item, false);
		}

		static void UpdateItem(ToolStripItem item, bool reloadItems)
		{
			Binding b;
			if (!sBindings.TryGetValue(item, out b) || b.Owner.IsDisposed)
				return;
			ToolStripComboBox combo = item as ToolStripComboBox;
			CommandContext cc = new CommandContext(b.Command, item, true);
			cc.LoadNewItems = combo != null && (reloadItems || combo.Items.Count == 0);
			if (combo != null && combo.SelectedItem is DialogItem)
				cc.Value = ((DialogItem)combo.SelectedItem).Value;
			sInUpdate++;
			try
			{
				bool handled = Invoke(b.Owner, cc);
				item.Enabled = handled && cc.Enabled;
				item.Visible = cc.Visible;
				if (item is ToolStripMenuItem)
					((ToolStripMenuItem)item).Checked = cc.Checked;
				else if (item is ToolStripButton)
					((ToolStripButton)item).Checked = cc.Checked;
				if (cc.Caption != null && combo == null)
					item.Text = cc.Caption;
				if (cc.ToolTipText != null)
					item.ToolTipText = cc.ToolTipText;
				if (combo != null)
					UpdateCombo(combo, b.Command, cc);
			}
			finally
			{
				sInUpdate--;
			}
		}

		static void UpdateCombo(ToolStripComboBox combo, Command command, CommandContext cc)
		{
			// An editable combo box keeps the text the user is editing in it.
			string typed = combo.DropDownStyle == ComboBoxStyle.DropDown && combo.Focused ? combo.Text : null;
			if (cc.Items != null)
			{
				combo.Items.Clear();
				foreach (DialogItem di in cc.Items)
					combo.Items.Add(di);
				if (command.AutoSizeComboBoxDropDown)
				{
					int width = combo.Width;
					foreach (DialogItem di in cc.Items)
						width = Math.Max(width, TextRenderer.MeasureText(di.Text ?? "", combo.Font).Width + 24);
					combo.DropDownWidth = width;
				}
			}
			if (typed != null)
			{
				if (combo.Text != typed)
					combo.Text = typed;
				return;
			}
			foreach (DialogItem di in combo.Items)
			{
				if (Equals(di.Value, cc.Value) || (di.Value != null && cc.Value != null && di.Value.ToString() == cc.Value.ToString()))
				{
					combo.SelectedItem = di;
					return;
				}
			}
			combo.SelectedIndex = -1;
			if (combo.DropDownStyle == ComboBoxStyle.DropDown && cc.Value != null)
				combo.Text = cc.Value.ToString();
		}
	}
}
