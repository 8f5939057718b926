/*
 * Shows scheduled tasks in a grid, where each row keeps a trigger object in its Tag and mirrors it
 * as column cells. Init sets the grid's behaviour and builds the columns. LoadXml checks the root
 * element, turns each child's inner XML into a trigger for the row Tag, and then LoadRowXml fills
 * the cells from that child's attributes. UpdateRowDescription turns the Tag's trigger into
 * readable text, and GetXmlForRow writes a row back out. The mInLoad counter is raised around
 * column building and loading, and lowered again on every return path.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using TELTATRO.XmlKit;
using TELTATRO.TaskSchedulerKit;
using TELTATRO.AppKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;

namespace TELTATRO.FeedbackExplorerEditorKit {
	public class ManifestTaskDataGridView : CustomDataGridView {
		/// <summary>
		/// The getter builds a new menu on every read; the setter stores its value in the base, but
		/// this getter never reads it back.
		/// </summary>
		public override ContextMenuStrip ContextMenuStrip {
			get { return CreateContextMenuStrip(); }
			set { base.ContextMenuStrip = value; }
		}

		public ManifestTaskDataGridView(){}

		/// <summary>
		/// The constructor is empty and only this method calls LoadColumns, so the grid has no
		/// columns until Init runs. Until then LoadRowXml and GetXmlForRow have nothing to loop
		/// over.
		/// </summary>
		public void Init() {
			AllowUserToResizeRows = false;
			HandleClipboardCommands = false;
			RowHeadersVisible = true;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			Dock = DockStyle.Fill;
			BringToFront();

			LoadColumns();
		}

		protected ContextMenuStrip CreateContextMenuStrip() {
			ContextMenuStrip cms = Command.NewContextMenuStrip(this);
			new EditNewManifestScheduleCommand().AddTo(this, cms);
			new EditModifyManifestScheduleCommand().AddTo(this, cms);
			new EditDeleteManifestScheduleCommand().AddTo(this, cms);
			Command.AddSeparatorTo(cms);
			new EditManifestDateFilterCommand().AddTo(this, cms);
			return cms;
		}

		/// <summary>
		/// Column names are also the XML attribute names read by LoadRowXml and written by
		/// GetXmlForRow, so renaming a column changes the stored format. Hidden columns are still
		/// saved and loaded. Clearing first means a second call rebuilds the columns instead of
		/// adding duplicates.
		/// </summary>
		private void LoadColumns() {
			mInLoad++;
			Columns.Clear();

			DataGridViewTextBoxColumn column = AddStandardTextColumn("id", "ID");
			column.Visible = false;

			DataGridViewTextBoxColumn description = AddStandardTextColumn("Description", "Description");
			description.Width = 300;

			DataGridViewTextBoxColumn dtfenabled = AddStandardTextColumn("DateFilterEnabled", "Using Date Filter");
			dtfenabled.Visible = false;

			DataGridViewTextBoxColumn dtftype = AddStandardTextColumn("DateFilterType", "Type");
			dtftype.Visible = false;

			DataGridViewTextBoxColumn dtffrom = AddStandardTextColumn("DateFilterFromTime", "From Date");
			// The nullable type lets the cell hold null when LoadRowXml finds no date, and "d"
			// shows only the short date.
			dtffrom.ValueType = typeof(DateTime?);
			dtffrom.DefaultCellStyle.Format = "d";

			AddStandardTextColumn("DateFilterFromDays", "From Last Number of Days");

			DataGridViewTextBoxColumn lastRun = AddStandardTextColumn("LastRunDate", "Last Run");
			lastRun.ValueType = typeof(DateTime?);
			lastRun.DefaultCellStyle.Format = "d";

			// Holds the raw trigger XML, which is saved as the node's inner XML rather than as an
			// attribute.
			DataGridViewTextBoxColumn task = AddStandardTextColumn("InnerTask", "Task");
			task.Visible = false;

			AddFillerColumn();

			mInLoad--;
		}

		/// <summary>
		/// Rows with a null Tag, or a Tag of any other type, keep whatever Description they already
		/// had.
		/// </summary>
		public void UpdateRowDescription(DataGridViewRow row) {
			if (row.Tag != null) {
				if (row.Tag is DailyTrigger) {
					DailyTrigger dt = row.Tag as DailyTrigger;
					// For example, a DaysInterval of 3 gives "Every 3 days".
					if (dt.DaysInterval == 1) row.Cells["Description"].Value = "Daily";
					else row.Cells["Description"].Value = string.Format("Every {0} days", dt.DaysInterval);
				} else if (row.Tag is WeeklyTrigger) {
					WeeklyTrigger wt = row.Tag as WeeklyTrigger;
					// For example, Monday and Friday with WeeksInterval 2 give "Every Monday,
					// Friday of every 2 weeks".
					if (wt.WeeksInterval == 1) row.Cells["Description"].Value = string.Format("Every {0}", GetDayOfWeekString(wt.WeekDays));
					else row.Cells["Description"].Value = string.Format("Every {0} of every {1} weeks", GetDayOfWeekString(wt.WeekDays), wt.WeeksInterval);
				} else if (row.Tag is MonthlyTrigger) {
					MonthlyTrigger mt = row.Tag as MonthlyTrigger;
					StringBuilder daysString = new StringBuilder();
					// Adds an ordinal suffix: 1, 21 and 31 get "st"; 2 and 22 get "nd"; 3 and 23
					// get "rd"; every other day gets "th", so 11 gives "11th". Days {1, 15} build
					// "1st, 15th, ", which is trimmed to "1st, 15th".
					foreach (int d in mt.Days) {
						switch (d) {
							case 1:
							case 21:
							case 31:
								daysString.AppendFormat("{0}st, ", d); break;
							case 2:
							case 22:
								daysString.AppendFormat("{0}nd, ", d); break;
							case 3:
							case 23:
								daysString.AppendFormat("{0}rd, ", d); break;
							default:
								daysString.AppendFormat("{0}th, ", d); break;
						}
					}
					row.Cells["Description"].Value = string.Format("Every {0} in every {1}", daysString.ToString().Trim().Trim(','), GetMonthString(mt.Months));
				} else if (row.Tag is MonthlyDOWTrigger) {
					MonthlyDOWTrigger mdt = row.Tag as MonthlyDOWTrigger;
					string days = GetDayOfWeekString(mdt.WeekDays);
					string months = GetMonthString(mdt.Months);
					string weekString = GetWhichWeekString(mdt.WhichWeeks);
					// When the days string is the all-days word "day" it becomes "week", and when
					// all months are set the text reads "every month". For example, FirstWeek on
					// Monday in all months gives "Every first Monday of every month".
					row.Cells["Description"].Value = string.Format("Every {0} {1} of {2}", weekString, days == "day" ? "week" : days, months == "month" ? "every month" : months);
				}
			}
		}

		private string GetDayOfWeekString(DaysOfTheWeek day) {
			int max = 0;
			// max is the sum of every defined enum value, so only a value equal to that sum
			// returns "day". An empty set returns an empty string.
			foreach (DaysOfTheWeek days in Enum.GetValues(typeof(DaysOfTheWeek))) max += (int)days;
			if (max == (int)day) return "day";
			StringBuilder daysString = new StringBuilder();
			if ((day & DaysOfTheWeek.Monday) == DaysOfTheWeek.Monday) daysString.AppendFormat("{0}, ", "Monday");
			if ((day & DaysOfTheWeek.Tuesday) == DaysOfTheWeek.Tuesday) daysString.AppendFormat("{0}, ", "Tuesday");
			if ((day & DaysOfTheWeek.Wednesday) == DaysOfTheWeek.Wednesday) daysString.AppendFormat("{0}, ", "Wednesday");
			if ((day & DaysOfTheWeek.Thursday) == DaysOfTheWeek.Thursday) daysString.AppendFormat("{0}, ", "Thursday");
			if ((day & DaysOfTheWeek.Friday) == DaysOfTheWeek.Friday) daysString.AppendFormat("{0}, ", "Friday");
			if ((day & DaysOfTheWeek.Saturday) == DaysOfTheWeek.Saturday) daysString.AppendFormat("{0}, ", "Saturday");
			if ((day & DaysOfTheWeek.Sunday) == DaysOfTheWeek.Sunday) daysString.AppendFormat("{0}, ", "Sunday");
			// Trim() removes the trailing space and Trim(',') then removes the trailing comma left
			// by the last ", ".
			return daysString.ToString().Trim().Trim(',');
		}

		private string GetMonthString(MonthsOfTheYear month) {
			int max = 0;
			foreach (MonthsOfTheYear months in Enum.GetValues(typeof(MonthsOfTheYear))) max += (int)months;
			// Works the same way as GetDayOfWeekString: the full set of months gives "month".
			if (max == (int)month) return "month";
			StringBuilder monthString = new StringBuilder();
			if ((month & MonthsOfTheYear.January) == MonthsOfTheYear.January) monthString.AppendFormat("{0}, ", "January");
			if ((month & MonthsOfTheYear.February) == MonthsOfTheYear.February) monthString.AppendFormat("{0}, ", "February");
			if ((month & MonthsOfTheYear.March) == MonthsOfTheYear.March) monthString.AppendFormat("{0}, ", "March");
			if ((month & MonthsOfTheYear.April) == MonthsOfTheYear.April) monthString.AppendFormat("{0}, ", "April");
			if ((month & MonthsOfTheYear.May) == MonthsOfTheYear.May) monthString.AppendFormat("{0}, ", "May");
			if ((month & MonthsOfTheYear.June) == MonthsOfTheYear.June) monthString.AppendFormat("{0}, ", "June");
			if ((month & MonthsOfTheYear.July) == MonthsOfTheYear.July) monthString.AppendFormat("{0}, ", "July");
			if ((month & MonthsOfTheYear.August) == MonthsOfTheYear.August) monthString.AppendFormat("{0}, ", "August");
			if ((month & MonthsOfTheYear.September) == MonthsOfTheYear.September) monthString.AppendFormat("{0}, ", "September");
			if ((month & MonthsOfTheYear.October) == MonthsOfTheYear.October) monthString.AppendFormat("{0}, ", "October");
			if ((month & MonthsOfTheYear.November) == MonthsOfTheYear.November) monthString.AppendFormat("{0}, ", "November");
			if ((month & MonthsOfTheYear.December) == MonthsOfTheYear.December) monthString.AppendFormat("{0}, ", "December");
			return monthString.ToString().Trim().Trim(',');
		}

		private string GetWhichWeekString(WhichWeek week) {
			if (week == WhichWeek.FirstWeek) return "first";
			if (week == WhichWeek.SecondWeek) return "second";
			if (week == WhichWeek.ThirdWeek) return "third";
			if (week == WhichWeek.FourthWeek) return "fourth";
			// Any value other than the four exact weeks, including combined flags, falls through
			// to "last".
			return "last";
		}

		protected override XmlNode GetXmlForRow(DataGridViewRow row, XmlNode parent, string nodetag) {
			XmlNode node = XmlNodeWrapper.AddChild(parent, nodetag);

			foreach (DataGridViewColumn column in Columns) {
				// Description is skipped because it is rebuilt from the Tag on load, and null
				// cells are skipped so that no empty attribute is written.
				if (column.Name != "Filler" && column.Name != "Description" && row.Cells[column.Name].Value != null) {
					if (column.Name == "InnerTask") {
						// Setting InnerXml replaces only the node's children; attributes set for
						// the other columns, before or after this one, are kept.
						node.InnerXml = row.Cells[column.Name].Value.ToString();
					} else {
						XmlNodeWrapper.SetAttribute(node, column.Name, row.Cells[column.Name].Value);
					}
				}
			}

			return node;
		}

		public override void LoadXml(string xml) {
			mInLoad++;
			XmlNodeCreator nc = new XmlNodeCreator("temp");
			if (xml != null) nc.AppendInnerXml(xml);
			// The text is parsed under a temporary wrapper element. If it is null or empty, or the
			// first element is not SyncXmlRoot, the method returns with the existing rows left as
			// they are.
			if (nc.Node.ChildNodes.Count == 0) { mInLoad--; return; }
			XmlNode root = nc.Node.ChildNodes[0];
			if (root.Name != SyncXmlRoot) { mInLoad--; return; }

			// Rows are cleared only after the root check passes. Children with any other name than
			// SyncXmlChild are ignored.
			Rows.Clear();
			foreach (XmlNode child in root.ChildNodes) {
				if (child.Name == SyncXmlChild) {
					int index = Rows.Add();
					DataGridViewRow row = Rows[index];
					if (!string.IsNullOrEmpty(child.InnerXml)) {
						// The Tag is set before LoadRowXml so that the Description column, when it
						// is reached, can read the trigger. Children with no inner XML leave the
						// Tag null and the description blank.
						row.Tag = StartableTrigger.Deserialize(child.InnerXml);
					}
					LoadRowXml(row, child);
				}
			}
			mInLoad--;
		}

		public override void LoadRowXml(DataGridViewRow row, XmlNode node) {
			foreach (DataGridViewColumn column in Columns) {
				if (column.Name != "Filler") {
					if (column.Name == "Description") UpdateRowDescription(row);
					else if (column.Name == "InnerTask") {
						row.Cells[column.Name].Value = node.InnerXml;
					} else if (column.Name == "DateFilterFromTime" || column.Name == "LastRunDate") {
						// A missing attribute yields DateTime.MinValue, which is stored as null so
						// the cell shows blank instead of that minimum date.
						DateTime time = XmlNodeWrapper.GetAttributeDateTime(node, column.Name, DateTime.MinValue);
						if (time == DateTime.MinValue) row.Cells[column.Name].Value = null;
						else row.Cells[column.Name].Value = time;
					} else {
						// Reads the attribute as the column's ValueType, so columns created
						// without a type are read with whatever default AddStandardTextColumn
						// gives them.
						row.Cells[column.Name].Value = XmlNodeWrapper.GetAttributeOfType(column.ValueType, node, column.Name);
					}
				}
			}
		}
	}
}
