using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using TELTATRO.XmlKit;

namespace TELTATRO.TaskSchedulerKit
{
	/// <summary>
	/// A schedule: a start time of day, a begin date, an optional end date, an optional repetition
	/// (every IntervalMinutes for DurationMinutes) and the pattern of the subclass. Serialize writes
	/// it as one element named after its class, e.g.
	/// &lt;DailyTrigger StartHour="9" StartMinute="30" BeginDate=".." DurationMinutes="0"
	/// IntervalMinutes="0" Disabled="false" DaysInterval="2" /&gt;, which Deserialize reads back.
	/// </summary>
	public abstract class StartableTrigger
	{
		private DateTime mBeginDate = DateTime.Today;
		private DateTime mEndDate = DateTime.MinValue;
		private bool mHasEndDate;
		private int mDurationMinutes;
		private int mIntervalMinutes;

		protected StartableTrigger(short hour, short minute)
		{
			StartHour = hour;
			StartMinute = minute;
		}

		public short StartHour { get; private set; }

		public short StartMinute { get; private set; }

		public bool Disabled { get; set; }

		/// <summary>
		/// The first day the trigger runs (its date only). Setting it also takes its time of day as
		/// StartHour and StartMinute.
		/// </summary>
		public DateTime BeginDate
		{
			get { return mBeginDate; }
			set
			{
				mBeginDate = value.Date;
				StartHour = (short)value.Hour;
				StartMinute = (short)value.Minute;
			}
		}

		/// <summary>
		/// The last day the trigger runs; setting it turns HasEndDate on.
		/// </summary>
		public DateTime EndDate
		{
			get { return mEndDate; }
			set
			{
				mEndDate = value;
				mHasEndDate = true;
			}
		}

		public bool HasEndDate
		{
			get { return mHasEndDate; }
		}

		/// <summary>
		/// How long the repetition lasts; it may not be negative or shorter than the interval.
		/// </summary>
		public int DurationMinutes
		{
			get { return mDurationMinutes; }
			set
			{
				if (value < 0 || value < mIntervalMinutes)
					throw new ArgumentOutOfRangeException("DurationMinutes", value, S.Get(61, "The repetition duration must not be negative or shorter than the repetition interval."));
				mDurationMinutes = value;
			}
		}

		/// <summary>
		/// How often the task repeats within the duration; it may not be negative or longer than the duration.
		/// </summary>
		public int IntervalMinutes
		{
			get { return mIntervalMinutes; }
			set
			{
				if (value < 0 || value > mDurationMinutes)
					throw new ArgumentOutOfRangeException("IntervalMinutes", value, S.Get(62, "The repetition interval must not be negative or longer than the repetition duration."));
				mIntervalMinutes = value;
			}
		}

		/// <summary>
		/// Writes the pattern's own attributes.
		/// </summary>
		protected abstract void WritePattern(XmlNode node);

		/// <summary>
		/// The trigger as an XML element without declaration; null for no trigger.
		/// </summary>
		public static string Serialize(StartableTrigger trigger)
		{
			if (trigger == null)
				return null;
			XmlNodeCreator nc = new XmlNodeCreator(trigger.GetType().Name);
			XmlNode node = nc.Node;
			node.SetAttribute("StartHour", trigger.StartHour);
			node.SetAttribute("StartMinute", trigger.StartMinute);
			node.SetAttribute("BeginDate", trigger.mBeginDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			if (trigger.mHasEndDate)
				node.SetAttribute("EndDate", trigger.mEndDate);
			node.SetAttribute("DurationMinutes", trigger.mDurationMinutes);
			node.SetAttribute("IntervalMinutes", trigger.mIntervalMinutes);
			node.SetAttribute("Disabled", trigger.Disabled);
			trigger.WritePattern(node);
			return node.OuterXml;
		}

		/// <summary>
		/// Reads a trigger written by Serialize; null when the xml holds no element of a known trigger class.
		/// </summary>
		public static StartableTrigger Deserialize(string innerXml)
		{
			XmlNodeCreator nc = new XmlNodeCreator("Task");
			nc.AppendInnerXml(innerXml);
			XmlNode node = null;
			foreach (XmlNode child in nc.Node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element)
				{
					node = child;
					break;
				}
			}
			if (node == null)
				return null;

			short hour = (short)node.GetAttributeInt("StartHour", 0);
			short minute = (short)node.GetAttributeInt("StartMinute", 0);
			DaysOfTheWeek weekDays = ReadEnum(node, "WeekDays", DaysOfTheWeek.None);
			MonthsOfTheYear months = ReadEnum(node, "Months", MonthsOfTheYear.None);
			StartableTrigger trigger;
			switch (node.Name)
			{
				case "RunOnceTrigger":
					trigger = new RunOnceTrigger(DateTime.Today);
					break;
				case "DailyTrigger":
					trigger = new DailyTrigger(hour, minute, (short)node.GetAttributeInt("DaysInterval", 1));
					break;
				case "WeeklyTrigger":
					trigger = new WeeklyTrigger(hour, minute, weekDays, (short)node.GetAttributeInt("WeeksInterval", 1));
					break;
				case "MonthlyTrigger":
					List<int> days = new List<int>();
					foreach (string day in node.GetAttributeString("Days", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
						days.Add(int.Parse(day.Trim()));
					trigger = new MonthlyTrigger(hour, minute, days.ToArray(), months);
					break;
				case "MonthlyDOWTrigger":
					trigger = new MonthlyDOWTrigger(hour, minute, weekDays, ReadEnum(node, "WhichWeeks", WhichWeek.FirstWeek), months);
					break;
				default:
					return null;
			}

			trigger.BeginDate = node.GetAttributeDateTime("BeginDate", DateTime.Today).Date.Add(new TimeSpan(hour, minute, 0));
			if (node.GetAttributeString("EndDate") != null)
				trigger.EndDate = node.GetAttributeDateTime("EndDate");
			trigger.DurationMinutes = node.GetAttributeInt("DurationMinutes", 0);
			trigger.IntervalMinutes = node.GetAttributeInt("IntervalMinutes", 0);
			trigger.Disabled = node.GetAttributeBool("Disabled", false);
			return trigger;
		}

		static T ReadEnum<T>(XmlNode node, string name, T def) where T : struct
		{
			T value;
			return Enum.TryParse(node.GetAttributeString(name, ""), out value) ? value : def;
		}
	}

	/// <summary>
	/// Runs once, at the given date and time.
	/// </summary>
	public class RunOnceTrigger : StartableTrigger
	{
		public RunOnceTrigger(DateTime runAt)
			: base((short)runAt.Hour, (short)runAt.Minute)
		{
			BeginDate = runAt;
		}

		protected override void WritePattern(XmlNode node)
		{
		}
	}

	/// <summary>
	/// Runs every DaysInterval days.
	/// </summary>
	public class DailyTrigger : StartableTrigger
	{
		public DailyTrigger(short hour, short minute, short daysInterval)
			: base(hour, minute)
		{
			DaysInterval = daysInterval;
		}

		public short DaysInterval { get; private set; }

		protected override void WritePattern(XmlNode node)
		{
			node.SetAttribute("DaysInterval", DaysInterval);
		}
	}

	/// <summary>
	/// Runs on WeekDays of every WeeksInterval-th week.
	/// </summary>
	public class WeeklyTrigger : StartableTrigger
	{
		public WeeklyTrigger(short hour, short minute, DaysOfTheWeek weekDays, short weeksInterval)
			: base(hour, minute)
		{
			WeekDays = weekDays;
			WeeksInterval = weeksInterval;
		}

		public DaysOfTheWeek WeekDays { get; private set; }

		public short WeeksInterval { get; private set; }

		protected override void WritePattern(XmlNode node)
		{
			node.SetAttribute("WeekDays", WeekDays.ToString());
			node.SetAttribute("WeeksInterval", WeeksInterval);
		}
	}

	/// <summary>
	/// Runs on the given dates (1 to 31) of the given months.
	/// </summary>
	public class MonthlyTrigger : StartableTrigger
	{
		public MonthlyTrigger(short hour, short minute, int[] days, MonthsOfTheYear months)
			: base(hour, minute)
		{
			Days = days;
			Months = months;
		}

		public int[] Days { get; private set; }

		public MonthsOfTheYear Months { get; private set; }

		protected override void WritePattern(XmlNode node)
		{
			node.SetAttribute("Days", string.Join(",", Days));
			node.SetAttribute("Months", Months.ToString());
		}
	}

	/// <summary>
	/// Runs on WeekDays of the WhichWeeks week of the given months.
	/// </summary>
	public class MonthlyDOWTrigger : StartableTrigger
	{
		public MonthlyDOWTrigger(short hour, short minute, DaysOfTheWeek weekDays, WhichWeek whichWeeks, MonthsOfTheYear months)
			: base(hour, minute)
		{
			WeekDays = weekDays;
			WhichWeeks = whichWeeks;
			Months = months;
		}

		public DaysOfTheWeek WeekDays { get; private set; }

		public WhichWeek WhichWeeks { get; private set; }

		public MonthsOfTheYear Months { get; private set; }

		protected override void WritePattern(XmlNode node)
		{
			node.SetAttribute("WeekDays", WeekDays.ToString());
			node.SetAttribute("WhichWeeks", WhichWeeks.ToString());
			node.SetAttribute("Months", Months.ToString());
		}
	}
}
