using System;

namespace TELTATRO.TaskSchedulerKit
{
	/// <summary>
	/// How often a task runs; the TaskDialog/TriggerDialog radio Tags are these names.
	/// </summary>
	public enum FrequencyUnits
	{
		Once,
		Minutes,
		Hours,
		Days,
		Weeks,
		Months
	}

	/// <summary>
	/// Week days as single bits, so any set of days is one value.
	/// </summary>
	[Flags]
	public enum DaysOfTheWeek
	{
		None = 0,
		Sunday = 0x1,
		Monday = 0x2,
		Tuesday = 0x4,
		Wednesday = 0x8,
		Thursday = 0x10,
		Friday = 0x20,
		Saturday = 0x40
	}

	/// <summary>
	/// Months as single bits, so any set of months is one value.
	/// </summary>
	[Flags]
	public enum MonthsOfTheYear
	{
		None = 0,
		January = 0x1,
		February = 0x2,
		March = 0x4,
		April = 0x8,
		May = 0x10,
		June = 0x20,
		July = 0x40,
		August = 0x80,
		September = 0x100,
		October = 0x200,
		November = 0x400,
		December = 0x800
	}

	/// <summary>
	/// The week of the month a MonthlyDOWTrigger runs in.
	/// </summary>
	public enum WhichWeek
	{
		FirstWeek = 1,
		SecondWeek = 2,
		ThirdWeek = 3,
		FourthWeek = 4,
		LastWeek = 5
	}
}
