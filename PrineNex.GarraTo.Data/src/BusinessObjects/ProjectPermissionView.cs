#region
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;





#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// This object represents the properties and methods of a ProjectPermissionView.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof (ProjectPermissionView), false, true)]
	[ViewMetaData(
		@"VIEW $ProjectPermissionView$ AS SELECT
                    $ProjectId$,
                    $ContactId$,
                    Max(Cast($ProjectRead$ as #SIGNED#)) as $ProjectRead$,
                    Max(Cast($PlanningAccess$ as #SIGNED#)) as $PlanningAccess$,
                    Max(Cast($BudgetAccess$ as  #SIGNED#)) as $BudgetAccess$,
                    Max(Cast($ActionAccess$ as  #SIGNED#)) as $ActionAccess$,
                    Max(Cast($MindMapAccess$ as #SIGNED#)) as $MindMapAccess$,
                    Max(Cast($CheckListAccess$ as #SIGNED#)) as $CheckListAccess$,
                    Max(Cast($WorkPackageAccess$ as #SIGNED#)) as $WorkPackageAcces$,
                    Max(Cast($UserActionAccess$ as #SIGNED#)) as $UserActionAccess$,
                    Max(Cast($DocumentAccess$ as #SIGNED#)) as $DocumentAccess$
                FROM
                    $ProjectPermissionUnionView$
               GROUP BY
                    $ProjectPermissionUnionView$.$ProjectId$, $ProjectPermissionUnionView$.$ContactId$", 5)]
	public class ProjectPermissionView : BusinessObjectBase
	{
		#region Properties

		/// <summary>
		/// This field holds the value of the ProjectId-Property.
		/// </summary>
		// Property-/Fieldname-Constants
		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		/// <summary>
		/// ProjectId is the only field marked ColumnInfo(true, false). Every other field uses
		/// (false, true), so this pairing sets it apart from the rights columns.
		/// </summary>
		[PropertyName(PROJECTID_PROPERTYNAME)] [ColumnInfo(true, false)] private Guid _projectId;

		/// <summary>
		/// This field holds the value of the ContactId-Property.
		/// </summary>
		public const string CONTACTID_PROPERTYNAME = "ContactId";
		/// <summary>
		/// ContactId is nullable. Any code reading it must handle rows where no contact is set.
		/// </summary>
		[PropertyName(CONTACTID_PROPERTYNAME)] [ColumnInfo(false, true)] private Guid? _contactId;

		/// <summary>
		/// This field holds the value of the ProjectRead-Property.
		/// </summary>
		public const string PROJECTREAD_PROPERTYNAME = "ProjectRead";
		/// <summary>
		/// Each right is an int? rather than a bool because the view returns Max over signed casts.
		/// For example, a user granted a right by one source (1) and denied it by two others (0, 0)
		/// gets 1, so any single granting source wins.
		/// </summary>
		[PropertyName(PROJECTREAD_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _projectRead;

		/// <summary>
		/// This field holds the value of the PlanningAccess-Property.
		/// </summary>
		public const string PLANNINGACCESS_PROPERTYNAME = "PlanningAccess";
		[PropertyName(PLANNINGACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _planningAccess;

		/// <summary>
		/// This field holds the value of the BudgetAccess-Property.
		/// </summary>
		public const string BUDGETACCESS_PROPERTYNAME = "BudgetAccess";
		[PropertyName(BUDGETACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _budgetAccess;

		/// <summary>
		/// This field holds the value of the ActionAccess-Property.
		/// </summary>
		public const string ACTIONACCESS_PROPERTYNAME = "ActionAccess";
		[PropertyName(ACTIONACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _actionAccess;

		/// <summary>
		/// This field holds the value of the MindMapAccess-Property.
		/// </summary>
		public const string MINDMAPACCESS_PROPERTYNAME = "MindMapAccess";
		[PropertyName(MINDMAPACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _mindMapAccess;

		/// <summary>
		/// This field holds the value of the CheckListAccess-Property.
		/// </summary>
		public const string CHECKLISTACCESS_PROPERTYNAME = "CheckListAccess";
		[PropertyName(CHECKLISTACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _checkListAccess;

		/// <summary>
		/// This field holds the value of the WorkPackageAcces-Property.
		/// </summary>
		public const string WORKPACKAGEACCES_PROPERTYNAME = "WorkPackageAcces";
		/// <summary>
		/// The property name keeps the spelling "WorkPackageAcces" because the view aliases its
		/// column as $WorkPackageAcces$. The two spellings must stay identical for the column to
		/// map onto this field.
		/// </summary>
		[PropertyName(WORKPACKAGEACCES_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _workPackageAcces;

		/// <summary>
		/// This field holds the value of the UserActionAccess-Property.
		/// </summary>
		public const string USERACTIONACCESS_PROPERTYNAME = "UserActionAccess";
		[PropertyName(USERACTIONACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _userActionAccess;

		/// <summary>
		/// This field holds the value of the DocumentAccess-Property.
		/// </summary>
		public const string DOCUMENTACCESS_PROPERTYNAME = "DocumentAccess";
		[PropertyName(DOCUMENTACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)] private int? _documentAccess;

		#endregion

		#region constructors

		/// <summary>
		/// This constructor initializes a new instance of the <see cref="ProjectPermissionView"/> class.
		/// </summary>
		public ProjectPermissionView()
		{
			// Initialize members in case of a new object
			_projectId = Guid.NewGuid();
		}

		/// <summary>
		/// This constructor initializes a new instance of the <see cref="ProjectPermissionView"/> class.
		/// </summary>
		/// <param name="parent">This instance of an BusinessObject will be the parent of the new object.</param>
		public ProjectPermissionView(BusinessObject parent) : this()
		{
			// The parent is set only after this() has run, so the object already has its fresh
			// ProjectId when it is attached to the parent.
			SetParentBusinessObject(parent);
		}

		/// <summary>
		/// This constructor will deserialize a ProjectPermissionView-instance.
		/// </summary>
		/// <param name="info">Serialization-Info</param>
		/// <param name="context">Serialization-Context</param>
		public ProjectPermissionView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The state is set after base(info, context) has restored the object. This way
			// ReadOnly is the final state of every deserialized instance, whatever state came back
			// from the stream.
			ObjectState = BusinessObjectState.ReadOnly;
		}

		#endregion

		#region standard methods

		#region GetLoader

		/// <summary>
		/// This method creates an instance of an <see cref="BusinessObjectDataLoader{T}"/>. 
		/// </summary>
		public static BusinessObjectDataLoader<ProjectPermissionView> GetLoader()
		{
			// A new model is built on every call, so each loader comes from its own model
			// instance.
			var model = new GarraToPMModel();
			return model.GetLoader<ProjectPermissionView>();
		}

		#endregion

		#endregion

		#region Public Properties

		/// <summary>
		/// This property provides access to the <see cref="ProjectId"/> field.
		/// </summary>
		[FieldName("_projectId")]
		[PromptName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		public virtual Guid ProjectId
		{
			get { return _projectId; }
			// The setter is private, so ProjectId changes only from inside this class. Outside
			// code cannot re-key the row through the property.
			private set
			{
				// The old value is captured before the field is written, so the changed event can
				// report both old and new values.
				Guid valueBefore = _projectId;

				// A detached object raises no events. The value is assigned silently, as it is for
				// a new object before it joins a model.
				if (IsAttached)
				{
					// Setting the same value raises neither event, so listeners never see a no-op
					// change.
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						// If a listener cancels, the field keeps its old value and no changed
						// event follows.
						if (e.Cancel)
							return;
					}
				}

				_projectId = value;

				// The changed event is raised only after the field holds the new value, so
				// listeners reading the property see the update.
				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="ContactId"/> field.
		/// </summary>
		[FieldName("_contactId")]
		[PromptName(CONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual Guid? ContactId
		{
			get { return _contactId; }
			set
			{
				// Nullable comparison treats null and null as equal, so clearing an already empty
				// ContactId raises no event. Going from null to a value, or back to null, counts
				// as a change.
				Guid? valueBefore = _contactId;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						// A cancel returns before the field is written. The same rule applies to
						// every setter below.
						if (e.Cancel)
							return;
					}
				}

				_contactId = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="ProjectRead"/> field.
		/// </summary>
		[FieldName("_projectRead")]
		[PromptName(PROJECTREAD_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? ProjectRead
		{
			get { return _projectRead; }
			set
			{
				// Each rights setter follows the same order as ProjectId: a changing event that
				// can be cancelled, then the assignment, then a changed event. Events are raised
				// only when the object is attached and the value differs.
				int? valueBefore = _projectRead;

				if (IsAttached)
				{
					// Null and 0 count as different values, so going from null to 0 is reported as
					// a change even though neither grants the right.
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREAD_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				// No range check is made, so any int or null is stored as given. The view itself
				// yields only Max values of its casts.
				_projectRead = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREAD_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="PlanningAccess"/> field.
		/// </summary>
		[FieldName("_planningAccess")]
		[PromptName(PLANNINGACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? PlanningAccess
		{
			get { return _planningAccess; }
			set
			{
				// The steps run in the same order as ProjectRead: capture the old value, allow a
				// cancel, assign, then notify.
				int? valueBefore = _planningAccess;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_planningAccess = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="BudgetAccess"/> field.
		/// </summary>
		[FieldName("_budgetAccess")]
		[PromptName(BUDGETACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? BudgetAccess
		{
			get { return _budgetAccess; }
			set
			{
				// The steps run in the same order as ProjectRead.
				int? valueBefore = _budgetAccess;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_budgetAccess = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="ActionAccess"/> field.
		/// </summary>
		[FieldName("_actionAccess")]
		[PromptName(ACTIONACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? ActionAccess
		{
			get { return _actionAccess; }
			set
			{
				// The steps run in the same order as ProjectRead.
				int? valueBefore = _actionAccess;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_actionAccess = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(ACTIONACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="MindMapAccess"/> field.
		/// </summary>
		[FieldName("_mindMapAccess")]
		[PromptName(MINDMAPACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? MindMapAccess
		{
			get { return _mindMapAccess; }
			set
			{
				// The steps run in the same order as ProjectRead.
				int? valueBefore = _mindMapAccess;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_mindMapAccess = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="CheckListAccess"/> field.
		/// </summary>
		[FieldName("_checkListAccess")]
		[PromptName(CHECKLISTACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? CheckListAccess
		{
			get { return _checkListAccess; }
			set
			{
				// The steps run in the same order as ProjectRead.
				int? valueBefore = _checkListAccess;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_checkListAccess = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="WorkPackageAcces"/> field.
		/// </summary>
		[FieldName("_workPackageAcces")]
		[PromptName(WORKPACKAGEACCES_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? WorkPackageAcces
		{
			get { return _workPackageAcces; }
			set
			{
				// The steps run in the same order as ProjectRead. Only the property name constant
				// differs, and it must match the view alias.
				int? valueBefore = _workPackageAcces;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEACCES_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_workPackageAcces = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEACCES_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="UserActionAccess"/> field.
		/// </summary>
		[FieldName("_userActionAccess")]
		[PromptName(USERACTIONACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? UserActionAccess
		{
			get { return _userActionAccess; }
			set
			{
				// The steps run in the same order as ProjectRead.
				int? valueBefore = _userActionAccess;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_userActionAccess = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// This property provides access to the <see cref="DocumentAccess"/> field.
		/// </summary>
		[FieldName("_documentAccess")]
		[PromptName(DOCUMENTACCESS_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual int? DocumentAccess
		{
			get { return _documentAccess; }
			set
			{
				// The steps run in the same order as ProjectRead.
				int? valueBefore = _documentAccess;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanging(e);
						if (e.Cancel)
							return;
					}
				}

				_documentAccess = value;

				if (IsAttached)
				{
					if (valueBefore != value)
					{
						var e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTACCESS_PROPERTYNAME,
							valueBefore, value);
						OnPropertyValueChanged(e);
					}
				}
			}
		}

		#endregion

	}
}
