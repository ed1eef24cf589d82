// Stands in for the maker's framework PrineNex.Common (not available): the collections of a
// scheduling model; adding and removing tells the model, which records and reschedules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// What undo needs of a model collection: put an item back or take it out again.
	/// </summary>
	internal interface IGanttCollection
	{
		void UndoInsert(object item, int index);
		void UndoRemove(object item);
	}

	/// <summary>
	/// Base of the model collections: a list that reports inserts and removals.
	/// </summary>
	[Serializable]
	public abstract class GanttCollection<T> : IList<T>, IGanttCollection where T : class
	{
		private readonly List<T> _items = new List<T>();

		public int Count
		{
			get { return _items.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public T this[int index]
		{
			get { return _items[index]; }
			set
			{
				RemoveAt(index);
				Insert(index, value);
			}
		}

		public void Add(T item)
		{
			Insert(_items.Count, item);
		}

		public void AddRange(T[] items)
		{
			foreach (T item in items)
				Add(item);
		}

		public void Insert(int index, T item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			item = Resolve(item);
			if (_items.Contains(item) || !CanInsert(item))
				return;
			if (index < 0 || index > _items.Count)
				index = _items.Count;
			_items.Insert(index, item);
			OnInserted(item, index);
		}

		public bool Remove(T item)
		{
			int index = _items.IndexOf(item);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			T item = _items[index];
			_items.RemoveAt(index);
			OnRemoved(item, index);
		}

		public void Clear()
		{
			for (int i = _items.Count - 1; i >= 0; i--)
				RemoveAt(i);
		}

		public bool Contains(T item)
		{
			return _items.Contains(item);
		}

		public int IndexOf(T item)
		{
			return _items.IndexOf(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			_items.CopyTo(array, arrayIndex);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		void IGanttCollection.UndoInsert(object item, int index)
		{
			Insert(Math.Min(index, _items.Count), (T)item);
		}

		void IGanttCollection.UndoRemove(object item)
		{
			Remove((T)item);
		}

		/// <summary>Checks an item before it goes in; false skips it.</summary>
		protected virtual bool CanInsert(T item)
		{
			return true;
		}

		/// <summary>The item that goes in for the one given.</summary>
		protected virtual T Resolve(T item)
		{
			return item;
		}

		protected abstract void OnInserted(T item, int index);

		protected abstract void OnRemoved(T item, int index);
	}

	/// <summary>
	/// Top-level activities of a model, or the children of an activity.
	/// </summary>
	[Serializable]
	public class ActivityCollection : GanttCollection<IActivity>, IActivityCollection
	{
		private readonly ProjectSchedulingModel _model;
		private readonly SchedulingActivity _owner;

		public ActivityCollection(ProjectSchedulingModel model, SchedulingActivity owner)
		{
			_model = model;
			_owner = owner;
		}

		protected override void OnInserted(IActivity item, int index)
		{
			var activity = item as SchedulingActivity;
			if (activity != null)
				activity.SetParent(_owner);
			if (_model != null && (_owner == null || _owner.IsInModel))
				_model.OnActivityInserted(this, item, index);
		}

		protected override void OnRemoved(IActivity item, int index)
		{
			var activity = item as SchedulingActivity;
			if (activity != null)
				activity.SetParent(null);
			if (_model != null && (_owner == null || _owner.IsInModel))
				_model.OnActivityRemovedFrom(this, item, index);
		}
	}

	/// <summary>
	/// The dependencies of a model. A dependency that would close a loop is refused with a
	/// BadConstraintPathException, a second one between the same activities with an
	/// InvalidOperationException.
	/// </summary>
	[Serializable]
	public class ConstraintCollection : GanttCollection<IConstraint>, IConstraintCollection
	{
		private readonly ProjectSchedulingModel _model;

		public ConstraintCollection(ProjectSchedulingModel model)
		{
			_model = model;
		}

		protected override bool CanInsert(IConstraint item)
		{
			_model.ValidateConstraint(item);
			return true;
		}

		protected override void OnInserted(IConstraint item, int index)
		{
			_model.OnConstraintInserted(item, index);
		}

		protected override void OnRemoved(IConstraint item, int index)
		{
			_model.OnConstraintRemovedFrom(item, index);
		}
	}

	[Serializable]
	public class ReservationCollection : GanttCollection<IReservation>, IReservationCollection
	{
		private readonly ProjectSchedulingModel _model;

		public ReservationCollection(ProjectSchedulingModel model)
		{
			_model = model;
		}

		/// <summary>
		/// A business object that converts implicitly to a scheduling reservation (a work package
		/// naming a contact) goes in as that reservation, which names the contact's resource row.
		/// </summary>
		protected override IReservation Resolve(IReservation item)
		{
			if (!(item is SchedulingReservation))
			{
				foreach (MethodInfo method in item.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if (method.Name == "op_Implicit" && typeof(SchedulingReservation).IsAssignableFrom(method.ReturnType))
						return (IReservation)method.Invoke(null, new object[] { item });
				}
			}
			return item;
		}

		protected override void OnInserted(IReservation item, int index)
		{
			_model.OnReservationInserted(item, index);
		}

		protected override void OnRemoved(IReservation item, int index)
		{
			_model.OnReservationRemovedFrom(item, index);
		}
	}

	/// <summary>
	/// Top-level resources of a model, or the children of a resource.
	/// </summary>
	[Serializable]
	public class ResourceCollection : GanttCollection<IResource>, IResourceCollection
	{
		private readonly ProjectSchedulingModel _model;
		private readonly GanttResource _owner;

		public ResourceCollection(ProjectSchedulingModel model, GanttResource owner)
		{
			_model = model;
			_owner = owner;
		}

		public IGanttModel GanttModel
		{
			get { return _model; }
		}

		public IResource Resource
		{
			get { return _owner; }
		}

		IResource IResourceCollection.this[int index]
		{
			get { return this[index]; }
		}

		int IResourceCollection.Add(IResource resource)
		{
			Add(resource);
			return IndexOf(resource);
		}

		void IResourceCollection.Remove(IResource resource)
		{
			Remove(resource);
		}

		public void InsertRange(int index, IResource[] resources)
		{
			foreach (IResource resource in resources)
				Insert(index++, resource);
		}

		public void RemoveRange(int index, int count)
		{
			for (int i = 0; i < count; i++)
				RemoveAt(index);
		}

		protected override void OnInserted(IResource item, int index)
		{
			var resource = item as GanttResource;
			if (resource != null)
				resource.SetParent(_owner);
			if (_model != null && (_owner == null || _owner.IsInModel))
				_model.OnResourceInserted(this, item, index);
		}

		protected override void OnRemoved(IResource item, int index)
		{
			var resource = item as GanttResource;
			if (resource != null)
				resource.SetParent(null);
			if (_model != null && (_owner == null || _owner.IsInModel))
				_model.OnResourceRemovedFrom(this, item, index);
		}
	}
}
