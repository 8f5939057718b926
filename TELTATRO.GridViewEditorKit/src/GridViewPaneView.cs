using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.GridViewEditorKit
{
	/// <summary>
	/// The grid of a GridViewEditor: one row per XML node (the row's Tag), cell edits written back
	/// to the node through the editor as undoable operations, the columns a chart may use, and
	/// column widths and order kept in the registry.
	/// </summary>
	public class GridViewPaneView : CustomDataGridView, IPaneView, IFindAndReplaceable
	{
		readonly StringList mUniqueKeyColumns = new StringList();
		readonly StringList mUnGraphableColumns = new StringList();
		readonly StringList mNonLegendColumns = new StringList();
		StringList mGraphColumns = new StringList();
		StringList mLegendColumns = new StringList();
		string mSortColumn;
		SortOrder mSortOrder;

		public GridViewPaneView()
		{
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
		}

		/// <summary>
		/// The editor the grid sits in.
		/// </summary>
		public GridViewEditor Editor
		{
			get { return CommandRouter.FindEditor(this) as GridViewEditor; }
		}

		public Image CutNodeImage { get; set; }
		public Image CutNodeAltImage { get; set; }

		/// <summary>
		/// Above zero while cell changes are not the user's edits.
		/// </summary>
		public int DisableOperations { get; set; }

		/// <summary>
		/// Above zero while the selection is set by code; SelectionChanged waits until the end.
		/// </summary>
		public int InSetSelection
		{
			get { return mInSetSelection; }
			set
			{
				mInSetSelection = value;
				if (value == 0 && mSelectionChangePending)
				{
					mSelectionChangePending = false;
					base.OnSelectionChanged(EventArgs.Empty);
				}
			}
		}

		int mInSetSelection;
		bool mSelectionChangePending;

		/// <summary>
		/// The column whose cell was double-clicked, so properties can open its page.
		/// </summary>
		public string DoubleClickedColumn { get; set; }

		public StringList UniqueKeyColumns => mUniqueKeyColumns;
		public StringList UnGraphableColumns => mUnGraphableColumns;
		public StringList NonLegendColumns => mNonLegendColumns;

		public StringList GraphColumns
		{
			get { return mGraphColumns; }
			set { mGraphColumns = value; }
		}

		/// <summary>
		/// The first legend column holds the chart's X values.
		/// </summary>
		public StringList LegendColumns
		{
			get { return mLegendColumns; }
			set { mLegendColumns = value; }
		}

		public Pane Pane
		{
			get { return Pane.Of(this); }
		}

		public bool PerformClose()
		{
			GridViewEditor editor = Editor;
			return editor == null || editor.PerformClose();
		}

		public void BeginLoad()
		{
			mInLoad++;
		}

		public void EndLoad()
		{
			mInLoad--;
		}

		public void SelectPrimary()
		{
			Focus();
		}

		#region Selection

		/// <summary>
		/// The selected rows; setting it selects the rows of the selection's nodes.
		/// </summary>
		public Selection Selection
		{
			get { return new Selection(this); }
			set
			{
				List<XmlNode> nodes = new List<XmlNode>(value.Rows);
				InSetSelection++;
				try
				{
					ClearSelection();
					foreach (DataGridViewRow row in Rows)
						row.Selected = nodes.Contains(row.Tag as XmlNode);
				}
				finally
				{
					mSelectionChangePending = true;
					InSetSelection--;
				}
			}
		}

		/// <summary>
		/// The nodes of the selected rows in grid order.
		/// </summary>
		public List<XmlNode> GetSelectedNodes()
		{
			List<XmlNode> nodes = new List<XmlNode>();
			foreach (DataGridViewRow row in Rows)
			{
				if (row.Selected && row.Tag is XmlNode)
					nodes.Add((XmlNode)row.Tag);
			}
			return nodes;
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			if (InSetSelection == 0)
				base.OnSelectionChanged(e);
			else
				mSelectionChangePending = true;
		}

		#endregion

		#region Editing

		/// <summary>
		/// Shows a value set through the editor ("row/N/attribute/Name") in its row's cell.
		/// </summary>
		public void SetPath(PropertyPath path, object value)
		{
			GridViewEditor editor = Editor;
			if (editor == null || path.TryGetAt(0) != "row")
				return;
			object node = editor.GetNodeAt(int.Parse(path.TryGetAt(1)));
			string column = editor.MapPropertyToColumn(path.Last);
			if (!Columns.Contains(column))
				return;
			InLoadValue++;
			try
			{
				foreach (DataGridViewRow row in Rows)
				{
					if (row.Tag == node)
						row.Cells[column].Value = value;
				}
			}
			finally
			{
				InLoadValue--;
			}
		}

		/// <summary>
		/// A cell the user changed is written to its row's node as an undoable operation.
		/// </summary>
		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);
			if (e.RowIndex < 0 || e.ColumnIndex <= 0 || mInLoad > 0 || InLoadValue > 0 || DisableOperations > 0)
				return;
			GridViewEditor editor = Editor;
			XmlNode node = Rows[e.RowIndex].Tag as XmlNode;
			if (editor == null || node == null || editor.Loading > 0)
				return;
			PropertyBag bag = new PropertyBag();
			bag["attribute/" + editor.MapColumnToProperty(Columns[e.ColumnIndex].Name)] = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			Operation op = editor.StartOperation(Columns[e.ColumnIndex].HeaderText);
			op.AddChange(new PropertyChange(new Selection(this, node), bag));
			editor.OperationManager.Do(op);
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			GridViewEditor editor = Editor;
			if (editor != null)
				editor.OnCellFormatting(e);
		}

		/// <summary>
		/// A double-clicked row opens its properties at the page of the clicked column.
		/// </summary>
		protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			base.OnCellDoubleClick(e);
			GridViewEditor editor = Editor;
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || editor == null)
				return;
			DoubleClickedColumn = Columns[e.ColumnIndex].Name;
			CommandContext update = new CommandContext(new EditPropertiesCommand(), this, true);
			if (editor.OnCommand(update) && update.Enabled)
				editor.OnCommand(new CommandContext(update.Command, this, false));
			DoubleClickedColumn = null;
		}

		#endregion

		#region Sorting and columns

		protected override void OnSorted(EventArgs e)
		{
			if (SortedColumn != null)
			{
				mSortColumn = SortedColumn.Name;
				mSortOrder = SortOrder;
			}
			base.OnSorted(e);
		}

		/// <summary>
		/// Sorts reloaded rows again as the user last sorted them.
		/// </summary>
		public void Resort()
		{
			if (mSortColumn != null && Columns.Contains(mSortColumn))
				Sort(Columns[mSortColumn], mSortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
		}

		/// <summary>
		/// Without a filler column the last visible column takes the width left over.
		/// </summary>
		public void StretchColumns()
		{
			if (Columns.Contains("Filler"))
				return;
			DataGridViewColumn last = Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
			if (last != null)
				last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		}

		/// <summary>
		/// Keeps each column's display position and width under the key, as "position;width".
		/// </summary>
		public void SaveSettings(Registry registry, string key)
		{
			using (Registry reg = new Registry(registry, key))
			{
				foreach (DataGridViewColumn col in Columns)
					reg.Set(col.Name, col.DisplayIndex + ";" + col.Width);
			}
		}

		public void LoadSettings(Registry registry, string key)
		{
			using (Registry reg = new ReadOnlyRegistry(registry, key))
			{
				foreach (DataGridViewColumn col in Columns)
				{
					string[] parts = (reg.GetString(col.Name, "") ?? "").Split(';');
					int index, width;
					if (parts.Length != 2 || !int.TryParse(parts[0], out index) || !int.TryParse(parts[1], out width))
						continue;
					if (index < Columns.Count)
						col.DisplayIndex = index;
					if (col.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
						col.Width = Math.Max(width, col.MinimumWidth);
				}
			}
		}

		#endregion

		#region Chart data

		/// <summary>
		/// The visible columns' values in grid order: all rows, or only the selected ones.
		/// </summary>
		public DataTable ExtractDataTable(bool selectedOnly)
		{
			List<DataGridViewRow> rows = new List<DataGridViewRow>();
			foreach (DataGridViewRow row in Rows)
			{
				if (!selectedOnly || row.Selected)
					rows.Add(row);
			}
			return ExtractDataTable(rows);
		}

		/// <summary>
		/// The visible columns' values of the first topN rows in grid order.
		/// </summary>
		public DataTable ExtractDataTable(int topN)
		{
			List<DataGridViewRow> rows = new List<DataGridViewRow>();
			for (int i = 0; i < topN && i < Rows.Count; i++)
				rows.Add(Rows[i]);
			return ExtractDataTable(rows);
		}

		/// <summary>
		/// One column per visible grid column (named as it, typed by its values), one row per row.
		/// </summary>
		DataTable ExtractDataTable(List<DataGridViewRow> rows)
		{
			DataTable table = new DataTable();
			List<DataGridViewColumn> columns = GetExportColumns();
			foreach (DataGridViewColumn col in columns)
			{
				Type type = col.ValueType;
				foreach (DataGridViewRow row in Rows)
				{
					object value = row.Cells[col.Index].Value;
					if (type == null || type == typeof(object))
						type = value == null ? null : value.GetType();
				}
				table.Columns.Add(col.Name, type ?? typeof(string)).Caption = col.HeaderText;
			}
			foreach (DataGridViewRow row in rows)
			{
				DataRow dataRow = table.NewRow();
				foreach (DataGridViewColumn col in columns)
					dataRow[col.Name] = row.Cells[col.Index].Value ?? DBNull.Value;
				table.Rows.Add(dataRow);
			}
			return table;
		}

		#endregion

		#region Find

		/// <summary>
		/// The find context names nothing to look for, so a find in files finds nothing here.
		/// </summary>
		public void FindAll(Url url, FindAndReplaceContext context)
		{
		}

		/// <summary>
		/// A find selection names no cell, so none is found from it.
		/// </summary>
		public DataGridViewCell CellFromSelection(FindSelection selection)
		{
			return null;
		}

		/// <summary>
		/// Makes the found cell current; false when there is none.
		/// </summary>
		public bool HighlightFindSelection(DataGridViewCell cell, FindSelection selection)
		{
			if (cell == null)
				return false;
			CurrentCell = cell;
			return true;
		}

		#endregion
	}
}
