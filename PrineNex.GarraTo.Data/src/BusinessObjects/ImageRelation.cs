using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents a relation for an image and an object.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof (ImageRelation))]
    public class ImageRelation : BusinessObjectBase
    {
        #region Properties

        #region ImageRelationId

        /// <summary>
        /// Internal name of property <see cref="ImageRelationId"/> 
        /// </summary>
        public const string IMAGERELATIONID_PROPERTYNAME = "ImageRelationId";

        #endregion

        /// <summary>
        /// Primary key. The public constructors fill it with a new Guid.
        /// </summary>
        [PropertyName(IMAGERELATIONID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true, isNullable: false)]
        private Guid _imageRelationId;

        /// <summary>
        /// Gets the relation ID of this business object.
        /// </summary>
        [FieldName("_imageRelationId")]
        [PromptName(IMAGERELATIONID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true, isNullable: false)]
        public virtual Guid ImageRelationId
        {
            get { return _imageRelationId; }
            // Private setter: the key is fixed once the object exists.
            private set
            {
                var originalValue = _imageRelationId;

                // Same pattern as the other setters. The changing event can cancel, and the
                // changed event fires only after a real change while attached.
                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(IMAGERELATIONID_PROPERTYNAME, 
                          originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _imageRelationId = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(IMAGERELATIONID_PROPERTYNAME, 
                          originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region ObjectId

        /// <summary>
        /// Internal name of property <see cref="ObjectId"/> 
        /// </summary>
        public const string OBJECTID_PROPERTYNAME = "ObjectId";

        #endregion

        /// <summary>
        /// Holds the id of the linked record. Type records which kind of record that id belongs to,
        /// so both values are needed to find the owner.
        /// </summary>
        [PropertyName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private Guid _objectId;

        /// <summary>
        /// Gets or sets the <see cref="object"/> of this image. (<see cref="Contact"/> etc.)
        /// </summary>
        [FieldName("_objectId")]
        [PromptName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual Guid ObjectId
        {
            get { return _objectId; }
            set
            {
                var originalValue = _objectId;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _objectId = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region ImageData

        /// <summary>
        /// Internal name of property <see cref="ImageData"/> 
        /// </summary>
        public const string IMAGEDATA_PROPERTYNAME = "ImageData";

        #endregion

        [PropertyName(IMAGEDATA_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private Byte[] _imageData;

        /// <summary>
        /// Gets or sets the image data.
        /// </summary>
        [FieldName("_imageData")]
        [PromptName(IMAGEDATA_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual byte[] ImageData
        {
            get { return _imageData; }
            set
            {
                var originalValue = _imageData;

                // Byte arrays compare by reference. Assigning a new array with identical bytes
                // still raises change events. Editing the current array in place raises none,
                // because no setter runs.
                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(IMAGEDATA_PROPERTYNAME, originalValue, 
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                // The array reference is stored, not copied. Later changes by the caller to the
                // same array show up here.
                _imageData = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(IMAGEDATA_PROPERTYNAME, originalValue, 
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region Width

        /// <summary>
        /// Internal name of property <see cref="Width"/> 
        /// </summary>
        public const string WIDTH_PROPERTYNAME = "Width";

        #endregion

        /// <summary>
        /// Width and Height are stored alongside the bytes and are not derived from ImageData, so
        /// the caller must keep all three consistent.
        /// </summary>
        [PropertyName(WIDTH_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private Int32 _width;

        /// <summary>
        /// Gets or sets the width of this image (in Pixels).
        /// </summary>
        [FieldName("_width")]
        [PromptName(WIDTH_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual int Width
        {
            get { return _width; }
            set
            {
                var originalValue = _width;

                // Int comparison: setting the same pixel count again raises no events.
                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WIDTH_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _width = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WIDTH_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region Height

        /// <summary>
        /// Internal name of property <see cref="Height"/> 
        /// </summary>
        public const string HEIGHT_PROPERTYNAME = "Height";

        #endregion

        [PropertyName(HEIGHT_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private Int32 _height;

        /// <summary>
        /// Gets or sets the height of this image (in Pixels).
        /// </summary>
        [FieldName("_height")]
        [PromptName(HEIGHT_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual int Height
        {
            get { return _height; }
            set
            {
                var originalValue = _height;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(HEIGHT_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _height = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(HEIGHT_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #region Type

        /// <summary>
        /// Internal name of property <see cref="Type"/> 
        /// </summary>
        public const string TYPE_PROPERTYNAME = "Type";

        #endregion

        /// <summary>
        /// Stores a type name, at most 50 characters according to the column metadata.
        /// </summary>
        [PropertyName(TYPE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private String _type;

        /// <summary>
        /// Gets or sets the type of the <see cref="ImageRelation.ObjectId"/>. (e.g. Contact, Resource, etc.)
        /// </summary>
        [FieldName("_type")]
        [PromptName(TYPE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, isNullable: false, maxLength: 50)]
        public virtual string Type
        {
            get { return _type; }
            set
            {
                var originalValue = _type;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(TYPE_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _type = value;

                if (IsAttached && originalValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(TYPE_PROPERTYNAME, originalValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageRelation"/> class.
        /// </summary>
        public ImageRelation()
        {
            // Each new relation gets its own key. The deserialization constructor takes the key
            // from the serialized data instead.
            _imageRelationId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageRelation"/> class and specifies its parent <see cref="PrineNex.Common.Data.BusinessObjects.BusinessObject"/>.
        /// </summary>
        /// <param name="parent">The parent <see cref="PrineNex.Common.Data.BusinessObjects.BusinessObject"/>.</param>
        public ImageRelation(BusinessObject parent)
            : this()
        {
            // this() runs first, so the key exists before the parent is assigned.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageRelation"/> class. Is used on deserialization, never called explicitly.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/> for this serialization.</param>
        public ImageRelation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // When the object is deserialized, it must not be marked as new.
            ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        #region Methods

        #region GetLoader

        /// <summary>
        /// Gets a <see cref="BusinessObjectDataLoader{T}"/> that is used to load provider entities.
        /// </summary>
        /// <returns>A loader that is bound to the <see cref="GarraToPMModel"/>.</returns>
        public static BusinessObjectDataLoader<ImageRelation> GetLoader()
        {
            // Creates a new GarraToPMModel per call, so loaders from separate calls do not share
            // a model instance.
            return new GarraToPMModel().GetLoader<ImageRelation>();
        }

        #endregion

        /// <summary>
        /// Creates a new <see cref="ImageRelation"/> for the specified image and object.
        /// </summary>
        /// <param name="image">The bytes of the image</param>
        /// <param name="width">The with in pixels</param>
        /// <param name="height">The height in pixels</param>
        /// <param name="objectId">The object id.</param>
        /// <param name="type">The type of the object.</param>
        public static ImageRelation NewImageRelation(byte[] image, int width, int height, Guid objectId, Type type)
        {
            // The object initializer runs the property setters. Change events fire only if the new
            // object already counts as attached.
            var result = new ImageRelation
                             {
                                 Width = width,
                                 Height = height,
                                 ObjectId = objectId,
                                 Type = type.Name,
                                 ImageData = image
                             };
            return result;
        }

        #endregion
    }
} 
