/*
 * Models one status column of a project's planning-reservation board as a persisted business
 * object. Each column-backed property raises cancellable Changing and then Changed events, but
 * only while IsAttached is true. The owning Project comes from Parent, and the reservations in
 * this status are collected lazily from Project.WorkPackages. Insert and remove handlers on that
 * list give each item this status id and done flag and renumber CardPositionNumber. The button
 * images and IsDoneStatus are derived from OrdinalPosition against the project's status count, and
 * comparison sorts statuses by OrdinalPosition.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents a workpackage-status within a project.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(PlanningReservationStatus))]
    public class PlanningReservationStatus : BusinessObjectBase, IComparable
    {
        
#region Fields*

        /// <summary>
        /// Each *_PROPERTYNAME constant names a column in the PropertyName attribute and is also
        /// the PropertyName carried by this class's change events, which the handler below matches
        /// against.
        /// </summary>
        public const string PLANNINGRESERVATIONSTATUSID_PROPERTYNAME = "PlanningReservationStatusId";
        /// <summary>
        /// The work package status identifier.
        /// </summary>
        [PropertyName(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME)]
        [ColumnInfo(isprimaryKey: true, foreignKey: false)]
        private Guid _planningReservationStatusId;

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        /// <summary>
        /// The project identifier.
        /// </summary>
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _projectId;

        public const string NAME_PROPERTYNAME = "Name";
        /// <summary>
        /// The name.
        /// </summary>
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private string _name;

        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
        /// <summary>
        /// The ordinal position.
        /// </summary>
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _ordinalPosition;

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        /// <summary>
        /// The created by contact identifier.
        /// </summary>
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _createdByContactId;

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        /// <summary>
        /// The created date.
        /// </summary>
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _createdDate;

        public const string COLOR_PROPERTYNAME = "Color";
        /// <summary>
        /// The color.
        /// </summary>
        [PropertyName(COLOR_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _color;


        #endregion

#region Constructors*

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanningReservationStatus"/> class.
        /// </summary>
        public PlanningReservationStatus() : base()
        {
            // Every new instance gets a fresh identifier. The deserialization constructor does not
            // chain to this one, so no new id is generated there.
            _planningReservationStatusId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanningReservationStatus"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public PlanningReservationStatus(BusinessObject parent) : this()
        {
            // Chains to the parameterless constructor so the id exists before the parent is
            // assigned.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanningReservationStatus"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public PlanningReservationStatus(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Marks the instance as Deserialized once the base serialization constructor has run.
            ObjectState = BusinessObjectState.Deserialized;
        }

        #endregion

#region Public static Methods*

        public static BusinessObjectDataLoader<PlanningReservationStatus> GetLoader()
        {
            // Each call creates a new GarraToPMModel just to obtain a typed loader for this class.
            return new GarraToPMModel().GetLoader<PlanningReservationStatus>();
        }

        #endregion

#region Public abstract Properties*

        /// <summary>
        /// Gets or sets the PlanningReservationStatusId.
        /// </summary>
        /// <value>The PlanningReservationStatusId.</value>
        [FieldName("_planningReservationStatusId")]
        [PromptName("PlanningReservationStatusId")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: true, foreignKey: false)]
        public virtual Guid PlanningReservationStatusId
        {
            get { return _planningReservationStatusId; }
            // The id can only be changed from inside this class, but it still goes through the
            // same Changing/Changed sequence as the public setters.
            private set
            {
                Guid oldValue = _planningReservationStatusId;
                // Changing is raised only when attached and the value really differs. If a handler
                // sets Cancel, the field keeps its old value and no Changed event follows.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _planningReservationStatusId = value;
                
                // Changed carries both the old and the new value and fires only after the field
                // has been assigned. Unattached instances assign silently.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }


        /// <summary>
        /// Gets or sets the ProjectId.
        /// </summary>
        /// <value>The ProjectId.</value>
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: true)]
        public virtual Guid? ProjectId
        {
            get { return _projectId; }
            set
            {
                Guid? oldValue = _projectId;
                // The nullable comparison treats null to null as no change, so clearing an already
                // empty ProjectId raises no events.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _projectId = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        [FieldName("_name")]
        [PromptName("Name")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: false, maxLength: 255)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                var oldValue = _name;
                // String != compares contents, so assigning an equal string raises no events.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _name = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OrdinalPosition.
        /// </summary>
        /// <value>The OrdinalPosition.</value>
        [FieldName("_ordinalPosition")]
        [PromptName("OrdinalPosition")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: false)]
        public virtual int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set
            {
                var oldValue = _ordinalPosition;
                // A Changed event for this property makes
                // PlanningReservationStatus_PropertyValueChanged recompute IsDone on every
                // reservation in this status.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _ordinalPosition = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CreatedByContactId.
        /// </summary>
        /// <value>The CreatedByContactId.</value>
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                var oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _createdByContactId = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CreatedDate.
        /// </summary>
        /// <value>The CreatedDate.</value>
        [FieldName("_createdDate")]
        [PromptName("CreatedDate")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: false)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                var oldValue = _createdDate;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _createdDate = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Color.
        /// </summary>
        /// <value>The Color.</value>
        [FieldName("_color")]
        [PromptName("Color")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: false)]
        public virtual int Color
        {
            get { return _color; }
            set
            {
                // A Changed event for Color clears the cached Image, so the next read rebuilds the
                // swatch.
                var oldValue = _color;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(COLOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _color = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(COLOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }


        #endregion

#region Public Properties*

        /// <summary>
        /// Cached once found. If Parent is not a Project, this stays null and every read tries the
        /// cast again.
        /// </summary>
        private Project _project;
        public Project Project
        {
            get
            {
                if (_project == null)
                    _project = Parent as Project;

                return _project;
            }
        }

        /// <summary>
        /// Built on first access and then reused. Nothing in this class rebuilds it, so
        /// reservations added to Project.WorkPackages later appear here only if they are inserted
        /// through this list.
        /// </summary>
        private BusinessObjectList<PlanningReservation> _workPackages = null;
        /// <summary>
        /// Gets the work packages.
        /// </summary>
        /// <value>The work packages.</value>
        public BusinessObjectList<PlanningReservation> WorkPackages
        {
            get
            {
                if (_workPackages == null)
                {
                    // Requires Project to be non-null. Only reservations whose
                    // PlanningReservationStatusId matches this status are taken.
                    var filteredWorkPackages =
                        from wp in Project.WorkPackages
                        where wp.PlanningReservationStatusId == PlanningReservationStatusId
                        select wp;

                    // Ordering by CardPositionNumber keeps the saved card order, which
                    // UpdateCardPositionNumber later rewrites as 0..Count-1.
                    _workPackages = new BusinessObjectList<PlanningReservation>(filteredWorkPackages.OrderBy(wp => wp.CardPositionNumber));
                    // The handlers are attached after the list is filled, so the initial items are
                    // neither renumbered nor modified.
                    _workPackages.Inserted += _workPacakges_Inserted;
                    _workPackages.Removed += _workPackages_Removed;
                }

                return _workPackages;
            }
        }


        #endregion

#region PropertyName-Fields*

        /// <summary>
        /// _deleteButtonImage.
        /// </summary>
        private Image _deleteButtonImage;

        /// <summary>
        /// DeleteButtonImage property name.
        /// </summary>
        public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";

        #endregion

#region PropertyName-Fields*

        /// <summary>
        /// _image.
        /// </summary>
        private Image _image;
        /// <summary>
        /// _moveUpButtonImage.
        /// </summary>
        private Image _moveUpButtonImage;
        /// <summary>
        /// _moveDownButtonImage.
        /// </summary>
        private Image _moveDownButtonImage;

        /// <summary>
        /// MoveDownButtonImage property name.
        /// </summary>
        public const string MOVEDOWNBUTTONIMAGE_PROPERTYNAME = "MoveDownButtonImage";
        /// <summary>
        /// MoveUpButtonImage property name.
        /// </summary>
        public const string MOVEUPBUTTONIMAGE_PROPERTYNAME = "MoveUpButtonImage";
        /// <summary>
        /// Image property name.
        /// </summary>
        public const string IMAGE_PROPERTYNAME = "Image";

        #endregion

#region Public Properties*

        /// <summary>
        /// Gets the delete button image.
        /// </summary>
        /// <value>The delete button image.</value>
        [PromptName("DeleteButtonImage")]
        public virtual Image DeleteButtonImage
        {
            get
            {
                if (_deleteButtonImage == null)
                {
                    // The resource image is copied into a new Bitmap once per instance.
                    _deleteButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("DELETE"));
                }
                // Tag is recomputed on every read and serves as an enabled flag: true only when
                // the status belongs to a project.
                if (_deleteButtonImage != null)
                    _deleteButtonImage.Tag = Project != null;
                return _deleteButtonImage;
            }
        }

        /// <summary>
        /// Gets the move down button image.
        /// </summary>
        /// <value>The move down button image.</value>
        [PromptName("MoveDownButtonImage")]
        public Image MoveDownButtonImage
        {
            get
            {
                if (_moveDownButtonImage == null)
                {
                    _moveDownButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("MOVE_DOWN"));
                }
                // Enabled unless this is the last status. With 4 statuses at positions 0..3,
                // positions 0 to 2 get true and position 3 gets false (3 < 3 fails).
                if (_moveDownButtonImage != null)
                    _moveDownButtonImage.Tag = Project != null && OrdinalPosition < Project.WorkPackageStatuses.Count - 1;
                return _moveDownButtonImage;
            }
        }

        /// <summary>
        /// Gets the move up button image.
        /// </summary>
        /// <value>The move up button image.</value>
        [PromptName("MoveUpButtonImage")]
        public Image MoveUpButtonImage
        {
            get
            {
                if (_moveUpButtonImage == null)
                {
                    _moveUpButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("MOVE_UP"));
                }
                // False at position 0 and also at the -1 set by Init, so the first or an
                // unpositioned status cannot move up.
                if (_moveUpButtonImage != null)
                    _moveUpButtonImage.Tag = Project != null && OrdinalPosition > 0;
                return _moveUpButtonImage;
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        [PromptName("Image")]
        public Image Image
        {
            get
            {
                if (_image == null)
                {
                    // A color of 0 or transparent ARGB yields an empty 16x16 bitmap. Any other
                    // value gets a 16x16 gradient. The result is cached until a Color change
                    // clears it.
                    if (Color == 0 || Color == System.Drawing.Color.Transparent.ToArgb())
                    {
                        _image = new Bitmap(16, 16);
                    }
                    else
                    {
                        _image = BinaryUtils.GetGradientImage(Color, new Size(16, 16));
                    }
                }
                return _image;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [this instance is done status].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [this instance is done status]; otherwise, <c>false</c>.
        /// </value>
        public bool IsDoneStatus
        {
            get
            {
                // The last status counts as done. With 3 statuses, position 2 gives 2 >= 2, which
                // is true. Without a project the result is always false.
                if (Project != null && OrdinalPosition >= Project.WorkPackageStatuses.Count - 1)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

#region Private Methods*

        protected override void Init()
        {
            base.Init();
            // -1 is assigned before the handler is subscribed, so this initial value never reaches
            // PlanningReservationStatus_PropertyValueChanged.
            OrdinalPosition = -1;
            PropertyValueChanged += PlanningReservationStatus_PropertyValueChanged;
        }



        /// <summary>
        /// Reacts to this instance's own Changed events. These fire only while IsAttached is true,
        /// so unattached changes skip this work.
        /// </summary>
        void PlanningReservationStatus_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName == COLOR_PROPERTYNAME)
            {
                // Dropping the cache forces Image to rebuild from the new color on its next read.
                _image = null;
            }
            else if (e.PropertyName == ORDINALPOSITION_PROPERTYNAME && Project != null)
            {
                // A new position can move this status into or out of the last slot, so every
                // reservation's IsDone is reset. Reading WorkPackages here may build the cached
                // list for the first time.
                foreach (PlanningReservation item in WorkPackages)
                {
                    item.IsDone = IsDoneStatus;
                }
            }
        }

        private void _workPackages_Removed(object sender, PrineNex.Common.Collections.Generics.ObserverListRemoveEventArgs<PlanningReservation> e)
        {
            // After the item is locked, the remaining items are renumbered so their positions stay
            // contiguous.
            e.Item.Lock();
            UpdateCardPositionNumber();
        }

        private void _workPacakges_Inserted(object sender, PrineNex.Common.Collections.Generics.ObserverListInsertEventArgs<PlanningReservation> e)
        {
            e.Item.Lock();

            // An item dropped into this list adopts this status and its done flag before the whole
            // list is renumbered.
            e.Item.PlanningReservationStatusId = PlanningReservationStatusId;
            e.Item.IsDone = IsDoneStatus;
            UpdateCardPositionNumber();
        }

        /// <summary>
        /// Renumbers by list index. For example, removing the middle of three cards turns positions
        /// 0 and 2 into 0 and 1.
        /// </summary>
        private void UpdateCardPositionNumber()
        {
            for (int i = 0; i < WorkPackages.Count; i++)
            {
                WorkPackages[i].CardPositionNumber = i;
            }
        }

        int IComparable.CompareTo(object obj)
        {
            // Null or any other runtime type (subclasses included) returns 1, placing this
            // instance after it.
            if (obj == null || obj.GetType() != GetType())
            {
                return 1;
            }

            PlanningReservationStatus current = (PlanningReservationStatus)obj;
            // Statuses sort ascending by OrdinalPosition, which matches board order.
            return OrdinalPosition.CompareTo(current.OrdinalPosition);
        }


        #endregion
    }
}
