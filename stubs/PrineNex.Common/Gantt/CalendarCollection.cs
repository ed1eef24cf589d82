// Stands in for the maker's framework PrineNex.Common (not available): the calendars of a model.
using System;
using System.Collections.ObjectModel;

namespace PrineNex.Common.Gantt
{
	/// <summary>
	/// The work calendars of a scheduling model; Changed is raised when one is added or removed.
	/// </summary>
	[Serializable]
	public class CalendarCollection : Collection<WorkCalendar>
	{
		[field: NonSerialized]
		public event EventHandler Changed;

		protected override void InsertItem(int index, WorkCalendar item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			base.InsertItem(index, item);
			OnChanged();
		}

		protected override void SetItem(int index, WorkCalendar item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			base.SetItem(index, item);
			OnChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			OnChanged();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			OnChanged();
		}

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
