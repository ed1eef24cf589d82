// Stands in for the maker's framework PrineNex.Common (not available): a dependency between two
// activities of the scheduling model.
using System;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// A dependency (finish-start, start-start, finish-finish, start-finish) with a lag. The lag is
	/// kept in tenths of a minute, counted in working time of the successor's calendar, or in
	/// calendar time for the elapsed lag formats; a negative lag is a lead.
	/// </summary>
	[Serializable]
	public class SchedulingConstraint : IConstraint
	{
		private readonly ProjectSchedulingModel _model;
		private readonly IActivity _fromActivity;
		private readonly IActivity _toActivity;
		private ConstraintType _type;
		private double _lag;
		private bool _isInModel;
		private string _info = string.Empty;

		public SchedulingConstraint(ProjectSchedulingModel model, IActivity fromActivity, IActivity toActivity, ConstraintType type)
		{
			_model = model;
			_fromActivity = fromActivity;
			_toActivity = toActivity;
			// Stored directly: a derived class may keep the type elsewhere and is not built yet.
			_type = type;
		}

		public IGanttModel GanttModel
		{
			get { return _model; }
		}

		public bool IsInModel
		{
			get { return _isInModel; }
		}

		internal void SetInModel(bool value)
		{
			_isInModel = value;
		}

		public IActivity FromActivity
		{
			get { return _fromActivity; }
		}

		public IActivity ToActivity
		{
			get { return _toActivity; }
		}

		public string Info
		{
			get { return _info; }
			set { _info = value ?? string.Empty; }
		}

		public string PhantomId { get; set; }

		public ConstraintType Type
		{
			get { return GetConstraintType(); }
			set
			{
				ConstraintType oldValue = GetConstraintType();
				if (oldValue == value)
					return;
				SetConstraintType(value);
				if (_model != null && _isInModel)
					_model.OnConstraintChangedInternal(this, "Type", oldValue);
			}
		}

		/// <summary>Lag in tenths of a minute.</summary>
		public double Lag
		{
			get { return _lag; }
			set
			{
				double oldValue = _lag;
				if (oldValue == value)
					return;
				_lag = value;
				if (_model != null && _isInModel)
					_model.OnConstraintChangedInternal(this, "Lag", oldValue);
			}
		}

		public LagFormat LagFormat { get; set; }

		/// <summary>True for the lag formats counted in calendar time rather than working time.</summary>
		internal bool ElapsedLag
		{
			get { return LagFormat >= LagFormat.ElapsedMinutes; }
		}

		protected virtual ConstraintType GetConstraintType()
		{
			return _type;
		}

		protected virtual void SetConstraintType(ConstraintType type)
		{
			_type = type;
		}
	}
}
