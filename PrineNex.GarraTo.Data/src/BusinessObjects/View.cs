/*
 * Holds one saved view: an identifier, the contact it belongs to, a name, a type number, a global
 * flag and a payload kept compressed and encrypted in Data. Each persisted property setter raises
 * a cancelable changing event and a changed event while the object is attached, and writes
 * silently otherwise. UncompressedData converts between plain bytes and that stored form. The
 * stream and file methods move a view into and out of a binary layout: a four-byte type number
 * followed by the stored payload bytes. LoadFromStream passes the payload through
 * UncompressedData, so after loading, Data is again in compressed, encrypted form.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Security;
using PrineNex.Common.Exceptions;
using PrineNex.Common.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    ///     Stellt eine Ansicht in der Datenbank dar.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(View))]
    public class View : BusinessObjectBase, IComparable
    {
        /// <summary>
        /// Each *_PROPERTYNAME constant matches the PropertyName attribute on the field below it.
        /// It is also the name passed in the change event arguments of the matching property
        /// setter.
        /// </summary>
        public const string VIEWID_PROPERTYNAME = "ViewId";

        [PropertyName("ViewId")]
        [ColumnInfo(true, false)]
        private Guid _viewId;

        public const string CONTACTID_PROPERTYNAME = "ContactId";

        [PropertyName("ContactId")]
        [ColumnInfo(false, false)]
        private Guid _contactId;

        public const string NAME_PROPERTYNAME = "Name";

        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private String _name;

        public const string DATA_PROPERTYNAME = "Data";

        [PropertyName("Data")]
        [ColumnInfo(false, true)]
        private Byte[] _data;

        public const string ISGLOBALVIEW_PROPERTYNAME = "IsGlobalView";

        [PropertyName("IsGlobalView")]
        [ColumnInfo(false, true)]
        private Nullable<Boolean> _isGlobalView;

        public const string TYPE_PROPERTYNAME = "Type";

        [PropertyName("Type")]
        [ColumnInfo(false, false)]
        private int _type;

        public const string FILENAMEEXTENSION = "inlooxview";

        #region MemberVisibility

        /// <summary>
        /// Cache for TypeName, filled on first read. Unlike the fields above, it carries no
        /// ColumnInfo attribute.
        /// </summary>
        [PromptName("TypeName")]
        private String _typeName;

        public const string TYPENAME_PROPERTYNAME = "TypeName";

        #endregion


        public static Guid NOITEMSID = new Guid("158B79AD-2E16-41DF-8313-43D26335FCA1");
        public static Guid MOREVIEWSID = new Guid("158B79AD-2E16-41DF-8313-71D26335FCA1");
        public static Guid SAVECURRENTVIEWID = new Guid("63DB8AE1-E155-490B-A402-8729CD591B75");
        public static Guid MANAGEVIEWSID = new Guid("43F96262-77B6-4DD8-8021-3B6A61B2BF43");

        /// <summary>
        ///     Erzeugt eine neue Ansicht.
        /// </summary>
        public View()
        {
            // Every view built this way gets a fresh identifier. The deserialization constructor
            // does not chain to this one, so it generates no new id.
            _viewId = Guid.NewGuid();
        }

        /// <summary>
        ///     Erzeugt eine neue Ansicht.
        /// </summary>
        /// <param name="parent">Objekt, welches die neue Ansicht erzeugt.</param>
        public View(BusinessObject parent)
            : this()
        {
            // Runs after the parameterless constructor, so the view already has its new ViewId
            // when the parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        ///     Erzeugt eine neue Ansicht im <see cref="PrineNex.Common.Data.BusinessObjects.BusinessObjectState.LimitedReadOnlyState" />.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public View(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Views rebuilt from serialization data are put into the limited read-only state after
            // the base constructor has processed the serialization info.
            ObjectState = BusinessObjectState.LimitedReadOnlyState;
        }

        /// <summary>
        ///     Lädt die Ansichten.
        /// </summary>
        /// <returns><see cref="PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader{View}" /></returns>
        public static BusinessObjectDataLoader<View> GetLoader()
        {
            // A new model instance is created on each call, and only the loader it returns is
            // handed back.
            GarraToPMModel db = new GarraToPMModel();
            return db.GetLoader<View>();
        }

        /// <summary>
        ///     Die eindeutige ID.
        /// </summary>
        [FieldName("_viewId")]
        [PromptName("ViewId")]
        [ColumnInfo(true, false)]
        public virtual Guid ViewId
        {
            get { return _viewId; }
            // The setter is private, so the identifier can change only from inside this class. The
            // constructors shown write the field directly and raise no events.
            private set
            {
                Guid oldValue = _viewId;

                // Events are raised only when the object is attached and the value really differs.
                // A handler can set Cancel on the changing event, which returns before the field
                // is written, so no changed event follows. When not attached, the field is simply
                // overwritten.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(VIEWID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                _viewId = value;

                // Compares against the captured oldValue, so the changed event fires only when the
                // assignment altered the value.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(VIEWID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///     Diese Ansicht ist für den Kontakt mit der ID gespeichert.
        /// </summary>
        [FieldName("_contactId")]
        [PromptName("ContactId")]
        [ColumnInfo(false, false)]
        public virtual Guid ContactId
        {
            get { return _contactId; }
            set
            {
                Guid oldValue = _contactId;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                _contactId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///     Name der Ansicht.
        /// </summary>
        [FieldName("_name")]
        [PromptName("Name")]
        [ColumnInfo(false, false, 255)]
        public virtual String Name
        {
            get { return _name; }
            set
            {
                String oldValue = _name;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                _name = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///     Gibt die Nutzdaten der Ansicht zurück.
        /// </summary>
        [FieldName("_data")]
        [PromptName("Data")]
        [ColumnInfo(false, true)]
        public virtual Byte[] Data
        {
            get { return _data; }
            set
            {
                Byte[] oldValue = _data;

                // For byte arrays != compares references. Assigning a new array with the same
                // contents counts as a change and raises both events, while changing the current
                // array in place raises none.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                _data = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///     Gibt an, ob es sich um eine globale Ansicht handelt.
        /// </summary>
        /// <value><c>true</c>, falls es sich um eine globale Ansicht handelt, ansonsten <c>false</c>.</value>
        [FieldName("_isGlobalView")]
        [PromptName("IsGlobalView")]
        [ColumnInfo(false, true)]
        public virtual Nullable<Boolean> IsGlobalView
        {
            get { return _isGlobalView; }
            set
            {
                Nullable<Boolean> oldValue = _isGlobalView;

                // Nullable comparison is lifted: going from null to false counts as a change,
                // because null != false is true, while null to null does not.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISGLOBALVIEW_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                _isGlobalView = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISGLOBALVIEW_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///     Gibt den Ansichtstyp an.
        /// </summary>
        [FieldName("_type")]
        [PromptName("Type")]
        [ColumnInfo(false, false)]
        public virtual int Type
        {
            get { return _type; }
            set
            {
                int oldValue = _type;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(TYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                _type = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(TYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///     Gibt den Namen des Ansichtstyps zurück.
        /// </summary>
        [PromptName("TypeName")]
        public String TypeName 
        {
            get 
	        {
                // Computed lazily from Type on the first read only.
                if (_typeName == null)
                {
                    // Preset to empty before the switch. Every branch, including default, assigns
                    // a resource string afterwards.
                    _typeName = String.Empty;
                    // Type holds the raw number, and the cast to ViewTypes never fails. Any number
                    // without its own case, including values not defined in the enum, falls to the
                    // default branch and gets the project list text.
                    switch ((ViewTypes)Type)
                    {
                        case ViewTypes.Dashboard:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_DASHBOARD_FOLDER");
                            break;
                        case ViewTypes.ProjectTimeLine:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_TIMELINE_FOLDER");
                            break;
                        case ViewTypes.ActionList:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_ACTIONLIST_FOLDER");
                            break;
                        case ViewTypes.ProjectListArchived:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_ARCHIVED_PROJECTLIST_FOLDER");
                            break;
                        case ViewTypes.WorkPackages:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_WORKPACKAGES_FOLDER");
                            break;
                        case ViewTypes.Calendar:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_CALENDAR_FOLDER");
                            break;
                        case ViewTypes.Documents:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_DOCUMENTS_FOLDER");
                            break;
                        // These three named types share the project list text with the default
                        // branch.
                        case ViewTypes.ContactList:
                        case ViewTypes.ResourceOverview:
                        case ViewTypes.TraceTimeLine:
                        default:
                            _typeName = ResourceManager.GetString("ADXOUTLOOK_PROJECTLIST_FOLDER");
                            break;
                    }

                }

                // Once set, the cached text is returned as is. A later change to Type does not
                // refresh it.
                return _typeName;
	        }
        }

        /// <summary>
        ///     Gibt die Nutzdaten der Listenansicht unkomprimiert und entschlüsselt zurück.
        /// </summary>
        [MemberVisibility(Section.Db)]
        public Byte[] UncompressedData
        {
            get
            {
                try
                {
                    // Reverses the stored form: it decrypts Data first, then decompresses the
                    // result, the opposite order of the setter.
                    return BinaryUtils.DecompressArray(IQSecurity.Instance.DecryptToBytes(Data));
                }
                catch (Exception)
                {
                    // Any failure in decryption or decompression returns Data unchanged, so
                    // payloads stored in plain form can still be read through this property.
                    return Data;
                }
            }
            set
            {
                // Compresses first, then encrypts. Assigning through Data rather than _data means
                // the Data change events fire when the view is attached.
                Byte[] comprimiert = BinaryUtils.CompressArray(value);
                Data = IQSecurity.Instance.EncryptToBytes(comprimiert);
            }
        }

        /// <summary>
        ///     Schreibt die Nutzdaten in den Stream.
        /// </summary>
        /// <param name="stream">Stream, in den geschrieben werden soll.</param>
        public void SaveToStream(Stream stream)
        {
            // A view without payload writes nothing, not even the type number.
            if (Data == null)
            {
                return;
            }

            // Disposing the BinaryWriter also closes the stream passed in, so the caller cannot
            // use it afterwards.
            using (BinaryWriter bw = new BinaryWriter(stream))
            {
                // Writes the type as a four-byte little-endian integer, then the stored bytes with
                // no length prefix. LoadFromStream therefore treats the rest of the stream as
                // payload. Example: a 100-byte Data gives a 104-byte output.
                bw.Write(Type);
                bw.Write(Data);
            }
        }

        /// <summary>
        ///     Lädt das Layout aus einer Datei.
        /// </summary>
        /// <param name="templateFileName">Name und Pfad der zu ladenden Datei.</param>
        public void LoadFromFile(string templateFileName)
        {
            var fileInfo = new FileInfo(templateFileName);

            // A missing file is ignored: nothing is thrown and the view stays unchanged.
            if (fileInfo.Exists)
            {
                try
                {
                    var fileSize = fileInfo.Length;

                    using (var fileStream = new FileStream(templateFileName, FileMode.Open, FileAccess.Read))
                    {
                        // Type and Data are set from the whole file content.
                        LoadFromStream(fileStream);
                        fileStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        ///     Lädt die Nutzdaten aus dem Stream.
        /// </summary>
        /// <param name="stream">Stream aus dem gelesen werden soll.</param>
        public void LoadFromStream(Stream stream)
        {
            // The total stream length is read before reading starts. It includes the four type
            // bytes and serves below as an upper bound for the payload read.
            long length = stream.Length;
            using (var binaryStream = new BinaryReader(stream))
            {
                // Assigned through the property, so an attached view raises change events for
                // Type. The stream must start with the four-byte number written by SaveToStream.
                Type = binaryStream.ReadInt32();
                #pragma warning disable 612,618
                // Asks for the whole stream length, four bytes more than remain. ReadBytes returns
                // only what is left, so this reads the entire payload. Example: a 104-byte file
                // yields Type from the first four bytes and a 100-byte array.
                Byte[] data = binaryStream.ReadBytes((int)length);
                #pragma warning restore 612,618
                try
                {
                    // The stored bytes are decrypted and decompressed, then assigned to
                    // UncompressedData. Its setter compresses and encrypts them again into Data.
                    Byte[] decrypted = IQSecurity.Instance.DecryptToBytes(data);
                    UncompressedData = BinaryUtils.DecompressArray(decrypted);
                }
                catch (Exception)
                {
                    // If the payload cannot be decrypted or decompressed, it is taken as plain
                    // content. The setter still compresses and encrypts it, so Data ends up in
                    // stored form on both paths.
                    UncompressedData = data;
                }
            }
        }

        /// <summary>
        ///     Speichert das Layout in einer Datei.
        /// </summary>
        /// <param name="templateFileName">Dateiname und Pfad.</param>
        public void SaveToFile(String templateFileName)
        {
            var templateFileInfoOld = new FileInfo(templateFileName);

            // An existing file is deleted first because FileMode.CreateNew below throws an
            // IOException when the file already exists.
            if (templateFileInfoOld.Exists)
            {
                try
                {
                    File.Delete(templateFileName);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            // The file is created before SaveToStream checks Data, so a view without payload still
            // leaves a new, empty file.
            using (FileStream fileStream = new FileStream(templateFileName, FileMode.CreateNew))
            {
                SaveToStream(fileStream);
            }
        }

        /// <summary>
        /// Orders views by Name using the default culture-sensitive string comparison. Null, or an
        /// object of any other runtime type, compares as smaller, so this view sorts after it. The
        /// exact type check means an instance of a derived type is treated like a foreign object.
        /// </summary>
        public int CompareTo(object obj)
        {            
            if (obj == null || (obj.GetType() != GetType()))
            {
                return 1;
            }
           
            return Name.CompareTo(((View)obj).Name);
        }
    }
}
