// Stands in for the maker's framework PrineNex.Common (not available): resources and
// reservations (assignments of resources to activities) of the scheduling model.
using System;
using System.Collections;
using System.Collections.Generic;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// A resource of a scheduling model, possibly with child resources (a team with members).
	/// </summary>
	[Serializable]
	public abstract class GanttResource : GanttModelItem, IResource
	{
		private readonly ResourceCollection _childResources;
		private readonly List<IReservation> _reservations = new List<IReservation>();
		private IResource _parent;
		private float _maxUnits = 1;

		protected GanttResource(ProjectSchedulingModel model)
			: base(model)
		{
			_childResources = new ResourceCollection(model, this);
		}

		public string CustomId { get; set; }

		/// <summary>Capacity of the resource, 1 being one full-time person.</summary>
		public float MaxUnits
		{
			get { return _maxUnits; }
			set { _maxUnits = value; }
		}

		public IResource Parent
		{
			get { return _parent; }
		}

		public IResourceCollection ChildResources
		{
			get { return _childResources; }
		}

		public ICollection Reservations
		{
			get { return _reservations; }
		}

		internal List<IReservation> ReservationList
		{
			get { return _reservations; }
		}

		internal void SetParent(IResource parent)
		{
			_parent = parent;
		}

		/// <summary>
		/// The reservations of this resource whose activity overlaps the interval.
		/// </summary>
		public ICollection GetReservations(DateTimeInterval interval)
		{
			var result = new List<IReservation>();
			foreach (IReservation reservation in _reservations)
			{
				IActivity activity = reservation.Activity;
				if (activity != null && new DateTimeInterval(activity.StartTime, activity.EndTime).Overlaps(interval))
					result.Add(reservation);
			}
			return result;
		}
	}

	[Serializable]
	public class SchedulingResource : GanttResource
	{
		public SchedulingResource(ProjectSchedulingModel model)
			: base(model)
		{
		}

		/// <summary>Sets the capacity without any notification.</summary>
		protected void SetMaxUnits(float maxUnits)
		{
			MaxUnits = maxUnits;
		}
	}

	/// <summary>
	/// The assignment of a resource to an activity with a share of its capacity (units).
	/// </summary>
	[Serializable]
	public class SchedulingReservation : GanttModelItem, IReservation
	{
		private IActivity _activity;
		private IResource _resource;
		private float _units = 1;

		public SchedulingReservation(ProjectSchedulingModel model, IActivity activity, IResource resource)
			: base(model)
		{
			_activity = activity;
			_resource = resource;
		}

		public IActivity Activity
		{
			get { return _activity; }
			set { _activity = value; }
		}

		public IResource Resource
		{
			get { return _resource; }
			set
			{
				if (_resource == value)
					return;
				if (IsInModel)
				{
					var old = _resource as GanttResource;
					if (old != null)
						old.ReservationList.Remove(this);
					var now = value as GanttResource;
					if (now != null)
						now.ReservationList.Add(this);
				}
				_resource = value;
			}
		}

		public float Units
		{
			get { return _units; }
			set { _units = value; }
		}

		/// <summary>Sets the units without any notification.</summary>
		protected void SetUnits(float units)
		{
			_units = units;
		}
	}
}
