// Stands in for Aspose.Tasks (not available): how MS Project XML (MSPDI, namespace
// http://schemas.microsoft.com/project) writes dates, durations, flags and numbers.
using System;
using System.Globalization;
using System.Xml;

namespace Aspose.Tasks {
	internal static class Mspdi {
		public const string Namespace = "http://schemas.microsoft.com/project";

		/// <summary>The ResourceUID of an assignment without a resource.</summary>
		public const int Unassigned = -65535;

		public static string Date(DateTime value) {
			return value.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static string Time(DateTime value) {
			return value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>Example: 1 day of 8 working hours is PT8H0M0S, 90 minutes PT1H30M0S.</summary>
		public static string Duration(TimeSpan value) {
			string sign = value < TimeSpan.Zero ? "-" : "";
			if (value < TimeSpan.Zero) value = value.Negate();
			return string.Format(CultureInfo.InvariantCulture, "{0}PT{1}H{2}M{3}S", sign, (long)value.TotalHours, value.Minutes, value.Seconds);
		}

		public static string Flag(bool value) {
			return value ? "1" : "0";
		}

		public static string Number(double value) {
			return value.ToString("0.0###############", CultureInfo.InvariantCulture);
		}

		public static DateTime ParseDate(string text) {
			return DateTime.ParseExact(text.Trim(), new[] { "yyyy-MM-dd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF", "yyyy-MM-dd'T'HH:mm", "yyyy-MM-dd" },
				CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		/// <summary>A time of day on DateTime.MinValue's date.</summary>
		public static DateTime ParseTime(string text) {
			return DateTime.MinValue + TimeSpan.ParseExact(text.Trim(), new[] { @"hh\:mm\:ss", @"hh\:mm" }, CultureInfo.InvariantCulture);
		}

		public static TimeSpan ParseDuration(string text) {
			return XmlConvert.ToTimeSpan(text.Trim());
		}

		public static bool ParseFlag(string text) {
			text = text.Trim();
			return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
		}

		public static double ParseNumber(string text) {
			return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		/// <summary>Project-level WorkFormat codes: 1 minutes, 2 hours, 3 days, 4 weeks, 5 months.</summary>
		public static int WorkFormatCode(TimeUnitType unit) {
			switch (unit) {
				case TimeUnitType.Minute: case TimeUnitType.ElapsedMinute: return 1;
				case TimeUnitType.Day: case TimeUnitType.ElapsedDay: return 3;
				case TimeUnitType.Week: case TimeUnitType.ElapsedWeek: return 4;
				case TimeUnitType.Month: case TimeUnitType.ElapsedMonth: return 5;
				default: return 2;
			}
		}

		public static TimeUnitType WorkFormatUnit(int code) {
			switch (code) {
				case 1: return TimeUnitType.Minute;
				case 3: return TimeUnitType.Day;
				case 4: return TimeUnitType.Week;
				case 5: return TimeUnitType.Month;
				default: return TimeUnitType.Hour;
			}
		}

		/// <summary>The working time between two moments in the calendar; without a calendar, the whole span.</summary>
		public static TimeSpan WorkBetween(Calendar calendar, DateTime start, DateTime finish) {
			if (finish <= start) return TimeSpan.Zero;
			if (calendar == null) return finish - start;

			long ticks = 0;
			for (DateTime day = start.Date == DateTime.MinValue ? start.Date : start.Date.AddDays(-1); day <= finish; day = day.AddDays(1)) {
				foreach (WorkingTime time in calendar.GetWorkingTimes(day)) {
					DateTime from = time.FromTime < start ? start : time.FromTime;
					DateTime to = time.ToTime > finish ? finish : time.ToTime;
					if (to > from) ticks += (to - from).Ticks;
				}
			}
			return new TimeSpan(ticks);
		}
	}
}
