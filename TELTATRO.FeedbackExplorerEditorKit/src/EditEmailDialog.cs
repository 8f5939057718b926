/*
 * Lets the user edit the subject and markup body of the email row selected in an
 * EmailDataGridView, checking the body against the option definitions stored on that row.
 * OnDialogInit copies the row's Subject and Body cells into the text boxes, reads the option items
 * from the row's Tag XmlNode, and builds a menu of insert, reset and resolve commands. Every later
 * change to either text box runs ValidateEmailBody, which refills the issues grid. OnUpdateUI
 * enables OK only while that grid holds the single "No issues" row, and OnAcceptInput writes both
 * texts back to the row. View must be set before the dialog initializes, or none of this loading
 * happens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.XmlKit;

namespace TELTATRO.FeedbackExplorerEditorKit
{
  public class EditEmailDialog : Dialog
  {
    /// <summary>
    /// Kinds of result ValidateEmailBody reports. Each value is stored in the Issue cell's Tag,
    /// where OnUpdateUI and OnMiscResolveIssuesCommand read it back; None marks the lone success
    /// row.
    /// </summary>
    public enum EmailIssue
    {
      None,
      MissingItem,
      MissingTagForItem,
      InvalidTagForItem,
      MissingParentTagForItem,
      MissingParentIDForItem,
      InvalidParentTagForItem,
      InvalidParentIDForItem,
      InvalidXml
    }

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox mSubject;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.RichTextBox mBody;
    private System.Windows.Forms.Button mOk;
    private System.Windows.Forms.Button mCancel;
    private System.Windows.Forms.Label label3;
    private EmailIssuesDataGridView mIssuesGrid;
    /// <summary>
    /// Grid whose first selected row supplies the Subject, Body, ID and option XML, and receives
    /// the edited texts on OK.
    /// </summary>
    private EmailDataGridView mView;
    /// <summary>
    /// True only while OnDialogInit fills the text boxes, so the text-change validation is skipped
    /// until the options are loaded.
    /// </summary>
    private bool mInLoad;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }



    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.label1 = new System.Windows.Forms.Label();
            this.mSubject = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.mBody = new System.Windows.Forms.RichTextBox();
            this.mOk = new System.Windows.Forms.Button();
            this.mCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.mIssuesGrid = new TELTATRO.FeedbackExplorerEditorKit.EmailIssuesDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.mIssuesGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Subject";
            // 
            // mSubject
            // 
            this.mSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSubject.Location = new System.Drawing.Point(15, 50);
            this.mSubject.Name = "mSubject";
            this.mSubject.Size = new System.Drawing.Size(547, 22);
            this.mSubject.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Body";
            // 
            // mBody
            // 
            this.mBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mBody.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mBody.Location = new System.Drawing.Point(15, 99);
            this.mBody.Name = "mBody";
            this.mBody.Size = new System.Drawing.Size(547, 265);
            this.mBody.TabIndex = 3;
            this.mBody.Text = "";
            // 
            // mOk
            // 
            this.mOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOk.Location = new System.Drawing.Point(380, 501);
            this.mOk.Name = "mOk";
            this.mOk.Size = new System.Drawing.Size(88, 31);
            this.mOk.TabIndex = 6;
            this.mOk.Text = "OK";
            this.mOk.UseVisualStyleBackColor = true;
            // 
            // mCancel
            // 
            this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancel.Location = new System.Drawing.Point(474, 501);
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size(88, 31);
            this.mCancel.TabIndex = 7;
            this.mCancel.Text = "Cancel";
            this.mCancel.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 373);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Issues";
            // 
            // mIssuesGrid
            // 
            this.mIssuesGrid.AllowUserToAddRows = false;
            this.mIssuesGrid.AllowUserToDeleteRows = false;
            this.mIssuesGrid.AllowUserToResizeRows = false;
            this.mIssuesGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mIssuesGrid.AutoCommitCheckBoxes = false;
            this.mIssuesGrid.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
            this.mIssuesGrid.AutoSaveSettings = true;
            this.mIssuesGrid.AutoSelectOnRightClick = true;
            this.mIssuesGrid.BackgroundColor = System.Drawing.Color.White;
            this.mIssuesGrid.BorderColor = System.Drawing.Color.DarkGray;
            this.mIssuesGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mIssuesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mIssuesGrid.DisplayRowIndeces = false;
            this.mIssuesGrid.FindAndReplaceStartCell = null;
            this.mIssuesGrid.HandleClipboardCommands = true;
            this.mIssuesGrid.ListValueColumn = null;
            this.mIssuesGrid.Location = new System.Drawing.Point(15, 393);
            this.mIssuesGrid.Name = "mIssuesGrid";
            this.mIssuesGrid.NextFindAndReplaceable = null;
            this.mIssuesGrid.ReadOnly = true;
            this.mIssuesGrid.RemoveRowsOnDelete = false;
            this.mIssuesGrid.RemoveSelectedRowsOnDelete = false;
            this.mIssuesGrid.RowHeadersVisible = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Far;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.mIssuesGrid.RowIndexFormat = stringFormat1;
            this.mIssuesGrid.RowIndexFormatRightMargin = 5;
            this.mIssuesGrid.SaveColumnOrder = true;
            this.mIssuesGrid.SaveUniqueColumnOrder = true;
            this.mIssuesGrid.ShowColumnHeaderContextMenu = false;
            this.mIssuesGrid.Size = new System.Drawing.Size(547, 92);
            this.mIssuesGrid.SupportsFind = false;
            this.mIssuesGrid.SupportsReplace = false;
            this.mIssuesGrid.SyncXml = false;
            this.mIssuesGrid.SyncXmlChild = "Node";
            this.mIssuesGrid.SyncXmlFromChildValues = false;
            this.mIssuesGrid.SyncXmlRoot = "Root";
            this.mIssuesGrid.TabIndex = 5;
            this.mIssuesGrid.UpdateSelectedCheckBoxesInBulk = false;
            this.mIssuesGrid.WithinInit = false;
            // 
            // EditEmailDialog
            // 
            this.AcceptButton = this.mOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.mCancel;
            this.ClientSize = new System.Drawing.Size(574, 544);
            this.Controls.Add(this.mIssuesGrid);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mCancel);
            this.Controls.Add(this.mOk);
            this.Controls.Add(this.mBody);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mSubject);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(522, 577);
            this.Name = "EditEmailDialog";
            this.Text = "Customize Email Message";
            ((System.ComponentModel.ISupportInitialize)(this.mIssuesGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion

    public EmailDataGridView View
    {
      get { return mView; }
      set { mView = value; }
    }

    #region Fields

    /// <summary>
    /// Options are split by their type attribute: exactly "body" goes to mBodyOptions and anything
    /// else goes to mSubjectOptions.
    /// </summary>
    List<LiveHelpCommonKit.EmailConfigOption> mSubjectOptions = new List<LiveHelpCommonKit.EmailConfigOption>();
    List<LiveHelpCommonKit.EmailConfigOption> mBodyOptions = new List<LiveHelpCommonKit.EmailConfigOption>();
    /// <summary>
    /// Maps each menu title ("Add " plus the option name) to its option, so a command can find its
    /// option by MenuTitle. Two options with the same trimmed name would make Add throw.
    /// </summary>
    Dictionary<string, LiveHelpCommonKit.EmailConfigOption> mMap = new Dictionary<string, LiveHelpCommonKit.EmailConfigOption>();
    MenuStrip mMenu;
    /// <summary>
    /// Column positions are -1 until LoadIssuesColumns runs; CreateIssueRow and OnUpdateUI depend
    /// on them.
    /// </summary>
    int mIssueIndex = -1;
    int mDescriptionIndex = -1;
    #endregion

    #region Constructor
    public EditEmailDialog()
    {
      InitializeComponent();

      // The menu strip starts empty and is filled in OnDialogInit once View is known. The columns
      // must exist before any issue row is created.
      BuildMenu();
      LoadIssuesColumns();

      // Clearing AcceptButton while the body has focus keeps Enter from activating OK as the user
      // types markup; LostFocus restores it.
      mBody.GotFocus += new System.EventHandler(mBody_GotFocus);
      mBody.LostFocus += new System.EventHandler(mBody_LostFocus);

      HelpSystemCSHID = "Customize_Email_Message_Dialog";
    }
    #endregion

    void mBody_GotFocus(object sender, EventArgs e)
    {
      AcceptButton = null;
    }

    void mBody_LostFocus(object sender, EventArgs e)
    {
      AcceptButton = mOk;
    }

    void BuildMenu()
    {
      mMenu = new MenuStrip();
      mMenu.ShowItemToolTips = true;
      mMenu.AllowItemReorder = false;
      mMenu.CanOverflow = true;
      mMenu.Dock = DockStyle.Top;
      this.Controls.Add(mMenu);
    }

    /// <summary>
    /// Builds the two read-only columns and records their indices. Issue sizes to its contents and
    /// Description fills the remaining width.
    /// </summary>
    void LoadIssuesColumns()
    {
      mIssuesGrid.Columns.Clear();
      this.mIssuesGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      DataGridViewTextBoxColumn tbc = mIssuesGrid.AddStandardTextColumn("Issue", "Issue");
      tbc.Width = 125;
      tbc.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      mIssueIndex = tbc.Index;

      tbc = mIssuesGrid.AddStandardTextColumn("Description", "Description");
      tbc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      mDescriptionIndex = tbc.Index;
    }

    /// <summary>
    /// Each child of the first "Items" descendant becomes one option, with missing attributes
    /// defaulting to empty text, type "body" and not required. For example, an item with
    /// type="subject" lands in mSubjectOptions, while an item with no type lands in mBodyOptions.
    /// </summary>
    void LoadEmailOptions(XmlNode mainNode)
    {
      foreach (XmlNode node in XmlNodeWrapper.LookupDecendant(mainNode, "Items").ChildNodes)
      {
        string name = XmlNodeWrapper.GetAttributeString(node, "name", string.Empty);
        string tag = XmlNodeWrapper.GetAttributeString(node, "tag", string.Empty);
        string attribute = XmlNodeWrapper.GetAttributeString(node, "attribute", string.Empty);
        string parentTag = XmlNodeWrapper.GetAttributeString(node, "parenttag", string.Empty);
        string parentid = XmlNodeWrapper.GetAttributeString(node, "parentid", string.Empty);
        string defaultText = XmlNodeWrapper.GetAttributeString(node, "defaultText", string.Empty);
        string type = XmlNodeWrapper.GetAttributeString(node, "type", "body");
        bool required = XmlNodeWrapper.GetAttributeBool(node, "required", false);

        LiveHelpCommonKit.EmailConfigOption option = new LiveHelpCommonKit.EmailConfigOption(name, tag, attribute, parentTag,
          parentid, defaultText, type, required);

        if (type == "body")
        {
          mBodyOptions.Add(option);
        }
        else
        {
          mSubjectOptions.Add(option);
        }
      }
    }

    /// <summary>
    /// Parses the current body as XML and picks a parent: the first ParentTag element whose id
    /// equals ParentID, otherwise a new ParentTag element, otherwise the first div or the body
    /// element. It appends the item there and writes the whole document back. Any failure, such as
    /// unparseable markup, is reported and leaves the body text unchanged.
    /// </summary>
    void AddBodyOption(LiveHelpCommonKit.EmailConfigOption option)
    {
      try
      {
        XmlDocument doc = new XmlDocument();
        // Whitespace is kept so rewriting the body through OuterXml does not reflow the user's
        // markup.
        doc.PreserveWhitespace = true;
        doc.InnerXml = mBody.Text;

        // Find the parent (we did validation for this during initialization, so don't need to again)
        XmlNode parentNode = null;
        XmlNodeList list;

        if (!string.IsNullOrEmpty(option.ParentTag))
        {
          list = XmlNodeWrapper.LookupDescendantsWithAttribute(doc.DocumentElement, option.ParentTag, "id", option.ParentID);
          if (list.Count > 0)
          {
            parentNode = list[0];
          }
        }

        if (parentNode == null)
        {

          // Find a div element
          XmlNode main = null;
          XmlNodeList divList = XmlNodeWrapper.LookupDecendants(doc.DocumentElement, "div");
          if (divList.Count == 0)
          {
            main = XmlNodeWrapper.LookupDecendant(doc.DocumentElement, "body");
          }
          else
          {
            main = divList[0];
          }

          // When a configured parent is absent, a new parent carrying the required id is created
          // so the inserted item passes ValidateEmailBody's parent checks.
          if (!string.IsNullOrEmpty(option.ParentTag))
          {
            parentNode = XmlDocumentWrapper.CreateElement(doc, option.ParentTag);
            XmlNodeWrapper.SetAttribute(parentNode, "id", option.ParentID);
            main.AppendChild(parentNode);
          }
          else
          {
            parentNode = main;
          }
        }

        string valueString = string.Empty;

        // make node and add
        if (!string.IsNullOrEmpty(option.Tag))
        {
          XmlNodeCreator creator = new XmlNodeCreator(option.Tag);
          if (!string.IsNullOrEmpty(option.Attribute))
          {
            creator.SetAttribute(option.Attribute, option.Name);
          }

          if (!string.IsNullOrEmpty(option.DefaultText))
          {
            creator.Node.InnerText = option.DefaultText;
          }
          valueString = "\n" + creator.Node.OuterXml + "\n";
        }
        else
        {
          valueString = string.Format("{0} \n", option.Name);
        }

        // Appending through InnerXml re-parses the parent's content, so valueString is inserted as
        // markup, not as escaped text.
        parentNode.InnerXml = parentNode.InnerXml + valueString;
        // Assigning the text raises the text-change path, which revalidates the body.
        mBody.Text = doc.OuterXml;
      }
      catch (Exception e)
      {
        UA.ReportException(string.Format("Unable to add option to configured email: \n {0}", e.ToString()));
      }
    }

    /// <summary>
    /// Builds one issue row against the grid's columns. The option is kept in the row's Tag for the
    /// resolve command to re-add, and the row is green for None and red for any real issue.
    /// </summary>
    DataGridViewRow CreateIssueRow(EmailIssue issue, string description, LiveHelpCommonKit.EmailConfigOption option)
    {
      DataGridViewRow result = new DataGridViewRow();
      result.CreateCells(mIssuesGrid);

      result.Cells[mIssueIndex].Value = GetIssueString(issue);
      result.Cells[mIssueIndex].Tag = issue;
      result.Cells[mDescriptionIndex].Value = description;
      result.Tag = option;

      Color clr;
      if (issue == EmailIssue.None)
      {
        clr = Color.LimeGreen;
      }
      else
      {
        clr = Color.Red;
      }

      foreach (DataGridViewCell cell in result.Cells)
      {
        cell.Style.ForeColor = clr;
      }

      return result;
    }

    /// <summary>
    /// Turns an issue into its grid label; a value without a case gets an empty label.
    /// </summary>
    string GetIssueString(EmailIssue issue)
    {
      switch (issue)
      {
        case EmailIssue.InvalidParentTagForItem:
          return "Invalid Parent Tag";
        case EmailIssue.InvalidParentIDForItem:
          return "Invalid Parent ID";
        case EmailIssue.InvalidTagForItem:
          return "Invalid Tag";
        case EmailIssue.InvalidXml:
          return "Invalid markup";
        case EmailIssue.MissingItem:
          return "Missing";
        case EmailIssue.MissingParentTagForItem:
          return "Missing Parent Tag";
        case EmailIssue.MissingTagForItem:
          return "Missing Tag";
        case EmailIssue.MissingParentIDForItem:
          return "Missing Parent ID";
        case EmailIssue.None:
          return "No issues";
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Rebuilds the issues grid from the body text. Unparseable markup gives one InvalidXml row and
    /// skips the option checks; otherwise only required body options are checked, and subject
    /// options are never checked here.
    /// </summary>
    void ValidateEmailBody()
    {
      if (mInLoad == true)
      {
        return;
      }
      mIssuesGrid.Rows.Clear();

      List<DataGridViewRow> rows = new List<DataGridViewRow>();

      XmlDocument doc = new XmlDocument();
      try
      {
        doc.InnerXml = mBody.Text;
      }
      catch (Exception err)
      {
        // A null option marks this row as having nothing to add back.
        rows.Add(CreateIssueRow(EmailIssue.InvalidXml, String.Format("{0} \n\n {1}", "The markup for this email can not be parsed. Please fix all the markup errors before continuing.", err.Message), null));
        doc = null;
      }

      if (doc != null)
      {

        // Find the body node
        XmlNode body = XmlNodeWrapper.LookupDecendant(doc.DocumentElement, "body");

        // Loop through options 
        foreach (LiveHelpCommonKit.EmailConfigOption option in mBodyOptions)
        {
          if (option.Required == false)
          {
            continue;
          }

          // Presence is a plain substring test on the raw text, so the name counts as present
          // anywhere, even outside the expected tag.
          if (mBody.Text.Contains(option.Name) == false)
          {
            // Missing
            rows.Add(CreateIssueRow(EmailIssue.MissingItem, String.Format("The value '{0}' is required.", option.Name), option));
            continue;
          }
          else if (!string.IsNullOrEmpty(option.Tag))
          {

            // Search for tag
            XmlNodeList list = XmlNodeWrapper.LookupDescendantsWithAttribute(body, option.Tag, option.Attribute, option.Name);

            XmlNode correctNode = null;
            if (list.Count == 0)
            {
              rows.Add(CreateIssueRow(EmailIssue.MissingTagForItem, String.Format("Unable to find the '{0}' tag with the '{1}' value of {2}", option.Tag, option.Attribute, option.Name), option));
            }
            else
            {
              correctNode = list[0];
            }

            // Example: with ParentTag "div" and ParentID "a", a match under a p reports
            // InvalidParentTag, one under a div without an id reports MissingParentID, and one
            // under div id="b" reports InvalidParentID.
            if ((correctNode != null) && (!string.IsNullOrEmpty(option.ParentTag)))
            {

              // See if valid parent
              if (correctNode.ParentNode != null)
              {
                string id = string.Empty;
                if (correctNode.ParentNode.LocalName != option.ParentTag)
                {
                  rows.Add(CreateIssueRow(EmailIssue.InvalidParentTagForItem, String.Format("The value '{0}' is required to be a child of a '{1}' tag.", option.Name, option.ParentTag), option));
                }
                else if ((id = XmlNodeWrapper.GetAttributeString(correctNode.ParentNode, "id", "missing")) != option.ParentID)
                {
                  if (id == "missing")
                  {
                    rows.Add(CreateIssueRow(EmailIssue.MissingParentIDForItem, String.Format("The value id '{0}' is the required id attribute for the parent tag of '{1}'", option.ParentID, option.Name), option));
                  }
                  else
                  {
                    rows.Add(CreateIssueRow(EmailIssue.InvalidParentIDForItem, String.Format("The value id '{0}' is the required id attribute for the parent tag of '{1}'", option.ParentID, option.Name), option));
                  }
                }
              }
              else
              {
                rows.Add(CreateIssueRow(EmailIssue.MissingParentTagForItem, String.Format("The value '{0}' is required to be a child of a '{1}' tag.", option.Name, option.ParentTag), option));
              }
            }
          }
        } // for each option
      }

      // With no problems, the grid holds exactly one None row; OnUpdateUI and the resolve command
      // test for this single-row state.
      if (rows.Count == 0)
      {
        rows.Add(CreateIssueRow(EmailIssue.None, String.Empty, null));
      }

      mIssuesGrid.Rows.AddRange(rows.ToArray());
      mIssuesGrid.ClearSelection();

    }


    #region Overrides
    /// <summary>
    /// Writes the edited texts back to the same first selected row they were read from in
    /// OnDialogInit.
    /// </summary>
    protected override void OnAcceptInput(System.EventArgs e)
    {
      base.OnAcceptInput(e);

      if (mView != null)
      {
        mView.SelectedRows[0].Cells["Subject"].Value = mSubject.Text;
        mView.SelectedRows[0].Cells["Body"].Value = mBody.Text;
      }
    }

    /// <summary>
    /// Each handler below is called twice: with cc.InUpdate set, it only sets cc.Enabled; otherwise
    /// it performs the action.
    /// </summary>
    public override bool OnCommand(CommandContext cc)
    {
      if (cc.Command is MenuEmailTextCommand)
      {
        return OnMenuEmailTextCommand(cc);
      }
      else if (cc.Command is EditEmailTextCommand)
      {
        return OnEditEmailTextCommand(cc);
      }
      else if (cc.Command is EditResetEmailTextCommand)
      {
        return OnEditResetEmailTextCommand(cc);
      }
      else if (cc.Command is MiscResolveIssuesCommand)
      {
        return OnMiscResolveIssuesCommand(cc);
      }
      else
      {
        return base.OnCommand(cc);
      }
    }

    /// <summary>
    /// Everything here depends on View being set; without it the texts, options and menu stay empty
    /// and the issues grid gets no rows.
    /// </summary>
    protected override void OnDialogInit(System.EventArgs e)
    {
      base.OnDialogInit(e);

      if (mView != null)
      {
        mInLoad = true;

        mSubject.Text = mView.SelectedRows[0].Cells["Subject"].Value as string;
        mBody.Text = mView.SelectedRows[0].Cells["Body"].Value as string;

        LoadEmailOptions(mView.SelectedRows[0].Tag as XmlNode);

        // Create menu
        // 1. Copy Subject option
        if (mSubjectOptions.Count > 0)
        {
          // Titles strip leading and trailing pipes, so an option named "|UserName|" becomes "Add
          // UserName", which is also its mMap key.
          ToolStripMenuItem toolTitle = new MenuEmailTextCommand("Subject Options").AddTo(this, mMenu);
          foreach (LiveHelpCommonKit.EmailConfigOption option in mSubjectOptions)
          {
            string title = string.Format("{0} {1}", "Add", option.Name.Trim('|'));
            new EditEmailTextCommand(title).AddTo(this, toolTitle);
            mMap.Add(title, option);
          }
        }
        // The separator is added even when there are no subject options.
        Command.AddSeparatorTo(mMenu);

        // 2. Copy Body option
        if (mBodyOptions.Count > 0)
        {
          ToolStripMenuItem toolTitle = new MenuEmailTextCommand("Body Options").AddTo(this, mMenu);
          foreach (LiveHelpCommonKit.EmailConfigOption option in mBodyOptions)
          {
            string title = string.Format("{0} {1}", "Add", option.Name.Trim('|'));
            new EditEmailTextCommand(title).AddTo(this, toolTitle);
            mMap.Add(title, option);
          }
        }
        Command.AddSeparatorTo(mMenu);

        // 3. reset subject and reset body
        ToolStripMenuItem toolReset = new MenuEmailTextCommand("Options").AddTo(this, mMenu);
        new EditResetEmailTextCommand().AddTo(this, toolReset);
        new MiscResolveIssuesCommand().AddTo(this, toolReset);

        Command.InjectAccessKeys(mMenu.Items);
        // The flag must be cleared before the explicit call, or ValidateEmailBody would return at
        // once and the grid would stay empty.
        mInLoad = false;
        ValidateEmailBody();
      }
    }

    /// <summary>
    /// A subject or body that is empty or only whitespace blocks closing with a warning and skips
    /// the base validation.
    /// </summary>
    protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
    {
      if (String.IsNullOrEmpty(mSubject.Text.Trim()))
      {
        UA.ReportWarning("The subject line must contain text.");
        e.Cancel = true;
        return;
      }

      if (String.IsNullOrEmpty(mBody.Text.Trim()))
      {
        UA.ReportWarning("The email body must contain text.");
        e.Cancel = true;
        return;
      }

      base.OnValidateInput(e);
    }

    /// <summary>
    /// A subject change also revalidates, although only the body is checked.
    /// </summary>
    protected override void OnTextChanged(Control c)
    {
      if ((c == mSubject) || (c == mBody))
      {
        ValidateEmailBody();
      }

      base.OnTextChanged(c);
    }

    protected override void OnUpdateUI(Control c)
    {
      base.OnUpdateUI(c);

      // RowCount is tested first so an empty grid disables OK without indexing a row.
      mOk.Enabled = ((mIssuesGrid.RowCount == 1) && ((EmailIssue)mIssuesGrid.Rows[0].Cells[mIssueIndex].Tag == EmailIssue.None));
    }
    #endregion

    #region Command processing
    /// <summary>
    /// Menu headers are always enabled and do nothing when clicked.
    /// </summary>
    bool OnMenuEmailTextCommand(CommandContext cc)
    {
      if (cc.InUpdate)
      {
        cc.Enabled = true;
        return true;
      }

      // No action
      return true;
    }

    /// <summary>
    /// Finds the option by menu title. The item is enabled only while its name is absent from the
    /// target text, which keeps the same value from being added twice. Running it adds a body
    /// option as markup, or appends a space and the name to the subject.
    /// </summary>
    bool OnEditEmailTextCommand(CommandContext cc)
    {
      LiveHelpCommonKit.EmailConfigOption option;
      mMap.TryGetValue(cc.Command.MenuTitle, out option);

      if (cc.InUpdate)
      {
        if (option != null)
        {
          if (option.OptionsType == "body")
          {
            cc.Enabled = !mBody.Text.Contains(option.Name);
          }
          else
          {
            cc.Enabled = !mSubject.Text.Contains(option.Name);
          }
        }
        else
        {
          cc.Enabled = false;
        }
        return true;
      }

      // Do the work
      if (option != null)
      {
        if (option.OptionsType == "body")
        {
          AddBodyOption(option);
        }
        else
        {
          mSubject.Text += string.Format(" {0}", option.Name);
        }
      }

      return true;
    }

    /// <summary>
    /// The row's ID cell must hold an integer that selects one notification kind. It loads that
    /// kind's default subject and body. An ID matching no case clears both boxes, and
    /// OnValidateInput will then reject them.
    /// </summary>
    bool OnEditResetEmailTextCommand(CommandContext cc)
    {
      if (cc.InUpdate)
      {
        cc.Enabled = true;
        return true;
      }

      // Get ID of item
      int id = int.Parse(mView.SelectedRows[0].Cells["ID"].Value.ToString());

      string defaultBody = string.Empty;
      string defaultSubject = string.Empty;

      switch ((LiveHelpCommonKit.EmailNotification)id)
      {
        case LiveHelpCommonKit.EmailNotification.smCommentAddedToTopic:
          defaultBody = LiveHelpCommonKit.EmailNotifications.smCommentAddedToTopicNotification;
          defaultSubject = LiveHelpCommonKit.EmailNotifications.smCommentAddedToTopicSubject;
          break;
        case LiveHelpCommonKit.EmailNotification.smCommentReply:
          defaultBody = LiveHelpCommonKit.EmailNotifications.smCommentReplyNotification;
          defaultSubject = LiveHelpCommonKit.EmailNotifications.smCommentReplySubject;
          break;
        case LiveHelpCommonKit.EmailNotification.smNewComment:
          defaultBody = LiveHelpCommonKit.EmailNotifications.smNewCommentNotification;
          defaultSubject = LiveHelpCommonKit.EmailNotifications.smNewCommentSubject;
          break;
        case LiveHelpCommonKit.EmailNotification.smRegistrationEmail:
          defaultBody = LiveHelpCommonKit.EmailNotifications.smRegistrationEmail;
          defaultSubject = LiveHelpCommonKit.EmailNotifications.smRegistrationEmailSubject;
          break;
        case LiveHelpCommonKit.EmailNotification.smSameHelpSystem:
          defaultBody = LiveHelpCommonKit.EmailNotifications.smSameHelpSystemNotification;
          defaultSubject = LiveHelpCommonKit.EmailNotifications.smSameHelpSystemSubject;
          break;
      }
      mSubject.Text = defaultSubject;
      mBody.Text = defaultBody;

      return true;
    }

    /// <summary>
    /// Enabled whenever the grid shows anything other than the lone None row. A single InvalidXml
    /// row triggers markup repair; any other rows have their options inserted again.
    /// </summary>
    bool OnMiscResolveIssuesCommand(CommandContext cc)
    {
      if (cc.InUpdate)
      {
        cc.Enabled = (((mIssuesGrid.RowCount == 1) && ((EmailIssue)mIssuesGrid.Rows[0].Cells[mIssueIndex].Tag == EmailIssue.None)) == false);
        return true;
      }

      if ((mIssuesGrid.RowCount == 1) && ((EmailIssue)mIssuesGrid.Rows[0].Cells[mIssueIndex].Tag == EmailIssue.InvalidXml))
      {

        // Try to fix markup

        // Create doc
        Url temp = Url.GenerateTemporary("html");
        FileSystem.Shared.TryWriteToDisk(mBody.Text, temp);

        // Evaluate
        TELTATRO.HtmlMarkupValidatorKit.MarkupValidator validator = new TELTATRO.HtmlMarkupValidatorKit.MarkupValidator();
        validator.FixFileInPlace(temp);

        string content = FileSystem.Shared.ReadStringFromDisk(temp);
        System.IO.File.Delete(temp.ToFileSystemPath());

        mBody.Text = content;
      }
      else
      {
        // Add all errors - as missing
        foreach (DataGridViewRow row in new System.Collections.ArrayList(mIssuesGrid.Rows))
        {
          AddBodyOption((LiveHelpCommonKit.EmailConfigOption)row.Tag);
        }
      }

      return true;
    }
    #endregion
  }
}
