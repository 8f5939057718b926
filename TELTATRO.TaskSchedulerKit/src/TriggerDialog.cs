/*
 * Edits a scheduler trigger through a Windows Forms dialog and turns the user's choices into a new
 * trigger object. Before the dialog opens, the caller may set EditTrigger, and OnDialogInit copies
 * its start, expiry, repeat and frequency settings into the controls. While the dialog is open,
 * OnUpdateUI shows the panel for the chosen frequency and enables OK only when that frequency has
 * something to run on. OnValidateInput rejects an expiry at or before the start, day 30 or 31
 * without a month that has it, and an interval longer than the repeat duration. On an OK close,
 * OnClosing builds a RunOnceTrigger, DailyTrigger, WeeklyTrigger, MonthlyDOWTrigger or
 * MonthlyTrigger into Trigger, and EditTrigger is only read, never changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;



namespace TELTATRO.TaskSchedulerKit
{
    /// <summary>
    /// The caller sets EditTrigger before the dialog initialises and reads Trigger after it closes;
    /// the cached flag fields below link each read of a getter to the next initialisation of the
    /// same instance.
    /// </summary>
    public class TriggerDialog : TELTATRO.AppKit.Dialog
    {
        /// <summary>
        /// Written by every read of DaysOfWeek and read by OnDialogInit to pre-check the weekly
        /// boxes, so a reused dialog instance opens with the days from its last read.
        /// </summary>
        private DaysOfTheWeek mDays;
        /// <summary>
        /// Written by MonthDaysOfWeek and used by OnDialogInit to pre-check the monthly weekday
        /// list.
        /// </summary>
        private DaysOfTheWeek mMonthDays;
        /// <summary>
        /// Written by Months and used by OnDialogInit to pre-check the month list; because Months
        /// only collects when the frequency is monthly, it holds None after any other read.
        /// </summary>
        private MonthsOfTheYear mMonthsOfYear;
        /// <summary>
        /// Null until DaysOfMonth is first read, which is why OnDialogInit replaces a null value
        /// with an empty list before using it.
        /// </summary>
        private List<int> mDates;
        /// <summary>
        /// Compared with 0 in OnDialogInit; at 0 the week list keeps First as its selection.
        /// </summary>
        private WhichWeek mWeek;
        /// <summary>
        /// Set once in the constructor and read only by the day 30/31 check in OnValidateInput.
        /// </summary>
        private MonthsOfTheYear mThirtyDayMonths;
        private MonthsOfTheYear mThirtyOneDayMonths;
        /// <summary>
        /// Source of the values loaded by OnDialogInit; null means the controls keep their defaults
        /// and cached checks.
        /// </summary>
        private StartableTrigger mEditTrigger;
        /// <summary>
        /// Null after any close that was not OK; otherwise a new trigger built by OnClosing.
        /// </summary>
        private StartableTrigger mTrigger;

        /// <summary>
        /// Has an effect only if it is set before OnDialogInit runs, because nothing reads it after
        /// initialisation.
        /// </summary>
        public StartableTrigger EditTrigger
        {
            get { return mEditTrigger; }
            set { mEditTrigger = value; }
        }

        /// <summary>
        /// Only OnClosing assigns a value the dialog itself produces; the setter lets a caller
        /// overwrite it.
        /// </summary>
        public StartableTrigger Trigger
        {
            get { return mTrigger; }
            set { mTrigger = value; }
        }

        /// <summary>
        /// The checked radio button of the settings group supplies its Tag, which must match a
        /// FrequencyUnits name ("Once", "Days", "Weeks", "Months"); with nothing read the dialog
        /// falls back to one-time.
        /// </summary>
        public FrequencyUnits RunFrequency
        {
            get
            {
                object o = GetControl(mSettings);
                if (o != null)
                {
                    // Enum.Parse here is case-sensitive and throws ArgumentException when the tag
                    // matches no FrequencyUnits name; the radio buttons carry "Once", "Days",
                    // "Weeks" and "Months".
                    return (FrequencyUnits)Enum.Parse(typeof(FrequencyUnits), o.ToString());
                }
                return FrequencyUnits.Once;
            }
        }
        
        /// <summary>
        /// Takes the date part from the date picker and the time of day from the time picker, since
        /// each picker carries a full DateTime of its own.
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                // For example, a date picker on the 5th at midnight and a time picker on any day
                // at 14:30 give the 5th at 14:30.
                return mStartDate.Value.Date.Add(mStartTime.Value.TimeOfDay);
            }
        }

        /// <summary>
        /// Rebuilt from the checkboxes on every read, so the cached field always mirrors the
        /// current checks.
        /// </summary>
        public DaysOfTheWeek DaysOfWeek
        {
            get
            {
                mDays = DaysOfTheWeek.None;
                if (mSunday.Checked) mDays |= DaysOfTheWeek.Sunday;
                if (mMonday.Checked) mDays |= DaysOfTheWeek.Monday;
                if (mTuesday.Checked) mDays |= DaysOfTheWeek.Tuesday;
                if (mWednesday.Checked) mDays |= DaysOfTheWeek.Wednesday;
                if (mThursday.Checked) mDays |= DaysOfTheWeek.Thursday;
                if (mFriday.Checked) mDays |= DaysOfTheWeek.Friday;
                if (mSaturday.Checked) mDays |= DaysOfTheWeek.Saturday;
                
                // None (0) when no box is checked, which OnUpdateUI treats as nothing to run on
                // for weekly.
                return mDays;
            }
        }

        /// <summary>
        /// Combines the keys of the checked items in the monthly weekday list into one flags value;
        /// unlike Months and DaysOfMonth it is not limited to the monthly frequency.
        /// </summary>
        public DaysOfTheWeek MonthDaysOfWeek
        {
            get
            {
                mMonthDays = DaysOfTheWeek.None;
                foreach (DaysOfTheWeek d in mDaysOfWeek.SelectedItems.Keys)
                {
                    // The foreach variable casts each object key to DaysOfTheWeek, so a key of any
                    // other type throws InvalidCastException.
                    mMonthDays |= d;
                }
                return mMonthDays;
            }
        }

        /// <summary>
        /// Empty unless the frequency is monthly, so weekly or daily runs never carry months left
        /// selected in the hidden panel.
        /// </summary>
        public MonthsOfTheYear Months
        {
            get
            {
                // Reset before the frequency test, so a non-monthly read also clears the cached
                // months.
                mMonthsOfYear = MonthsOfTheYear.None;
                if (RunFrequency == FrequencyUnits.Months)
                {
                    foreach (MonthsOfTheYear m in mMonths.SelectedItems.Keys)
                    {
                        mMonthsOfYear |= m;
                    }
                }
                return mMonthsOfYear;
            }
        }

        /// <summary>
        /// Returns a new list on every read, and an empty one unless the frequency is monthly.
        /// </summary>
        public List<int> DaysOfMonth
        {
            get
            {
                mDates = new List<int>();
                if (RunFrequency == FrequencyUnits.Months)
                {
                    foreach (int d in mDaysOfMonth.SelectedItems.Keys)
                    {
                        mDates.Add(d);
                    }
                }
                return mDates;
            }
        }

        /// <summary>
        /// Yields 0 when no week is selected.
        /// </summary>
        public WhichWeek WeekOfMonth
        {
            get
            {
                object o = GetControl(mWeekOfMonth);
                // Returning 0 means the result matches none of the five weeks offered in the list.
                if (o == null) return 0;
                // The object from GetControl is unboxed straight to WhichWeek, so it must be a
                // boxed WhichWeek or a value of its underlying type.
                return (WhichWeek)o;
            }
        }

        public TriggerDialog()
        {
            // The controls must exist before the month groups or any other setup can refer to
            // them.
            InitializeComponent();

            HelpSystemCSHID = "New_Trigger_Dialog";

            // Month groups used by validation to decide whether days 30 and 31 can occur in any
            // selected month.
            mThirtyDayMonths = MonthsOfTheYear.April | MonthsOfTheYear.June | MonthsOfTheYear.September | MonthsOfTheYear.November;
            mThirtyOneDayMonths = MonthsOfTheYear.January | MonthsOfTheYear.March | MonthsOfTheYear.May | MonthsOfTheYear.July | MonthsOfTheYear.August | MonthsOfTheYear.October | MonthsOfTheYear.December;
        }

        /// <summary>
        /// Replaces designer text on the labels and several controls with S.Get results. label9
        /// reuses id 40 with label4 because both read "Recur every:". Of the frequency radio
        /// buttons, only radioButton1 is passed through here; the Daily, Weekly and Monthly buttons
        /// keep their designer text.
        /// </summary>
        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();

            mAdvancedSettings.Text = S.Get(35, "Advanced Settings");
            mHasExpirationDate.Text = S.Get(37, "Expire:");
            label3.Text = S.Get(38, "for a duration of:");
            mHasRepeat.Text = S.Get(39, "Repeat task every:");
            label4.Text = S.Get(40, "Recur every:");

            label1.Text = S.Get(42, "Start:");

            mMonthSpecificWeeks.Text = S.Get(44, "On:");
            mMonthSpecificDays.Text = S.Get(45, "Days:");
            label10.Text = S.Get(46, "Months:");

            label2.Text = S.Get(54, "week(s) on:");

            label9.Text = S.Get(40, "Recur every:");

            radioButton1.Text = S.Get(59, "One time");
            this.Text = S.Get(60, "New Trigger");
        }

        protected override bool OnControlClicked(Control c)
        {
            return base.OnControlClicked(c);
        }

        protected override void OnDialogInit(EventArgs e)
        {
            // List contents and initial checks are filled only outside preview mode; the edit
            // trigger below is applied in both cases.
            if (!PreviewMode)
            {
                // The interval list offers only Minutes and Hours and starts on Hours; the
                // duration list below adds Days and starts on Days.
                AddList(mRepeatEveryUnits, FrequencyUnits.Minutes, S.Get(1, "Minute(s)"));
                AddList(mRepeatEveryUnits, FrequencyUnits.Hours, S.Get(2, "Hour(s)"));
                SetControl(mRepeatEveryUnits, FrequencyUnits.Hours);

                AddList(mRepeatDurationUnits, FrequencyUnits.Minutes, S.Get(1, "Minute(s)"));
                AddList(mRepeatDurationUnits, FrequencyUnits.Hours, S.Get(2, "Hour(s)"));
                AddList(mRepeatDurationUnits, FrequencyUnits.Days, S.Get(5, "Day(s)"));
                SetControl(mRepeatDurationUnits, FrequencyUnits.Days);

                //set the check boxs for days of week
                mSunday.Checked = ((mDays & DaysOfTheWeek.Sunday) != 0);
                mMonday.Checked = ((mDays & DaysOfTheWeek.Monday) != 0);
                mTuesday.Checked = ((mDays & DaysOfTheWeek.Tuesday) != 0);
                mWednesday.Checked = ((mDays & DaysOfTheWeek.Wednesday) != 0);
                mThursday.Checked = ((mDays & DaysOfTheWeek.Thursday) != 0);
                mFriday.Checked = ((mDays & DaysOfTheWeek.Friday) != 0);
                mSaturday.Checked = ((mDays & DaysOfTheWeek.Saturday) != 0);

                // Each month starts checked if its flag is in the cached mMonthsOfYear; the
                // select-all entry starts unchecked.
                mMonths.AddSelectAllItem(S.Get(6, "<Select all months>"), false);
                mMonths.AddItem(S.Get(7, "January"), MonthsOfTheYear.January, ((mMonthsOfYear & MonthsOfTheYear.January) != 0));
                mMonths.AddItem(S.Get(8, "February"), MonthsOfTheYear.February, ((mMonthsOfYear & MonthsOfTheYear.February) != 0));
                mMonths.AddItem(S.Get(9, "March"), MonthsOfTheYear.March, ((mMonthsOfYear & MonthsOfTheYear.March) != 0));
                mMonths.AddItem(S.Get(10, "April"), MonthsOfTheYear.April, ((mMonthsOfYear & MonthsOfTheYear.April) != 0));
                mMonths.AddItem(S.Get(11, "May"), MonthsOfTheYear.May, ((mMonthsOfYear & MonthsOfTheYear.May) != 0));
                mMonths.AddItem(S.Get(12, "June"), MonthsOfTheYear.June, ((mMonthsOfYear & MonthsOfTheYear.June) != 0));
                mMonths.AddItem(S.Get(13, "July"), MonthsOfTheYear.July, ((mMonthsOfYear & MonthsOfTheYear.July) != 0));
                mMonths.AddItem(S.Get(14, "August"), MonthsOfTheYear.August, ((mMonthsOfYear & MonthsOfTheYear.August) != 0));
                mMonths.AddItem(S.Get(15, "September"), MonthsOfTheYear.September, ((mMonthsOfYear & MonthsOfTheYear.September) != 0));
                mMonths.AddItem(S.Get(16, "October"), MonthsOfTheYear.October, ((mMonthsOfYear & MonthsOfTheYear.October) != 0));
                mMonths.AddItem(S.Get(17, "November"), MonthsOfTheYear.November, ((mMonthsOfYear & MonthsOfTheYear.November) != 0));
                mMonths.AddItem(S.Get(18, "December"), MonthsOfTheYear.December, ((mMonthsOfYear & MonthsOfTheYear.December) != 0));

                // The cached list may still be null if DaysOfMonth was never read before the
                // dialog opened.
                if (mDates == null) mDates = new List<int>();
                // Items use the day number itself as the key, which SetItemChecked relies on when
                // an edited monthly trigger is loaded.
                for (int i = 1; i <= 31; i++) mDaysOfMonth.AddItem(i.ToString(), i, mDates.Contains(i));
                // Replaces the designer value of 1 so the 31 days appear in rows of seven.
                mDaysOfMonth.Columns = 7;

                // The five week entries carry WhichWeek values, which WeekOfMonth later unboxes
                // from the selection.
                AddList(mWeekOfMonth, WhichWeek.FirstWeek, S.Get(19, "First"));
                AddList(mWeekOfMonth, WhichWeek.SecondWeek, S.Get(20, "Second"));
                AddList(mWeekOfMonth, WhichWeek.ThirdWeek, S.Get(21, "Third"));
                AddList(mWeekOfMonth, WhichWeek.FourthWeek, S.Get(22, "Fourth"));
                AddList(mWeekOfMonth, WhichWeek.LastWeek, S.Get(23, "Last"));                                
                // First week is selected by default; a previously cached non-zero week replaces
                // it.
                SetControl(mWeekOfMonth, WhichWeek.FirstWeek.ToString());
                if (mWeek != 0) mWeekOfMonth.SelectedIndex = mWeekOfMonth.Items.IndexOf(mWeek);

                // Weekday items are keyed by single DaysOfTheWeek flags, which MonthDaysOfWeek ORs
                // back together.
                mDaysOfWeek.AddSelectAllItem(S.Get(24, "<Select all days>"), false);
                mDaysOfWeek.AddItem(S.Get(25, "Sunday"), DaysOfTheWeek.Sunday, ((mMonthDays & DaysOfTheWeek.Sunday) != 0));
                mDaysOfWeek.AddItem(S.Get(26, "Monday"), DaysOfTheWeek.Monday, ((mMonthDays & DaysOfTheWeek.Monday) != 0));
                mDaysOfWeek.AddItem(S.Get(27, "Tuesday"), DaysOfTheWeek.Tuesday, ((mMonthDays & DaysOfTheWeek.Tuesday) != 0));
                mDaysOfWeek.AddItem(S.Get(28, "Wednesday"), DaysOfTheWeek.Wednesday, ((mMonthDays & DaysOfTheWeek.Wednesday) != 0));
                mDaysOfWeek.AddItem(S.Get(29, "Thursday"), DaysOfTheWeek.Thursday, ((mMonthDays & DaysOfTheWeek.Thursday) != 0));
                mDaysOfWeek.AddItem(S.Get(30, "Friday"), DaysOfTheWeek.Friday, ((mMonthDays & DaysOfTheWeek.Friday) != 0));
                mDaysOfWeek.AddItem(S.Get(31, "Saturday"), DaysOfTheWeek.Saturday, ((mMonthDays & DaysOfTheWeek.Saturday) != 0));
            }


            // Values set here override the defaults and cached checks above. A trigger of a type
            // not matched below leaves the frequency at the designer default, One time.
            if (mEditTrigger != null)
            {
                // DateTimePicker.Value throws ArgumentOutOfRangeException for a date outside the
                // picker's MinDate..MaxDate range.
                mStartDate.Value = mEditTrigger.BeginDate;
                // Time of day is added to the begin date so the time picker shows the trigger's
                // hour and minute.
                mStartTime.Value = mEditTrigger.BeginDate.Add(new TimeSpan(
                    mEditTrigger.StartHour,
                    mEditTrigger.StartMinute,
                    0));
                // Without an end date, the expiry picker keeps its current value but OnUpdateUI
                // disables it because the box is unchecked.
                mHasExpirationDate.Checked = mEditTrigger.HasEndDate;
                if (mEditTrigger.HasEndDate)
                {
                    mExpirationDate.Value = mEditTrigger.EndDate;
                }

                // Repeat is treated as on only when both duration and interval are non-zero; a
                // trigger with just one of them set opens with repeat unchecked, and saving
                // without rechecking it writes neither value back.
                mHasRepeat.Checked = ((mEditTrigger.DurationMinutes != 0) && (mEditTrigger.IntervalMinutes != 0));
                if (mHasRepeat.Checked)
                {
                    // Units are picked as the largest that divides the minutes exactly, so 2880
                    // minutes shows as 2 Day(s) and 90 minutes as 90 Minute(s).
                    FrequencyUnits durationUnits = GetFrequencyUnits(mEditTrigger.DurationMinutes);
                    SetControl(mRepeatDurationUnits, durationUnits);
                    SetControl(mRepeatDuration, GetFrequency(durationUnits, mEditTrigger.DurationMinutes));

                    FrequencyUnits intervalUnits = GetFrequencyUnits(mEditTrigger.IntervalMinutes);
                    // The interval list only offers Minutes and Hours, so an interval that is a
                    // whole number of days is shown in hours.
                    if (intervalUnits == FrequencyUnits.Days)
                        intervalUnits = FrequencyUnits.Hours;
                    SetControl(mRepeatEveryUnits, intervalUnits);
                    SetControl(mRepeatEvery, GetFrequency(intervalUnits, mEditTrigger.IntervalMinutes));
                }

                // The checkbox is the inverse of Disabled, and OnClosing applies the same
                // inversion when writing it back.
                mEnabled.Checked = !mEditTrigger.Disabled;

                if (mEditTrigger is RunOnceTrigger)
                {
                    SetControl(mSettings, FrequencyUnits.Once.ToString());

                }
                else if (mEditTrigger is DailyTrigger)
                {
                    SetControl(mSettings, FrequencyUnits.Days.ToString());

                    DailyTrigger trigger = mEditTrigger as DailyTrigger;
                    // NumericUpDown throws ArgumentOutOfRangeException if the interval falls
                    // outside the designer range of 1 to 10000.
                    mRecurDays.Value = trigger.DaysInterval;

                }
                else if (mEditTrigger is WeeklyTrigger)
                {
                    SetControl(mSettings, FrequencyUnits.Weeks.ToString());

                    WeeklyTrigger trigger = mEditTrigger as WeeklyTrigger;
                    mRecurWeeks.Value = trigger.WeeksInterval;

                    // These checks replace whatever the cached mDays pre-checked, including days
                    // the trigger does not have.
                    mSunday.Checked = ((trigger.WeekDays & DaysOfTheWeek.Sunday) != 0);
                    mMonday.Checked = ((trigger.WeekDays & DaysOfTheWeek.Monday) != 0);
                    mTuesday.Checked = ((trigger.WeekDays & DaysOfTheWeek.Tuesday) != 0);
                    mWednesday.Checked = ((trigger.WeekDays & DaysOfTheWeek.Wednesday) != 0);
                    mThursday.Checked = ((trigger.WeekDays & DaysOfTheWeek.Thursday) != 0);
                    mFriday.Checked = ((trigger.WeekDays & DaysOfTheWeek.Friday) != 0);
                    mSaturday.Checked = ((trigger.WeekDays & DaysOfTheWeek.Saturday) != 0);

                }
                else if (mEditTrigger is MonthlyTrigger)
                {
                    SetControl(mSettings, FrequencyUnits.Months.ToString());

                    MonthlyTrigger trigger = mEditTrigger as MonthlyTrigger;

                    // Checks the trigger's months and unchecks all others, so months cached from
                    // an earlier read do not remain checked.
                    BindFlags(mMonths, typeof(MonthsOfTheYear), (int)trigger.Months);

                    foreach (int d in trigger.Days)
                    {
                        // Days are only checked here, never unchecked, so days pre-checked from a
                        // cached list stay checked alongside the trigger's days.
                        mDaysOfMonth.SetItemChecked(d, true);
                    }
                }
                else if (mEditTrigger is MonthlyDOWTrigger)
                {
                    SetControl(mSettings, FrequencyUnits.Months.ToString());

                    MonthlyDOWTrigger trigger = mEditTrigger as MonthlyDOWTrigger;

                    BindFlags(mMonths, typeof(MonthsOfTheYear), (int)trigger.Months);
                    // Weekday flags use the same check-and-uncheck binding as the months.
                    BindFlags(mDaysOfWeek, typeof(DaysOfTheWeek), (int)trigger.WeekDays);

                    // Checking "On:" unchecks "Days:" in the same container, which switches
                    // OnUpdateUI and OnClosing to the weekday-of-month form.
                    mMonthSpecificWeeks.Checked = true;
                    SetControl(mWeekOfMonth, trigger.WhichWeeks.ToString());

                }
            }

            // Runs after all controls have been filled and loaded.
            base.OnDialogInit(e);
        }

        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);
        }

        protected override void OnUpdateUI(Control c)
        {
            // Every flags getter read in this method also rewrites its cache field, so the caches
            // follow the controls while the dialog is open.
            FrequencyUnits freq = RunFrequency;
            // The four frequency panels share one location and size, so showing exactly one of
            // them makes the others disappear behind it.
            mOneTime.Visible = (freq == FrequencyUnits.Once);
            mDaily.Visible = (freq == FrequencyUnits.Days);
            mWeekly.Visible = (freq == FrequencyUnits.Weeks);
            mMonthly.Visible = (freq == FrequencyUnits.Months);

            // Disabled repeat controls keep their values, but OnValidateInput and OnClosing only
            // read them while the box is checked.
            mRepeatEvery.Enabled = mHasRepeat.Checked;
            mRepeatEveryUnits.Enabled = mHasRepeat.Checked;
            mRepeatDuration.Enabled = mHasRepeat.Checked;
            mRepeatDurationUnits.Enabled = mHasRepeat.Checked;

            mExpirationDate.Enabled = mHasExpirationDate.Checked;

            // Only one of the two monthly modes is editable at a time, matching whichever radio
            // button is checked.
            mDaysOfMonth.Enabled = mMonthSpecificDays.Checked;
            mWeekOfMonth.Enabled = mMonthSpecificWeeks.Checked;
            mDaysOfWeek.Enabled = mMonthSpecificWeeks.Checked;

            // OK stays disabled until the chosen frequency has something to run on: any weekday
            // for weekly, and for monthly at least one month plus either a weekday (when "On:" is
            // chosen) or a day of the month (when "Days:" is chosen). One-time and daily need
            // nothing more.
            this.mOk.Enabled = 
                (RunFrequency == FrequencyUnits.Once) ||
                (RunFrequency == FrequencyUnits.Days) ||
                ((RunFrequency == FrequencyUnits.Weeks) && (DaysOfWeek > 0)) ||
                ((RunFrequency == FrequencyUnits.Months) && (Months > 0) && (mMonthSpecificWeeks.Checked && (MonthDaysOfWeek > 0) || mMonthSpecificDays.Checked && (DaysOfMonth.Count > 0)));

            base.OnUpdateUI(c);
        }

        /// <summary>
        /// The checks run in order: expiry, then day-in-month, then repeat. Each failure reports a
        /// message, sets Cancel and returns, so only the first problem is shown.
        /// </summary>
        protected override void OnValidateInput(CancelEventArgs e)
        {
            base.OnValidateInput(e);

            // Compares the start date combined with the start time against the expiry picker
            // value, so a start equal to the expiry is rejected too.
            if (
                mHasExpirationDate.Checked &&
                (StartDateTime >= mExpirationDate.Value))
            {
                UA.ReportException(S.Get(32, "Expiration date must be later than start date."), this.Text);
                // Setting Cancel on the CancelEventArgs is how the failure reaches the caller of
                // this override.
                e.Cancel = true;
                return;
            }

            // The 30th needs at least one 30- or 31-day month selected and the 31st needs a 31-day
            // month; February counts for neither, so days 30 or 31 with only February selected are
            // rejected. Days 1 to 29 are never checked against the chosen months here.
            if ((RunFrequency == FrequencyUnits.Months) && mMonthSpecificDays.Checked && 
                (((DaysOfMonth.Contains(30) && ((Months & (mThirtyDayMonths | mThirtyOneDayMonths)) == 0)) || (DaysOfMonth.Contains(31) && ((Months & mThirtyOneDayMonths) == 0)))))
            {
                // For example, days 30 and 31 with only April and June selected: 30 passes because
                // April is a 30-day month, but 31 fails because neither month has 31 days, so this
                // message appears; adding March lets both pass.
                UA.ReportException(S.Get(33, "You have selected a day that is not in any of the specified months. You must include at least one month that has all of the selected days."), this.Text);
                e.Cancel = true;
                return;
            }

            // For example, every 2 Hours for 90 Minutes gives 120 against 90 and is rejected,
            // while every 60 Minutes for 1 Hour gives 60 against 60 and is accepted.
            if (mHasRepeat.Checked)
            {
                // The cast unboxes the selected combo value, so the unit lists must hold
                // FrequencyUnits values, as OnDialogInit adds them.
                int durationMinutes = GetMinutes(
                    (FrequencyUnits)GetControl(mRepeatDurationUnits),
                    (int)mRepeatDuration.Value);

                int intervalMinutes = GetMinutes(
                    (FrequencyUnits)GetControl(mRepeatEveryUnits),
                    (int)mRepeatEvery.Value);

                // Both values are in minutes so that differing units compare correctly, e.g. 1
                // Hour against 30 Minutes is 60 against 30.
                if (durationMinutes < intervalMinutes)
                {
                    UA.ReportException(S.Get(34, "The repetition interval value must be less than or equal to the repetition duration."), this.Text);
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The base handler runs first; if it or any earlier handler cancelled the close, Trigger
        /// keeps its previous value.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (e.Cancel)
            {
                return;
            }

            // Cleared first so that a cancelled or non-OK close leaves Trigger null rather than
            // holding a trigger from an earlier run of the dialog.
            mTrigger = null;

            if (DialogResult == DialogResult.OK)
            {                
                switch (RunFrequency)
                {
                    case FrequencyUnits.Once:
                        // Only the one-time trigger takes the full date and time in its
                        // constructor.
                        mTrigger = new RunOnceTrigger(StartDateTime);
                        break;

                    case FrequencyUnits.Days:                                          
                        // DateTime.Hour (0 to 23) and Minute (0 to 59) fit a short, and so does
                        // the recur count, whose designer maximum is 10000.
                        mTrigger = new DailyTrigger(
                            (short)mStartTime.Value.Hour,
                            (short)mStartTime.Value.Minute,
                            (short)mRecurDays.Value);
                        break;

                    case FrequencyUnits.Weeks:
                        // DaysOfWeek rebuilds the flags from the seven checkboxes at this point,
                        // which OnUpdateUI has already required to be non-empty.
                        mTrigger = new WeeklyTrigger(
                            (short)mStartTime.Value.Hour,
                            (short)mStartTime.Value.Minute,
                            DaysOfWeek,
                            (short)mRecurWeeks.Value);
                        break;

                    case FrequencyUnits.Months:

                        // The two monthly radio buttons pick the trigger type: "On:" makes a
                        // weekday-of-week trigger, otherwise the chosen days of the month are
                        // used.
                        if (mMonthSpecificWeeks.Checked)
                        {
                            // WeekOfMonth gives 0 when no week is selected; Months gives the flags
                            // OR'd from the checked months.
                            mTrigger = new MonthlyDOWTrigger(
                                (short)mStartTime.Value.Hour,
                                (short)mStartTime.Value.Minute,
                                MonthDaysOfWeek,
                                WeekOfMonth,
                                Months);

                        }
                        else
                        {
                            // Days of the month are passed as an int array built from the checked
                            // item keys.
                            mTrigger = new MonthlyTrigger(
                                (short)mStartTime.Value.Hour,
                                (short)mStartTime.Value.Minute,
                                DaysOfMonth.ToArray(),
                                Months);
                        }
                        break;
                }

                // Set after the switch because every branch builds the trigger from hour and
                // minute only (the one-time branch aside), so the start date would otherwise be
                // lost.
                mTrigger.BeginDate = StartDateTime;

                if (mHasExpirationDate.Checked)
                {
                    // EndDate takes the picker's full Value, including any time part it carries,
                    // even though the picker displays only the date.
                    mTrigger.EndDate = mExpirationDate.Value;
                }

                // Each repeat value is set in its own try block, so a rejected duration is
                // reported and the interval is still attempted.
                if (mHasRepeat.Checked)
                {
                    try
                    {
                        // For example, 2 in the duration box with Day(s) selected gives 2 × 1440 =
                        // 2880 minutes.
                        mTrigger.DurationMinutes = GetMinutes(
                            (FrequencyUnits)GetControl(mRepeatDurationUnits),
                            (int)mRepeatDuration.Value);
                    }
                    catch (Exception exc)
                    {
                        // The error is only reported; the dialog still closes and Trigger is
                        // returned without that value.
                        UA.ReportException( exc.Message );
                    }

                    try
                    {
                        mTrigger.IntervalMinutes = GetMinutes(
                            (FrequencyUnits)GetControl(mRepeatEveryUnits),
                            (int)mRepeatEvery.Value);
                    }
                    catch (Exception exc)
                    {
                        UA.ReportException( exc.Message );
                    }
                }

                // Written last, so it applies to whichever trigger type the switch built.
                mTrigger.Disabled = !mEnabled.Checked;
            }
        }

        /// <summary>
        /// Chooses the largest unit that divides the minutes exactly: 1440 gives Days, 120 gives
        /// Hours, 45 gives Minutes. Zero or negative input gives Minutes.
        /// </summary>
        private FrequencyUnits GetFrequencyUnits(int minutes)
        {
            // Needed because 0 % 1440 is 0; without this guard, a zero duration would be labelled
            // Days.
            if (minutes <= 0)
            {
                return FrequencyUnits.Minutes;
            }
            // Days is tested before Hours because every whole number of days is also a whole
            // number of hours; swapping the tests would show 1440 as 24 Hour(s).
            if (minutes % (60 * 24) == 0)
            {
                return FrequencyUnits.Days;
            }
            if (minutes % 60 == 0)
            {
                return FrequencyUnits.Hours;
            }
            return FrequencyUnits.Minutes;
        }

        /// <summary>
        /// Converts minutes into a count of the given unit, using integer division, so only exact
        /// multiples convert without loss (90 minutes as Hours gives 1). Any other unit gives -1.
        /// </summary>
        private int GetFrequency(FrequencyUnits units, int minutes)
        {
            if (units == FrequencyUnits.Minutes)
            {
                return minutes;
            }
            if (units == FrequencyUnits.Hours)
            {
                return minutes / 60;
            }
            // Days is reached only from the duration path, because OnDialogInit changes a Days
            // interval to Hours before calling this.
            if (units == FrequencyUnits.Days)
            {
                return minutes / (60 * 24);
            }
            return -1;
        }

        /// <summary>
        /// Converts a count in the given unit back to minutes: 3 Hours gives 180, 2 Days gives
        /// 2880. Any other unit gives -1.
        /// </summary>
        private int GetMinutes(FrequencyUnits units, int frequency)
        {
            if (units == FrequencyUnits.Minutes)
            {
                return frequency;
            }
            if (units == FrequencyUnits.Hours)
            {
                return frequency * 60;
            }
            if (units == FrequencyUnits.Days)
            {
                // The duration box allows at most 9999, and 9999 × 1440 = 14,398,560, which is
                // well inside the int range.
                return frequency * (60 * 24);
            }
            return -1;
        }

        /// <summary>
        /// Checks each enum member whose bits overlap the value, and unchecks the rest, so controls
        /// keyed by enum members mirror a combined flags value.
        /// </summary>
        private void BindFlags(ControlsKit.DropDownCheckBoxes control, Type type, int value)
        {
            // For example, a value of January|March checks January and March and unchecks the
            // other months; a member whose value is 0 is always unchecked, because 0 & value is 0.
            foreach(object o in Enum.GetValues(type))
            {
                int val = Convert.ToInt32(o);
                bool check = ((val & value) != 0);
                control.SetItemChecked(o, check);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call (disposing true) and only if
            // it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerDialog));
            this.mAdvancedSettings = new System.Windows.Forms.GroupBox();
            this.mEnabled = new System.Windows.Forms.CheckBox();
            this.mHasExpirationDate = new System.Windows.Forms.CheckBox();
            this.mExpirationDate = new System.Windows.Forms.DateTimePicker();
            this.mRepeatDuration = new System.Windows.Forms.NumericUpDown();
            this.mRepeatDurationUnits = new System.Windows.Forms.ComboBox();
            this.mRepeatEvery = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.mRepeatEveryUnits = new System.Windows.Forms.ComboBox();
            this.mHasRepeat = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mRecurDays = new System.Windows.Forms.NumericUpDown();
            this.mFrequencyUnitsValue = new System.Windows.Forms.Label();
            this.mStartTime = new System.Windows.Forms.DateTimePicker();
            this.mStartDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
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
            this.mOneTime = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.mOk = new System.Windows.Forms.Button();
            this.mCancel = new System.Windows.Forms.Button();
            this.mAdvancedSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mRepeatDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRepeatEvery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRecurDays)).BeginInit();
            this.mSettings.SuspendLayout();
            this.mMonthly.SuspendLayout();
            this.mWeekly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mRecurWeeks)).BeginInit();
            this.mDaily.SuspendLayout();
            this.SuspendLayout();
            // 
            // mAdvancedSettings
            // 
            this.mAdvancedSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mAdvancedSettings.Controls.Add(this.mEnabled);
            this.mAdvancedSettings.Controls.Add(this.mHasExpirationDate);
            this.mAdvancedSettings.Controls.Add(this.mExpirationDate);
            this.mAdvancedSettings.Controls.Add(this.mRepeatDuration);
            this.mAdvancedSettings.Controls.Add(this.mRepeatDurationUnits);
            this.mAdvancedSettings.Controls.Add(this.mRepeatEvery);
            this.mAdvancedSettings.Controls.Add(this.label3);
            this.mAdvancedSettings.Controls.Add(this.mRepeatEveryUnits);
            this.mAdvancedSettings.Controls.Add(this.mHasRepeat);
            this.mAdvancedSettings.Location = new System.Drawing.Point(12, 198);
            this.mAdvancedSettings.Name = "mAdvancedSettings";
            this.mAdvancedSettings.Size = new System.Drawing.Size(574, 145);
            this.mAdvancedSettings.TabIndex = 1;
            this.mAdvancedSettings.TabStop = false;
            this.mAdvancedSettings.Text = "Advanced Settings";
            // 
            // mEnabled
            // 
            this.mEnabled.AutoSize = true;
            this.mEnabled.Checked = true;
            this.mEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mEnabled.Location = new System.Drawing.Point(14, 115);
            this.mEnabled.Name = "mEnabled";
            this.mEnabled.Size = new System.Drawing.Size(65, 17);
            this.mEnabled.TabIndex = 8;
            this.mEnabled.Text = "Enabled";
            this.mEnabled.UseVisualStyleBackColor = true;
            // 
            // mHasExpirationDate
            // 
            this.mHasExpirationDate.AutoSize = true;
            this.mHasExpirationDate.Location = new System.Drawing.Point(14, 83);
            this.mHasExpirationDate.Name = "mHasExpirationDate";
            this.mHasExpirationDate.Size = new System.Drawing.Size(58, 17);
            this.mHasExpirationDate.TabIndex = 6;
            this.mHasExpirationDate.Text = "Expire:";
            this.mHasExpirationDate.UseVisualStyleBackColor = true;
            // 
            // mExpirationDate
            // 
            this.mExpirationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.mExpirationDate.Location = new System.Drawing.Point(222, 80);
            this.mExpirationDate.Name = "mExpirationDate";
            this.mExpirationDate.Size = new System.Drawing.Size(168, 20);
            this.mExpirationDate.TabIndex = 7;
            // 
            // mRepeatDuration
            // 
            this.mRepeatDuration.Location = new System.Drawing.Point(222, 54);
            this.mRepeatDuration.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.mRepeatDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mRepeatDuration.Name = "mRepeatDuration";
            this.mRepeatDuration.Size = new System.Drawing.Size(59, 20);
            this.mRepeatDuration.TabIndex = 4;
            this.mRepeatDuration.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // mRepeatDurationUnits
            // 
            this.mRepeatDurationUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mRepeatDurationUnits.FormattingEnabled = true;
            this.mRepeatDurationUnits.Location = new System.Drawing.Point(286, 53);
            this.mRepeatDurationUnits.Name = "mRepeatDurationUnits";
            this.mRepeatDurationUnits.Size = new System.Drawing.Size(121, 21);
            this.mRepeatDurationUnits.TabIndex = 5;
            // 
            // mRepeatEvery
            // 
            this.mRepeatEvery.Location = new System.Drawing.Point(222, 26);
            this.mRepeatEvery.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.mRepeatEvery.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mRepeatEvery.Name = "mRepeatEvery";
            this.mRepeatEvery.Size = new System.Drawing.Size(59, 20);
            this.mRepeatEvery.TabIndex = 1;
            this.mRepeatEvery.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(36, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "for a duration of:";
            // 
            // mRepeatEveryUnits
            // 
            this.mRepeatEveryUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mRepeatEveryUnits.FormattingEnabled = true;
            this.mRepeatEveryUnits.Location = new System.Drawing.Point(286, 26);
            this.mRepeatEveryUnits.Name = "mRepeatEveryUnits";
            this.mRepeatEveryUnits.Size = new System.Drawing.Size(121, 21);
            this.mRepeatEveryUnits.TabIndex = 2;
            // 
            // mHasRepeat
            // 
            this.mHasRepeat.AutoSize = true;
            this.mHasRepeat.Location = new System.Drawing.Point(14, 28);
            this.mHasRepeat.Name = "mHasRepeat";
            this.mHasRepeat.Size = new System.Drawing.Size(116, 17);
            this.mHasRepeat.TabIndex = 0;
            this.mHasRepeat.Text = "Repeat task every:";
            this.mHasRepeat.UseVisualStyleBackColor = true;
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
            // mStartTime
            // 
            this.mStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.mStartTime.Location = new System.Drawing.Point(388, 21);
            this.mStartTime.Name = "mStartTime";
            this.mStartTime.ShowUpDown = true;
            this.mStartTime.Size = new System.Drawing.Size(168, 20);
            this.mStartTime.TabIndex = 7;
            // 
            // mStartDate
            // 
            this.mStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.mStartDate.Location = new System.Drawing.Point(214, 21);
            this.mStartDate.Name = "mStartDate";
            this.mStartDate.Size = new System.Drawing.Size(168, 20);
            this.mStartDate.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(155, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Start:";
            // 
            // mSettings
            // 
            this.mSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mSettings.Controls.Add(this.mMonthly);
            this.mSettings.Controls.Add(this.mWeekly);
            this.mSettings.Controls.Add(this.mDaily);
            this.mSettings.Controls.Add(this.mOneTime);
            this.mSettings.Controls.Add(this.label5);
            this.mSettings.Controls.Add(this.mStartTime);
            this.mSettings.Controls.Add(this.radioButton7);
            this.mSettings.Controls.Add(this.mStartDate);
            this.mSettings.Controls.Add(this.radioButton3);
            this.mSettings.Controls.Add(this.label1);
            this.mSettings.Controls.Add(this.radioButton2);
            this.mSettings.Controls.Add(this.radioButton1);
            this.mSettings.Location = new System.Drawing.Point(12, 12);
            this.mSettings.Name = "mSettings";
            this.mSettings.Size = new System.Drawing.Size(574, 180);
            this.mSettings.TabIndex = 0;
            this.mSettings.TabStop = false;
            this.mSettings.Text = "Settings";
            // 
            // mMonthly
            // 
            this.mMonthly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mMonthly.Controls.Add(this.mWeekOfMonth);
            this.mMonthly.Controls.Add(this.mDaysOfWeek);
            this.mMonthly.Controls.Add(this.mDaysOfMonth);
            this.mMonthly.Controls.Add(this.mMonths);
            this.mMonthly.Controls.Add(this.mMonthSpecificWeeks);
            this.mMonthly.Controls.Add(this.mMonthSpecificDays);
            this.mMonthly.Controls.Add(this.label10);
            this.mMonthly.Location = new System.Drawing.Point(158, 47);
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
            this.mDaysOfWeek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mDaysOfWeek.Columns = 1;
            this.mDaysOfWeek.Location = new System.Drawing.Point(221, 83);
            this.mDaysOfWeek.MaximumSize = new System.Drawing.Size(0, 20);
            this.mDaysOfWeek.MinimumSize = new System.Drawing.Size(40, 20);
            this.mDaysOfWeek.Name = "mDaysOfWeek";
            this.mDaysOfWeek.SelectedItems = ((System.Collections.Generic.Dictionary<object, string>)(resources.GetObject("mDaysOfWeek.SelectedItems")));
            this.mDaysOfWeek.Size = new System.Drawing.Size(159, 20);
            this.mDaysOfWeek.TabIndex = 6;
            // 
            // mDaysOfMonth
            // 
            this.mDaysOfMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mDaysOfMonth.Columns = 1;
            this.mDaysOfMonth.Location = new System.Drawing.Point(99, 54);
            this.mDaysOfMonth.MaximumSize = new System.Drawing.Size(0, 20);
            this.mDaysOfMonth.MinimumSize = new System.Drawing.Size(40, 20);
            this.mDaysOfMonth.Name = "mDaysOfMonth";
            this.mDaysOfMonth.SelectedItems = ((System.Collections.Generic.Dictionary<object, string>)(resources.GetObject("mDaysOfMonth.SelectedItems")));
            this.mDaysOfMonth.Size = new System.Drawing.Size(281, 20);
            this.mDaysOfMonth.TabIndex = 4;
            // 
            // mMonths
            // 
            this.mMonths.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mMonths.Columns = 1;
            this.mMonths.Location = new System.Drawing.Point(99, 25);
            this.mMonths.MaximumSize = new System.Drawing.Size(0, 20);
            this.mMonths.MinimumSize = new System.Drawing.Size(40, 20);
            this.mMonths.Name = "mMonths";
            this.mMonths.SelectedItems = ((System.Collections.Generic.Dictionary<object, string>)(resources.GetObject("mMonths.SelectedItems")));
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
            this.mWeekly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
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
            this.mWeekly.Location = new System.Drawing.Point(158, 47);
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
            this.mDaily.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mDaily.Controls.Add(this.mRecurDays);
            this.mDaily.Controls.Add(this.mFrequencyUnitsValue);
            this.mDaily.Controls.Add(this.label4);
            this.mDaily.Location = new System.Drawing.Point(158, 47);
            this.mDaily.Name = "mDaily";
            this.mDaily.Size = new System.Drawing.Size(400, 120);
            this.mDaily.TabIndex = 9;
            this.mDaily.TabStop = false;
            // 
            // mOneTime
            // 
            this.mOneTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.mOneTime.Location = new System.Drawing.Point(158, 47);
            this.mOneTime.Name = "mOneTime";
            this.mOneTime.Size = new System.Drawing.Size(400, 120);
            this.mOneTime.TabIndex = 8;
            this.mOneTime.TabStop = false;
            // 
            // label5
            // 
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Location = new System.Drawing.Point(146, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(3, 151);
            this.label5.TabIndex = 4;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Location = new System.Drawing.Point(15, 107);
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
            this.radioButton3.Location = new System.Drawing.Point(15, 79);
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
            this.radioButton2.Location = new System.Drawing.Point(15, 51);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(48, 17);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Tag = "Days";
            this.radioButton2.Text = "Daily";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(15, 23);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(67, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Tag = "Once";
            this.radioButton1.Text = "One time";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // mOk
            // 
            this.mOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.mOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOk.Location = new System.Drawing.Point(430, 354);
            this.mOk.Name = "mOk";
            this.mOk.Size = new System.Drawing.Size(75, 23);
            this.mOk.TabIndex = 9;
            this.mOk.Text = "OK";
            this.mOk.UseVisualStyleBackColor = true;
            // 
            // mCancel
            // 
            this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancel.Location = new System.Drawing.Point(511, 354);
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size(75, 23);
            this.mCancel.TabIndex = 10;
            this.mCancel.Text = "Cancel";
            this.mCancel.UseVisualStyleBackColor = true;
            // 
            // TriggerDialog
            // 
            this.AcceptButton = this.mOk;
            this.CancelButton = this.mCancel;
            this.ClientSize = new System.Drawing.Size(598, 389);
            this.Controls.Add(this.mCancel);
            this.Controls.Add(this.mOk);
            this.Controls.Add(this.mAdvancedSettings);
            this.Controls.Add(this.mSettings);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(614, 425);
            this.Name = "TriggerDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "New Trigger";
            this.mAdvancedSettings.ResumeLayout(false);
            this.mAdvancedSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mRepeatDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRepeatEvery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRecurDays)).EndInit();
            this.mSettings.ResumeLayout(false);
            this.mSettings.PerformLayout();
            this.mMonthly.ResumeLayout(false);
            this.mMonthly.PerformLayout();
            this.mWeekly.ResumeLayout(false);
            this.mWeekly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mRecurWeeks)).EndInit();
            this.mDaily.ResumeLayout(false);
            this.mDaily.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Holds the repeat, expiry and enabled controls, which apply to every frequency.
        /// </summary>
        private GroupBox mAdvancedSettings;
        private Label label4;
        private NumericUpDown mRecurDays;
        /// <summary>
        /// Fixed "day(s)" text beside the daily recur box; InitLocalizedStrings does not change it.
        /// </summary>
        private Label mFrequencyUnitsValue;
        private DateTimePicker mStartTime;
        private DateTimePicker mStartDate;
        private Label label1;
        /// <summary>
        /// The Tag of the checked radio button in this group gives RunFrequency, which picks both
        /// the visible panel and the trigger type.
        /// </summary>
        private GroupBox mSettings;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton7;
        private RadioButton radioButton1;
        private Label label5;
        /// <summary>
        /// An empty panel, because a one-time trigger needs nothing beyond the start date and time.
        /// </summary>
        private GroupBox mOneTime;
        private GroupBox mMonthly;
        private GroupBox mDaily;
        private GroupBox mWeekly;
        private CheckBox mWednesday;
        private CheckBox mTuesday;
        private CheckBox mMonday;
        private CheckBox mSunday;
        private NumericUpDown mRecurWeeks;
        private Label label2;
        private Label label9;
        private CheckBox mSaturday;
        private CheckBox mFriday;
        private CheckBox mThursday;
        private Label label10;
        /// <summary>
        /// When checked, OnClosing builds a MonthlyDOWTrigger from the week and weekday lists; when
        /// unchecked it builds a MonthlyTrigger from the day list.
        /// </summary>
        private RadioButton mMonthSpecificWeeks;
        /// <summary>
        /// Checked in the designer, so a new monthly trigger starts in days-of-month mode.
        /// </summary>
        private RadioButton mMonthSpecificDays;
        private ComboBox mRepeatEveryUnits;
        private CheckBox mHasRepeat;
        /// <summary>
        /// Its DialogResult is OK and it is the AcceptButton; OnClosing builds a trigger only for
        /// that result.
        /// </summary>
        private Button mOk;
        private Button mCancel;
        private NumericUpDown mRepeatDuration;
        private ComboBox mRepeatDurationUnits;
        private NumericUpDown mRepeatEvery;
        private Label label3;
        /// <summary>
        /// Checked in the designer, so a new trigger is enabled unless the user clears it.
        /// </summary>
        private CheckBox mEnabled;
        private CheckBox mHasExpirationDate;
        private DateTimePicker mExpirationDate;
        /// <summary>
        /// The monthly "On:" weekday list; the weekly panel uses the separate checkboxes above.
        /// </summary>
        private ControlsKit.DropDownCheckBoxes mDaysOfWeek;
        /// <summary>
        /// Holds items keyed 1 to 31, which OnDialogInit adds and SetItemChecked addresses by day
        /// number.
        /// </summary>
        private ControlsKit.DropDownCheckBoxes mDaysOfMonth;
        private ControlsKit.DropDownCheckBoxes mMonths;
        /// <summary>
        /// Editable only in "On:" mode; its selection becomes the week passed to MonthlyDOWTrigger.
        /// </summary>
        private ComboBox mWeekOfMonth;
    }
}
