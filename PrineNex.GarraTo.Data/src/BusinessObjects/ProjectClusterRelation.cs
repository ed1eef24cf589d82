/*
 * Represents one project's membership in a project cluster as a stored business object. It is
 * keyed by its own Guid and holds the cluster and project ids, an ordinal position and an int
 * color. Each scalar setter runs the same cancelable changing/changed notification sequence. A
 * handler subscribed in Init reacts to position and color changes by pushing the new value into
 * the related project's plannings. Read-only image properties lazily build cached pictures, with
 * Tag flags that tell whether moving up or down is possible given the position within
 * Cluster.Relations, and the Project navigation is resolved lazily by reusing the cluster's active
 * project or loading and locking a fresh one.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using PrineNex.Common.Data.BusinessObjects;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Drawing;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;



namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Sorting these relations through IComparable orders them by OrdinalPosition, the same value
    /// that the button-image Tag flags and ImageIndex are derived from.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectClusterRelation))]
    public class ProjectClusterRelation : BusinessObjectBase, IComparable
    {
        #region Properties


        #region ProjectClusterRelationId
        /// <summary>
        /// These name constants are passed into the change event arguments, and the handler below
        /// compares e.PropertyName against ORDINALPOSITION_PROPERTYNAME and COLOR_PROPERTYNAME, so
        /// changing a string breaks that dispatch.
        /// </summary>
        public const string PROJECTCLUSTERRELATIONID_PROPERTYNAME = "ProjectClusterRelationId";
        [PropertyName(PROJECTCLUSTERRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _projectClusterRelationId;
        #endregion

        #region ProjectClusterId
        public const string PROJECTCLUSTERID_PROPERTYNAME = "ProjectClusterId";
        [PropertyName(PROJECTCLUSTERID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _projectClusterId;
        #endregion

        #region ProjectId
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _projectId;
        #endregion

        #region OrdinalPosition
        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _ordinalPosition;
        #endregion

        #region Color
        public const string COLOR_PROPERTYNAME = "Color";
        [PropertyName(COLOR_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _color;
        #endregion

        #region Project
        /// <summary>
        /// Holds the resolved Project; it is filled on the first read of Project or through its
        /// internal setter, and then returned as-is.
        /// </summary>
        private Project _project;
        #endregion

        #region Image
        /// <summary>
        /// Cached color swatch; the Color branch of the change handler sets it back to null so the
        /// next Image read rebuilds it.
        /// </summary>
        private System.Drawing.Image _image;

        /// <summary>
        /// The three button images below carry no ColumnInfo attribute and hold no record data,
        /// only pictures cached per instance.
        /// </summary>
        public const string MOVEDOWNBUTTONIMAGE_PROPERTYNAME = "MoveDownButtonImage";
        private Image _moveDownButtonImage;

        public const string MOVEUPBUTTONIMAGE_PROPERTYNAME = "MoveUpButtonImage";
        private Image _moveUpButtonImage;

        public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";
        private Image _deleteButtonImage;

        #endregion
        #region Image
        public const string IMAGE_PROPERTYNAME = "Image";
        #endregion

        #region ImageIndex
        public const string IMAGEINDEX_PROPERTYNAME = "ImageIndex";

        #endregion

        #region ProjectNumberName
        public const string PROJECTNUMBERNAME_PROPERTYNAME = "ProjectNumberName";

        #endregion

        #endregion

        #region Constructors

        ///-------------------------------------------------------------------
        /// <summary>
        /// Create a new instance of <see cref="ProjectClusterRelation"/>.
        /// </summary>
        ///-------------------------------------------------------------------
        public ProjectClusterRelation()
        {
            // Each new relation gets a fresh Guid as its identity; the deserialization constructor
            // does not chain to this one.
            _projectClusterRelationId = Guid.NewGuid();
        }

        public ProjectClusterRelation(BusinessObject parent)
            : this()
        {
            // Chaining to this() first means the new id is assigned before the parent is attached.
            SetParentBusinessObject(parent);
        }


        ///-------------------------------------------------------------------
        /// <summary>
        /// Deserialization ctor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        ///-------------------------------------------------------------------
        public ProjectClusterRelation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialized object is put into the Unchanged state after base construction.
            ObjectState = BusinessObjectState.Unchanged;
        }


        ///-------------------------------------------------------------------
        /// <summary>
        /// Get an instance of <see cref="BusinessObjectDataLoader"/>.<br />
        /// Use this method instead of using
        /// the <see cref="BusinessObjectDataLoader"/> ctor.
        /// </summary>
        /// <returns>A <see cref="BusinessObjectDataLoader"/></returns>
        ///-------------------------------------------------------------------
        public static BusinessObjectDataLoader<ProjectClusterRelation>
            GetLoader()
        {
            // Each call builds a new GarraToPMModel and asks it for a typed loader; neither the
            // model nor the loader is cached here.
            return new GarraToPMModel().GetLoader<ProjectClusterRelation>();
        }

        #endregion

        #region Public Properties



        #region ProjectClusterRelationId
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ProjectClusterRelationId.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_projectClusterRelationId")]
        [PromptName(PROJECTCLUSTERRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectClusterRelationId
        {
            get
            {
                return _projectClusterRelationId;
            }
            // The setter is private, so code outside this class cannot change the identity once
            // the constructor has assigned it.
            private set
            {
                // Keeping the old value lets both event arguments carry the before-and-after pair.
                Guid oldProjectClusterRelationId = _projectClusterRelationId;
                // Notifications are sent only when the object IsAttached and the value actually
                // differs; setting the same value, or setting while detached, just stores the
                // field silently.
                if (IsAttached && oldProjectClusterRelationId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        PROJECTCLUSTERRELATIONID_PROPERTYNAME,
                        oldProjectClusterRelationId, value);
                    OnPropertyValueChanging(cArgs);
                    // A listener of the changing notification can veto by setting Cancel, in which
                    // case the field keeps its old value and no changed notification follows.
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                // The field is written between the two notifications, so changing listeners still
                // read the old value and changed listeners read the new one.
                _projectClusterRelationId = value;
                if (IsAttached && oldProjectClusterRelationId != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        PROJECTCLUSTERRELATIONID_PROPERTYNAME,
                        oldProjectClusterRelationId, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region ProjectClusterId
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ProjectClusterId.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_projectClusterId")]
        [PromptName(PROJECTCLUSTERID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectClusterId
        {
            get
            {
                return _projectClusterId;
            }
            set
            {
                Guid oldProjectClusterId = _projectClusterId;
                // Same sequence as ProjectClusterRelationId; note that Cluster is resolved from
                // Parent, not from this stored id.
                if (IsAttached && oldProjectClusterId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        PROJECTCLUSTERID_PROPERTYNAME,
                        oldProjectClusterId, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _projectClusterId = value;
                if (IsAttached && oldProjectClusterId != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        PROJECTCLUSTERID_PROPERTYNAME,
                        oldProjectClusterId, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region ProjectId
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for ProjectId.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                Guid oldProjectId = _projectId;
                if (IsAttached && oldProjectId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        PROJECTID_PROPERTYNAME,
                        oldProjectId, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                // Changing ProjectId does not clear the cached _project, so Project keeps
                // returning the previously resolved object.
                _projectId = value;
                if (IsAttached && oldProjectId != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        PROJECTID_PROPERTYNAME,
                        oldProjectId, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region OrdinalPosition
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for OrdinalPosition.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int OrdinalPosition
        {
            get
            {
                return _ordinalPosition;
            }
            set
            {
                // A committed change here reaches the handler subscribed in Init, which copies the
                // new position into the project's grouping planning as its PositionNumber.
                int oldOrdinalPosition = _ordinalPosition;
                if (IsAttached && oldOrdinalPosition != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs
                        cArgs = new BusinessObjectPropertyValueChangingEventArgs(
                        ORDINALPOSITION_PROPERTYNAME,
                        oldOrdinalPosition, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _ordinalPosition = value;
                if (IsAttached && oldOrdinalPosition != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs
                        cArgs2 = new BusinessObjectPropertyValueChangedEventArgs(
                        ORDINALPOSITION_PROPERTYNAME,
                        oldOrdinalPosition, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region Color
        ///-------------------------------------------------------------------
        /// <summary>
        /// Get and set value for Color.
        /// </summary>
        ///-------------------------------------------------------------------
        [FieldName("_color")]
        [PromptName(COLOR_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Color is stored as an int; a committed change is written to every planning of
                // the project as ClusterColor and discards the cached swatch.
                int oldColor = _color;
                if (IsAttached && oldColor != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs cArgs
                        = new BusinessObjectPropertyValueChangingEventArgs(COLOR_PROPERTYNAME, oldColor, value);
                    OnPropertyValueChanging(cArgs);
                    if (cArgs.Cancel)
                    {
                        return;
                    }
                }
                _color = value;
                if (IsAttached  && oldColor != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs cArgs2
                        = new BusinessObjectPropertyValueChangedEventArgs(COLOR_PROPERTYNAME, oldColor, value);
                    OnPropertyValueChanged(cArgs2);
                }
            }
        }
        #endregion

        #region MoveDownButtonImage
        [PromptName(MOVEDOWNBUTTONIMAGE_PROPERTYNAME)]
        public Image MoveDownButtonImage
        {
            get
            {
                // The resource image is wrapped in a new Bitmap, so the Tag written below sits on
                // this instance's own copy, which is made once and reused.
                if (_moveDownButtonImage == null)
                    _moveDownButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("MOVE_DOWN"));

                // Tag is true when the relation is not the last one: with three relations,
                // OrdinalPosition 1 gives 1 < 2, true, and position 2 gives 2 < 2, false. Without
                // a ProjectCluster parent the Tag is left as it was.
                if (_moveDownButtonImage != null && this.Cluster != null)
                     _moveDownButtonImage.Tag = (this.OrdinalPosition < this.Cluster.Relations.Count - 1);

                return _moveDownButtonImage;
            }
        }
        #endregion

        #region MoveUpButtonImage
        [PromptName(MOVEUPBUTTONIMAGE_PROPERTYNAME)]
        public Image MoveUpButtonImage
        {
            get
            {
                if (_moveUpButtonImage == null)
                    _moveUpButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetImage("MOVE_UP"));

                // Tag is true for any position above 0, so the relation at position 0 reports that
                // it cannot move up; unlike the move-down check, this one needs no Cluster.
                if (_moveUpButtonImage != null)
                    _moveUpButtonImage.Tag = (this.OrdinalPosition > 0);



                return _moveUpButtonImage;
            }
        }
        #endregion

        #region DeleteButtonImage
        [PromptName(DELETEBUTTONIMAGE_PROPERTYNAME)]
        public Image DeleteButtonImage
        {
            get
            {
                // Unlike the move images, the delete image is kept exactly as the resource manager
                // returns it, with no Bitmap copy and no Tag.
                if (_deleteButtonImage == null)
                    _deleteButtonImage = IQResourceManager.ImagesResources.GetImage("DELETE");

                return _deleteButtonImage;
            }
        }
        #endregion
        #region Image
        [PromptName(IMAGE_PROPERTYNAME)]
        public System.Drawing.Image Image
        {
            get
            {

                // Built once from the int Color at 16 by 16 pixels and cached; only the Color
                // change handler clears it.
                if (_image == null)
                    _image = BinaryUtils.GetGradientImage(this.Color, new Size(16, 16));
                    

                return _image;
            }
        }
        #endregion

        #region ImageIndex
        public int ImageIndex
        {
            get
            {
                // The image index is simply the ordinal position, so position 0 maps to index 0
                // and position 3 to index 3.
                return OrdinalPosition;
            }
        }
        #endregion

        #region ProjectNumberName
        [PromptName(PROJECTNUMBERNAME_PROPERTYNAME, "OrdinalPosition")]
        public string ProjectNumberName
        { 
            get
            {
                // Reading this forces the lazy Project lookup. Without project read permission a
                // localized resource string is returned; otherwise the text is Number, a spaced
                // hyphen and Name, such as "1001 - Office".
                if (!this.Project.Permission.ProjectReadAllowed)
                    return ResourceManager.GetString("RESOURCE_ALLOCATED");
                else
                    return this.Project.Number + " - " + this.Project.Name;
            }
        }
        #endregion

        #endregion

        #region Navigation Properties
        public ProjectCluster Cluster
        {
            // Resolved from Parent on each read; it is null when there is no parent or the parent
            // is not a ProjectCluster.
            get { return Parent as ProjectCluster; }
        }


        #region Project
        ///-------------------------------------------------------------------
        /// <summary>
        /// Gets the Project.<br />
        /// </summary>
        ///-------------------------------------------------------------------
        public Project Project
        {
            get
            {
                // Resolved only once. On that first read the parent cluster and its ActiveProject
                // must already be set, since they are consulted before anything is loaded.
                if (_project == null)
                {
                    // When the relation points at the cluster's active project, that same instance
                    // is shared rather than loaded again.
                    if (Cluster.ActiveProject.ProjectId == ProjectId)
                    {
                        _project = Cluster.ActiveProject;
                    }
                    else
                    {
                        // Otherwise the project is loaded by ProjectId through the data model's
                        // loader, given this cluster and locked, and that object is then cached.
                        _project = DataModel.GetLoader<Project>().LoadSingle(ProjectId);
                        _project.Cluster = Cluster;
                        _project.Lock();
                    }
                }

                return _project;
            }
            // The internal setter lets code in the same assembly supply the project directly and
            // skip the lookup above.
            internal set
            {
                _project = value;
            }
        }
        #endregion
        #endregion

        protected override void Init()
        {
            base.Init();
            // The relation listens to its own change notifications so that position and color
            // edits reach the project's plannings.
            this.PropertyValueChanged += new EventHandler<BusinessObjectPropertyValueChangedEventArgs>(ProjectClusterRelation_PropertyValueChanged);
            
        }

        void ProjectClusterRelation_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName == ORDINALPOSITION_PROPERTYNAME)
            {
                // Only the first planning flagged IsProjectGrouping receives the new position; if
                // there is none, the change stays on this relation only.
                Planning plan = this.Project.Plannings.FirstOrDefault<Planning>(p => p.IsProjectGrouping);
                if (plan != null)
                {
                    plan.PositionNumber = (int)e.NewValue;
                }
            }
            else if (e.PropertyName == COLOR_PROPERTYNAME)
            {
                // Every planning of the project gets the new cluster color, not only the grouping
                // one.
                foreach (Planning plan in this.Project.Plannings)
                {
                    plan.ClusterColor = (int)e.NewValue;
                }

                // Clearing the cached swatch makes Image rebuild it from the new Color on its next
                // read.
                _image = null;
            }
        }

        #region IComparable Member

        public int CompareTo(object obj)
        {
            // For null, or an object of any other runtime type including a subclass, the method
            // returns 1, so this instance sorts after it.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return 1;
            }

            ProjectClusterRelation arg = (ProjectClusterRelation)obj;

            // Ordering uses OrdinalPosition only: positions 2 and 5 give a negative result, and
            // equal positions give 0 whatever the ids are.
            return OrdinalPosition.CompareTo(arg.OrdinalPosition);
        }


        #endregion


        

    }
}
