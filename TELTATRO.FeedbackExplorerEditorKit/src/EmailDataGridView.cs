/*
 * A data grid of email rows that can be saved to and loaded from XML. Image columns round-trip as
 * "true"/"false" attributes taken from the cell Tag, and other columns round-trip as their cell
 * Value. The context menu is built anew each time it is read and offers a single
 * email-notification edit command.
 */
using TELTATRO.AppKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.XmlKit;
using System.Windows.Forms;
using System.Xml;

namespace TELTATRO.FeedbackExplorerEditorKit
{
	public class EmailDataGridView : CustomDataGridView
	{
		/// <summary>
		/// Each read calls CreateContextMenuStrip, so a value passed to the setter reaches only the
		/// base property and is not what the getter returns.
		/// </summary>
		public override ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return CreateContextMenuStrip();
			}
			set
			{
				base.ContextMenuStrip = value;
			}
		}

		#region Construction
		public EmailDataGridView()
			: base()
		{
		}
		#endregion

		#region Command Stuff
		protected ContextMenuStrip CreateContextMenuStrip()
		{
			ContextMenuStrip strip = Command.NewContextMenuStrip(this);

			new EditModifyEmailNotificationCommand().AddTo(this, strip);

			return strip;
		}

		/// <summary>
		/// Adds one child element named nodetag and gives it one attribute per column, named after
		/// the column. For example, an image cell whose Tag is true writes "true", while a null Tag
		/// writes "false".
		/// </summary>
		protected override XmlNode GetXmlForRow(DataGridViewRow row, XmlNode parent, string nodetag)
		{
			XmlNode node = XmlNodeWrapper.AddChild(parent, nodetag);

			foreach (DataGridViewColumn column in Columns)
			{
				if (column is DataGridViewImageColumn)
				{
					if (row.Cells[column.Name].Tag != null)
					{
						XmlNodeWrapper.SetAttribute(node, column.Name, ((bool)row.Cells[column.Name].Tag) ? "true" : "false");
					}
					else
					{
						XmlNodeWrapper.SetAttribute(node, column.Name, "false");
					}
				}
				else
				{
					XmlNodeWrapper.SetAttribute(node, column.Name, row.Cells[column.Name].Value);
				}
			}

			return node;
		}

		/// <summary>
		/// mInLoad is raised on entry and lowered on every exit path. Only the first child of the
		/// parsed fragment is examined, and it must be named SyncXmlRoot. Otherwise the method
		/// returns before Rows.Clear, and the existing rows survive.
		/// </summary>
		public override void LoadXml(string xml)
		{
			mInLoad++;

			XmlNodeCreator creator = new XmlNodeCreator("temp");
			if (xml != null)
			{
				creator.AppendInnerXml(xml);
			}

			if (creator.Node.ChildNodes.Count == 0)
			{
				mInLoad--;
				return;
			}

			XmlNode wrapper = creator.Node.ChildNodes[0];

			if (wrapper.Name != SyncXmlRoot)
			{
				mInLoad--;
				return;
			}

			Rows.Clear();

			foreach (XmlNode node in wrapper.ChildNodes)
			{
				// Children with any other name are skipped without adding a row.
				if (node.Name != SyncXmlChild)
					continue;

				int index = Rows.Add();
				DataGridViewRow row = Rows[index];

				LoadRowXml(row, node);
				// Keeps the source node on the row after its cells are loaded.
				row.Tag = node;
			}

			mInLoad--;
		}

		public override void LoadRowXml(DataGridViewRow row, XmlNode node)
		{
			base.LoadRowXml(row, node);
		}
		#endregion
	}
}
