/*
 * Checks that the schedule dialogs keep what they are given. Each test builds a trigger,
 * serializes it as if it were stored, and gives the deserialized copy to a dialog. The dialog is
 * then accepted, and the returned trigger must match the original. The collection runs these tests
 * apart from all others, never in parallel.
 */
using System;
using System.Windows.Forms;
using TELTATRO.TaskSchedulerKit;
using Xunit;

namespace FeedbackExplorer.Tests
{
	[CollectionDefinition("TaskScheduler", DisableParallelization = true)]
	public class TaskSchedulerCollection
	{
	}

	[Collection("TaskScheduler")]
	public class TaskSchedulerTests
	{
		/// <summary>
		/// Shows the dialog, pumps messages, accepts it with OK and closes it, then returns the
		/// edited trigger; only a TaskDialog or a TriggerDialog can be passed.
		/// </summary>
		static StartableTrigger EditAndAccept(Form dialog)
		{
			dialog.Show();
			Application.DoEvents();
			dialog.DialogResult = DialogResult.OK;
			Application.DoEvents();
			dialog.Close();
			return dialog is TaskDialog ? ((TaskDialog)dialog).Trigger : ((TriggerDialog)dialog).Trigger;
		}

		[Fact]
		public void TaskDialogEditsAStoredManifestScheduleAndKeepsItsPattern()
		{
			// A monthly trigger on Sunday and Friday of the third week in March and May, edited
			// after a stored round trip, must keep all three parts.
			string stored = StartableTrigger.Serialize(new MonthlyDOWTrigger(6, 0, DaysOfTheWeek.Sunday | DaysOfTheWeek.Friday, WhichWeek.ThirdWeek, MonthsOfTheYear.March | MonthsOfTheYear.May));
			using (TaskDialog td = new TaskDialog())
			{
				td.EditTrigger = StartableTrigger.Deserialize(stored);
				MonthlyDOWTrigger result = (MonthlyDOWTrigger)StartableTrigger.Deserialize(StartableTrigger.Serialize(EditAndAccept(td)));
				Assert.Equal(DaysOfTheWeek.Sunday | DaysOfTheWeek.Friday, result.WeekDays);
				Assert.Equal(WhichWeek.ThirdWeek, result.WhichWeeks);
				Assert.Equal(MonthsOfTheYear.March | MonthsOfTheYear.May, result.Months);
			}
		}

		[Fact]
		public void TriggerDialogEditKeepsDatesRepetitionAndState()
		{
			WeeklyTrigger weekly = new WeeklyTrigger(0, 0, DaysOfTheWeek.Tuesday, 3);
			weekly.BeginDate = new DateTime(2031, 5, 6, 7, 8, 0);
			weekly.EndDate = new DateTime(2032, 1, 1);
			weekly.DurationMinutes = 250;
			weekly.IntervalMinutes = 150;
			weekly.Disabled = true;
			string stored = StartableTrigger.Serialize(weekly);
			using (TriggerDialog dlg = new TriggerDialog())
			{
				dlg.EditTrigger = StartableTrigger.Deserialize(stored);
				// The stored text must match exactly, so the dates, the 250 minute duration, the
				// 150 minute interval and the disabled state all survive.
				Assert.Equal(stored, StartableTrigger.Serialize(EditAndAccept(dlg)));
			}

			// A repeat interval of whole days is shown, and stored again, in hours.
			weekly.DurationMinutes = 2880;
			// 1440 minutes is 24 hours and 2880 minutes is 48, and the serialized text must still
			// equal the original.
			weekly.IntervalMinutes = 1440;
			stored = StartableTrigger.Serialize(weekly);
			using (TriggerDialog dlg = new TriggerDialog())
			{
				dlg.EditTrigger = StartableTrigger.Deserialize(stored);
				Assert.Equal(stored, StartableTrigger.Serialize(EditAndAccept(dlg)));
			}
		}
	}
}
