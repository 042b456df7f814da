// Stands in for the SingleDateAndTimePicker library: wheels of date and time reduced to the date they show; the device
// picks a date by typing it, and the date-changed listeners hear of it.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Util;
using Android.Widget;
using Java.Util;

namespace Florent37.SingleDateAndTimePickerLib
{
	public class SingleDateAndTimePicker : LinearLayout
	{
		public interface IOnDateChangedListener
		{
			void OnDateChanged(string displayed, Date date);
		}

		readonly List<IOnDateChangedListener> listeners = new List<IOnDateChangedListener>();
		bool displayDays = true, displayMinutes = true, displayHours = true, displayDaysOfMonth, displayMonths, displayYears;

		public SingleDateAndTimePicker(Context context) : base(context) { Date = new Date(); }
		public SingleDateAndTimePicker(Context context, IAttributeSet attrs) : this(context) { }

		/// <summary>The date the wheels show.</summary>
		public Date Date { get; private set; }
		public Date MaxDate { get; set; }
		public Date MinDate { get; set; }

		public void AddOnDateChangedListener(IOnDateChangedListener listener) { if (listener != null) listeners.Add(listener); }
		public void SetCurved(bool curved) { }
		public void SetCyclic(bool cyclic) { }
		public void SetVisibleItemCount(int visibleItemCount) { }
		public void SetDefaultDate(Date date) { if (date != null) Date = date; }
		public void SetDisplayDays(bool value) { displayDays = value; }
		public void SetDisplayDaysOfMonth(bool value) { displayDaysOfMonth = value; }
		public void SetDisplayHours(bool value) { displayHours = value; }
		public void SetDisplayMinutes(bool value) { displayMinutes = value; }
		public void SetDisplayMonths(bool value) { displayMonths = value; }
		public void SetDisplayYears(bool value) { displayYears = value; }
		public void SetMustBeOnFuture(bool value) { MinDate = value ? new Date() : null; }

		/// <summary>What the wheels show: the shown fields of the date.</summary>
		public string Displayed
		{
			get
			{
				var d = DateTimeOffset.FromUnixTimeMilliseconds(Date.Time).ToLocalTime().DateTime;
				var parts = new List<string>();
				if (displayDays) parts.Add(d.ToString("ddd d MMM", CultureInfo.InvariantCulture));
				if (displayDaysOfMonth) parts.Add(d.Day.ToString(CultureInfo.InvariantCulture));
				if (displayMonths) parts.Add(d.ToString("MMMM", CultureInfo.InvariantCulture));
				if (displayYears) parts.Add(d.Year.ToString(CultureInfo.InvariantCulture));
				if (displayHours) parts.Add(d.ToString(displayMinutes ? "HH:mm" : "HH", CultureInfo.InvariantCulture));
				return string.Join(" ", parts);
			}
		}

		/// <summary>The device turns the wheels to the date typed ("yyyy-MM-dd HH:mm", local time); a date out of range stops at its end.</summary>
		public void Type(string text)
		{
			var local = DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
			long ms = new DateTimeOffset(local).ToUnixTimeMilliseconds();
			if (MaxDate != null && ms > MaxDate.Time) ms = MaxDate.Time;
			if (MinDate != null && ms < MinDate.Time) ms = MinDate.Time;
			Date = new Date(ms);
			foreach (var l in listeners.ToArray()) l.OnDateChanged(Displayed, Date);
		}
	}
}
