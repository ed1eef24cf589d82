/*
 * Holds one row of a read-only database view that joins a budget with its owning project's flags
 * and the display name of its budget state, and the view's SQL is attached as metadata on the
 * class. Every ordinary property setter follows one sequence: it captures the old value, raises a
 * cancellable changing event when the object is attached and the value differs, writes the field,
 * then raises a changed event under the same test. The extra members at the end derive values from
 * those fields. They expose the amount and the typed budget type, look up a localized type name,
 * and resolve contacts through a cache, keeping each result until its id changes. A view cache is
 * shared through DataModel.Cache, and it is used to fill the custom expands that match this
 * budget's id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Resources;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The class manages logical data for the database view BudgetView.
    /// </summary>
    /// <remarks>
    /// This class can not deleted. Insert, update, and delete operations are only allowed using a
    /// base table!
    /// </remarks>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(BudgetView), true, true)]
    [ViewMetaData(@"
            VIEW $BudgetView$ AS 
            SELECT       $BudgetState$.$Name$ AS $State$, 
                         $BudgetState$.$IsHidden$,  
                         $Project$.$IsRequest$,  
                         $Project$.$IsArchived$,  
                         $Project$.$IsRecycled$,  
                         $Budget$.$BudgetId$, 
                         $Budget$.$BudgetType$,  
                         $Budget$.$ProjectId$, 
                         $Budget$.$BudgetStateId$,  
                         $Budget$.$ConsecutiveNumber$,  
                         $Budget$.$Name$,  
                         $Budget$.$BudgetDate$,  
                         $Budget$.$BudgetContactId$,  
                         $Budget$.$CreatedByContactId$,  
                         $Budget$.$CreatedDate$, 
                         $Budget$.$ChangedByContactId$,  
                         $Budget$.$ChangedDate$,  
                         $Budget$.$AmountAssets$,  
                         $Budget$.$LockedBySid$
            FROM         $Budget$ INNER JOIN
                         $Project$ ON $Budget$.$ProjectId$ = $Project$.$ProjectId$ LEFT OUTER JOIN
                         $BudgetState$ ON $Budget$.$BudgetStateId$ = $BudgetState$.$BudgetStateId$")]
    [ExpandTableName("CustomExpand", typeof (Budget))]
    public class BudgetView : BusinessObjectBase 
    {             
        #region Properties names
        /// <summary>
        /// These names are passed into every changing and changed event so that handlers can tell
        /// which property moved. They match the PropertyName strings on the fields below and the
        /// column names selected by the view SQL, so renaming one without the others breaks that
        /// match.
        /// </summary>
        public const string BUDGETID_PROPERTYNAME = "BudgetId";
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        public const string BUDGETTYPE_PROPERTYNAME = "BudgetType";
        public const string BUDGETSTATEID_PROPERTYNAME = "BudgetStateId";
        public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";
        public const string NAME_PROPERTYNAME = "Name";
        public const string BUDGETDATE_PROPERTYNAME = "BudgetDate";
        public const string BUDGETCONTACTID_PROPERTYNAME = "BudgetContactId";
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
        public const string AMOUNTASSETS_PROPERTYNAME = "AmountAssets";
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        public const string STATE_PROPERTYNAME = "State";
        public const string ISHIDDEN_PROPERTYNAME = "IsHidden";
        public const string ISREQUEST_PROPERTYNAME = "IsRequest";
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
        #endregion
       
        #region Private variables
        /// <summary>
        /// The first ColumnInfo flag is true only on _budgetId, the key column. The second flag is
        /// true on exactly five fields: _budgetContactId, _lockedBySid, _state, _isHidden and
        /// _isRecycled. That same flag is repeated on each matching public property.
        /// </summary>
        [PropertyName("BudgetId")]
        [ColumnInfo(true, false)]
        private System.Guid _budgetId; //PK
        /// <summary>
        /// ProjectId is the join key to the project row, and the INNER JOIN keeps only budgets
        /// whose ProjectId matches a project.
        /// </summary>
        [PropertyName("ProjectId")]
        [ColumnInfo(false, false)]
        private System.Guid _projectId; //FK
        [PropertyName("BudgetType")]
        [ColumnInfo(false, false)]
        private int _budgetType;
        [PropertyName("BudgetStateId")]
        [ColumnInfo(false, false)]
        private System.Guid _budgetStateId; //FK
        [PropertyName("ConsecutiveNumber")]
        [ColumnInfo(false, false)]
        private int _consecutiveNumber;
        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private string _name;
        [PropertyName("BudgetDate")]
        [ColumnInfo(false, false)]
        private System.DateTime _budgetDate;
        /// <summary>
        /// BudgetContactId is declared Guid?, so a budget can carry no contact, and its setter
        /// compares with HasValue instead of plain inequality.
        /// </summary>
        [PropertyName("BudgetContactId")]
        [ColumnInfo(false, true)]
        private System.Guid? _budgetContactId; //FK
        [PropertyName("CreatedByContactId")]
        [ColumnInfo(false, false)]
        private System.Guid _createdByContactId; //FK
        [PropertyName("CreatedDate")]
        [ColumnInfo(false, false)]
        private System.DateTime _createdDate;
        [PropertyName("ChangedByContactId")]
        [ColumnInfo(false, false)]
        private System.Guid _changedByContactId; //FK
        [PropertyName("ChangedDate")]
        [ColumnInfo(false, false)]
        private System.DateTime _changedDate;
        [PropertyName("AmountAssets")]
        [ColumnInfo(false, false)]
        private double _amountAssets;
        [PropertyName("LockedBySid")]
        [ColumnInfo(false, true)]
        private string _lockedBySid;
        /// <summary>
        /// State and IsHidden come from the LEFT OUTER JOIN on the budget state table. A budget
        /// whose BudgetStateId matches no state row still appears in the view, with null in both of
        /// these fields.
        /// </summary>
        [PropertyName("State")]
        [ColumnInfo(false, true)]
        private string _state;
        [PropertyName("IsHidden")]
        [ColumnInfo(false, true)]
        private bool? _isHidden;
        /// <summary>
        /// IsRequest and IsArchived come from the project through the INNER JOIN, so they are plain
        /// bool, unlike the nullable IsHidden from the outer join.
        /// </summary>
        [PropertyName("IsRequest")]
        [ColumnInfo(false, false)]
        private bool _isRequest;
        [PropertyName("IsArchived")]
        [ColumnInfo(false, false)]
        private bool _isArchived;
        [PropertyName("IsRecycled")]
        [ColumnInfo(false, true)]
        private bool? _isRecycled;
        #endregion

        /// <summary>
        /// Each new instance gets a freshly generated key before any data is assigned, so two
        /// unsaved instances never share a BudgetId.
        /// </summary>
        public BudgetView() : 
                base()		
        {
            _budgetId = Guid.NewGuid();
        }
        
        /// <summary>
        /// This constructor chains to this() first, so the new key exists before the object is
        /// linked to its parent. The ProjectView property later reads that parent back.
        /// </summary>
        public BudgetView(BusinessObject parent) : 
                this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// This constructor does not chain to this(), so no new Guid is generated. The key and all
        /// other fields come from the serialized data, and the state is forced to Clean so the
        /// restored object is not treated as new or modified.
        /// </summary>
        public BudgetView(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {            
            //This is a database view and always contain data.
            ObjectState = BusinessObjectState.Clean;
        }
        
        #region Static methods
		/// <summary>
		/// Every call builds a new GarraToPMModel and asks it for a loader typed to BudgetView.
		/// Callers that need several loads can keep the returned loader rather than calling this
		/// repeatedly.
		/// </summary>
		public static PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<BudgetView> GetLoader()
		{
            return new GarraToPMModel().GetLoader<BudgetView>();
		}

        #endregion


        #region Properties				
		/// <summary>
		/// The setter is private, so code outside this class can read the key but cannot reassign
		/// it through this property.
		/// </summary>
		[FieldName("_budgetId")]
        [PromptName("BudgetId")]
        [ColumnInfo(true, false)]		
		public virtual System.Guid BudgetId 
		{
			get 
			{
				return _budgetId;
			}
			private set
			{
				// The old value is captured before anything else so that both events report the
				// same before-value, even after the field has been overwritten.
				System.Guid oldBudgetId = _budgetId;
				
				#region Property value changing event
				// Events fire only when the object is attached and the value really changes. A
				// detached object, or an assignment of the current value, just stores the value
				// with no notification.
				if (IsAttached && oldBudgetId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(BUDGETID_PROPERTYNAME, oldBudgetId, value);
					OnPropertyValueChanging(args);
					// A handler that sets Cancel makes the setter return before the field is
					// written. The old value stays, and no changed event follows.
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_budgetId = value;
				
				#region Property value changed event
				// The test reuses the captured old value, so it gives the same answer as the
				// changing test and the two events always come as a pair.
				if (IsAttached && oldBudgetId != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(BUDGETID_PROPERTYNAME, oldBudgetId, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo(false, false)]		
		public virtual System.Guid ProjectId 
		{
			get 
			{
				return _projectId;
			}
			set
			{
				// ProjectId, like the other public setters, repeats the BudgetId sequence exactly.
				// Only the field, the type and the property-name constant differ.
				System.Guid oldProjectId = _projectId;
				
				#region Property value changing event
				if (IsAttached && oldProjectId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldProjectId, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_projectId = value;
				
				#region Property value changed event
				if (IsAttached && oldProjectId != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldProjectId, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_budgetType")]
        [PromptName("BudgetType")]
        [ColumnInfo(false, false)]		
		public virtual int BudgetType 
		{
			get 
			{
				return _budgetType;
			}
			set
			{
				int oldBudgetType = _budgetType;
				
				#region Property value changing event
				if (IsAttached && oldBudgetType != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(BUDGETTYPE_PROPERTYNAME, oldBudgetType, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_budgetType = value;
				
				#region Property value changed event
				if (IsAttached && oldBudgetType != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(BUDGETTYPE_PROPERTYNAME, oldBudgetType, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_budgetStateId")]
        [PromptName("BudgetStateId")]
        [ColumnInfo(false, false)]		
		public virtual System.Guid BudgetStateId 
		{
			get 
			{
				return _budgetStateId;
			}
			set
			{
				System.Guid oldBudgetStateId = _budgetStateId;
				
				#region Property value changing event
				if (IsAttached && oldBudgetStateId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSTATEID_PROPERTYNAME, oldBudgetStateId, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_budgetStateId = value;
				
				#region Property value changed event
				if (IsAttached && oldBudgetStateId != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(BUDGETSTATEID_PROPERTYNAME, oldBudgetStateId, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_consecutiveNumber")]
        [PromptName("ConsecutiveNumber")]
        [ColumnInfo(false, false)]		
		public virtual int ConsecutiveNumber 
		{
			get 
			{
				return _consecutiveNumber;
			}
			set
			{
				int oldConsecutiveNumber = _consecutiveNumber;
				
				#region Property value changing event
				if (IsAttached && oldConsecutiveNumber != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldConsecutiveNumber, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_consecutiveNumber = value;
				
				#region Property value changed event
				if (IsAttached && oldConsecutiveNumber != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldConsecutiveNumber, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_name")]
        [PromptName("Name")]
        [ColumnInfo(false, false, 255)]		
		public virtual string Name 
		{
			get 
			{
				return _name;
			}
			set
			{
				// C# string inequality compares contents, so assigning an equal string held in a
				// different instance raises no events. Going from null to "" counts as a change
				// and raises both events.
				string oldName = _name;
				
				#region Property value changing event
				if (IsAttached && oldName != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldName, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_name = value;
				
				#region Property value changed event
				if (IsAttached && oldName != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldName, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_budgetDate")]
        [PromptName("BudgetDate")]
        [ColumnInfo(false, false)]		
		public virtual System.DateTime BudgetDate 
		{
			get 
			{
				return _budgetDate;
			}
			set
			{
				System.DateTime oldBudgetDate = _budgetDate;
				
				#region Property value changing event
				if (IsAttached && oldBudgetDate != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(BUDGETDATE_PROPERTYNAME, oldBudgetDate, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_budgetDate = value;
				
				#region Property value changed event
				if (IsAttached && oldBudgetDate != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(BUDGETDATE_PROPERTYNAME, oldBudgetDate, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_budgetContactId")]
        [PromptName("BudgetContactId")]
        [ColumnInfo(false, true)]		
		public virtual System.Guid? BudgetContactId 
		{
			get 
			{
				return _budgetContactId;
			}
			set
			{
				System.Guid? oldBudgetContactId = _budgetContactId;
				
				#region Property value changing event
				// Two nullable ids count as different when exactly one of them has a value, or
				// when both have values that differ. For example, null to null and G to G raise
				// nothing, while null to G, G to null, and G1 to G2 each raise both events.
				if (IsAttached && ((oldBudgetContactId.HasValue != value.HasValue) || (oldBudgetContactId.HasValue && value.HasValue && oldBudgetContactId.GetValueOrDefault() != value.GetValueOrDefault())))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(BUDGETCONTACTID_PROPERTYNAME, oldBudgetContactId, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_budgetContactId = value;
				
				#region Property value changed event
				// The changed test repeats the changing test against the captured old value, so a
				// null-to-value assignment that was not cancelled is reported by both events.
				if (IsAttached && ((oldBudgetContactId.HasValue != value.HasValue) || (oldBudgetContactId.HasValue && value.HasValue && oldBudgetContactId.GetValueOrDefault() != value.GetValueOrDefault())))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(BUDGETCONTACTID_PROPERTYNAME, oldBudgetContactId, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
        [ColumnInfo(false, false)]		
		public virtual System.Guid CreatedByContactId 
		{
			get 
			{
				return _createdByContactId;
			}
			set
			{
				System.Guid oldCreatedByContactId = _createdByContactId;
				
				#region Property value changing event
				if (IsAttached && oldCreatedByContactId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldCreatedByContactId, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_createdByContactId = value;
				
				#region Property value changed event
				if (IsAttached && oldCreatedByContactId != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldCreatedByContactId, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_createdDate")]
        [PromptName("CreatedDate")]
        [ColumnInfo(false, false)]		
		public virtual System.DateTime CreatedDate 
		{
			get 
			{
				return _createdDate;
			}
			set
			{
				System.DateTime oldCreatedDate = _createdDate;
				
				#region Property value changing event
				if (IsAttached && oldCreatedDate != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldCreatedDate, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_createdDate = value;
				
				#region Property value changed event
				if (IsAttached && oldCreatedDate != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldCreatedDate, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_changedByContactId")]
        [PromptName("ChangedByContactId")]
        [ColumnInfo(false, false)]		
		public virtual System.Guid ChangedByContactId 
		{
			get 
			{
				return _changedByContactId;
			}
			set
			{
				System.Guid oldChangedByContactId = _changedByContactId;
				
				#region Property value changing event
				if (IsAttached && oldChangedByContactId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldChangedByContactId, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_changedByContactId = value;
				
				#region Property value changed event
				if (IsAttached && oldChangedByContactId != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldChangedByContactId, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_changedDate")]
        [PromptName("ChangedDate")]
        [ColumnInfo(false, false)]		
		public virtual System.DateTime ChangedDate 
		{
			get 
			{
				return _changedDate;
			}
			set
			{
				System.DateTime oldChangedDate = _changedDate;
				
				#region Property value changing event
				if (IsAttached && oldChangedDate != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldChangedDate, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_changedDate = value;
				
				#region Property value changed event
				if (IsAttached && oldChangedDate != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldChangedDate, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_amountAssets")]
        [PromptName("AmountAssets")]
        [ColumnInfo(false, false)]		
		public virtual double AmountAssets 
		{
			get 
			{
				return _amountAssets;
			}
			set
			{
				double oldAmountAssets = _amountAssets;
				
				#region Property value changing event
				// The test uses double inequality, and NaN compares unequal to itself. Assigning
				// NaN while the field already holds NaN therefore still raises both events.
				if (IsAttached && oldAmountAssets != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(AMOUNTASSETS_PROPERTYNAME, oldAmountAssets, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_amountAssets = value;
				
				#region Property value changed event
				if (IsAttached && oldAmountAssets != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(AMOUNTASSETS_PROPERTYNAME, oldAmountAssets, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		

		/// <remarks>
        /// This property is inherited from prineNex.Common.Data.BusinessObjects.BusinessObjectBase
        /// </remarks>
		[FieldName("_lockedBySid")]
        [PromptName("LockedBySid")]
        [ColumnInfo(false, true, 255)]		
		public override string LockedBySid 
		{
			get 
			{
				return _lockedBySid;
			}
			set
			{
                // Unlike every other setter here, this one writes the field directly. It raises no
                // changing or changed event, and no handler can cancel it.
                _lockedBySid = value;
			}
		}
		 
		[FieldName("_state")]
        [PromptName("State")]
        [ColumnInfo(false, true, 50)]		
		public virtual string State 
		{
			get 
			{
				return _state;
			}
			set
			{
				string oldState = _state;
				
				#region Property value changing event
				// The State value is stored as given, with no check against the 50 passed to its
				// ColumnInfo attribute.
				if (IsAttached && oldState != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(STATE_PROPERTYNAME, oldState, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_state = value;
				
				#region Property value changed event
				if (IsAttached && oldState != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(STATE_PROPERTYNAME, oldState, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_isHidden")]
        [PromptName("IsHidden")]
        [ColumnInfo(false, true)]		
		public virtual bool? IsHidden 
		{
			get 
			{
				return _isHidden;
			}
			set
			{
				bool? oldIsHidden = _isHidden;
				
				#region Property value changing event
				// GetValueOrDefault maps null to false, so the HasValue test is what catches null
				// versus false. For example, null to false differs only by HasValue, null to true
				// differs by value, and true to true raises nothing.
				if (IsAttached && ((oldIsHidden.GetValueOrDefault() != value.GetValueOrDefault()) || (oldIsHidden.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISHIDDEN_PROPERTYNAME, oldIsHidden, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_isHidden = value;
				
				#region Property value changed event
				if (IsAttached && ((oldIsHidden.GetValueOrDefault() != value.GetValueOrDefault()) || (oldIsHidden.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISHIDDEN_PROPERTYNAME, oldIsHidden, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_isRequest")]
        [PromptName("IsRequest")]
        [ColumnInfo(false, false)]		
		public virtual bool IsRequest 
		{
			get 
			{
				return _isRequest;
			}
			set
			{
				bool oldIsRequest = _isRequest;
				
				#region Property value changing event
				if (IsAttached && oldIsRequest != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldIsRequest, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_isRequest = value;
				
				#region Property value changed event
				if (IsAttached && oldIsRequest != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldIsRequest, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_isArchived")]
        [PromptName("IsArchived")]
        [ColumnInfo(false, false)]		
		public virtual bool IsArchived 
		{
			get 
			{
				return _isArchived;
			}
			set
			{
				bool oldIsArchived = _isArchived;
				
				#region Property value changing event
				if (IsAttached && oldIsArchived != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldIsArchived, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_isArchived = value;
				
				#region Property value changed event
				if (IsAttached && oldIsArchived != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldIsArchived, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
		 
		[FieldName("_isRecycled")]
        [PromptName("IsRecycled")]
        [ColumnInfo(false, true)]		
		public virtual bool? IsRecycled 
		{
			get 
			{
				return _isRecycled;
			}
			set
			{
				bool? oldIsRecycled = _isRecycled;
				
				#region Property value changing event
				// IsRecycled uses the same two-part test as IsHidden, so null, false and true are
				// treated as three distinct values.
				if (IsAttached && ((oldIsRecycled.GetValueOrDefault() != value.GetValueOrDefault()) || (oldIsRecycled.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldIsRecycled, value);
					OnPropertyValueChanging(args);
					if (args.Cancel) 
					{
						return; // Cancel event
					}
				}
				#endregion

				// Apply change.
				_isRecycled = value;
				
				#region Property value changed event
				if (IsAttached && ((oldIsRecycled.GetValueOrDefault() != value.GetValueOrDefault()) || (oldIsRecycled.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldIsRecycled, value);
					OnPropertyValueChanged(args);
				}	
				#endregion
			}
		}
	   #endregion

        #region "Additional - manual implemented code"
        // Gets the budget amount.
        [MemberVisibility(Section.FormContext | Section.Screen)]
        [PromptName("Amount")]
        public double Amount
	    {
            // Amount is a read-only alias of AmountAssets, so it always reflects the last value
            // stored there.
            get { return AmountAssets; }
	    }

        /// <summary>
        /// Gets the type
        /// </summary>
        [MemberVisibility(Section.Screen)]
        public BudgetTypes Type
        {
            // This is a plain cast, so an integer that matches no named BudgetTypes member still
            // yields a value. Its ToString then returns the number itself.
            get { return (BudgetTypes)BudgetType; }
        }

        [MemberVisibility(Section.FormContext | Section.Screen)]
        public string BudgetTypeName
        {
            get
            {
                // The enum name becomes the fallback text that is returned when no resource entry
                // exists for this type.
                var type = Type.ToString();

                // The key is built from the upper-cased enum name. A member named Cost, for
                // instance, gives "BUDGET_TYPE_COST", and an unnamed value such as 7 gives
                // "BUDGET_TYPE_7".
                var key = "BUDGET_TYPE_" + type.ToUpper();
                // Checking Contains first means a missing resource key returns the raw enum name
                // instead of calling GetString for a key that is absent.
                if (ResourceManager.Contains(key))
                    type = ResourceManager.GetString(key);

                return type;
            }
        }

        /// <summary>
        /// This field holds the last contact resolved for CreatedByContactId, so repeated reads
        /// skip the cache lookup.
        /// </summary>
        private Contact _createdBy;
        /// <summary>
        /// Gets the contact who created the budget.
        /// </summary>
        [MemberVisibility(Section.FormContext | Section.Screen)]
        public Contact CreatedBy
        {
            get 
            {
                // The stored contact is refetched when it is null or when its ContactId no longer
                // equals CreatedByContactId. A lookup that returns null therefore repeats on every
                // read.
                if (_createdBy == null || _createdBy.ContactId != CreatedByContactId)
                    _createdBy = BusinessObjectCache.GetContactById(CreatedByContactId);

                return _createdBy;
            }
        }       

        /// <summary>
        /// This field holds the last contact resolved for ChangedByContactId and follows the same
        /// rule as _createdBy.
        /// </summary>
        private Contact _changedBy;
        /// <summary>
		/// Gets the contact who changed the budget the last.
        /// </summary>
        [MemberVisibility(Section.FormContext | Section.Screen)]
        public Contact ChangedBy
        {
            get 
            {
                // A change to ChangedByContactId makes the next read fetch the matching contact
                // instead of returning the stale one.
                if (_changedBy == null || _changedBy.ContactId != ChangedByContactId)
                    _changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);

                return _changedBy;
            }
        }

        /// <summary>
        /// The cache reference is excluded from serialization, so a deserialized instance starts
        /// with null here and resolves the cache again on first use.
        /// </summary>
        [NonSerialized]
        private BusinessObjectViewCache _cache;
        internal BusinessObjectViewCache Cache
        {
            get
            {
                if (_cache == null)
                {
                    Type boType = typeof(BudgetView);
                    
                    // The model's current cache is reused only if it is a BusinessObjectViewCache
                    // built for BudgetView. The as-cast yields null for any other cache type, and
                    // that forces the branch below.
                    _cache = DataModel.Cache as BusinessObjectViewCache;
                    if (_cache == null || _cache.BusinessObjectType != boType)
                    {
                        // The new cache is built with this instance's IsRecycled and IsArchived
                        // values and then stored on DataModel, replacing whatever cache was there.
                        // Later instances reuse it as long as its BusinessObjectType is still
                        // BudgetView, whatever their own flags are.
                        _cache = new BusinessObjectViewCache(boType, IsRecycled, IsArchived);
                        DataModel.Cache = _cache;
                    }
                }  

                // Once resolved, the reference is kept in the field, so this instance keeps using
                // the same cache even if DataModel.Cache is replaced later.
                return _cache;
            }
        }

        /// <summary>
        /// Property override to lazy loading of custom expands for performance optimization.
        /// </summary>
        public override IObserverList CustomExpands
        {
            get
            {
                // The list is built only on first access and then returned unchanged on every
                // later read.
                if (_customExpands == null)
                {
                    // A newly created budget takes the base collection as is, without reading the
                    // shared cache.
                    if (IsCreated)
                    {
                        // Extend empty base collection in a new filled CustomExpand collection.
                        _customExpands = base.CustomExpands; 
                    }
                    else
                    {
                        // Filter per mapped BO.
                        var filtered = Cache.CustomExpands.Where(customExpand => customExpand.ObjectId == BudgetId);

                        // Create new list with filtered entries.
                        _customExpands = new BusinessObjectList<CustomExpand>(filtered);
                    }
                }

                // Because the list is stored after its first build, entries added to the shared
                // cache afterwards do not appear here for this instance.
                return _customExpands;
            }
        }

        [PromptName("ProjectView")]
        [MemberVisibility(Section.FormContext)]
        public ProjectView ProjectView
        {
            get
            {
                // The as-cast returns null when there is no parent or the parent is not a
                // ProjectView, so callers must check for null before using the result.
                return Parent as ProjectView;
            }
        }
        #endregion
    }
}
