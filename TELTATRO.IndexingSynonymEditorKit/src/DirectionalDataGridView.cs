/*
 * Sets up an editable grid of directional synonym pairs and turns each complete row into an XML
 * element. Init must run before the grid is used. It replaces whatever columns the grid already
 * has with From, To, a Stem checkbox that starts checked, and a filler column, and it names the
 * XML root and child tags. GetXmlForRow is the per-row hook the base grid calls when it builds
 * XML, and ProcessCmdKey adds a paste that fills many rows at once.
 */
using System.Windows.Forms;
using TELTATRO.AppKit;
using System.Xml;
using TELTATRO.XmlKit;


namespace TELTATRO.IndexingSynonymEditorKit
{
	public class DirectionalDataGridView : CustomDataGridView
	{
		public DirectionalDataGridView ()
			: base ()
		{
		}

		public void Init()
		{
			SyncXml = true;
			SyncXmlRoot = "Directional";
			SyncXmlChild = "DirectionalSynonym";
			AllowUserToDeleteRows = true;
     		AllowUserToResizeColumns = true;
			AllowUserToAddRows = true;
			BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			AllowUserToResizeRows = false;
			MultiSelect = true;
			RowHeadersVisible = true;
			BackgroundColor = System.Drawing.Color.White;
			GridColor = System.Drawing.Color.DarkGray;

			SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = true;

			Columns.Clear();

			AddStandardTextColumn("From", StringLookup.Get(5, "Word"), false, null);
			AddStandardTextColumn("To", StringLookup.Get(6, "Synonym"), false, null);
			DataGridViewCheckBoxColumn chk = AddStandardCheckboxColumn("Stem", StringLookup.Get(2, "Stem"), false, null);
			chk.AutoSizeMode =  DataGridViewAutoSizeColumnMode.AllCells;
			// The template value and the DefaultValuesNeeded handler below work together so that
			// every new row starts with Stem checked.
			chk.CellTemplate.Value = true;
			DefaultValuesNeeded += delegate (object sender, DataGridViewRowEventArgs e) { e.Row.Cells["Stem"].Value = true; };
			AddFillerColumn();

		}

		protected override XmlNode GetXmlForRow(DataGridViewRow row, XmlNode parent, string nodetag)
		{
			
			// A row missing either word yields null, so half-filled rows and the empty new-row
			// placeholder produce no element.
			if (string.IsNullOrEmpty((string)row.Cells["From"].Value) || string.IsNullOrEmpty((string)row.Cells["To"].Value))
			{
				return null;
			}

			XmlNode n = XmlNodeWrapper.AddChild(parent, nodetag, false, null);

			
			// Each grid column, the filler included, becomes an attribute named after the column
			// and holding the cell's raw value.
			foreach (DataGridViewColumn c in Columns)
			{
				XmlNodeWrapper.SetAttribute(n,c.Name, row.Cells[c.Name].Value);
			}

			return n;
		}

		


		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl+V is taken over only when no cell editor is open; the text goes into the current
			// cell's word column (To or else From) of each selected row. Returning true keeps the
			// base grid from handling the key again.
			if (keyData == (Keys.V | Keys.Control) && this.EditingControl == null)
			{
				string s = (string)Pasteboard.Shared.GetData("text");
				// Example: if the current cell is in the Stem column, the paste goes into From.
				string column = (CurrentCell != null && CurrentCell.OwningColumn.Name == "To") ? "To" : "From";
				foreach (DataGridViewRow r in SelectedRows)
				{
					r.Cells[column].Value = s;
				}

				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		
	}
}
