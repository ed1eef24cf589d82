// Stands in for the maker's framework PrineNex.Common (not available): the contracts of the
// scheduling model, implemented by the engine's classes and by the product's business objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace PrineNex.Common.Gantt.Data
{
	public interface IActivity
	{
		string ID { get; set; }
		string Name { get; set; }
		string Info { get; set; }
		string PhantomId { get; set; }
		bool IsInModel { get; }
		IGanttModel GanttModel { get; }
		IActivity Parent { get; }
		IActivityCollection ChildActivities { get; }
		DateTime StartTime { get; set; }
		DateTime EndTime { get; set; }
		TimeSpan Duration { get; set; }
		DateTimeInterval TimeInterval { get; set; }
		bool Milestone { get; set; }
		bool IsSummary { get; }
		float WorkComplete { get; set; }
		ActivityConstraintType Constraint { get; set; }
		/// <summary>Dependencies that start at this activity.</summary>
		ICollection FromConstraints { get; }
		/// <summary>Dependencies that end at this activity.</summary>
		ICollection ToConstraints { get; }
	}

	public interface IConstraint
	{
		string Info { get; set; }
		string PhantomId { get; set; }
		bool IsInModel { get; }
		IGanttModel GanttModel { get; }
		IActivity FromActivity { get; }
		IActivity ToActivity { get; }
		ConstraintType Type { get; set; }
	}

	public interface IResource
	{
		string ID { get; set; }
		string Name { get; set; }
		string Info { get; set; }
		string CustomId { get; set; }
		float MaxUnits { get; set; }
		bool IsInModel { get; }
		IGanttModel GanttModel { get; }
		IResource Parent { get; }
		IResourceCollection ChildResources { get; }
		ICollection Reservations { get; }
		/// <summary>The reservations of the resource whose activity overlaps the interval.</summary>
		ICollection GetReservations(DateTimeInterval interval);
	}

	public interface IReservation
	{
		string Info { get; set; }
		string PhantomId { get; set; }
		bool IsInModel { get; }
		IGanttModel GanttModel { get; }
		IActivity Activity { get; set; }
		IResource Resource { get; set; }
		float Units { get; set; }
	}

	public interface IGanttModel
	{
		DateTime StartDate { get; set; }
		IActivityCollection Activities { get; }
		IConstraintCollection Constraints { get; }
		IResourceCollection Resources { get; }
		IReservationCollection Reservations { get; }
		CalendarCollection Calendars { get; }
		bool InScheduleSession { get; }
		void BeginScheduleSession();
		void EndScheduleSession();
		IActivity FindActivity(string id);
	}

	public interface IActivityCollection : IList<IActivity>
	{
		void AddRange(IActivity[] activities);
	}

	public interface IConstraintCollection : IList<IConstraint>
	{
		void AddRange(IConstraint[] constraints);
	}

	public interface IReservationCollection : IList<IReservation>
	{
		void AddRange(IReservation[] reservations);
	}

	public interface IResourceCollection : ICollection<IResource>
	{
		IGanttModel GanttModel { get; }
		IResource Resource { get; }
		IResource this[int index] { get; }
		new int Add(IResource resource);
		void AddRange(IResource[] resources);
		new bool Contains(IResource resource);
		int IndexOf(IResource resource);
		void Insert(int index, IResource resource);
		void InsertRange(int index, IResource[] resources);
		new void Remove(IResource resource);
		void RemoveRange(int index, int count);
	}
}
