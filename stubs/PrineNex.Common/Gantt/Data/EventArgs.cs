// Stands in for the maker's framework PrineNex.Common (not available): change notifications of
// the scheduling model, the GanttProperty attribute and the bad-path exception.
using System;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// A proposed or made change of an activity property. A change goes through only once the
	/// activity's OnActivityChanging has accepted it; Cancel refuses it.
	/// </summary>
	public class ActivitiesChangeEventArgs : EventArgs
	{
		public ActivitiesChangeEventArgs(IActivity activity, string property, object value, object oldValue)
			: this(activity, ActivitiesAction.Set, property, value, oldValue)
		{
		}

		public ActivitiesChangeEventArgs(IActivity activity, ActivitiesAction action, string property, object value, object oldValue)
		{
			Activity = activity;
			Action = action;
			Property = property;
			Value = value;
			OldValue = oldValue;
		}

		public IActivity Activity { get; private set; }
		public ActivitiesAction Action { get; private set; }
		public string Property { get; private set; }
		public object Value { get; set; }
		public object OldValue { get; private set; }
		public bool Cancel { get; set; }
		internal bool Accepted { get; set; }
	}

	/// <summary>
	/// A proposed change of a constraint property; Cancel refuses it.
	/// </summary>
	public class ConstraintsChangeEventArgs : EventArgs
	{
		public ConstraintsChangeEventArgs(IConstraint constraint, string property, object value, object oldValue)
		{
			Constraint = constraint;
			Property = property;
			Value = value;
			OldValue = oldValue;
		}

		public IConstraint Constraint { get; private set; }
		public string Property { get; private set; }
		public object Value { get; set; }
		public object OldValue { get; private set; }
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Marks whether a property takes part in Gantt scheduling (false: the scheduling model neither
	/// reads nor copies it).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public sealed class GanttPropertyAttribute : Attribute
	{
		public GanttPropertyAttribute(bool isGanttProperty)
		{
			IsGanttProperty = isGanttProperty;
		}

		public bool IsGanttProperty { get; private set; }
	}

	/// <summary>
	/// Thrown when a dependency would close a loop or link an activity with its own summary.
	/// </summary>
	[Serializable]
	public class BadConstraintPathException : InvalidOperationException
	{
		public BadConstraintPathException(string message)
			: base(message)
		{
		}

		protected BadConstraintPathException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
