/*
 * A modal dialog for choosing a date filter: either a custom range with optional From and To ends,
 * or a named preset picked from a list. Callers set the Initial properties before the dialog is
 * shown, and OnDialogInit reads them to set the radio buttons, pickers and preset selection. While
 * the dialog is open, OnUpdateUI enables only the controls of the chosen mode and shows a text
 * label in place of a picker whose checkbox is cleared. After it closes, FilterEnabled,
 * DateFilterPreset, FromDateTime and ToDateTime read the controls directly, and a preset is turned
 * into concrete bounds through DateFilterDialogItemList.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;

using TELTATRO.XmlKit;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.GridViewEditorKit;

using Drawing = System.Drawing;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
  public partial class DateFilterDialog : TELTATRO.AppKit.Dialog
  {
    /// <summary>
    /// The designer assigns this format to both pickers, and OnUpdateUI puts it back whenever a
    /// picker's checkbox is set again.
    /// </summary>
    const string mDateTimeFormat = "MMMM dd, yyyy - h:mm:ss tt";

    public DateFilterDialog()
      : base()
    {
      this.InitializeComponent();
      this.HelpSystemCSHID = "Date_Filter_Dialog";
    }

    public override void InitLocalizedStrings()
    {
      base.InitLocalizedStrings();

      mOK.Text            = TELTATRO.AppKit.SharedStrings.DialogOK;
      mCancel.Text        = TELTATRO.AppKit.SharedStrings.DialogCancel;
      mRange.Text         = S.Get(22, "Range:");
      mPreset.Text        = S.Get(23, "Preset:");
      label1.Text         = S.Get(34, "From:");
      label2.Text         = S.Get(53, "To:");
      mEnabled.Text       = S.Get(62, "Enable filter");
      groupBox1.Text      = S.Get(81, "Filter Settings");
      this.Text           = S.Get(82, "Date Filter");
    }

    #region Members

    /// <summary>
    /// OnDialogInit reads this value: Custom selects range mode, and any other value is selected in
    /// the preset list.
    /// </summary>
    DateFilterPreset mInitialDateFilterPreset;

    public DateFilterPreset InitialDateFilterPreset
    {
      get { return mInitialDateFilterPreset; }
      set { mInitialDateFilterPreset = value; }
    }

    /// <summary>
    /// This value and mInitialToDateTime are used only when InitialDateFilterPreset is Custom; a
    /// null value leaves the matching picker unchecked.
    /// </summary>
    DateTime? mInitialFromDateTime = null;

    public DateTime? InitialFromDateTime
    {
      get { return mInitialFromDateTime; }
      set { mInitialFromDateTime = value; }
    }

    DateTime? mInitialToDateTime = null;

    public DateTime? InitialToDateTime
    {
      get { return mInitialToDateTime; }
      set { mInitialToDateTime = value; }
    }

    public bool FilterEnabled
    {
      get { return mEnabled.Checked; }
      set { mEnabled.Checked = value; }
    }

    public DateFilterPreset DateFilterPreset
    {
      // Range mode always reports Custom, so the preset list selection only counts when the Preset
      // radio is checked.
      get
      {
        if (mRange.Checked) return TELTATRO.FeedbackExplorerGridViewEditorKit.DateFilterPreset.Custom;
        else                return (DateFilterPreset) GetControl(mPresetList);
      }
    }

    public DateTime? FromDateTime
    {
      get
      {
        // The result stays null if neither mode radio is checked. In range mode, a cleared picker
        // checkbox also gives null. In preset mode, the start is computed from the selected
        // preset.
        DateTime? fromDateTime = null;
        if (mRange.Checked)
        {
          if (mFromDateTime.Checked) fromDateTime = mFromDateTime.Value;
          else                       fromDateTime = null;
        }
        else if (mPreset.Checked)
        {
          DateFilterPreset preset = (DateFilterPreset) GetControl(mPresetList);
          fromDateTime = DateFilterDialogItemList.GetFromFromPreset(preset);
        }

        return fromDateTime;
      }
    }

    public DateTime? ToDateTime
    {
      get
      {
        // This mirrors FromDateTime for the end of the range, using the To picker and
        // GetToFromPreset.
        DateTime? toDateTime = null;
        if (mRange.Checked)
        {
          if (mToDateTime.Checked) toDateTime = mToDateTime.Value;
          else                     toDateTime = null;
        }
        else if (mPreset.Checked)
        {
          DateFilterPreset preset = (DateFilterPreset) GetControl(mPresetList);
          toDateTime = DateFilterDialogItemList.GetToFromPreset(preset);
        }

        return toDateTime;
      }
    }

    #endregion
    
    protected override void OnDialogInit(EventArgs e)
    {
      base.OnDialogInit(e);

      // Defaults are set first so every control has a known state before the initial values
      // override them.
      mRange.Checked      = true;
      mFromDateTime.Checked = false;
      mToDateTime.Checked   = false;

      // The list must be filled before SetControl can select an entry in it. Today is preselected
      // so the preset list has a selection even when the dialog opens in range mode.
      AddList(mPresetList, new DateFilterDialogItemList(false, false), true);
      SetControl(mPresetList, TELTATRO.FeedbackExplorerGridViewEditorKit.DateFilterPreset.Today);

      // A Custom preset restores the range mode. Each picker is checked and set only when its
      // initial value exists, so a null end stays unchecked.
      if (InitialDateFilterPreset == TELTATRO.FeedbackExplorerGridViewEditorKit.DateFilterPreset.Custom)
      {
        mRange.Checked = true;
        if (InitialFromDateTime.HasValue)
        {
          mFromDateTime.Checked = true;
          SetControl(mFromDateTime, InitialFromDateTime);
        }
        if (InitialToDateTime.HasValue)
        {
          mToDateTime.Checked = true;
          SetControl(mToDateTime, InitialToDateTime);
        }
      }
      else
      {
        mPreset.Checked = true;
        SetControl(mPresetList, InitialDateFilterPreset);
      }
    }

    protected override bool OnControlClicked(Control c)
    {
      return base.OnControlClicked(c);
    }

    protected override void OnDialogVisible(EventArgs e)
    {
      base.OnDialogVisible(e);
    }

    protected override void OnValidateInput(CancelEventArgs e)
    {
      base.OnValidateInput(e);
    }

    protected override void OnUpdateUI(Control c)
    {
      // set string for unused fromDateTime and toDateTime fields
      groupBox1.Enabled         = this.FilterEnabled;
      // An unchecked picker gets a quoted custom format, which DateTimePicker shows as literal
      // text instead of a date.
      if (mFromDateTime.Checked)  mFromDateTime.CustomFormat = mDateTimeFormat;
      else                        mFromDateTime.CustomFormat = String.Format("'{0}'", S.Get(20, "The beginning of time"));
      if (mToDateTime.Checked)    mToDateTime.CustomFormat   = mDateTimeFormat;
      else                        mToDateTime.CustomFormat   = String.Format("'{0}'", S.Get(21, "Now"));

      // enable from/to fields and preset list
      label1.Enabled            = mRange.Checked;
      label2.Enabled            = mRange.Checked;
      mFromDateTime.Enabled     = mRange.Checked;
      mToDateTime.Enabled       = mRange.Checked;

      mPresetList.Enabled       = mPreset.Checked;

      base.OnUpdateUI(c);
    }
  }
}
