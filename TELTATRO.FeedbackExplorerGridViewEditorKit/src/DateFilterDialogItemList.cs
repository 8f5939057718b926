/*
 * Offers fixed date-range presets for filtering feedback: the list adds four presets with
 * localized labels, and the static helpers turn a preset into label text or a from/to pair.
 * GetFromFromPreset and GetToFromPreset each run GetDateTimeRangeFromPreset and keep one end.
 * Custom is never added to the list and yields a null label and a null range.
 */
namespace TELTATRO.FeedbackExplorerGridViewEditorKit {
	using System;
	using TELTATRO.AppKit;

	public enum DateFilterPreset {
		/// <summary>
		/// Today
		/// </summary>
		Today = 1,
		/// <summary>
		/// Yesterday
		/// </summary>
		Yesterday = 2,
		LastSevenDays = 3,
		LastThirtyDays = 4,
		/// <summary>
		/// Zero, so an uninitialized DateFilterPreset is Custom.
		/// </summary>
		Custom = 0,
	}

	public class DateFilterDialogItemList : DialogItemList {

		public DateFilterDialogItemList(bool withDefault, bool withAsIs)
			: base(withDefault, withAsIs) {
			this.Add(DateFilterPreset.Today, GetUIFromPreset(DateFilterPreset.Today));
			this.Add(DateFilterPreset.Yesterday, GetUIFromPreset(DateFilterPreset.Yesterday));
			this.Add(DateFilterPreset.LastSevenDays, GetUIFromPreset(DateFilterPreset.LastSevenDays));
			this.Add(DateFilterPreset.LastThirtyDays, GetUIFromPreset(DateFilterPreset.LastThirtyDays));
		}

		public static string GetUIFromPreset(DateFilterPreset preset) {
			string text;
			text = null;

			if (preset == DateFilterPreset.Today) {
				text = S.Get(125, "Today");
			} else if (preset == DateFilterPreset.Yesterday) {
				text = S.Get(126, "Yesterday");
			} else if (preset == DateFilterPreset.LastSevenDays) {
				text = S.Get(127, "Last 7 days");
			} else if (preset == DateFilterPreset.LastThirtyDays) {
				text = S.Get(128, "Last 30 days");
			}

			return text;
		}

		public static DateTime? GetFromFromPreset(DateFilterPreset preset) {
			DateTime? from;
			DateTime? to;
			GetDateTimeRangeFromPreset(preset, out from, out to);
			return from;
		}

		public static DateTime? GetToFromPreset(DateFilterPreset preset) {
			DateTime? from;
			DateTime? to;
			GetDateTimeRangeFromPreset(preset, out from, out to);
			return to;
		}

		/// <summary>
		/// A null end means no bound on that side. Today and Yesterday start at midnight, but the
		/// day-count presets use DateTime.Now, so at 14:30 on the 10th, LastSevenDays starts at
		/// 14:30 on the 3rd.
		/// </summary>
		public static void GetDateTimeRangeFromPreset(DateFilterPreset preset, out DateTime? from, out DateTime? to) {
			from = null;
			to = null;

			if (preset == DateFilterPreset.Today) {
				from = DateTime.Today;
				to = null;
			} else if (preset == DateFilterPreset.Yesterday) {
				DateTime today;
				today = DateTime.Today;
				from = today.AddDays(-1);
				// Ends at midnight today, so the range spans the previous calendar day.
				to = today;
			} else if (preset == DateFilterPreset.LastSevenDays) {
				from = DateTime.Now.AddDays(-7);
				to = null;
			} else if (preset == DateFilterPreset.LastThirtyDays) {
				from = DateTime.Now.AddDays(-30);
				to = null;
			}
		}
	}
}
