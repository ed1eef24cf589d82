using System;
using System.Data.Entity;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(ProjectNoteRelation))]
	public partial class ProjectNoteRelation : BusinessObjectBase
	{      
		#region metadata

		/// <summary>
		/// Meta data for the database column Projectnoterelationid with default value uuid().
		/// </summary>
		public const string PROJECTNOTERELATIONID_PROPERTYNAME = "ProjectNoteRelationId";
		[PropertyName("ProjectNoteRelationId")]
		[ColumnInfo(isPrimaryKey: true)]
		private Guid _projectNoteRelationId;
		
		/// <summary>
		/// Meta data for the database column Projectid.
		/// </summary>
		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		[PropertyName("ProjectId")]
		[ColumnInfo()]
		private Guid _projectId;
		
		/// <summary>
		/// Meta data for the database column Noteid.
		/// </summary>
		public const string PROJECTNOTEID_PROPERTYNAME = "ProjectNoteId";
		[PropertyName("ProjectNoteId")]
		[ColumnInfo()]
		private Guid _projectNoteId;
		
		/// <summary>
		/// Meta data for the database column Shortdescription.
		/// </summary>
		public const string SHORTDESCRIPTION_PROPERTYNAME = "ShortDescription";
		[PropertyName("ShortDescription")]
		[ColumnInfo(false, true)]
		private string _shortDescription;
				
		/// <summary>
		/// Meta data for the database column Createddatetime with default value now().
		/// </summary>
		public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";
		[PropertyName("CreatedDateTime")]
		[ColumnInfo()]
		private DateTime _createdDateTime;
		
		/// <summary>
		/// Meta data for the database column Createdbycontactid.
		/// </summary>
		public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
		[PropertyName("CreatedByContactId")]
		[ColumnInfo()]
		private Guid _createdByContactId;

		#endregion

		/// <summary> 
		/// Initializes a new instance of the <see cref="ProjectNoteRelation"/> class.
		/// </summary>
		public ProjectNoteRelation()
		{
			// The key is assigned on the client, so a relation has its identity before it is saved
			// and can be referenced by other objects at once.
			_projectNoteRelationId = Guid.NewGuid();
		}

		/// <summary> 
		/// Initializes a new instance of the <see cref="ProjectNoteRelation"/> class.
		/// </summary>
		/// <param name="parent">
		/// The parent object of this note relation.
		/// </param>
		public ProjectNoteRelation(BusinessObject parent) : this()
		{
			// Runs after the parameterless constructor, so the key already exists when the parent
			// is attached.
			SetParentBusinessObject(parent);
		}
		
		/// <summary>
		/// Objects rebuilt from a serialized stream are marked persisted, so they are treated as
		/// existing rows rather than new inserts.
		/// </summary>
		public ProjectNoteRelation( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) 
			: base(info, context)
		{
			ObjectState = BusinessObjectState.Persisted;
		}
		
		/// <summary>
		/// Each call creates a new model, so the loader does not share change tracking with any
		/// model the caller already holds.
		/// </summary>
		public static BusinessObjectDataLoader<ProjectNoteRelation> GetLoader()
		{
			return new GarraToPMModel().GetLoader<ProjectNoteRelation>();
		}
		
		#region properties with database adapter

		/// <summary>
		/// Gets or sets the field value of the column Projectnoterelationid with default value uuid().
		/// </summary> 
		[FieldName("_projectNoteRelationId")]
		[PromptName("ProjectNoteRelationId")]
        [ColumnInfo(isPrimaryKey: true)]		
		public virtual Guid ProjectNoteRelationId 
		{ 
			get { return _projectNoteRelationId; } 
		    // The setter is private because the key is fixed at construction; a changed key would
		    // no longer match the stored row.
		    private set
				{
			    Guid tempOldProjectNoteRelationId = _projectNoteRelationId;
				
				// Change events fire only while attached and only for a real change; setting the
				// same value, or setting on a detached object, raises nothing.
				if(IsAttached && tempOldProjectNoteRelationId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNOTERELATIONID_PROPERTYNAME, tempOldProjectNoteRelationId, value);
					OnPropertyValueChanging(e);
					// A handler can veto the change; the field then keeps its old value and no
					// changed event is raised.
					if(e.Cancel)
						return;
				}
				// The field is written only after the changing event passes, so handlers still see
				// the old value through the getter.
				_projectNoteRelationId = value;
				if(IsAttached && tempOldProjectNoteRelationId != value)
				{
					OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTNOTERELATIONID_PROPERTYNAME, tempOldProjectNoteRelationId, value));					
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the field value of the column Projectid.
		/// </summary> 
		[FieldName("_projectId")]
		[PromptName("ProjectId")]
        [ColumnInfo()]		
		public virtual Guid ProjectId 
		{ 
			get { return _projectId; } 
		    set
				{
			    Guid tempOldProjectId = _projectId;
				
				// Same pattern as the key setter: a cancelled change leaves the project link
				// untouched.
				if(IsAttached && tempOldProjectId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, tempOldProjectId, value);
					OnPropertyValueChanging(e);
					if(e.Cancel)
						return;
				}
				_projectId = value;
				if(IsAttached && tempOldProjectId != value)
				{
					OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, tempOldProjectId, value));					
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the field value of the column Noteid.
		/// </summary> 
		[FieldName("_projectNoteId")]
		[PromptName("ProjectNoteId")]
        [ColumnInfo()]		
		public virtual Guid ProjectNoteId 
		{ 
			get { return _projectNoteId; } 
		    set
				{
			    Guid tempOldProjectNoteId = _projectNoteId;
				
				// Changing this id does not clear the cached note, so InnerNote and Note keep
				// returning the earlier note.
				if(IsAttached && tempOldProjectNoteId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNOTEID_PROPERTYNAME, tempOldProjectNoteId, value);
					OnPropertyValueChanging(e);
					if(e.Cancel)
						return;
				}
				_projectNoteId = value;
				if(IsAttached && tempOldProjectNoteId != value)
				{
					OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTNOTEID_PROPERTYNAME, tempOldProjectNoteId, value));					
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the field value of the column Shortdescription.
		/// </summary> 
		[FieldName("_shortDescription")]
		[PromptName("ShortDescription")]
        [ColumnInfo(false, true, 255)]		
		public virtual string ShortDescription 
		{ 
			get { return _shortDescription; } 
		    set
				{
			    string tempOldShortDescription = _shortDescription;
				
				// String comparison is by value, so assigning an equal string raises no events.
				// The column is limited to 255 characters, and TruncateNote keeps previews within
				// 200.
				if(IsAttached && tempOldShortDescription != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SHORTDESCRIPTION_PROPERTYNAME, tempOldShortDescription, value);
					OnPropertyValueChanging(e);
					if(e.Cancel)
						return;
				}
				_shortDescription = value;
				if(IsAttached && tempOldShortDescription != value)
				{
					OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(SHORTDESCRIPTION_PROPERTYNAME, tempOldShortDescription, value));					
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the field value of the column Createddatetime with default value now().
		/// </summary> 
		[FieldName("_createdDateTime")]
		[PromptName("CreatedDateTime")]
        [ColumnInfo()]		
		public virtual DateTime CreatedDateTime 
		{ 
			get { return _createdDateTime; } 
		    set
				{
			    DateTime tempOldCreatedDateTime = _createdDateTime;
				
				// The column defaults to now() in the database, but in memory this stays
				// DateTime.MinValue until set, which places unsaved links first when sorted.
				if(IsAttached && tempOldCreatedDateTime != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, tempOldCreatedDateTime, value);
					OnPropertyValueChanging(e);
					if(e.Cancel)
						return;
				}
				_createdDateTime = value;
				if(IsAttached && tempOldCreatedDateTime != value)
				{
					OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, tempOldCreatedDateTime, value));					
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the field value of the column Createdbycontactid.
		/// </summary> 
		[FieldName("_createdByContactId")]
		[PromptName("CreatedByContactId")]
        [ColumnInfo()]		
		public virtual Guid CreatedByContactId 
		{ 
			get { return _createdByContactId; } 
		    set
				{
			    Guid tempOldCreatedByContactId = _createdByContactId;
				
				// IsUserNote compares this id with the current contact, so changing it changes who
				// counts as the owner.
				if(IsAttached && tempOldCreatedByContactId != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, tempOldCreatedByContactId, value);
					OnPropertyValueChanging(e);
					if(e.Cancel)
						return;
				}
				_createdByContactId = value;
				if(IsAttached && tempOldCreatedByContactId != value)
				{
					OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, tempOldCreatedByContactId, value));					
				}
			}
		}
		
		#endregion
	}

}
