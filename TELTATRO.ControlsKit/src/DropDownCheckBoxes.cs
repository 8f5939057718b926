using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.ControlsKit
{
	/// <summary>
	/// A read-only box listing the checked items; its button drops down the items as check boxes in
	/// Columns columns, optionally headed by a "select all" box. The box's text changes with every
	/// check, so a dialog watching text changes sees each one.
	/// </summary>
	public class DropDownCheckBoxes : UserControl
	{
		public enum BoxAlignment
		{
			Left,
			Right
		}

		private TextBox mText = new TextBox();
		private Button mButton = new Button();
		private ToolStripDropDown mDropDown = new ToolStripDropDown();
		private TableLayoutPanel mPanel = new TableLayoutPanel();
		private ToolStripControlHost mHost;
		private List<CheckBox> mItems = new List<CheckBox>();
		private CheckBox mSelectAll;
		private int mColumns = 1;
		private BoxAlignment mCheckBoxAlignment = BoxAlignment.Left;
		private int mInCheck;

		public DropDownCheckBoxes()
		{
			mText.ReadOnly = true;
			mText.Dock = DockStyle.Fill;
			mText.Click += delegate { ShowDropDown(); };
			mButton.Text = "\u25BC";
			mButton.Width = 20;
			mButton.Dock = DockStyle.Right;
			mButton.Click += delegate { ShowDropDown(); };
			Controls.Add(mText);
			Controls.Add(mButton);

			mPanel.AutoSize = true;
			mPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			mHost = new ToolStripControlHost(mPanel);
			mHost.AutoSize = true;
			mDropDown.Items.Add(mHost);
		}

		public BoxAlignment CheckBoxAlignment
		{
			get { return mCheckBoxAlignment; }
			set { mCheckBoxAlignment = value; }
		}

		public int Columns
		{
			get { return mColumns; }
			set { mColumns = Math.Max(1, value); }
		}

		/// <summary>
		/// The checked items, value to text, without the select-all box. Setting it checks exactly
		/// the items whose values are keys (none for null).
		/// </summary>
		public Dictionary<object, string> SelectedItems
		{
			get
			{
				Dictionary<object, string> selected = new Dictionary<object, string>();
				foreach (CheckBox item in mItems)
				{
					if (item.Checked)
						selected[item.Tag] = item.Text;
				}
				return selected;
			}
			set
			{
				foreach (CheckBox item in mItems)
					item.Checked = value != null && value.ContainsKey(item.Tag);
			}
		}

		public void AddSelectAllItem(string text, bool isChecked)
		{
			mSelectAll = NewCheckBox(text, isChecked);
			mSelectAll.CheckedChanged += delegate { OnSelectAllChanged(); };
		}

		public void AddItem(string text, object value, bool isChecked)
		{
			CheckBox item = NewCheckBox(text, isChecked);
			item.Tag = value;
			item.CheckedChanged += delegate { OnItemChanged(); };
			mItems.Add(item);
			OnItemChanged();
		}

		/// <summary>
		/// Checks or unchecks the item whose value equals the given one; no such item is ignored.
		/// </summary>
		public void SetItemChecked(object value, bool isChecked)
		{
			foreach (CheckBox item in mItems)
			{
				if (object.Equals(item.Tag, value))
					item.Checked = isChecked;
			}
		}

		private CheckBox NewCheckBox(string text, bool isChecked)
		{
			CheckBox box = new CheckBox();
			box.Text = text;
			box.AutoSize = true;
			box.Checked = isChecked;
			return box;
		}

		private void OnSelectAllChanged()
		{
			if (mInCheck > 0)
				return;
			mInCheck++;
			foreach (CheckBox item in mItems)
				item.Checked = mSelectAll.Checked;
			mInCheck--;
			OnItemChanged();
		}

		/// <summary>
		/// Keeps the select-all box in step with the items and rewrites the box's text.
		/// </summary>
		private void OnItemChanged()
		{
			if (mInCheck > 0)
				return;
			List<string> texts = new List<string>();
			foreach (CheckBox item in mItems)
			{
				if (item.Checked)
					texts.Add(item.Text);
			}
			if (mSelectAll != null)
			{
				mInCheck++;
				mSelectAll.Checked = mItems.Count > 0 && texts.Count == mItems.Count;
				mInCheck--;
			}
			mText.Text = string.Join(", ", texts);
		}

		private void ShowDropDown()
		{
			if (!Enabled)
				return;
			mPanel.SuspendLayout();
			mPanel.Font = Font;
			mPanel.Controls.Clear();
			mPanel.ColumnCount = mColumns;
			int index = 0;
			if (mSelectAll != null)
			{
				AddToPanel(mSelectAll, 0, 0);
				mPanel.SetColumnSpan(mSelectAll, mColumns);
				index = mColumns;
			}
			foreach (CheckBox item in mItems)
			{
				AddToPanel(item, index % mColumns, index / mColumns);
				index++;
			}
			mPanel.ResumeLayout();
			// The list is measured in the box's font; under Mono the host does not follow the
			// panel's growth, so it takes the panel's laid out size.
			mHost.Size = mPanel.PreferredSize;
			mDropDown.Show(this, new Point(0, Height));
		}

		private void AddToPanel(CheckBox box, int column, int row)
		{
			box.CheckAlign = mCheckBoxAlignment == BoxAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
			mPanel.Controls.Add(box, column, row);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				mDropDown.Dispose();
				foreach (CheckBox item in mItems)
					item.Dispose();
				if (mSelectAll != null)
					mSelectAll.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
