/*
 * Column whose new cells are copied from a color-cell template.
 */
using System.Windows.Forms;

namespace TELTATRO.GridViewEditorKit
{
	public class DataGridViewColorColumn : DataGridViewTextBoxColumn
	{
		public DataGridViewColorColumn()
		{
			CellTemplate = new DataGridViewColorCell();
		}
	}
}
