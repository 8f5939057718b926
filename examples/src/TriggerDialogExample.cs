using System;
using System.Windows.Forms;
using TELTATRO.TaskSchedulerKit;

namespace FeedbackExplorer.Examples
{
	/// <summary>
	/// A new trigger, then the edit of a stored one, each printed as it is stored.
	/// </summary>
	static class TriggerDialogExample
	{
		public static void Run()
		{
			using (TriggerDialog dialog = new TriggerDialog())
			{
				if (dialog.Run(null) == DialogResult.OK)
					Console.WriteLine("New: " + StartableTrigger.Serialize(dialog.Trigger));
			}
			using (TriggerDialog dialog = new TriggerDialog())
			{
				dialog.EditTrigger = new WeeklyTrigger(8, 30, DaysOfTheWeek.Monday | DaysOfTheWeek.Friday, 1);
				if (dialog.Run(null) == DialogResult.OK)
					Console.WriteLine("Edited: " + StartableTrigger.Serialize(dialog.Trigger));
			}
		}
	}
}
