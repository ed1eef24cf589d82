/*
 * Defines a stored project note that keeps plain text in Note and a rich-text copy in NoteRTF. Its
 * setters use the same attached-only, cancellable change notifications as the other business
 * objects. Beyond the mapped columns, it finds its owning Project by searching its parents and
 * exposes a RecipientCollection that is built and loaded from that project on first access. When
 * the note's state becomes Deleted, the state-change override passes that deletion on to the
 * recipients, loading them first if needed. It also supplies a resized icon and a fixed element
 * type, and uses the note text as its string form.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using System.Drawing;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectNote))]
    public class ProjectNote : BusinessObjectBase, INotificationBusinessObject
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the ProjectNote class.
        /// </summary>
        public ProjectNote()
        {
            // Each note gets its own generated key at construction; the key's setter is private.
            _projectNoteId = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the default constructor so the key exists before the parent link is set.
        /// </summary>
        public ProjectNote(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the ProjectNote class with serialized data.
        /// </summary>
        public ProjectNote(SerializationInfo info, StreamingContext context)
            : base(info, context) 
        { 
            // Forces the rebuilt note to Unchanged after the base constructor has restored its
            // fields.
            ObjectState = BusinessObjectState.Unchanged; 
        }
        
        #endregion
        

        /// <summary>
        /// Gets a loader to load instances of this type from the data store.
        /// </summary>
        public static BusinessObjectDataLoader<ProjectNote> GetLoader()
        {
            // Creates a new model object on each call and returns its loader for notes.
            return new GarraToPMModel().GetLoader<ProjectNote>();
        }
        
        #region ProjectNoteId

        /// <summary>
        /// The constant for the ProjectNoteId property.
        /// </summary>
        public const string PROJECTNOTEID_PROPERTYNAME = "ProjectNoteId";

        /// <summary>
        /// The data field for the ProjectNoteId property.
        /// </summary>
        [PropertyName(PROJECTNOTEID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _projectNoteId;

        /// <summary>
        /// Gets the ProjectNoteId value for this ProjectNote.
        /// </summary>
        [FieldName("_projectNoteId")]
        [PromptName(PROJECTNOTEID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectNoteId
        {
            get { return _projectNoteId; }
            private set
            {
                Guid oldValue = _projectNoteId;

                // Events are raised only while attached and only for a different Guid; otherwise
                // the field is written silently.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(PROJECTNOTEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // A handler that sets Cancel keeps the old key and suppresses the changed
                    // event.
                    if (oArgs.Cancel) return;
                }

                _projectNoteId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(PROJECTNOTEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region Note

        /// <summary>
        /// The constant for the Note property.
        /// </summary>
        public const string NOTE_PROPERTYNAME = "Note";

        /// <summary>
        /// The data field for the Note property.
        /// </summary>
        [PropertyName(NOTE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _note;

        /// <summary>
        /// Gets or sets the Note value for this ProjectNote.
        /// </summary>
        [FieldName("_note")]
        [PromptName(NOTE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual String Note
        {
            get { return _note; }
            set
            {
                String oldValue = _note;

                // Contents comparison: setting identical text raises nothing, while going from
                // null to empty text raises both events.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(NOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // A cancelled edit leaves Note, and therefore ToString, unchanged.
                    if (oArgs.Cancel) return;
                }

                _note = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(NOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion

        #region NoteRTF

        /// <summary>
        /// The constant for the NoteRTF property.
        /// </summary>
        public const string NOTERTF_PROPERTYNAME = "NoteRTF";

        /// <summary>
        /// The data field for the NoteRTF property.
        /// </summary>
        [PropertyName(NOTERTF_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _noteRTF;

        /// <summary>
        /// Gets or sets the NoteRTF value for this ProjectNote.
        /// </summary>
        [FieldName("_noteRTF")]
        [PromptName(NOTERTF_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual String NoteRTF
        {
            get { return _noteRTF; }
            set
            {
                String oldValue = _noteRTF;

                // NoteRTF is stored separately from Note; setting one never updates the other.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs oArgs =
                        new BusinessObjectPropertyValueChangingEventArgs(NOTERTF_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(oArgs);
                    // Returning here skips both the write and the changed event.
                    if (oArgs.Cancel) return;
                }

                _noteRTF = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs oArgs =
                        new BusinessObjectPropertyValueChangedEventArgs(NOTERTF_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(oArgs);
                }
            }
        }
        
        #endregion



        /// <summary>
        /// Stays null until Recipients is first read; after that the same collection is reused.
        /// </summary>
        private RecipientCollection _recipients;

        #region public methods

        public override Image GetMemberIcon(Size size)
        {
            // The shared description icon is resized to the requested size on every call; nothing
            // is cached here.
            return ImageUtils.ResizeImage(BusinessObjectIcons.Description, size, true);
        }

        #endregion




        #region public member groups

        [MemberVisibilityAttribute(Section.General)]
        public ElementTypes ElementType
        {
            // Always reports ProjectNote, whatever the note's contents.
            get{ return ElementTypes.ProjectNote; }
        }

        public RecipientCollection Recipients
        {
            get
            {
                // On the first read, the collection is created with this note as its owner and
                // loaded for the current Project. Later reads return that same instance without
                // reloading.
                if (_recipients == null)
                {
                    _recipients = new RecipientCollection(this);
                    _recipients.LoadAll(this.Project);
                }
                return _recipients;
            }
        }

        public Project Project
        {
            get
            {
                // Nothing is cached, so the parent chain is searched again on every read.
                return this.FindParentProject();
            }
        }

        #endregion
        #region virtual methods

        public override string ToString()
        {
            // Returns Note as it is, so a note whose text was never set yields null here.
            return this.Note;
        }

        #endregion
        #region event handlers

        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            // The base handler runs first, and only then does the note react to its new state.
            base.OnStateChanged(e);

            switch (e.CurrentState)
            {
                // Only the Deleted state is handled; other states need nothing extra here.
                case BusinessObjectState.Deleted:
                    // Reading Recipients may first create and load the collection from the
                    // project, after which ChangeStates.Deleted is passed to its Update.
                    this.Recipients.Update(ChangeStates.Deleted);
                    break;
            }
        }

        #endregion
    }
}
