/*
 * Shows administrators in a grid: a text column for the email address, six read-only image columns
 * for notification flags, and a filler column. Rows go to and from XML. LoadXml finds the root
 * node and adds one row per matching child, and LoadRowXml fills each row. For each image cell,
 * the parsed bool goes in Tag and the matching set or unset image goes in Value. GetXmlForRow
 * writes those Tags back as "true" or "false" attributes. Init builds the columns that both XML
 * paths walk, and a nested mInLoad counter brackets each bulk change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

namespace TELTATRO.FeedbackExplorerEditorKit
{
    public class UserDataGridView : AppKit.CustomDataGridView
    {
        /// <summary>
        /// Image list from the shared manager; it holds both the set and the unset image for the
        /// flag cells.
        /// </summary>
        private ImageList mImageList;
        /// <summary>
        /// Index of the set image, taken as the first entry of the loaded list.
        /// </summary>
        private int mAssignedIndex;
        /// <summary>
        /// Index of the unset image, as returned when it is appended to the list.
        /// </summary>
        private int mUnassignedIndex;

        public Image AssignedImage
        {
            get
            {
                return mImageList.Images[mAssignedIndex];
            }
        }

        public Image UnassignedImage
        {
            get
            {
                return mImageList.Images[mUnassignedIndex];
            }
        }

        #region ContextMenu

        /// <summary>
        /// Each read builds a new menu through CreateContextMenuStrip. An assigned menu is stored
        /// on the base property, which this getter does not read.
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

        #endregion

        public UserDataGridView()
        {
            mImageList = ExternalImageManager.Shared.GetImageList(new Url("resources:Images/UserManager/OptionSet.bmp"));
            mAssignedIndex = 0;
            // AddToImageList appends the unset bitmap to mImageList and returns its position, so
            // both images come from one list.
            mUnassignedIndex = ApplicationResources.AddToImageList(new Url("resources:Images/UserManager/OptionUnset.bmp"), mImageList);
        }

        /// <summary>
        /// Turns off row resizing and clipboard command handling, then builds the columns that the
        /// XML methods depend on.
        /// </summary>
        public void Init()
        {
            AllowUserToResizeRows = false;
            HandleClipboardCommands = false;

            LoadColumns();
        }

        #region ContextMenu

        protected ContextMenuStrip CreateContextMenuStrip()
        {
            // Items go in order: refresh, a separator, then create, delete and modify
            // administrator commands.
            ContextMenuStrip menustrip = Command.NewContextMenuStrip(this);

            new ViewRefreshCommand().AddTo(this, menustrip);

            Command.AddSeparatorTo(menustrip);

            new EditCreateAdministratorCommand().AddTo(this, menustrip);
            new EditDeleteAdministratorCommand().AddTo(this, menustrip);
            new EditModifyAdministratorCommand().AddTo(this, menustrip);
            return menustrip;
        }
#endregion

        #region Grid Column Initialization

        void LoadColumns()
        {
            // The counter goes up before Columns.Clear and down after the filler is added, so the
            // rebuild counts as one load. Clearing first lets a repeated call start over rather
            // than duplicate columns.
            mInLoad++;
            Columns.Clear();

            DataGridViewTextBoxColumn column;

            // LoadRowXml gives the cells of the column named EmailAddress their own text as
            // tooltip; every other column gets an Enabled or Disabled tooltip.
            column = AddStandardTextColumn("EmailAddress", "Admin");
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;            

            // No Search Results
            DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
            // Each image column's Name doubles as the XML attribute name read and written for that
            // flag. The six blocks differ only in header and name.
            imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            imageColumn.HeaderText = "No Search Results";
            imageColumn.Name = "NotifySearchNoResultsEnabled";
            imageColumn.ReadOnly = true;
            imageColumn.Resizable = DataGridViewTriState.True;
            imageColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            Columns.Add(imageColumn);

            //Topic Rated
            imageColumn = new DataGridViewImageColumn();
            imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            imageColumn.HeaderText = "Topic Rated";
            imageColumn.Name = "NotifyTopicRatedEnabled";
            imageColumn.ReadOnly = true;
            imageColumn.Resizable = DataGridViewTriState.True;
            imageColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            Columns.Add(imageColumn);

            // CSH Call Made
            imageColumn = new DataGridViewImageColumn();
            imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            imageColumn.HeaderText = "CSH Call Made";
            imageColumn.Name = "NotifyCshCallEnabled";
            imageColumn.ReadOnly = true;
            imageColumn.Resizable = DataGridViewTriState.True;
            imageColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            Columns.Add(imageColumn);

            // Comment Submitted
            imageColumn = new DataGridViewImageColumn();
            imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            imageColumn.HeaderText = "Comment Submitted";
            imageColumn.Name = "NotifyCommentSubmittedEnabled";
            imageColumn.ReadOnly = true;
            imageColumn.Resizable = DataGridViewTriState.True;
            imageColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            Columns.Add(imageColumn);

            // Comment Status Changed
            imageColumn = new DataGridViewImageColumn();
            imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            imageColumn.HeaderText = "Comment Status Changed";
            imageColumn.Name = "NotifyCommentStatusChangedEnabled";
            imageColumn.ReadOnly = true;
            imageColumn.Resizable = DataGridViewTriState.True;
            imageColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            Columns.Add(imageColumn);

            // Manifest
            imageColumn = new DataGridViewImageColumn();
            imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            imageColumn.HeaderText = "Subscribed to Manifest";
            imageColumn.Name = "NotifyManifest";
            imageColumn.ReadOnly = true;
            imageColumn.Resizable = DataGridViewTriState.True;
            imageColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            Columns.Add(imageColumn);

            // LoadRowXml skips any column named Filler when reading attributes.
            AddFillerColumn();

            mInLoad--;
        }
#endregion

        #region Xml

        protected override XmlNode GetXmlForRow(DataGridViewRow row, XmlNode parent, string nodetag)
        {
            // Adds one child node per row under parent, with one attribute per column, including
            // non-image columns such as any filler.
            XmlNode node = XmlNodeWrapper.AddChild(parent, nodetag);
            foreach (DataGridViewColumn column in Columns)
            {
                if (column is DataGridViewImageColumn)
                {
                    // A null Tag, as on a row never loaded from XML, is written as "false".
                    if (row.Cells[column.Name].Tag != null)
                    {
                        XmlNodeWrapper.SetAttribute(node, column.Name, (bool)row.Cells[column.Name].Tag ? "true" : "false");
                    }
                    else
                    {
                        XmlNodeWrapper.SetAttribute(node, column.Name, "false");
                    }
                }
                else
                {
                    // Text columns write the raw cell Value rather than the Tag.
                    XmlNodeWrapper.SetAttribute(node, column.Name, row.Cells[column.Name].Value);
                }
            }
            return node;
        }

        public override void LoadXml(string xml)
        {            
            // The input is appended inside a temporary node so that it can be read by its
            // children. Null or empty input leaves no child, and the method returns with the
            // existing rows untouched.
            mInLoad++;
            XmlNodeCreator temp = new XmlNodeCreator("temp");
            if (xml != null)
            {
                temp.AppendInnerXml(xml);
            }
            if (temp.Node.ChildNodes.Count == 0)
            {
                // Each early return lowers the counter too, keeping it balanced with the increment
                // above.
                mInLoad--;
                return;
            }

            XmlNode node = temp.Node.ChildNodes[0];

            // Only the first child is read; if its name is not SyncXmlRoot, the grid keeps its
            // current rows.
            if (node.Name != SyncXmlRoot)
            {
                mInLoad--;
                return;
            }

            // Rows are cleared only after the root has been checked.
            Rows.Clear();
            int rowindex;
            DataGridViewRow row;
            foreach (XmlNode child in node.ChildNodes)
            {
                // Child nodes not named SyncXmlChild are skipped, so they add no rows.
                if (child.Name != SyncXmlChild) continue;

                rowindex = Rows.Add();
                row = Rows[rowindex];

                LoadRowXml(row, child);
            }

            mInLoad--;
        }

        public override void LoadRowXml(System.Windows.Forms.DataGridViewRow row, System.Xml.XmlNode node)
        {
            object attributeValue;
            foreach (DataGridViewColumn column in Columns)
            {
                if (column.Name == "Filler") continue;
                // The attribute is fetched as the column's value type and then handled as text or
                // as a flag.
                attributeValue = XmlNodeWrapper.GetAttributeOfType(column.ValueType, node, column.Name);
                        
                if(column is DataGridViewImageColumn)
                {
                    bool value = false;
                    // TryParse accepts only true or false text, ignoring case. For example, "True"
                    // gives the set image, while "yes" or "1" leaves value false and shows the
                    // unset image.
                    bool.TryParse(attributeValue.ToString(), out value);
                    row.Cells[column.Name].Tag = value;
                    row.Cells[column.Name].Value = value ? mImageList.Images[mAssignedIndex]
                                                         : mImageList.Images[mUnassignedIndex];
                }
                else
                {
                    // Text cells get Tag false so that the Enabled or Disabled tooltip cast below
                    // has a bool to read.
                    row.Cells[column.Name].Tag = false;
                    row.Cells[column.Name].Value = attributeValue;
                }

                if (column.Name == "EmailAddress")
                {
                    // The tooltip is null when the cell value is not a string.
                    row.Cells[column.Name].ToolTipText = row.Cells[column.Name].Value as string;
                }
                else
                {
                    // Image cells show Enabled when their flag is true. A text column other than
                    // EmailAddress always shows Disabled, since its Tag was set to false.
                    row.Cells[column.Name].ToolTipText = (bool)row.Cells[column.Name].Tag ? "Enabled" : "Disabled";
                }
            }
        }


#endregion

        #region Keyboard

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Releasing F4 with exactly one selected row routes the modify-administrator command
            // and skips the base handling. Any other key, or any other selection count, falls
            // through to the base.
            if (e.KeyCode == Keys.F4 && this.SelectedRows.Count == 1)
            {
                CommandRouter.TryInvoke(this, this, new EditModifyAdministratorCommand());
                return;
            }
            base.OnKeyUp(e);
        }
#endregion

    }
}
