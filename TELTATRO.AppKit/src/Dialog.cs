using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// A form that binds its child controls to a property bag by name, runs modally or serves as a
	/// page inside another dialog or an editor, and routes its buttons and value changes to hooks.
	/// A control named sync_attribute_A_B binds to "attribute/A/B", sync_outerXml_E to "outerXml/E",
	/// sync_property_N and sync_prop_N to "prop/N", any other sync_N to "N".
	/// </summary>
	public class Dialog : Form, IResponder
	{
		PropertyBag mPropertyBag;
		PropertyBag mAcceptPropertyBag;
		bool mInited;
		bool mVisibleDone;
		bool mStringsDone;
		bool mIsPage;
		int mInLoad;
		Label mEmptyNote;
		ToolTip mToolTip;
		UserAssistent mUA;
		ExecContext mExecContext;
		readonly Dictionary<Control, Dictionary<string, object>> mControlProperties = new Dictionary<Control, Dictionary<string, object>>();
		readonly Dictionary<ComboBox, string> mListKeys = new Dictionary<ComboBox, string>();
		readonly HashSet<Control> mHooked = new HashSet<Control>();

		public Dialog()
		{
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
		}

		/// <summary>
		/// Raised on the root dialog when a bound control of it or of one of its pages changes.
		/// </summary>
		public event EventHandler ContentChanged;

		public string HelpSystemCSHID { get; set; }

		/// <summary>
		/// Who opened the dialog (an editor, a control or another dialog); Run sets it when unset.
		/// </summary>
		public object Caller { get; set; }

		/// <summary>
		/// The editor that turns the accepted property bag into an undoable operation.
		/// </summary>
		public object OnAcceptOperationOriginator { get; set; }

		/// <summary>
		/// True while the dialog is only shown in a designer, without its data.
		/// </summary>
		public bool PreviewMode
		{
			get { return DesignMode; }
		}

		public PropertyBag PropertyBag
		{
			get
			{
				if (mPropertyBag == null && mIsPage && ParentDialog != null)
					return ParentDialog.PropertyBag;
				return mPropertyBag;
			}
			set { mPropertyBag = value; }
		}

		/// <summary>
		/// The bag accepted values are written to; the PropertyBag when unset.
		/// </summary>
		public PropertyBag AcceptPropertyBag
		{
			get { return mAcceptPropertyBag ?? PropertyBag; }
			set { mAcceptPropertyBag = value; }
		}

		public ExecContext ExecContext
		{
			get { return mExecContext ?? (mExecContext = new ExecContext()); }
		}

		public UserAssistent UA
		{
			get { return mUA ?? (mUA = new UserAssistent(this)); }
		}

		/// <summary>
		/// The dialog this one is a page of, or null.
		/// </summary>
		public Dialog ParentDialog
		{
			get
			{
				for (Control c = Parent; c != null; c = c.Parent)
				{
					if (c is Dialog)
						return (Dialog)c;
				}
				return null;
			}
		}

		/// <summary>
		/// The outermost dialog this page sits in (itself when it is not a page).
		/// </summary>
		public Dialog RootDialog
		{
			get
			{
				Dialog d = this;
				while (d.mIsPage && d.ParentDialog != null)
					d = d.ParentDialog;
				return d;
			}
		}

		public WizardDialog WizardDialog
		{
			get
			{
				for (Dialog d = this; d != null; d = d.ParentDialog)
				{
					if (d is WizardDialog)
						return (WizardDialog)d;
				}
				return null;
			}
		}

		#region Running

		public DialogResult Run(IWin32Window owner)
		{
			if (Caller == null)
				Caller = owner;
			AssureLocalizedStrings();
			Control c = owner as Control;
			if (c != null)
			{
				c = c.TopLevelControl;
				owner = c != null && c.Visible ? c : null;
			}
			return owner == null ? ShowDialog() : ShowDialog(owner);
		}

		/// <summary>
		/// Makes the dialog a child control (a page) with no frame of its own.
		/// </summary>
		public void InitAsPage()
		{
			mIsPage = true;
			TopLevel = false;
			FormBorderStyle = FormBorderStyle.None;
			SizeGripStyle = SizeGripStyle.Hide;
			ControlBox = false;
			Dock = DockStyle.Fill;
			Visible = true;
		}

		public void CloseDialog(DialogResult result)
		{
			DialogResult = result;
			if (!Modal && TopLevel)
				Close();
		}

		public virtual void InitLocalizedStrings()
		{
		}

		public void AssureLocalizedStrings()
		{
			if (mStringsDone)
				return;
			mStringsDone = true;
			InitLocalizedStrings();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			EnsureDialogInit();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && mIsPage && !DesignMode)
			{
				EnsureDialogInit();
				EnsureDialogVisible();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Mono's modal loop disables every other form, the pages embedded in this one too.
			if (Modal)
			{
				foreach (Dialog page in CollectPages())
					page.Enabled = true;
			}
			EnsureDialogVisible();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			OnDialogActivated(e);
		}

		/// <summary>
		/// Runs the init hooks once: strings, OnDialogInit, the bag into the controls, the update.
		/// </summary>
		public void EnsureDialogInit()
		{
			if (mInited)
				return;
			mInited = true;
			AssureLocalizedStrings();
			HookControls(this);
			OnDialogInit(EventArgs.Empty);
			PropertyBag bag = PropertyBag;
			if (bag != null)
				LoadFromPropertyBag(bag);
			OnUpdateUI(null);
		}

		void EnsureDialogVisible()
		{
			if (mVisibleDone)
				return;
			mVisibleDone = true;
			OnDialogVisible(EventArgs.Empty);
		}

		/// <summary>
		/// Called when the page becomes the shown page of its dialog.
		/// </summary>
		public void ActivatePage()
		{
			EnsureDialogInit();
			OnDialogActivated(EventArgs.Empty);
		}

		#endregion

		#region Hooks

		protected virtual void OnDialogInit(EventArgs e)
		{
		}

		protected virtual void OnDialogVisible(EventArgs e)
		{
		}

		protected virtual void OnDialogActivated(EventArgs e)
		{
		}

		protected virtual void OnValidateInput(CancelEventArgs e)
		{
		}

		protected virtual void OnAcceptInput(EventArgs e)
		{
		}

		protected virtual void OnCancelDialog(CancelEventArgs e)
		{
		}

		/// <summary>
		/// A button or link was clicked; true when handled.
		/// </summary>
		protected virtual bool OnControlClicked(Control c)
		{
			return false;
		}

		protected virtual void OnValueChanged(Control c)
		{
			if (mInLoad == 0 && c != null && c.Name != null && c.Name.StartsWith("sync_"))
				RootDialog.RaiseContentChanged();
		}

		protected virtual void OnTextChanged(Control c)
		{
			OnValueChanged(c);
		}

		protected virtual void OnSelectedIndexChanged(Control c)
		{
			OnValueChanged(c);
		}

		/// <summary>
		/// Brings enabled and visible states up to date; c is the control that changed, or null.
		/// </summary>
		protected virtual void OnUpdateUI(Control c)
		{
		}

		public virtual bool OnCommand(CommandContext cc)
		{
			return false;
		}

		public virtual IResponder GetFirstResponder()
		{
			return this;
		}

		void RaiseContentChanged()
		{
			EventHandler h = ContentChanged;
			if (h != null)
				h(this, EventArgs.Empty);
		}

		void HookControls(Control parent)
		{
			foreach (Control c in parent.Controls)
				HookTree(c);
		}

		/// <summary>
		/// Routes the events of the control and its children (not those of pages) to the hooks.
		/// </summary>
		void HookTree(Control c)
		{
			if (c is Dialog)
				return;
			HookControl(c);
			if (!IsValueControl(c))
				HookControls(c);
		}

		/// <summary>
		/// Controls whose child controls are their own parts, not the dialog's.
		/// </summary>
		static bool IsValueControl(Control c)
		{
			return c is DataGridView || c is UpDownBase || c is ComboBox || c is DateTimePicker || c is TextBoxBase;
		}

		void HookControl(Control c)
		{
			if (!mHooked.Add(c))
				return;
			c.Disposed += delegate { mHooked.Remove(c); };
			if (c is ButtonBase && !(c is CheckBox) && !(c is RadioButton))
				c.Click += delegate { ControlClicked(c); };
			else if (c is CheckBox)
				((CheckBox)c).CheckStateChanged += delegate { Changed(c, 0); };
			else if (c is RadioButton)
				((RadioButton)c).CheckedChanged += delegate { Changed(c, 0); };
			else if (c is ComboBox)
			{
				((ComboBox)c).SelectedIndexChanged += delegate { Changed(c, 1); };
				if (((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
					c.TextChanged += delegate { Changed(c, 2); };
			}
			else if (c is ListBox)
				((ListBox)c).SelectedIndexChanged += delegate { Changed(c, 1); };
			else if (c is NumericUpDown)
				((NumericUpDown)c).ValueChanged += delegate { Changed(c, 0); };
			else if (c is DateTimePicker)
			{
				((DateTimePicker)c).ValueChanged += delegate { Changed(c, 0); };
				// Mono raises no ValueChanged when the picker's check box is clicked.
				c.MouseUp += delegate { Changed(c, 0); };
			}
			else if (c is TextBoxBase)
				c.TextChanged += delegate { Changed(c, 2); };
			else if (c is LinkLabel)
				((LinkLabel)c).LinkClicked += delegate { ControlClicked(c); };
			else if (c is DataGridView)
			{
				DataGridView grid = (DataGridView)c;
				grid.CellValueChanged += delegate { GridChanged(grid); };
				// The new-row placeholder coming or going (Mono drops it from the end and adds it
				// again as the grid is bound or its columns change) is no row of the user's.
				grid.RowsAdded += delegate (object sender, DataGridViewRowsAddedEventArgs e)
				{
					if (e.RowIndex != grid.NewRowIndex)
						GridChanged(grid);
				};
				grid.RowsRemoved += delegate (object sender, DataGridViewRowsRemovedEventArgs e)
				{
					if (!grid.AllowUserToAddRows || e.RowIndex < grid.Rows.Count)
						GridChanged(grid);
				};
				grid.SelectionChanged += delegate { OnUpdateUI(grid); };
			}
		}

		void GridChanged(DataGridView grid)
		{
			CustomDataGridView custom = grid as CustomDataGridView;
			if (custom != null && custom.IsLoading)
				return;
			Changed(grid, 0);
		}

		void Changed(Control c, int kind)
		{
			if (kind == 1)
				OnSelectedIndexChanged(c);
			else if (kind == 2)
				OnTextChanged(c);
			else
				OnValueChanged(c);
			if (mInLoad == 0)
				OnUpdateUI(c);
		}

		void ControlClicked(Control c)
		{
			if (OnControlClicked(c))
				return;
			IButtonControl button = c as IButtonControl;
			if (button != null && button.DialogResult != DialogResult.None)
			{
				// The button closes its own form; a page's button closes the dialog around it.
				if (mIsPage)
					RootDialog.CloseDialog(button.DialogResult);
				return;
			}
			Dialog root = RootDialog;
			if (c == root.AcceptButton || c.Name == "mOK")
				root.CloseDialog(DialogResult.OK);
			else if (c == root.CancelButton || c.Name == "mCancel")
				root.CloseDialog(DialogResult.Cancel);
		}

		#endregion

		#region Accepting

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (e.Cancel || mIsPage)
				return;
			if (DialogResult == DialogResult.OK)
			{
				if (!AcceptAll())
					e.Cancel = true;
			}
			else
				OnCancelDialog(e);
			if (e.Cancel)
				DialogResult = DialogResult.None;
		}

		/// <summary>
		/// Validates this dialog and its pages, then saves them into the accept bag, runs the
		/// accept hooks and hands the bag on. False when a page refused its input.
		/// </summary>
		public bool AcceptAll()
		{
			List<Dialog> dialogs = GetAcceptPages();
			dialogs.Add(this);
			CancelEventArgs ce = new CancelEventArgs();
			foreach (Dialog d in dialogs)
			{
				d.EnsureDialogInit();
				d.OnValidateInput(ce);
				if (ce.Cancel)
					return false;
			}
			PropertyBag bag = AcceptPropertyBag;
			foreach (Dialog d in dialogs)
			{
				if (bag != null)
					d.SaveToPropertyBag(bag);
				d.SaveListItems();
				d.OnAcceptInput(EventArgs.Empty);
			}
			CommitPropertyBag(bag);
			return true;
		}

		/// <summary>
		/// Passes accepted values to their holder: through the originator editor as one operation,
		/// or straight to the lazy bag's holder.
		/// </summary>
		protected void CommitPropertyBag(PropertyBag bag)
		{
			LazyPropertyBag lazy = bag as LazyPropertyBag;
			if (lazy == null || !lazy.HasChanges)
				return;
			Editor editor = OnAcceptOperationOriginator as Editor;
			if (editor != null)
			{
				Operation op = editor.StartOperation(Text);
				editor.AddPropertyBagChanges(op, lazy);
				editor.OperationManager.Do(op);
			}
			else
				lazy.Accept();
		}

		/// <summary>
		/// The pages whose input an accept takes: all of them.
		/// </summary>
		internal virtual List<Dialog> GetAcceptPages()
		{
			return CollectPages();
		}

		/// <summary>
		/// Runs the page's validation hook; false when it refused its input.
		/// </summary>
		internal void ValidatePage(CancelEventArgs e)
		{
			EnsureDialogInit();
			OnValidateInput(e);
		}

		/// <summary>
		/// The dialogs embedded in this one, in control order.
		/// </summary>
		public List<Dialog> CollectPages()
		{
			List<Dialog> list = new List<Dialog>();
			CollectPages(this, list);
			return list;
		}

		static void CollectPages(Control parent, List<Dialog> list)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is Dialog)
					list.Add((Dialog)c);
				CollectPages(c, list);
			}
		}

		#endregion

		#region Binding

		/// <summary>
		/// The bound controls of this dialog (not of its pages) with their property paths.
		/// </summary>
		protected List<KeyValuePair<Control, PropertyPath>> GetSyncControls()
		{
			List<KeyValuePair<Control, PropertyPath>> list = new List<KeyValuePair<Control, PropertyPath>>();
			CollectSyncControls(this, list);
			return list;
		}

		static void CollectSyncControls(Control parent, List<KeyValuePair<Control, PropertyPath>> list)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is Dialog)
					continue;
				PropertyPath path = DialogPropertyPath.FromControlName(c.Name);
				if (path != null)
					list.Add(new KeyValuePair<Control, PropertyPath>(c, path));
				if (!IsValueControl(c))
					CollectSyncControls(c, list);
			}
		}

		protected virtual void LoadFromPropertyBag(PropertyBag bag)
		{
			mInLoad++;
			try
			{
				foreach (KeyValuePair<Control, PropertyPath> pair in GetSyncControls())
				{
					SetControl1(pair.Key, NormalizeBagValue(pair.Value, bag[pair.Value.ToString()]));
				}
			}
			finally
			{
				mInLoad--;
			}
			OnUpdateUI(null);
		}

		/// <summary>
		/// Runs the init hooks again, which load the bag, so that the init sees what the holder set
		/// before it rebuilt the bag.
		/// </summary>
		internal void Reinit()
		{
			mInited = false;
			EnsureDialogInit();
		}

		/// <summary>
		/// Writes the bound controls' values into the bag.
		/// </summary>
		public void SaveToPropertyBag(PropertyBag bag)
		{
			foreach (KeyValuePair<Control, PropertyPath> pair in GetSyncControls())
				bag[pair.Value.ToString()] = GetControl(pair.Key);
		}

		/// <summary>
		/// Lets a page turn a value from the bag into the form its control shows.
		/// </summary>
		protected virtual object NormalizeBagValue(PropertyPath path, object val)
		{
			return val;
		}

		/// <summary>
		/// Called when a value at the path changed elsewhere; shows it in the bound control.
		/// </summary>
		protected virtual void OnSetPath(PropertyPath path, object value)
		{
			foreach (KeyValuePair<Control, PropertyPath> pair in GetSyncControls())
			{
				if (pair.Value.ToString() == path.ToString())
					SetControl1(pair.Key, NormalizeBagValue(path, value));
			}
		}

		/// <summary>
		/// Shows a bag value in a bound control; pages override it for special controls.
		/// </summary>
		public virtual void SetControl1(Control c, object val)
		{
			SetControl(c, val);
		}

		public object GetControl(Control c)
		{
			if (c is CheckBox)
			{
				CheckBox cb = (CheckBox)c;
				return cb.CheckState == CheckState.Indeterminate ? null : (object)cb.Checked;
			}
			if (c is RadioButton)
				return ((RadioButton)c).Checked;
			if (c is NumericUpDown)
			{
				NumericUpDown n = (NumericUpDown)c;
				return n.DecimalPlaces == 0 ? (object)(int)n.Value : n.Value;
			}
			if (c is DateTimePicker)
			{
				DateTimePicker p = (DateTimePicker)c;
				return p.ShowCheckBox && !p.Checked ? null : (object)p.Value;
			}
			if (c is CustomDataGridView)
			{
				CustomDataGridView grid = (CustomDataGridView)c;
				grid.EndEdit();
				System.Xml.XmlNode xml = grid.GetXml();
				return xml == null ? null : xml.OuterXml;
			}
			if (c is ComboBox)
			{
				ComboBox combo = (ComboBox)c;
				DialogItem item = combo.SelectedItem as DialogItem;
				if (item != null && (combo.DropDownStyle == ComboBoxStyle.DropDownList || item.Text == combo.Text))
					return item.Value;
				if (combo.DropDownStyle == ComboBoxStyle.DropDownList)
					return combo.SelectedItem;
				return combo.Text;
			}
			if (c is ListBox)
			{
				DialogItem item = ((ListBox)c).SelectedItem as DialogItem;
				return item != null ? item.Value : ((ListBox)c).SelectedItem;
			}
			if (c is GroupBox || c is Panel)
			{
				foreach (Control child in c.Controls)
				{
					RadioButton rb = child as RadioButton;
					if (rb != null && rb.Checked)
						return rb.Tag;
				}
				return null;
			}
			if (IsValueList(c))
				return JoinValueList(c);
			return c.Text;
		}

		public string GetControlString(Control c)
		{
			object v = GetControl(c);
			return v == null ? "" : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		public void SetControl(Control c, object val)
		{
			string s = val == null ? null : val is DateTime ? val.ToString() : Convert.ToString(val, CultureInfo.InvariantCulture);
			if (c is CheckBox)
			{
				CheckBox cb = (CheckBox)c;
				if (val == null && cb.ThreeState)
					cb.CheckState = CheckState.Indeterminate;
				else
					cb.Checked = ParseBool(val);
			}
			else if (c is RadioButton)
				((RadioButton)c).Checked = ParseBool(val);
			else if (c is NumericUpDown)
			{
				NumericUpDown n = (NumericUpDown)c;
				decimal d;
				if (s != null && decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
					n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, d));
			}
			else if (c is DateTimePicker)
			{
				DateTimePicker p = (DateTimePicker)c;
				DateTime dt;
				if (val is DateTime)
					dt = (DateTime)val;
				else if (s == null || !DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt))
				{
					if (p.ShowCheckBox)
						p.Checked = false;
					return;
				}
				if (dt < p.MinDate)
					dt = p.MinDate;
				if (dt > p.MaxDate)
					dt = p.MaxDate;
				p.Value = dt;
				if (p.ShowCheckBox)
					p.Checked = true;
			}
			else if (c is CustomDataGridView)
				((CustomDataGridView)c).LoadXml(s);
			else if (c is ComboBox)
			{
				ComboBox combo = (ComboBox)c;
				int index = FindItem(combo.Items, val);
				if (index >= 0)
					combo.SelectedIndex = index;
				else if (combo.DropDownStyle != ComboBoxStyle.DropDownList)
					combo.Text = s ?? "";
				else
					combo.SelectedIndex = -1;
			}
			else if (c is ListBox)
				((ListBox)c).SelectedIndex = FindItem(((ListBox)c).Items, val);
			else if (c is GroupBox || c is Panel)
			{
				foreach (Control child in c.Controls)
				{
					RadioButton rb = child as RadioButton;
					if (rb != null && rb.Tag != null && rb.Tag.ToString() == s)
						rb.Checked = true;
				}
			}
			else if (IsValueList(c))
				SplitValueList(c, s);
			else
				c.Text = s ?? "";
		}

		static int FindItem(System.Collections.IList items, object val)
		{
			if (val == null)
				return -1;
			string s = val.ToString();
			for (int i = 0; i < items.Count; i++)
			{
				DialogItem item = items[i] as DialogItem;
				object v = item != null ? item.Value : items[i];
				if (Equals(v, val) || (v != null && v.ToString() == s))
					return i;
			}
			return -1;
		}

		static bool ParseBool(object val)
		{
			if (val is bool)
				return (bool)val;
			string s = val == null ? "" : val.ToString().Trim();
			return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Sets a binding option of a control: "valueList" (the text is a list), "delimiter" (the
		/// stored separator), "displayDelimiter" (the shown separator, "N" a line break),
		/// "uniqueValues" ("N" keeps duplicates), "saveitems" (a combo box remembers its entries).
		/// </summary>
		protected void SetControlProperty(Control c, string key, object value)
		{
			Dictionary<string, object> props;
			if (!mControlProperties.TryGetValue(c, out props))
				mControlProperties[c] = props = new Dictionary<string, object>();
			props[key] = value;
		}

		protected object GetControlProperty(Control c, string key)
		{
			Dictionary<string, object> props;
			object v;
			if (mControlProperties.TryGetValue(c, out props) && props.TryGetValue(key, out v))
				return v;
			return null;
		}

		bool IsValueList(Control c)
		{
			return ParseBool(GetControlProperty(c, "valueList"));
		}

		char GetDelimiter(Control c, string key, char def)
		{
			string s = GetControlProperty(c, key) as string;
			return string.IsNullOrEmpty(s) ? def : s[0];
		}

		string JoinValueList(Control c)
		{
			StringList shown = new StringList(c.Text, GetDelimiter(c, "displayDelimiter", StringList.LineBreak));
			StringList list = new StringList("", GetDelimiter(c, "delimiter", ';'));
			bool unique = GetControlProperty(c, "uniqueValues") is string ? (string)GetControlProperty(c, "uniqueValues") != "N" : ParseBool(GetControlProperty(c, "uniqueValues"));
			foreach (string item in shown)
			{
				string t = item.Trim();
				if (t.Length > 0 && !(unique && list.Contains(t)))
					list.Add(t);
			}
			return list.ToString();
		}

		void SplitValueList(Control c, string s)
		{
			StringList stored = new StringList(s, GetDelimiter(c, "delimiter", ';'));
			StringList shown = new StringList("", GetDelimiter(c, "displayDelimiter", StringList.LineBreak));
			shown.AddRange(stored);
			c.Text = shown.ToString();
		}

		#endregion

		#region Lists

		/// <summary>
		/// Fills a combo box with the entries remembered under the list key.
		/// </summary>
		protected void AddList(ComboBox combo, string listKey)
		{
			mListKeys[combo] = listKey;
			string text = combo.Text;
			combo.Items.Clear();
			using (Registry reg = new Registry(Registry.Shared, "Lists/" + listKey))
			{
				foreach (string item in reg.GetStringList())
					combo.Items.Add(item);
			}
			combo.Text = text;
		}

		/// <summary>
		/// Adds the items of a list to a combo or list box, replacing its items when clear is true.
		/// </summary>
		protected void AddList(Control list, DialogItemList items, bool clear)
		{
			System.Collections.IList target = list is ComboBox ? (System.Collections.IList)((ComboBox)list).Items : ((ListBox)list).Items;
			if (clear)
				target.Clear();
			foreach (DialogItem item in items)
				target.Add(item);
		}

		protected void AddList(ComboBox combo, object value, string text)
		{
			combo.Items.Add(new DialogItem(value, text));
		}

		public void ClearList(DataGridView grid)
		{
			grid.Rows.Clear();
		}

		/// <summary>
		/// Puts the entered text of each "saveitems" combo box first in its remembered list.
		/// </summary>
		void SaveListItems()
		{
			foreach (KeyValuePair<Control, Dictionary<string, object>> pair in mControlProperties)
			{
				ComboBox combo = pair.Key as ComboBox;
				object save;
				if (combo == null || !pair.Value.TryGetValue("saveitems", out save) || !ParseBool(save))
					continue;
				string text = combo.Text.Trim();
				if (text.Length == 0)
					continue;
				string key;
				if (!mListKeys.TryGetValue(combo, out key))
					key = combo.Name;
				using (Registry reg = new Registry(Registry.Shared, "Lists/" + key))
				{
					StringList list = reg.GetStringList();
					list.Remove(text);
					list.Insert(0, text);
					list.TrimToCount(20);
					reg.SetList(list);
				}
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The editor the dialog works for: the one it is embedded in, or its caller's.
		/// </summary>
		public Editor FindCallerEditor()
		{
			for (Control c = this; c != null; c = c.Parent)
			{
				if (c is Editor)
					return (Editor)c;
				Dialog d = c as Dialog;
				if (d != null && d.Caller != null && d.Caller != this)
				{
					Editor e = FindEditorOf(d.Caller);
					if (e != null)
						return e;
				}
			}
			return null;
		}

		static Editor FindEditorOf(object o)
		{
			for (Control c = o as Control; c != null; c = c.Parent)
			{
				if (c is Editor)
					return (Editor)c;
				if (c is Dialog)
					return ((Dialog)c).FindCallerEditor();
			}
			return null;
		}

		/// <summary>
		/// Puts a new control where an old one was (same parent, place, size, anchor and dock).
		/// </summary>
		protected void ReplaceControl(Control old, Control @new)
		{
			Control parent = old.Parent;
			@new.Bounds = old.Bounds;
			@new.Anchor = old.Anchor;
			@new.Dock = old.Dock;
			@new.TabIndex = old.TabIndex;
			if (parent == null)
				return;
			int index = parent.Controls.GetChildIndex(old);
			parent.Controls.Remove(old);
			parent.Controls.Add(@new);
			parent.Controls.SetChildIndex(@new, index);
			if (mInited)
				HookTree(@new);
		}

		/// <summary>
		/// Covers the page with a note (for example that a feature is not supported).
		/// </summary>
		protected void SetEmptyNote(string note)
		{
			if (mEmptyNote == null)
			{
				mEmptyNote = new Label();
				mEmptyNote.Dock = DockStyle.Fill;
				mEmptyNote.TextAlign = ContentAlignment.MiddleCenter;
				mEmptyNote.BackColor = SystemColors.Control;
				Controls.Add(mEmptyNote);
			}
			mEmptyNote.Text = note;
			mEmptyNote.Visible = true;
			mEmptyNote.BringToFront();
		}

		protected void ResetEmptyNote()
		{
			if (mEmptyNote != null)
				mEmptyNote.Visible = false;
		}

		public void SetToolTip(Control c, string text)
		{
			if (mToolTip == null)
				mToolTip = new ToolTip();
			mToolTip.SetToolTip(c, text);
		}

		/// <summary>
		/// Puts two controls side by side in a splitter that takes the left one's place.
		/// </summary>
		public CustomSplitContainer WrapInVerticalSplitter(Control left, Control right)
		{
			CustomSplitContainer split = new CustomSplitContainer();
			split.Orientation = Orientation.Vertical;
			Control parent = left.Parent;
			Rectangle bounds = Rectangle.Union(left.Bounds, right.Bounds);
			split.Anchor = left.Anchor | right.Anchor;
			if (right.Parent != null)
				right.Parent.Controls.Remove(right);
			if (parent != null)
				parent.Controls.Remove(left);
			split.Bounds = bounds;
			left.Dock = DockStyle.Fill;
			right.Dock = DockStyle.Fill;
			split.Panel1.Controls.Add(left);
			split.Panel2.Controls.Add(right);
			if (parent != null)
				parent.Controls.Add(split);
			if (bounds.Width > 0)
				split.SplitterDistance = Math.Max(split.Panel1MinSize, left.Width);
			return split;
		}

		public void StartBackgroundWorker(CustomBackgroundWorker worker)
		{
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// A double-click on a grid row accepts the dialog.
		/// </summary>
		public void AcceptOnDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
				RootDialog.CloseDialog(DialogResult.OK);
		}

		public void ShowValidationError(Control c)
		{
			c.Focus();
			if (c is TextBoxBase)
				((TextBoxBase)c).SelectAll();
		}

		protected bool ValidateNonEmpty(Control c, string fieldLabel)
		{
			if (c.Text.Trim().Length > 0)
				return true;
			UA.ReportWarning(string.Format(S.Get(501, "{0} must not be empty."), fieldLabel));
			ShowValidationError(c);
			return false;
		}

		static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

		protected bool ValidateEmailAddress(TextBox c, bool allowEmpty, string fieldLabel)
		{
			string text = c.Text.Trim();
			if ((text.Length == 0 && allowEmpty) || EmailRegex.IsMatch(text))
				return true;
			UA.ReportWarning(string.Format(S.Get(502, "{0} must be a valid e-mail address."), fieldLabel));
			ShowValidationError(c);
			return false;
		}

		public static Color ParseColor(string s, Color def)
		{
			if (string.IsNullOrEmpty(s))
				return def;
			s = s.Trim();
			int argb;
			if (s.StartsWith("#") && s.Length == 9 && int.TryParse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
				return Color.FromArgb(argb);
			try
			{
				return ColorTranslator.FromHtml(s);
			}
			catch (Exception)
			{
				return def;
			}
		}

		public static string FormatColor(Color c)
		{
			if (c.IsNamedColor)
				return c.Name;
			if (c.A != 255)
				return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.R, c.G, c.B);
			return string.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && mToolTip != null)
				mToolTip.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// How bound control names become property paths.
	/// </summary>
	public static class DialogPropertyPath
	{
		public const char Delimiter = PropertyPath.Delimiter;

		/// <summary>
		/// The path a control named sync_... binds to, or null for other names.
		/// </summary>
		public static PropertyPath FromControlName(string name)
		{
			if (name == null || !name.StartsWith("sync_"))
				return null;
			string rest = name.Substring(5);
			if (rest.StartsWith("attribute_"))
				return new PropertyPath("attribute", rest.Substring(10).Replace('_', Delimiter));
			if (rest.StartsWith("outerXml_"))
				return new PropertyPath("outerXml", rest.Substring(9).Replace('_', Delimiter));
			if (rest.StartsWith("property_"))
				return new PropertyPath("prop", rest.Substring(9));
			if (rest.StartsWith("prop_"))
				return new PropertyPath("prop", rest.Substring(5));
			return rest.Length == 0 ? null : new PropertyPath(rest);
		}
	}

	/// <summary>
	/// One choice of a list: the value it stands for and the text it shows.
	/// </summary>
	public class DialogItem
	{
		public DialogItem(object value, string text)
		{
			Value = value;
			Text = text;
		}

		public DialogItem(string value)
			: this(value, value)
		{
		}

		public object Value { get; }
		public string Text { get; }

		public override string ToString()
		{
			return Text ?? (Value == null ? "" : Value.ToString());
		}
	}

	/// <summary>
	/// The choices of a combo box or list.
	/// </summary>
	public class DialogItemList : List<DialogItem>
	{
		public DialogItemList()
		{
		}

		/// <summary>
		/// withDefault starts the list with a "(Default)" choice (value null); withAsIs with an
		/// "(As is)" choice that leaves a value unchanged.
		/// </summary>
		public DialogItemList(bool withDefault, bool withAsIs)
		{
			if (withDefault)
				Add(null, S.Get(503, "(Default)"));
			if (withAsIs)
				Add(AsIs, S.Get(504, "(As is)"));
		}

		public const string AsIs = "(asis)";

		public void Add(object value, string text)
		{
			Add(new DialogItem(value, text));
		}

		public DialogItem FindItemWithValue(object value)
		{
			foreach (DialogItem item in this)
			{
				if (Equals(item.Value, value) || (item.Value != null && value != null && item.Value.ToString() == value.ToString()))
					return item;
			}
			return null;
		}
	}

	/// <summary>
	/// Texts every dialog uses.
	/// </summary>
	public static class SharedStrings
	{
		public static string DialogOK
		{
			get { return S.Get(505, "OK"); }
		}

		public static string DialogCancel
		{
			get { return S.Get(506, "Cancel"); }
		}
	}
}
