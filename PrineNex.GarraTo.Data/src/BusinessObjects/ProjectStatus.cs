#region Using Directives
using System;
using System.Runtime.Serialization;
using System.Linq;
using System.Linq.Expressions;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Exceptions;
#endregion
namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Represents a single project status.
	/// </summary>
	/// <remarks>
	/// Class is derived from the <see cref="BusinessObjectBase"/>.
	/// </remarks>
	[Serializable()]
	[DoNotObfuscateType()]
	[TableInfo(typeof(ProjectStatus))]
	public class ProjectStatus : BusinessObjectBase, IComparable
	{
		#region Constants
		/// <summary>
		/// The name of the <see cref="ProjectStatusId"/> property as string.
		/// </summary>
		public const string PROJECTSTATUSID_PROPERTYNAME = "ProjectStatusId";

		/// <summary>
		/// The name of the <see cref="Name"/> property as string.
		/// </summary>
		public const string NAME_PROPERTYNAME = "Name";

		/// <summary>
		/// The name of the <see cref="Progress"/> property as string.
		/// </summary>
		public const string PROGRESS_PROPERTYNAME = "Progress";

		/// <summary>
		/// The name of the <see cref="OrdinalPosition"/> property as string.
		/// </summary>
		public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

		#endregion

		#region Instance Variables
		[PropertyName(PROJECTSTATUSID_PROPERTYNAME),
			ColumnInfo(true, false)]
		private Guid _projectStatusId;

		[PropertyName(NAME_PROPERTYNAME),
			ColumnInfo(false, false)]
		private string _name;

		[PropertyName(PROGRESS_PROPERTYNAME),
			ColumnInfo(false, false)]
		private int _progress;

		[PropertyName(ORDINALPOSITION_PROPERTYNAME),
			ColumnInfo(false, false)]
		private int _ordinalPosition;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates an instance and initializes the private key field.
		/// </summary>
		public ProjectStatus()
		{
			//initialize defaults
			_projectStatusId = Guid.NewGuid();
		}

		///<summary>
		/// Creates an instance of the <see cref="T:ProjectStatus"/> class and sets the
		/// Parent business object.
		///</summary>
		///<param name="parent">Parent business object of this instance.</param>
		public ProjectStatus(BusinessObject parent) : this()
		{
			// The key is already set by the parameterless constructor before the parent is
			// attached.
			SetParentBusinessObject(parent);
		}

		///<summary>
		/// Creates an instance of the <see cref="T:ProjectStatus"/> class during deserialization.
		///</summary>
		///<param name="info">Serialization info object used during serialization</param>
		///<param name="context">Context serialization object used during serialization.</param>
		public ProjectStatus(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A deserialized status comes from stored data, so it is marked as existing and
			// unchanged rather than new.
			ObjectState = BusinessObjectState.ExistingUnchanged;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns a <see cref="BusinessObjectDataLoader{ProjectStatus}"/> for loading instances of this class.
		/// </summary>
		/// <returns>Object loader for business objects of type BusinessObject.</returns>
		public static BusinessObjectDataLoader<ProjectStatus> GetLoader()
		{
			GarraToPMModel model = new GarraToPMModel();
			return model.GetLoader<ProjectStatus>();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the value of the ProjectStatusId property. 
		/// </summary>
		[FieldName("_projectStatusId"),
			PromptName(PROJECTSTATUSID_PROPERTYNAME),
			ColumnInfo(true, false)]
		public virtual Guid ProjectStatusId
		{
			get { return _projectStatusId; }
			private set
			{
				Guid oldValue = _projectStatusId;
				// Changing and changed events fire only for attached objects and only when the
				// value really differs; a handler that sets Cancel leaves the old key in place and
				// suppresses the changed event.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(PROJECTSTATUSID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_projectStatusId = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(PROJECTSTATUSID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the Name property. 
		/// </summary>
		[FieldName("_name"),
			PromptName(NAME_PROPERTYNAME),
			ColumnInfo(false, false, 255)]
		public virtual string Name
		{
			get { return _name; }
			set
			{
				String oldValue = _name;
				// The != on strings compares by value, so assigning an equal string raises no
				// events. The column allows up to 255 characters.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_name = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the Progress property. 
		/// </summary>
		[FieldName("_progress"),
			PromptName(PROGRESS_PROPERTYNAME),
			ColumnInfo(false, false)]
		public virtual int Progress
		{
			get { return _progress; }
			set
			{
				Int32 oldValue = _progress;
				// Same pattern as the other setters: a cancelled change keeps the old progress,
				// and setting the current value again raises nothing.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_progress = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
        
        /// <summary>
        /// Gets or sets the value of the OrdinalPosition property. 
        /// </summary>
        [FieldName("_ordinalPosition"),
         PromptName(ORDINALPOSITION_PROPERTYNAME),
         ColumnInfo(false, false)]
		public virtual int OrdinalPosition
		{
			get { return _ordinalPosition; }
			set
			{
				Int32 oldValue = _ordinalPosition;
				// OrdinalPosition drives the sort order used by CompareTo, so changing it reorders
				// any sorted list of statuses.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e =
						new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_ordinalPosition = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e =
						new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region Static Functions
		/// <summary>
		/// Returns true when at least one stored status has exactly this name; the match is the
		/// loader's == comparison on Name, so a status being renamed also finds itself. Null or
		/// empty names throw instead of returning false.
		/// </summary>
		public static bool ExistStatusName(string name)
		{
			if (string.IsNullOrEmpty(name))
				throw new StringArgumentNullOrEmptyException("name");

			// Every call creates a new model and loader and runs the query afresh, so the answer
			// reflects the stored data at that moment, not any cached list.
			BusinessObjectList<ProjectStatus> statusCollection = GetLoader().Where(status => status.Name == name);
			if (statusCollection.Count != 0)
				return true;
			return false;
		}
		#endregion

		#region Interface functions

		/// <summary>
		/// Statuses sort by OrdinalPosition alone; two statuses with equal positions compare as 0
		/// whatever their names. A null or a different runtime type sorts before this instance
		/// because 1 is returned, so mixed lists never throw here.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			if (obj == null || obj.GetType() != GetType())
				return 1;
			else
			{
				var other = (ProjectStatus) obj;
				return OrdinalPosition.CompareTo(other.OrdinalPosition);
			}
		}
		#endregion
	}
}
