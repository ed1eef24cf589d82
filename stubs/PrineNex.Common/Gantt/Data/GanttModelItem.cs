// Stands in for the maker's framework PrineNex.Common (not available): common base of the
// activities, resources and reservations of a scheduling model.
using System;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// Identity, texts and model membership shared by the items of a scheduling model.
	/// </summary>
	[Serializable]
	public abstract class GanttModelItem
	{
		/// <summary>
		/// Set while the item belongs to its model. Protected, because the product sets it by
		/// reflection on derived types.
		/// </summary>
		protected bool _isInModel;

		private readonly ProjectSchedulingModel _model;
		private string _id = Guid.NewGuid().ToString();
		private string _name = string.Empty;
		private string _info = string.Empty;

		protected GanttModelItem(ProjectSchedulingModel model)
		{
			_model = model;
		}

		internal ProjectSchedulingModel Model
		{
			get { return _model; }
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

		public virtual string ID
		{
			get { return _id; }
			set { SetID(value); }
		}

		public virtual string Name
		{
			get { return _name; }
			set { SetName(value); }
		}

		public virtual string Info
		{
			get { return _info; }
			set { SetInfo(value); }
		}

		public string PhantomId { get; set; }

		/// <summary>Sets the id without any notification.</summary>
		protected void SetID(string id)
		{
			_id = id;
		}

		/// <summary>Sets the name without any notification.</summary>
		protected void SetName(string name)
		{
			_name = name ?? string.Empty;
		}

		/// <summary>Sets the info without any notification.</summary>
		protected void SetInfo(string info)
		{
			_info = info ?? string.Empty;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
