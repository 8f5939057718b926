/*
 * Builds a daily, weekly or monthly StartableTrigger from a WinForms dialog, or loads an existing
 * one so it can be edited. A caller may set EditTrigger before showing the dialog. OnDialogInit
 * fills the month, date, week and weekday lists and, when editing, selects the matching frequency
 * and ticks the trigger's items. OnUpdateUI shows the panel for the chosen frequency and enables
 * OK only when the selection is complete. OnValidateInput rejects dates 30 and 31 that fit none of
 * the chosen months, and OnClosing builds Trigger from the property getters. Each getter reads the
 * controls and also overwrites a cached field, and OnDialogInit ticks items from those fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using TELTATRO.AppKit;
using TELTATRO.ControlsKit;


namespace TELTATRO.TaskSchedulerKit
{
	/// <summary>
	/// GetControl, SetControl, AddList, PreviewMode, UA and the overridden hooks are not declared
	/// in this class, so they come from the base type.
	/// </summary>
	public class TaskDialog
		: Dialog
	{
		#region Private Members

		/// <summary>
		/// Written by the DaysOfWeek getter and read by OnDialogInit to tick the weekly checkboxes.
		/// It stays None until that getter runs.
		/// </summary>
		DaysOfTheWeek				mDays = DaysOfTheWeek.None;
		/// <summary>
		/// Holds the same cache for the monthly weekday list. MonthDaysOfWeek writes it and
		/// OnDialogInit reads it.
		/// </summary>
		DaysOfTheWeek				mMonthDays = DaysOfTheWeek.None;
		/// <summary>
		/// The Months getter writes this cache, and it is None whenever Monthly was not the chosen
		/// frequency at the time of the read.
		/// </summary>
		MonthsOfTheYear				mMonthsOfYear = MonthsOfTheYear.None;
		/// <summary>
		/// Stays null until the DaysOfMonth getter or OnDialogInit creates it. OnDialogInit calls
		/// Contains on it to decide which of the 31 dates start ticked.
		/// </summary>
		List<int>					mDates = null;
		/// <summary>
		/// 0 means no stored week, and OnDialogInit only reselects a week when this is nonzero.
		/// </summary>
		WhichWeek					mWeek = 0;
		MonthsOfTheYear				mThirtyDayMonths;
		MonthsOfTheYear				mThirtyOneDayMonths;

		/// <summary>
		/// Only OnDialogInit reads this, so it must be set before the dialog initialises for it to
		/// have any effect.
		/// </summary>
		StartableTrigger			mEditTrigger = null;
		/// <summary>
		/// Only OnClosing writes this field from inside the class. The public setter lets callers
		/// overwrite it.
		/// </summary>
		StartableTrigger			mTrigger = null;

		#endregion

		#region Public Properties

		/// <summary>
		/// Set this before showing the dialog to edit an existing trigger instead of creating one.
		/// </summary>
		public StartableTrigger EditTrigger
		{
			get { return mEditTrigger; }
			set { mEditTrigger = value; }
		}
		/// <summary>
		/// This holds the trigger built from the dialog after the OK button closes it, and null
		/// after any other close or for Once.
		/// </summary>
		public StartableTrigger Trigger
		{
			get { return mTrigger; }
			set { mTrigger = value; }
		}
		/// <summary>
		/// The three radio buttons in mSettings carry the Tags Days, Weeks and Months, and
		/// OnDialogInit passes those same strings to SetControl. No button maps to Once, so Once is
		/// reached only through the null case.
		/// </summary>
		public FrequencyUnits RunFrequency
		{
			get
			{
				object		oResult = GetControl(mSettings);

				// The group's value must be the name of a FrequencyUnits member, since Enum.Parse
				// throws otherwise. With nothing selected, this is Once.
				return (oResult == null) ? FrequencyUnits.Once :
					(FrequencyUnits)Enum.Parse(
						typeof(FrequencyUnits),
						oResult.ToString()
						);
			}
		}
		public DaysOfTheWeek DaysOfWeek
		{
			get
			{
				// Each read rebuilds the field from the checkboxes, so OnDialogInit re-checks the
				// last selection that was read.
				mDays = DaysOfTheWeek.None;

				if (mSunday.Checked)
					mDays |= DaysOfTheWeek.Sunday;
				if (mMonday.Checked)
					mDays |= DaysOfTheWeek.Monday;
				if (mTuesday.Checked)
					mDays |= DaysOfTheWeek.Tuesday;
				if (mWednesday.Checked)
					mDays |= DaysOfTheWeek.Wednesday;
				if (mThursday.Checked)
					mDays |= DaysOfTheWeek.Thursday;
				if (mFriday.Checked)
					mDays |= DaysOfTheWeek.Friday;
				if (mSaturday.Checked)
					mDays |= DaysOfTheWeek.Saturday;
				return (mDays);
			}
		}
		/// <summary>
		/// The foreach casts each key to DaysOfTheWeek, and the AddItem calls in OnDialogInit key
		/// the items that way. Unlike Months, this getter does not check the frequency.
		/// </summary>
		public DaysOfTheWeek MonthDaysOfWeek
		{
			get
			{
				mMonthDays = DaysOfTheWeek.None;

				foreach (DaysOfTheWeek dow in mDaysOfWeek.SelectedItems.Keys)
					mMonthDays |= dow;

				return (mMonthDays);
			}
		}
		public MonthsOfTheYear Months
		{
			get
			{
				mMonthsOfYear = MonthsOfTheYear.None;

				// This is empty unless Monthly is chosen, so the OK rule and the date check both
				// see no months in the daily and weekly modes.
				if (RunFrequency == FrequencyUnits.Months)
					foreach (MonthsOfTheYear moty in mMonths.SelectedItems.Keys)
						mMonthsOfYear |= moty;

				return (mMonthsOfYear);
			}
		}
		/// <summary>
		/// Each read returns a new list and replaces mDates, so a later OnDialogInit ticks these
		/// same dates. The order follows the enumeration of SelectedItems.Keys, and OnClosing
		/// passes that order to MonthlyTrigger unchanged.
		/// </summary>
		public List<int> DaysOfMonth
		{
			get
			{
				mDates = new List<int>();

				if (RunFrequency == FrequencyUnits.Months)
					foreach (int day in mDaysOfMonth.SelectedItems.Keys)
						mDates.Add(day);

				return (mDates);
			}
		}
		public WhichWeek WeekOfMonth
		{
			get
			{
				object		oResult = GetControl(mWeekOfMonth);

				// This is 0 when no week is chosen. Otherwise it unboxes the selected WhichWeek
				// item.
				return (oResult == null) ? 0 : (WhichWeek)oResult;
			}
		}

		#endregion

		#region Public Methods

		public TaskDialog()
		{
			InitializeComponent();

			// OnDialogInit replaces this with the edit help ID when EditTrigger is set.
			HelpSystemCSHID = "New_Task_Dialog";

			// These sets are used only by the date check in OnValidateInput. February is in
			// neither set.
			mThirtyDayMonths = (MonthsOfTheYear.April | MonthsOfTheYear.June |
				MonthsOfTheYear.September | MonthsOfTheYear.November);
			mThirtyOneDayMonths = (
				MonthsOfTheYear.January | MonthsOfTheYear.March |
				MonthsOfTheYear.May | MonthsOfTheYear.July | MonthsOfTheYear.August |
				MonthsOfTheYear.October | MonthsOfTheYear.December
				);

			// This overrides the Left alignment that InitializeComponent gives mDaysOfMonth.
			mDaysOfMonth.CheckBoxAlignment = DropDownCheckBoxes.BoxAlignment.Right;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// This fills the lists from the cached fields and then applies EditTrigger. In PreviewMode
		/// the lists stay empty, but the EditTrigger branch still runs against them.
		/// </summary>
		protected override void OnDialogInit(EventArgs e)
		{
			DailyTrigger		dt = null;
			WeeklyTrigger		wt = null;
			MonthlyTrigger		mt = null;
			MonthlyDOWTrigger	mdt = null;

			if (PreviewMode == false)
			{
				mSunday.Checked = ((mDays & DaysOfTheWeek.Sunday) !=
					DaysOfTheWeek.None);
				mMonday.Checked = ((mDays & DaysOfTheWeek.Monday) !=
					DaysOfTheWeek.None);
				mTuesday.Checked = ((mDays & DaysOfTheWeek.Tuesday) !=
					DaysOfTheWeek.None);
				mWednesday.Checked = ((mDays & DaysOfTheWeek.Wednesday) !=
					DaysOfTheWeek.None);
				mThursday.Checked = ((mDays & DaysOfTheWeek.Thursday) !=
					DaysOfTheWeek.None);
				mFriday.Checked = ((mDays & DaysOfTheWeek.Friday) !=
					DaysOfTheWeek.None);
				mSaturday.Checked = ((mDays & DaysOfTheWeek.Saturday) !=
					DaysOfTheWeek.None);

				// Add the items to the dropdownlist
				mMonths.AddSelectAllItem(S.Get(6, "<Select all months>"), false);
				mMonths.AddItem(S.Get(7, "January"), MonthsOfTheYear.January, ((mMonthsOfYear & MonthsOfTheYear.January) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(8, "February"), MonthsOfTheYear.February, ((mMonthsOfYear & MonthsOfTheYear.February) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(9, "March"), MonthsOfTheYear.March, ((mMonthsOfYear & MonthsOfTheYear.March) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(10, "April"), MonthsOfTheYear.April, ((mMonthsOfYear & MonthsOfTheYear.April) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(11, "May"), MonthsOfTheYear.May, ((mMonthsOfYear & MonthsOfTheYear.May) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(12, "June"), MonthsOfTheYear.June, ((mMonthsOfYear & MonthsOfTheYear.June) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(13, "July"), MonthsOfTheYear.July, ((mMonthsOfYear & MonthsOfTheYear.July) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(14, "August"), MonthsOfTheYear.August, ((mMonthsOfYear & MonthsOfTheYear.August) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(15, "September"), MonthsOfTheYear.September, ((mMonthsOfYear & MonthsOfTheYear.September) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(16, "October"), MonthsOfTheYear.October, ((mMonthsOfYear & MonthsOfTheYear.October) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(17, "November"), MonthsOfTheYear.November, ((mMonthsOfYear & MonthsOfTheYear.November) !=
					MonthsOfTheYear.None));
				mMonths.AddItem(S.Get(18, "December"), MonthsOfTheYear.December, ((mMonthsOfYear & MonthsOfTheYear.December) !=
					MonthsOfTheYear.None));

				// On the first init no DaysOfMonth read has happened yet, so the list is created
				// empty and no date starts ticked.
				if (mDates == null)
					mDates = new List<int>();

				// All 31 dates are offered whatever the months are. OnValidateInput rejects dates
				// that fall in none of the chosen months.
				for (int i = 1; i <= 31; i++)
				{
					// Each item is keyed by the boxed int i. SetItemChecked(day, true) in the
					// MonthlyTrigger branch relies on that key.
					mDaysOfMonth.AddItem(i.ToString(), i, mDates.Contains(i));
				}
				// The 31 dates are laid out in seven columns.
				mDaysOfMonth.Columns = 7;

				// Which Week
				AddList(mWeekOfMonth, WhichWeek.FirstWeek, S.Get(19, "First"));
				AddList(mWeekOfMonth, WhichWeek.SecondWeek, S.Get(20, "Second"));
				AddList(mWeekOfMonth, WhichWeek.ThirdWeek, S.Get(21, "Third"));
				AddList(mWeekOfMonth, WhichWeek.FourthWeek, S.Get(22, "Fourth"));
				AddList(mWeekOfMonth, WhichWeek.LastWeek, S.Get(23, "Last"));
				// The week defaults to First and is then replaced by the stored week if one is
				// set.
				SetControl(mWeekOfMonth, WhichWeek.FirstWeek.ToString());

				if (mWeek != 0)
				{
					mWeekOfMonth.SelectedIndex = mWeekOfMonth.Items.IndexOf(mWeek);
				}

				// The select-all item starts unticked, whatever mMonthDays holds.
				mDaysOfWeek.AddSelectAllItem(S.Get(24, "<Select all days>"), false);
				mDaysOfWeek.AddItem(S.Get(25, "Sunday"), DaysOfTheWeek.Sunday, ((mMonthDays & DaysOfTheWeek.Sunday) !=
					DaysOfTheWeek.None));
				mDaysOfWeek.AddItem(S.Get(26, "Monday"), DaysOfTheWeek.Monday, ((mMonthDays & DaysOfTheWeek.Monday) !=
					DaysOfTheWeek.None));
				mDaysOfWeek.AddItem(S.Get(27, "Tuesday"), DaysOfTheWeek.Tuesday, ((mMonthDays & DaysOfTheWeek.Tuesday) !=
					DaysOfTheWeek.None));
				mDaysOfWeek.AddItem(S.Get(28, "Wednesday"), DaysOfTheWeek.Wednesday, ((mMonthDays & DaysOfTheWeek.Wednesday) !=
					DaysOfTheWeek.None));
				mDaysOfWeek.AddItem(S.Get(29, "Thursday"), DaysOfTheWeek.Thursday, ((mMonthDays & DaysOfTheWeek.Thursday) !=
					DaysOfTheWeek.None));
				mDaysOfWeek.AddItem(S.Get(30, "Friday"), DaysOfTheWeek.Friday, ((mMonthDays & DaysOfTheWeek.Friday) !=
					DaysOfTheWeek.None));
				mDaysOfWeek.AddItem(S.Get(31, "Saturday"), DaysOfTheWeek.Saturday, ((mMonthDays & DaysOfTheWeek.Saturday) !=
					DaysOfTheWeek.None));
			}

			// This runs after the lists are filled because SetItemChecked and BindFlags can only
			// tick items that already exist.
			if (mEditTrigger != null)
			{
				// We're Editing a Trigger not creating a new one.
				Text = "Edit Task";
				HelpSystemCSHID = "Edit_Task_Dialog";

				// Only one branch runs, and a trigger of any other type leaves the new-task
				// controls as they are, with only the title and help ID changed.
				if (mEditTrigger is DailyTrigger)
				{
					SetControl(mSettings, FrequencyUnits.Days.ToString());

					dt = mEditTrigger as DailyTrigger;
					// NumericUpDown throws if Value is outside its 1 to 10000 range, so a
					// DaysInterval of 0 would fail here.
					mRecurDays.Value = dt.DaysInterval;
				}
				else if (mEditTrigger is WeeklyTrigger)
				{
					SetControl(mSettings, FrequencyUnits.Weeks.ToString());

					wt = mEditTrigger as WeeklyTrigger;
					// The same 1 to 10000 spinner range applies to WeeksInterval.
					mRecurWeeks.Value = wt.WeeksInterval;

					mSunday.Checked = ((wt.WeekDays & DaysOfTheWeek.Sunday) !=
						DaysOfTheWeek.None);
					mMonday.Checked = ((wt.WeekDays & DaysOfTheWeek.Monday) !=
						DaysOfTheWeek.None);
					mTuesday.Checked = ((wt.WeekDays & DaysOfTheWeek.Tuesday) !=
						DaysOfTheWeek.None);
					mWednesday.Checked = ((wt.WeekDays & DaysOfTheWeek.Wednesday) !=
						DaysOfTheWeek.None);
					mThursday.Checked = ((wt.WeekDays & DaysOfTheWeek.Thursday) !=
						DaysOfTheWeek.None);
					mFriday.Checked = ((wt.WeekDays & DaysOfTheWeek.Friday) !=
						DaysOfTheWeek.None);
					mSaturday.Checked = ((wt.WeekDays & DaysOfTheWeek.Saturday) !=
						DaysOfTheWeek.None);
				}
				else if (mEditTrigger is MonthlyTrigger)
				{
					SetControl(mSettings, FrequencyUnits.Months.ToString());

					mt = mEditTrigger as MonthlyTrigger;

					// The MonthsOfTheYear value is passed as an int, so each month whose bits
					// overlap it is ticked and every other month is unticked.
					BindFlags(mMonths, typeof(MonthsOfTheYear), (int)mt.Months);

					// Date items are keyed by the int added in the 1 to 31 loop, so each trigger
					// day maps straight to its item.
					foreach (int day in mt.Days)
						mDaysOfMonth.SetItemChecked(day, true);
				}
				else if (mEditTrigger is MonthlyDOWTrigger)
				{
					SetControl(mSettings, FrequencyUnits.Months.ToString());

					mdt = mEditTrigger as MonthlyDOWTrigger;
					BindFlags(mMonths, typeof(MonthsOfTheYear),
						(int)mdt.Months);
					BindFlags(mDaysOfWeek, typeof(DaysOfTheWeek),
						(int)mdt.WeekDays);
					// Checking this radio button clears its sibling "Days:", which the designer
					// checks by default, so the weekday-of-week mode takes effect.
					mMonthSpecificWeeks.Checked = true;
					// The combo selection is matched by the string form of WhichWeeks, in the same
					// way that the frequency is set by name.
					SetControl(mWeekOfMonth, mdt.WhichWeeks.ToString());
				}
			}

			base.OnDialogInit(e);
		}
		protected override void OnUpdateUI(Control c)
		{
			// RunFrequency is read once, and the Months and DaysOfMonth getters called below read
			// it again themselves.
			FrequencyUnits		units = RunFrequency;

			// InitializeComponent places the three panels at the same location and size inside
			// mSettings, so exactly one of them shows for Days, Weeks or Months, and none shows
			// for Once.
			mDaily.Visible = (units == FrequencyUnits.Days);
			mWeekly.Visible = (units == FrequencyUnits.Weeks);
			mMonthly.Visible = (units == FrequencyUnits.Months);

			// The two radio buttons decide which monthly controls can be edited. The lists keep
			// their ticks while disabled.
			mDaysOfMonth.Enabled = mMonthSpecificDays.Checked;
			mWeekOfMonth.Enabled = mMonthSpecificWeeks.Checked;
			mDaysOfWeek.Enabled = mMonthSpecificWeeks.Checked;

			// OK needs Daily, or Weekly with at least one weekday, or Monthly with at least one
			// month plus either a weekday in weekday mode or a date in date mode.
			mOk.Enabled =
				(
					((units == FrequencyUnits.Days)) ||
					((units == FrequencyUnits.Weeks) &&
						(DaysOfWeek > 0)) ||
					((units == FrequencyUnits.Months) &&
						(Months > 0) &&
						((	// pick a selected day of week in a selected month and week
							(mMonthSpecificWeeks.Checked) &&
							(MonthDaysOfWeek > 0)
						) ||
						(	// Only selects days. months and days already selected
							(mMonthSpecificDays.Checked) &&
							DaysOfMonth.Count > 0)))
				);
			base.OnUpdateUI(c);
		}
		/// <summary>
		/// The base check runs first. This check still runs even if the base has already cancelled.
		/// </summary>
		protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidateInput(e);

			// In the weekday-of-week mode the chosen dates are ignored, so only the date mode is
			// checked.
			if (RunFrequency == FrequencyUnits.Months && mMonthSpecificDays.Checked)
			{
				// Day 30 needs at least one chosen month other than February, and day 31 needs a
				// 31-day month. For example, dates {31} with months {April, June} are rejected,
				// and dates {30} with only February are rejected. Days up to 29 are not checked
				// here.
				if (
						(DaysOfMonth.Contains(30) && (Months & (mThirtyDayMonths | mThirtyOneDayMonths)) == 0) ||
						(DaysOfMonth.Contains(31) && (Months & mThirtyOneDayMonths) == 0)
					)
				{
					UA.ReportException(S.Get(33, "You have selected a day that is not in any of the specified months. You must include at least one month that has all of the selected days."), Text);
					// Cancelling keeps the dialog open, so OnClosing does not build a trigger from
					// the rejected dates.
					e.Cancel = true;
				}
			}
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// A cancelled close leaves mTrigger as it was.
			if (e.Cancel == true)
				return;

			// This is cleared first so Cancel or Once leaves Trigger null. It is reached only when
			// no handler cancelled the close.
			mTrigger = null;

			// mOk's DialogResult is OK and mCancel's is Cancel, so only the OK button reaches this
			// switch.
			if (DialogResult == DialogResult.OK)
			{
				switch (RunFrequency)
				{
					case FrequencyUnits.Once:
						break;
					case FrequencyUnits.Days:
						// A new trigger starts at the current hour and minute. The spinners allow
						// at most 10000, which fits in a short.
						mTrigger = new DailyTrigger(
							(short)DateTime.Now.Hour,
							(short)DateTime.Now.Minute,
							(short)mRecurDays.Value
							);
						break;
					// DaysOfWeek reads the checkboxes now, so the trigger gets exactly the boxes
					// ticked at close.
					case FrequencyUnits.Weeks:
						mTrigger = new WeeklyTrigger(
							(short)DateTime.Now.Hour,
							(short)DateTime.Now.Minute,
							DaysOfWeek,
							(short)mRecurWeeks.Value
							);
						break;
					case FrequencyUnits.Months:
						// The radio buttons decide the branch. Dates are used whenever the
						// weekday-of-week mode is not chosen.
						if (mMonthSpecificWeeks.Checked)
						{
							mTrigger = new MonthlyDOWTrigger(
								(short)DateTime.Now.Hour,
								(short)DateTime.Now.Minute,
								MonthDaysOfWeek,
								WeekOfMonth,
								Months
								);
						}
						else
						{
							// The date array comes from DaysOfMonth, which is empty unless the
							// frequency is Months. OnUpdateUI only enables OK in this mode when at
							// least one date is ticked.
							mTrigger = new MonthlyTrigger(
								(short)DateTime.Now.Hour,
								(short)DateTime.Now.Minute,
								DaysOfMonth.ToArray(),
								Months
								);

						}

						break;
				}
			}
		}

		#endregion 

		#region Private Methods

		/// <summary>
		/// Whole days are tested before hours because 1440 is a multiple of 60. For example, 2880
		/// gives Days, 120 gives Hours, 90 gives Minutes, and 0 or less gives Minutes.
		/// </summary>
		private FrequencyUnits GetFrequencyUnits(int minutes)
		{
			return ((minutes <= 0) ? FrequencyUnits.Minutes :
				((minutes % 1440) == 0) ? FrequencyUnits.Days :
				((minutes % 60) == 0) ? FrequencyUnits.Hours :
				FrequencyUnits.Minutes
				);
		}
		/// <summary>
		/// This uses integer division, so Hours with 150 gives 2. Units other than Minutes, Hours
		/// and Days give -1.
		/// </summary>
		private int GetFrequency(FrequencyUnits units, int minutes)
		{
			return
				(units == FrequencyUnits.Minutes) ? minutes :
				(units == FrequencyUnits.Hours) ? minutes / 60 :
				(units == FrequencyUnits.Days) ? minutes / 1440 :
				-1;
		}
		/// <summary>
		/// For example, Hours with 3 gives 180. Units other than Minutes, Hours and Days give -1.
		/// </summary>
		private int GetMinutes(FrequencyUnits units, int frequency)
		{
			return
				(units == FrequencyUnits.Minutes) ? frequency :
				(units == FrequencyUnits.Hours) ? frequency * 60 :
				(units == FrequencyUnits.Days) ? frequency * 1440 :
				-1;
		}
		/// <summary>
		/// This ticks each member of the enum type whose bits overlap the value and unticks the
		/// rest. Items must be keyed by the enum values themselves.
		/// </summary>
		private void BindFlags(
			DropDownCheckBoxes control,
			Type type,
			int value
			)
		{
			// These hold the integer value of the current enum member and whether it is ticked.
			int		icurr;
			bool	bcurr;

			// Any member with a zero value is always unticked, and a value of 0 unticks every
			// item.
			foreach (object ecurr in Enum.GetValues(type))
			{
				// Convert.ToInt32 accepts a boxed enum of any integral underlying type.
				icurr = Convert.ToInt32(ecurr);
				bcurr = ((icurr & value) != 0);
				control.SetItemChecked(ecurr, bcurr);
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Disposes the designer container only when disposing is true and the container exists,
		/// then lets the base release the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components = null;
		protected Button mCancel;
		protected Button mOk;
		protected GroupBox mSettings;
		protected RadioButton radioButton7;
		protected RadioButton radioButton3;
		protected RadioButton radioButton2;
		protected Label label5;
		protected GroupBox mMonthly;
		protected DropDownCheckBoxes mDaysOfMonth;
		protected RadioButton mMonthSpecificWeeks;
		protected RadioButton mMonthSpecificDays;
		protected Label label10;
		protected GroupBox mWeekly;
		protected CheckBox mSaturday;
		protected CheckBox mFriday;
		protected CheckBox mThursday;
		protected CheckBox mWednesday;
		protected CheckBox mTuesday;
		protected CheckBox mMonday;
		protected CheckBox mSunday;
		protected NumericUpDown mRecurWeeks;
		protected Label label2;
		protected Label label9;
		protected GroupBox mDaily;
		protected NumericUpDown mRecurDays;
		protected Label mFrequencyUnitsValue;
		protected Label label4;
		protected DropDownCheckBoxes mMonths;
		protected DropDownCheckBoxes mDaysOfWeek;
		protected ComboBox mWeekOfMonth;

		/// <summary>
		/// Builds the controls and nests the three frequency panels and the radio buttons in
		/// mSettings. Both spinners are limited to 1 through 10000 and start at 1. The initial
		/// SelectedItems dictionaries of the three drop-down lists are loaded from the form's
		/// resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskDialog));
			this.mCancel = new System.Windows.Forms.Button();
			this.mOk = new System.Windows.Forms.Button();
			this.mSettings = new System.Windows.Forms.GroupBox();
			this.mMonthly = new System.Windows.Forms.GroupBox();
			this.mWeekOfMonth = new System.Windows.Forms.ComboBox();
			this.mDaysOfWeek = new TELTATRO.ControlsKit.DropDownCheckBoxes();
			this.mDaysOfMonth = new TELTATRO.ControlsKit.DropDownCheckBoxes();
			this.mMonths = new TELTATRO.ControlsKit.DropDownCheckBoxes();
			this.mMonthSpecificWeeks = new System.Windows.Forms.RadioButton();
			this.mMonthSpecificDays = new System.Windows.Forms.RadioButton();
			this.label10 = new System.Windows.Forms.Label();
			this.mWeekly = new System.Windows.Forms.GroupBox();
			this.mSaturday = new System.Windows.Forms.CheckBox();
			this.mFriday = new System.Windows.Forms.CheckBox();
			this.mThursday = new System.Windows.Forms.CheckBox();
			this.mWednesday = new System.Windows.Forms.CheckBox();
			this.mTuesday = new System.Windows.Forms.CheckBox();
			this.mMonday = new System.Windows.Forms.CheckBox();
			this.mSunday = new System.Windows.Forms.CheckBox();
			this.mRecurWeeks = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.mDaily = new System.Windows.Forms.GroupBox();
			this.mRecurDays = new System.Windows.Forms.NumericUpDown();
			this.mFrequencyUnitsValue = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.radioButton7 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.mSettings.SuspendLayout();
			this.mMonthly.SuspendLayout();
			this.mWeekly.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mRecurWeeks)).BeginInit();
			this.mDaily.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mRecurDays)).BeginInit();
			this.SuspendLayout();
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(511, 277);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(75, 23);
			this.mCancel.TabIndex = 2;
			this.mCancel.Text = "Cancel";
			this.mCancel.UseVisualStyleBackColor = true;
			// 
			// mOk
			// 
			this.mOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOk.Location = new System.Drawing.Point(430, 277);
			this.mOk.Name = "mOk";
			this.mOk.Size = new System.Drawing.Size(75, 23);
			this.mOk.TabIndex = 1;
			this.mOk.Text = "OK";
			this.mOk.UseVisualStyleBackColor = true;
			// 
			// mSettings
			// 
			this.mSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			            | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.mSettings.Controls.Add(this.mMonthly);
			this.mSettings.Controls.Add(this.mWeekly);
			this.mSettings.Controls.Add(this.mDaily);
			this.mSettings.Controls.Add(this.label5);
			this.mSettings.Controls.Add(this.radioButton7);
			this.mSettings.Controls.Add(this.radioButton3);
			this.mSettings.Controls.Add(this.radioButton2);
			this.mSettings.Location = new System.Drawing.Point(12, 12);
			this.mSettings.Name = "mSettings";
			this.mSettings.Size = new System.Drawing.Size(574, 250);
			this.mSettings.TabIndex = 0;
			this.mSettings.TabStop = false;
			this.mSettings.Text = "Settings";
			// 
			// mMonthly
			// 
			this.mMonthly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.mMonthly.Controls.Add(this.mWeekOfMonth);
			this.mMonthly.Controls.Add(this.mDaysOfWeek);
			this.mMonthly.Controls.Add(this.mDaysOfMonth);
			this.mMonthly.Controls.Add(this.mMonths);
			this.mMonthly.Controls.Add(this.mMonthSpecificWeeks);
			this.mMonthly.Controls.Add(this.mMonthSpecificDays);
			this.mMonthly.Controls.Add(this.label10);
			this.mMonthly.Location = new System.Drawing.Point(152, 18);
			this.mMonthly.Name = "mMonthly";
			this.mMonthly.Size = new System.Drawing.Size(400, 120);
			this.mMonthly.TabIndex = 11;
			this.mMonthly.TabStop = false;
			// 
			// mWeekOfMonth
			// 
			this.mWeekOfMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mWeekOfMonth.FormattingEnabled = true;
			this.mWeekOfMonth.Location = new System.Drawing.Point(99, 83);
			this.mWeekOfMonth.Name = "mWeekOfMonth";
			this.mWeekOfMonth.Size = new System.Drawing.Size(117, 21);
			this.mWeekOfMonth.TabIndex = 5;
			// 
			// mDaysOfWeek
			// 
			this.mDaysOfWeek.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.mDaysOfWeek.CheckBoxAlignment = TELTATRO.ControlsKit.DropDownCheckBoxes.BoxAlignment.Left;
			this.mDaysOfWeek.Columns = 1;
			this.mDaysOfWeek.Location = new System.Drawing.Point(221, 83);
			this.mDaysOfWeek.MaximumSize = new System.Drawing.Size(0, 20);
			this.mDaysOfWeek.MinimumSize = new System.Drawing.Size(40, 20);
			this.mDaysOfWeek.Name = "mDaysOfWeek";
			this.mDaysOfWeek.SelectedItems = ((System.Collections.Generic.Dictionary<object, string>) (resources.GetObject("mDaysOfWeek.SelectedItems")));
			this.mDaysOfWeek.Size = new System.Drawing.Size(159, 20);
			this.mDaysOfWeek.TabIndex = 6;
			// 
			// mDaysOfMonth
			// 
			this.mDaysOfMonth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.mDaysOfMonth.CheckBoxAlignment = TELTATRO.ControlsKit.DropDownCheckBoxes.BoxAlignment.Left;
			this.mDaysOfMonth.Columns = 1;
			this.mDaysOfMonth.Location = new System.Drawing.Point(99, 54);
			this.mDaysOfMonth.MaximumSize = new System.Drawing.Size(0, 20);
			this.mDaysOfMonth.MinimumSize = new System.Drawing.Size(40, 20);
			this.mDaysOfMonth.Name = "mDaysOfMonth";
			this.mDaysOfMonth.SelectedItems = ((System.Collections.Generic.Dictionary<object, string>) (resources.GetObject("mDaysOfMonth.SelectedItems")));
			this.mDaysOfMonth.Size = new System.Drawing.Size(281, 20);
			this.mDaysOfMonth.TabIndex = 4;
			// 
			// mMonths
			// 
			this.mMonths.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.mMonths.CheckBoxAlignment = TELTATRO.ControlsKit.DropDownCheckBoxes.BoxAlignment.Left;
			this.mMonths.Columns = 1;
			this.mMonths.Location = new System.Drawing.Point(99, 25);
			this.mMonths.MaximumSize = new System.Drawing.Size(0, 20);
			this.mMonths.MinimumSize = new System.Drawing.Size(40, 20);
			this.mMonths.Name = "mMonths";
			this.mMonths.SelectedItems = ((System.Collections.Generic.Dictionary<object, string>) (resources.GetObject("mMonths.SelectedItems")));
			this.mMonths.Size = new System.Drawing.Size(281, 20);
			this.mMonths.TabIndex = 1;
			// 
			// mMonthSpecificWeeks
			// 
			this.mMonthSpecificWeeks.AutoSize = true;
			this.mMonthSpecificWeeks.Location = new System.Drawing.Point(18, 85);
			this.mMonthSpecificWeeks.Name = "mMonthSpecificWeeks";
			this.mMonthSpecificWeeks.Size = new System.Drawing.Size(42, 17);
			this.mMonthSpecificWeeks.TabIndex = 3;
			this.mMonthSpecificWeeks.Tag = "";
			this.mMonthSpecificWeeks.Text = "On:";
			this.mMonthSpecificWeeks.UseVisualStyleBackColor = true;
			// 
			// mMonthSpecificDays
			// 
			this.mMonthSpecificDays.AutoSize = true;
			this.mMonthSpecificDays.Checked = true;
			this.mMonthSpecificDays.Location = new System.Drawing.Point(18, 56);
			this.mMonthSpecificDays.Name = "mMonthSpecificDays";
			this.mMonthSpecificDays.Size = new System.Drawing.Size(52, 17);
			this.mMonthSpecificDays.TabIndex = 2;
			this.mMonthSpecificDays.TabStop = true;
			this.mMonthSpecificDays.Tag = "";
			this.mMonthSpecificDays.Text = "Days:";
			this.mMonthSpecificDays.UseVisualStyleBackColor = true;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(15, 28);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(45, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "Months:";
			// 
			// mWeekly
			// 
			this.mWeekly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.mWeekly.Controls.Add(this.mSaturday);
			this.mWeekly.Controls.Add(this.mFriday);
			this.mWeekly.Controls.Add(this.mThursday);
			this.mWeekly.Controls.Add(this.mWednesday);
			this.mWeekly.Controls.Add(this.mTuesday);
			this.mWeekly.Controls.Add(this.mMonday);
			this.mWeekly.Controls.Add(this.mSunday);
			this.mWeekly.Controls.Add(this.mRecurWeeks);
			this.mWeekly.Controls.Add(this.label2);
			this.mWeekly.Controls.Add(this.label9);
			this.mWeekly.Location = new System.Drawing.Point(152, 18);
			this.mWeekly.Name = "mWeekly";
			this.mWeekly.Size = new System.Drawing.Size(400, 120);
			this.mWeekly.TabIndex = 10;
			this.mWeekly.TabStop = false;
			// 
			// mSaturday
			// 
			this.mSaturday.AutoSize = true;
			this.mSaturday.Location = new System.Drawing.Point(196, 86);
			this.mSaturday.Name = "mSaturday";
			this.mSaturday.Size = new System.Drawing.Size(68, 17);
			this.mSaturday.TabIndex = 16;
			this.mSaturday.Text = "Saturday";
			this.mSaturday.UseVisualStyleBackColor = true;
			// 
			// mFriday
			// 
			this.mFriday.AutoSize = true;
			this.mFriday.Location = new System.Drawing.Point(107, 86);
			this.mFriday.Name = "mFriday";
			this.mFriday.Size = new System.Drawing.Size(54, 17);
			this.mFriday.TabIndex = 15;
			this.mFriday.Text = "Friday";
			this.mFriday.UseVisualStyleBackColor = true;
			// 
			// mThursday
			// 
			this.mThursday.AutoSize = true;
			this.mThursday.Location = new System.Drawing.Point(18, 86);
			this.mThursday.Name = "mThursday";
			this.mThursday.Size = new System.Drawing.Size(70, 17);
			this.mThursday.TabIndex = 14;
			this.mThursday.Text = "Thursday";
			this.mThursday.UseVisualStyleBackColor = true;
			// 
			// mWednesday
			// 
			this.mWednesday.AutoSize = true;
			this.mWednesday.Location = new System.Drawing.Point(285, 59);
			this.mWednesday.Name = "mWednesday";
			this.mWednesday.Size = new System.Drawing.Size(83, 17);
			this.mWednesday.TabIndex = 13;
			this.mWednesday.Text = "Wednesday";
			this.mWednesday.UseVisualStyleBackColor = true;
			// 
			// mTuesday
			// 
			this.mTuesday.AutoSize = true;
			this.mTuesday.Location = new System.Drawing.Point(196, 59);
			this.mTuesday.Name = "mTuesday";
			this.mTuesday.Size = new System.Drawing.Size(67, 17);
			this.mTuesday.TabIndex = 12;
			this.mTuesday.Text = "Tuesday";
			this.mTuesday.UseVisualStyleBackColor = true;
			// 
			// mMonday
			// 
			this.mMonday.AutoSize = true;
			this.mMonday.Location = new System.Drawing.Point(107, 59);
			this.mMonday.Name = "mMonday";
			this.mMonday.Size = new System.Drawing.Size(64, 17);
			this.mMonday.TabIndex = 11;
			this.mMonday.Text = "Monday";
			this.mMonday.UseVisualStyleBackColor = true;
			// 
			// mSunday
			// 
			this.mSunday.AutoSize = true;
			this.mSunday.Location = new System.Drawing.Point(18, 59);
			this.mSunday.Name = "mSunday";
			this.mSunday.Size = new System.Drawing.Size(62, 17);
			this.mSunday.TabIndex = 10;
			this.mSunday.Text = "Sunday";
			this.mSunday.UseVisualStyleBackColor = true;
			// 
			// mRecurWeeks
			// 
			this.mRecurWeeks.Location = new System.Drawing.Point(132, 26);
			this.mRecurWeeks.Maximum = new decimal(new int[] {
			        10000,
			        0,
			        0,
			        0});
			this.mRecurWeeks.Minimum = new decimal(new int[] {
			        1,
			        0,
			        0,
			        0});
			this.mRecurWeeks.Name = "mRecurWeeks";
			this.mRecurWeeks.Size = new System.Drawing.Size(70, 20);
			this.mRecurWeeks.TabIndex = 8;
			this.mRecurWeeks.Value = new decimal(new int[] {
			        1,
			        0,
			        0,
			        0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(208, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = "week(s) on:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(15, 28);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(68, 13);
			this.label9.TabIndex = 6;
			this.label9.Text = "Recur every:";
			// 
			// mDaily
			// 
			this.mDaily.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.mDaily.Controls.Add(this.mRecurDays);
			this.mDaily.Controls.Add(this.mFrequencyUnitsValue);
			this.mDaily.Controls.Add(this.label4);
			this.mDaily.Location = new System.Drawing.Point(152, 18);
			this.mDaily.Name = "mDaily";
			this.mDaily.Size = new System.Drawing.Size(400, 120);
			this.mDaily.TabIndex = 9;
			this.mDaily.TabStop = false;
			// 
			// mRecurDays
			// 
			this.mRecurDays.Location = new System.Drawing.Point(132, 26);
			this.mRecurDays.Maximum = new decimal(new int[] {
			        10000,
			        0,
			        0,
			        0});
			this.mRecurDays.Minimum = new decimal(new int[] {
			        1,
			        0,
			        0,
			        0});
			this.mRecurDays.Name = "mRecurDays";
			this.mRecurDays.Size = new System.Drawing.Size(70, 20);
			this.mRecurDays.TabIndex = 8;
			this.mRecurDays.Value = new decimal(new int[] {
			        1,
			        0,
			        0,
			        0});
			// 
			// mFrequencyUnitsValue
			// 
			this.mFrequencyUnitsValue.AutoSize = true;
			this.mFrequencyUnitsValue.Location = new System.Drawing.Point(208, 28);
			this.mFrequencyUnitsValue.Name = "mFrequencyUnitsValue";
			this.mFrequencyUnitsValue.Size = new System.Drawing.Size(35, 13);
			this.mFrequencyUnitsValue.TabIndex = 9;
			this.mFrequencyUnitsValue.Text = "day(s)";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 28);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Recur every:";
			// 
			// label5
			// 
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label5.Location = new System.Drawing.Point(143, 18);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(3, 218);
			this.label5.TabIndex = 4;
			// 
			// radioButton7
			// 
			this.radioButton7.AutoSize = true;
			this.radioButton7.Location = new System.Drawing.Point(19, 100);
			this.radioButton7.Name = "radioButton7";
			this.radioButton7.Size = new System.Drawing.Size(62, 17);
			this.radioButton7.TabIndex = 3;
			this.radioButton7.Tag = "Months";
			this.radioButton7.Text = "Monthly";
			this.radioButton7.UseVisualStyleBackColor = true;
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(19, 72);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(61, 17);
			this.radioButton3.TabIndex = 2;
			this.radioButton3.Tag = "Weeks";
			this.radioButton3.Text = "Weekly";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Checked = true;
			this.radioButton2.Location = new System.Drawing.Point(19, 44);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(48, 17);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Tag = "Days";
			this.radioButton2.Text = "Daily";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// TaskDialog
			// 
			this.AcceptButton = this.mOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.mCancel;
			this.ClientSize = new System.Drawing.Size(598, 312);
			this.Controls.Add(this.mSettings);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.mOk);
			this.MinimumSize = new System.Drawing.Size(614, 350);
			this.Name = "TaskDialog";
			this.Text = "New Task";
			this.mSettings.ResumeLayout(false);
			this.mSettings.PerformLayout();
			this.mMonthly.ResumeLayout(false);
			this.mMonthly.PerformLayout();
			this.mWeekly.ResumeLayout(false);
			this.mWeekly.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mRecurWeeks)).EndInit();
			this.mDaily.ResumeLayout(false);
			this.mDaily.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mRecurDays)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
