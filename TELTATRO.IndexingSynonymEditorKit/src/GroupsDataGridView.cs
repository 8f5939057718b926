/*
 * Edits synonym groups, one row per group, where the Group cell holds lines of words joined by
 * '='. GetXml and LoadXml are overridden to convert between that text and a Groups element. That
 * element holds SynonymGroup children, each with a Stem attribute and one Word child per word.
 * Init builds the columns and must run before loading. mInLoad, a counter from the base grid, is
 * raised during column setup and during loading. Ctrl+V pastes clipboard text into every selected
 * row.
 */
using System.Windows.Forms;
using TELTATRO.AppKit;
using System.Xml;
using TELTATRO.XmlKit;
using TELTATRO.CoreKit;

namespace TELTATRO.IndexingSynonymEditorKit
{
	public class GroupsDataGridView : CustomDataGridView
	{
		public GroupsDataGridView ()
			: base ()
		{
		}

		public void Init()
		{
			SyncXml = true;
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

			// Held above zero while the columns are rebuilt, matching the guard used in LoadXml.
			mInLoad++;

			Columns.Clear();
			AddStandardTextColumn("Group", StringLookup.Get(1, "Group"), false, null);
			DataGridViewCheckBoxColumn chk = AddStandardCheckboxColumn("Stem", StringLookup.Get(2, "Stem"), false, null);
			chk.AutoSizeMode =  DataGridViewAutoSizeColumnMode.AllCells;
			
			AddFillerColumn();

			mInLoad--;
		}

		/// <summary>
		/// Skips the new-row placeholder and rows with empty text. A row's text is split into lines,
		/// then each line on '=', and each non-empty word becomes a Word element.
		/// </summary>
		public override XmlNode GetXml()
		{
			XmlNodeCreator node = new XmlNodeCreator("Groups");

			foreach (DataGridViewRow r in Rows)
			{
				if (!r.IsNewRow)
				{
					string val = null;
					if (r.Cells["Group"].Value != null)
					{
						val = r.Cells["Group"].Value.ToString();
					}

					if (!string.IsNullOrEmpty(val))
					{
						XmlNode n2 = XmlNodeWrapper.AddChild(node.Node, "SynonymGroup", false, null);

						// Stem is written once per group from the row's checkbox, before any
						// words.
						XmlNodeWrapper.SetAttribute(n2, "Stem", r.Cells["Stem"].Value);
						StringList groupList = new StringList(Value.GetStringValue(val, ""), StringList.LineBreak, false);
						foreach(string sgroup in groupList)
						{	
							// Leading and trailing '=' are trimmed first, so a line like
							// "=car=auto=" does not start or end with an empty piece; any empty
							// pieces left, as from "a==b", are skipped by the check below.
							StringList group = new StringList(sgroup.Trim('='), '=', false);
							foreach(string g in group)
							{
								if (!string.IsNullOrEmpty(g))
								{
									XmlNodeWrapper.AddChild(n2, "Word", false, null).InnerText = g;
								}
							}
						}
					}
				}
			}

			return node.Node;
		}

		public override void LoadXml(string xml)
		{
			try
			{
				// Raised inside the try so that the finally lowers it again on every exit,
				// including the early return and exceptions.
				mInLoad++;
				// The input is wrapped in a temporary root so that the first parsed element can be
				// read as a child node.
				XmlNodeCreator node = new XmlNodeCreator("temp");
				if (xml != null)
				{
					node.AppendInnerXml(xml);
				}

				if (node.Node.ChildNodes.Count == 0)
				{
					// With null or empty input the existing rows are left untouched rather than
					// cleared.
					return;
				}

				XmlNode n = node.Node.ChildNodes[0];

				// Only the first top-level element is read; each of its SynonymGroup children
				// becomes a row, and other children are ignored.
				Rows.Clear();

				foreach (XmlNode n2 in n.ChildNodes)
				{
					if (n2.Name == "SynonymGroup")
					{
						int i = Rows.Add();
						DataGridViewRow r = Rows[i];

						StringList groups = new StringList("", '=', false);

						foreach (XmlNode n3 in n2.ChildNodes)
						{
							if (n3.Name == "Word")
							{
								groups.Add(n3.InnerText);
							}
						}

						r.Cells["Group"].Value = groups.ToString();
						// A missing Stem attribute loads as unchecked.
						r.Cells["Stem"].Value = XmlNodeWrapper.GetAttributeBool(n2, "Stem", false);
					}
				}
			}
			finally
			{
				mInLoad--;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Taken over only when no cell editor is open; otherwise the base grid handles Ctrl+V
			// inside the editor.
			if (keyData == (Keys.V | Keys.Control) && this.EditingControl == null)
			{
				string s = (string)Pasteboard.Shared.GetData("text");
				foreach (DataGridViewRow r in SelectedRows)
				{
					// Replaces the whole Group text of each selected row with the clipboard text.
					r.Cells["Group"].Value = s;
				}

				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}
	}
}
