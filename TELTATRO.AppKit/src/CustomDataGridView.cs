using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// A grid that reads and writes its rows as XML (one SyncXmlChild element per row under a
	/// SyncXmlRoot element, one attribute per column), exports its text, and handles the
	/// clipboard and the Delete key.
	/// </summary>
	public class CustomDataGridView : DataGridView, IResponder
	{
		/// <summary>
		/// Above zero while rows are being loaded; changes then are not the user's.
		/// </summary>
		protected int mInLoad;

		public CustomDataGridView()
		{
			RowIndexFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
		}

		#region Designer properties

		public bool AutoCommitCheckBoxes { get; set; }
		public bool AutoPatchHeaderCellsWithNonBreakingSpaces { get; set; }
		public bool AutoSaveSettings { get; set; }
		public bool AutoSelectOnRightClick { get; set; }
		public bool DisplayRowIndeces { get; set; }
		public bool HandleClipboardCommands { get; set; }
		public bool RemoveRowsOnDelete { get; set; }
		public bool RemoveSelectedRowsOnDelete { get; set; }
		public bool SaveColumnOrder { get; set; }
		public bool SaveUniqueColumnOrder { get; set; }
		public bool ShowColumnHeaderContextMenu { get; set; }
		public bool StandardEnter { get; set; }
		public bool SupportsFind { get; set; }
		public bool SupportsReplace { get; set; }
		public bool UpdateSelectedCheckBoxesInBulk { get; set; }
		public bool WithinInit { get; set; }
		public Color BorderColor { get; set; }
		public StringFormat RowIndexFormat { get; set; }
		public int RowIndexFormatRightMargin { get; set; }
		public int KeySearchColumnIndex { get; set; }
		public object FindAndReplaceStartCell { get; set; }
		public object NextFindAndReplaceable { get; set; }
		public string ListValueColumn { get; set; }
		public object Language { get; set; }

		/// <summary>
		/// Counts nested loads of cell values, for views that fill cells themselves.
		/// </summary>
		public int InLoadValue { get; set; }

		/// <summary>
		/// The rows are bound to XML: GetXml and LoadXml use SyncXmlRoot and SyncXmlChild.
		/// </summary>
		public bool SyncXml { get; set; }
		public string SyncXmlRoot { get; set; }
		public string SyncXmlChild { get; set; }

		/// <summary>
		/// Column values are the texts of child elements named after the columns, not attributes.
		/// </summary>
		public bool SyncXmlFromChildValues { get; set; }

		internal bool IsLoading
		{
			get { return mInLoad > 0; }
		}

		public void BeginInit()
		{
			((ISupportInitialize)this).BeginInit();
		}

		public void EndInit()
		{
			((ISupportInitialize)this).EndInit();
		}

		#endregion

		#region Columns

		public DataGridViewTextBoxColumn AddStandardTextColumn(string name, string header, bool readOnly = false, object tag = null)
		{
			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
			InitColumn(column, name, header, readOnly, tag);
			return column;
		}

		public DataGridViewCheckBoxColumn AddStandardCheckboxColumn(string name, string header, bool readOnly = false, object tag = null)
		{
			DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn();
			InitColumn(column, name, header, readOnly, tag);
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			return column;
		}

		void InitColumn(DataGridViewColumn column, string name, string header, bool readOnly, object tag)
		{
			column.Name = name;
			column.HeaderText = AutoPatchHeaderCellsWithNonBreakingSpaces ? (header ?? "").Replace(' ', '\u00A0') : header;
			column.ReadOnly = readOnly;
			column.Tag = tag;
			column.SortMode = DataGridViewColumnSortMode.Automatic;
			Columns.Add(column);
		}

		/// <summary>
		/// An empty last column named "Filler" that takes the width left over.
		/// </summary>
		public void AddFillerColumn()
		{
			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
			column.Name = "Filler";
			column.HeaderText = "";
			column.ReadOnly = true;
			column.SortMode = DataGridViewColumnSortMode.NotSortable;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Columns.Add(column);
		}

		/// <summary>
		/// Columns that hold data: every column except the filler.
		/// </summary>
		static bool IsDataColumn(DataGridViewColumn column)
		{
			return column.Name != "Filler";
		}

		#endregion

		#region XML

		/// <summary>
		/// The rows as a SyncXmlRoot element with one child per row.
		/// </summary>
		public virtual XmlNode GetXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.AppendChild(doc.CreateElement(SyncXmlRoot ?? "Rows"));
			foreach (DataGridViewRow row in Rows)
			{
				if (!row.IsNewRow)
					GetXmlForRow(row, root, SyncXmlChild ?? "Row");
			}
			return root;
		}

		/// <summary>
		/// Adds the row's element under parent: one attribute (or child element) per column that
		/// has a value. Returns null when the row is not written.
		/// </summary>
		protected virtual XmlNode GetXmlForRow(DataGridViewRow row, XmlNode parent, string nodetag)
		{
			XmlNode node = XmlNodeWrapper.AddChild(parent, nodetag);
			foreach (DataGridViewColumn column in Columns)
			{
				object value = row.Cells[column.Index].Value;
				if (!IsDataColumn(column) || value == null || value is Image)
					continue;
				if (SyncXmlFromChildValues)
					XmlNodeWrapper.AddChild(node, column.Name).InnerText = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
				else
					XmlNodeWrapper.SetAttribute(node, column.Name, value);
			}
			return node;
		}

		/// <summary>
		/// Replaces the rows with one per child element (named SyncXmlChild, when set) of the
		/// XML's root element. Null or empty XML leaves no rows.
		/// </summary>
		public virtual void LoadXml(string xml)
		{
			mInLoad++;
			try
			{
				Rows.Clear();
				if (string.IsNullOrEmpty(xml))
					return;
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				foreach (XmlNode child in doc.DocumentElement.ChildNodes)
				{
					if (child.NodeType != XmlNodeType.Element || (SyncXmlChild != null && child.Name != SyncXmlChild))
						continue;
					int index = Rows.Add();
					LoadRowXml(Rows[index], child);
				}
			}
			finally
			{
				mInLoad--;
			}
		}

		/// <summary>
		/// Fills the row's cells from the node: texts, and bools for check box columns.
		/// </summary>
		public virtual void LoadRowXml(DataGridViewRow row, XmlNode node)
		{
			mInLoad++;
			try
			{
				foreach (DataGridViewColumn column in Columns)
				{
					if (!IsDataColumn(column))
						continue;
					string value;
					if (SyncXmlFromChildValues)
					{
						XmlNode child = XmlNodeWrapper.LookupChild(node, column.Name);
						value = child == null ? null : child.InnerText;
					}
					else
						value = XmlNodeWrapper.GetAttributeString(node, column.Name, null);
					if (column is DataGridViewCheckBoxColumn)
						row.Cells[column.Index].Value = XmlNodeWrapper.GetAttributeBool(node, column.Name, false);
					else if (value != null || !(column is DataGridViewImageColumn))
						row.Cells[column.Index].Value = value;
				}
			}
			finally
			{
				mInLoad--;
			}
		}

		#endregion

		#region Export

		/// <summary>
		/// The visible data columns in display order.
		/// </summary>
		protected List<DataGridViewColumn> GetExportColumns()
		{
			List<DataGridViewColumn> list = new List<DataGridViewColumn>();
			foreach (DataGridViewColumn column in Columns)
			{
				if (column.Visible && IsDataColumn(column) && column.Name != "SourceNode" && !(column is DataGridViewImageColumn))
					list.Add(column);
			}
			list.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
			return list;
		}

		/// <summary>
		/// The grid as text, UTF-8: an optional header line of column titles, then one line per
		/// row in display order, fields joined by the separator and quoted when they contain it,
		/// a quote or a line break.
		/// </summary>
		public MemoryStream ExportText(bool withHeader, string separator)
		{
			List<DataGridViewColumn> columns = GetExportColumns();
			StringBuilder sb = new StringBuilder();
			if (withHeader)
				AppendLine(sb, columns.ConvertAll(c => (c.HeaderText ?? "").Replace('\u00A0', ' ')), separator);
			foreach (DataGridViewRow row in Rows)
			{
				if (!row.IsNewRow)
					AppendLine(sb, columns.ConvertAll(c => GetCellText(row.Cells[c.Index])), separator);
			}
			MemoryStream ms = new MemoryStream();
			byte[] bytes = new UTF8Encoding(true).GetPreamble();
			ms.Write(bytes, 0, bytes.Length);
			bytes = Encoding.UTF8.GetBytes(sb.ToString());
			ms.Write(bytes, 0, bytes.Length);
			ms.Position = 0;
			return ms;
		}

		static string GetCellText(DataGridViewCell cell)
		{
			object v = cell.Value;
			if (v == null || v is Image)
				return "";
			if (v is bool)
				return (bool)v ? "true" : "false";
			object f = null;
			try
			{
				f = cell.FormattedValue;
			}
			catch (Exception)
			{
			}
			return f as string ?? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		static void AppendLine(StringBuilder sb, List<string> fields, string separator)
		{
			for (int i = 0; i < fields.Count; i++)
			{
				if (i > 0)
					sb.Append(separator);
				string f = fields[i] ?? "";
				if (f.Contains(separator) || f.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0)
					f = "\"" + f.Replace("\"", "\"\"") + "\"";
				sb.Append(f);
			}
			sb.Append("\r\n");
		}

		#endregion

		#region Clipboard and delete

		/// <summary>
		/// Ctrl+C, Ctrl+X and Ctrl+V (with HandleClipboardCommands) and Delete, outside cell edits.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!IsCurrentCellInEditMode && HandleKey(e.KeyData))
			{
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		bool HandleKey(Keys keys)
		{
			if (keys == Keys.Delete)
				return DeleteSelection();
			if (!HandleClipboardCommands)
				return false;
			if (keys == (Keys.Control | Keys.C))
				return CopySelection();
			if (keys == (Keys.Control | Keys.X))
				return CopySelection() && ClearSelectedCells();
			if (keys == (Keys.Control | Keys.V))
				return PasteText(Pasteboard.Shared.GetData("text") as string);
			return false;
		}

		/// <summary>
		/// Puts the selected cells on the clipboard as tab separated text.
		/// </summary>
		public bool CopySelection()
		{
			DataObject data = GetClipboardContent();
			if (data == null)
				return false;
			Clipboard.SetDataObject(data);
			return true;
		}

		/// <summary>
		/// Writes tab separated lines into the editable cells from the current cell on.
		/// </summary>
		public bool PasteText(string text)
		{
			if (string.IsNullOrEmpty(text) || CurrentCell == null || ReadOnly)
				return false;
			string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				int r = CurrentCell.RowIndex + i;
				if (r >= Rows.Count || Rows[r].IsNewRow)
					break;
				string[] fields = lines[i].Split('\t');
				for (int j = 0, c = CurrentCell.ColumnIndex; j < fields.Length && c < Columns.Count; j++, c++)
				{
					DataGridViewCell cell = Rows[r].Cells[c];
					if (!cell.ReadOnly && IsDataColumn(Columns[c]))
						cell.Value = cell is DataGridViewCheckBoxCell ? (object)(fields[j].Trim().ToLowerInvariant() == "true") : fields[j];
				}
			}
			return true;
		}

		/// <summary>
		/// Delete: removes the selected rows (RemoveSelectedRowsOnDelete), the rows of the selected
		/// cells (RemoveRowsOnDelete), or else empties the selected editable cells.
		/// </summary>
		public bool DeleteSelection()
		{
			if (RemoveSelectedRowsOnDelete || RemoveRowsOnDelete)
			{
				List<DataGridViewRow> rows = new List<DataGridViewRow>();
				if (RemoveSelectedRowsOnDelete)
					foreach (DataGridViewRow row in SelectedRows)
						rows.Add(row);
				if (RemoveRowsOnDelete)
					foreach (DataGridViewCell cell in SelectedCells)
						if (!rows.Contains(cell.OwningRow))
							rows.Add(cell.OwningRow);
				rows.RemoveAll(r => r.IsNewRow);
				foreach (DataGridViewRow row in rows)
					Rows.Remove(row);
				return rows.Count > 0;
			}
			return HandleClipboardCommands && ClearSelectedCells();
		}

		/// <summary>
		/// Edit > Cut, Copy, Paste, Select All (with HandleClipboardCommands) and Delete on the grid.
		/// </summary>
		public virtual bool OnCommand(CommandContext cc)
		{
			Command c = cc.Command;
			bool editable = !ReadOnly && CurrentCell != null;
			if (c is EditDeleteCommand && (HandleClipboardCommands || RemoveRowsOnDelete || RemoveSelectedRowsOnDelete))
				return Handle(cc, editable || RemoveRowsOnDelete || RemoveSelectedRowsOnDelete, DeleteSelection);
			if (!HandleClipboardCommands)
				return false;
			if (c is EditCopyCommand)
				return Handle(cc, SelectedCells.Count > 0, CopySelection);
			if (c is EditCutCommand)
				return Handle(cc, editable && SelectedCells.Count > 0, () => CopySelection() && ClearSelectedCells());
			if (c is EditPasteCommand)
				return Handle(cc, editable, () => PasteText(Pasteboard.Shared.GetData("text") as string));
			if (c is EditSelectAllCommand)
				return Handle(cc, Rows.Count > 0, delegate { SelectAll(); return true; });
			return false;
		}

		static bool Handle(CommandContext cc, bool enabled, Func<bool> run)
		{
			if (cc.InUpdate)
				cc.Enabled = enabled;
			else if (!enabled || !run())
				cc.Aborted = true;
			return true;
		}

		bool ClearSelectedCells()
		{
			bool any = false;
			foreach (DataGridViewCell cell in SelectedCells)
			{
				if (cell.ReadOnly || !IsDataColumn(cell.OwningColumn) || cell.OwningRow.IsNewRow)
					continue;
				cell.Value = cell is DataGridViewCheckBoxCell ? (object)false : null;
				any = true;
			}
			return any;
		}

		#endregion

		#region Rows

		/// <summary>
		/// A right click selects the row under the mouse first (AutoSelectOnRightClick).
		/// </summary>
		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			if (AutoSelectOnRightClick && e.Button == MouseButtons.Right && e.RowIndex >= 0 && !Rows[e.RowIndex].Selected)
			{
				ClearSelection();
				Rows[e.RowIndex].Selected = true;
			}
			base.OnCellMouseDown(e);
		}

		/// <summary>
		/// Check boxes commit at once instead of at the end of the edit (AutoCommitCheckBoxes).
		/// </summary>
		protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
		{
			base.OnCurrentCellDirtyStateChanged(e);
			if (AutoCommitCheckBoxes && IsCurrentCellDirty && CurrentCell is DataGridViewCheckBoxCell)
				CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		public void MoveSelectedUp()
		{
			MoveSelected(-1);
		}

		public void MoveSelectedDown()
		{
			MoveSelected(1);
		}

		/// <summary>
		/// The selected rows that a move by step (-1 up, 1 down) takes, the leading row first: a
		/// row at the edge stays, and so does a selected row right behind one that stays.
		/// </summary>
		public List<DataGridViewRow> GetRowsToMove(int step)
		{
			List<DataGridViewRow> rows = new List<DataGridViewRow>();
			foreach (DataGridViewRow row in SelectedRows)
				if (!row.IsNewRow)
					rows.Add(row);
			rows.Sort(delegate (DataGridViewRow a, DataGridViewRow b) { return step * (b.Index - a.Index); });
			int edge = step < 0 ? 0 : Rows.Count - (AllowUserToAddRows ? 2 : 1);
			List<DataGridViewRow> moving = new List<DataGridViewRow>();
			foreach (DataGridViewRow row in rows)
			{
				if (row.Index == edge)
					edge -= step;
				else
					moving.Add(row);
			}
			return moving;
		}

		/// <summary>
		/// Moves the selected rows one place up or down, as GetRowsToMove gives them (a caller
		/// moves its own list beside the rows in the same order), keeping them selected.
		/// </summary>
		void MoveSelected(int step)
		{
			List<DataGridViewRow> selected = new List<DataGridViewRow>();
			foreach (DataGridViewRow row in SelectedRows)
				selected.Add(row);
			foreach (DataGridViewRow row in GetRowsToMove(step))
			{
				int index = row.Index + step;
				Rows.Remove(row);
				Rows.Insert(index, row);
			}
			ClearSelection();
			foreach (DataGridViewRow row in selected)
				row.Selected = true;
		}

		public void TrySetFirstDisplayedScrollingRowIndex(int index)
		{
			if (index >= 0 && index < Rows.Count)
			{
				try
				{
					FirstDisplayedScrollingRowIndex = index;
				}
				catch (InvalidOperationException)
				{
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// A row header that shows the row's number when its grid has DisplayRowIndeces on.
	/// </summary>
	public class CustomDataGridViewRowHeaderCell : DataGridViewRowHeaderCell
	{
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			CustomDataGridView grid = DataGridView as CustomDataGridView;
			if (grid == null || !grid.DisplayRowIndeces || rowIndex < 0)
				return;
			Rectangle r = cellBounds;
			r.Width -= grid.RowIndexFormatRightMargin;
			using (Brush brush = new SolidBrush(cellStyle.ForeColor))
				graphics.DrawString((rowIndex + 1).ToString(), cellStyle.Font, brush, r, grid.RowIndexFormat);
		}
	}
}
