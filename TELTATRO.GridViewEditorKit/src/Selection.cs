using System.Collections.Generic;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.GridViewEditorKit
{
	/// <summary>
	/// Rows of a grid view as a property holder. A dialog's paths "attribute/Name" and
	/// "prop/Name" are read and written as "row/N/attribute/Name" on the grid's editor, N being
	/// the editor's index of the row's node, so the editor's computed columns apply. Made from the
	/// grid alone it follows the grid's selected rows; Duplicate keeps the rows of the moment.
	/// </summary>
	public class Selection : IPropertyHolder
	{
		readonly GridViewPaneView mView;
		readonly List<XmlNode> mRows;

		public Selection(GridViewPaneView view)
		{
			mView = view;
		}

		public Selection(GridViewPaneView view, XmlNode node)
			: this(view, new List<XmlNode> { node })
		{
		}

		Selection(GridViewPaneView view, List<XmlNode> rows)
		{
			mView = view;
			mRows = rows;
		}

		public GridViewPaneView View
		{
			get { return mView; }
		}

		/// <summary>
		/// The rows' XML nodes, in grid order when following the grid.
		/// </summary>
		public IEnumerable<XmlNode> Rows
		{
			get { return mRows ?? mView.GetSelectedNodes(); }
		}

		public int Count
		{
			get { return new List<XmlNode>(Rows).Count; }
		}

		public Selection Duplicate()
		{
			return new Selection(mView, new List<XmlNode>(Rows));
		}

		/// <summary>
		/// The rows' common value; defValue when there is no row or the rows differ.
		/// </summary>
		public object TryGetProperty(PropertyPath path, object defValue)
		{
			object result = defValue;
			bool first = true;
			foreach (XmlNode node in Rows)
			{
				PropertyPath rowPath = GetRowPath(node, path);
				if (rowPath == null)
					return defValue;
				object val = mView.Editor.TryGetProperty(rowPath, defValue);
				if (first)
					result = val;
				else if (!object.Equals(val, result))
					return defValue;
				first = false;
			}
			return result;
		}

		public void SetProperty(PropertyPath path, object value)
		{
			foreach (XmlNode node in new List<XmlNode>(Rows))
			{
				PropertyPath rowPath = GetRowPath(node, path);
				if (rowPath != null)
					mView.Editor.SetProperty(rowPath, value);
			}
		}

		PropertyPath GetRowPath(XmlNode node, PropertyPath path)
		{
			string kind = path.TryGetAt(0);
			if (kind != "attribute" && kind != "prop")
				return null;
			return new PropertyPath("row", mView.Editor.GetRowIndex(node).ToString(), "attribute", path.Subpath(1, path.Count - 1).ToString());
		}
	}
}
