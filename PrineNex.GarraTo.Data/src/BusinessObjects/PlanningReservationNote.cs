/*
 * Holds the text of a planning-reservation note as plain text and as RTF, with a Guid key created
 * at construction, and exposes the note to the notification system. The note finds its work
 * package through its parent, which can be a PlanningReservationNoteRel or a PlanningReservation
 * directly, and finds its project through the parent chain. Recipients are loaded for that project
 * on first access. They are told of the deletion when the object's state changes to Deleted.
 * Property setters raise cancellable changing events and changed events only while the object is
 * attached.
 */
using System;
using System.Drawing;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.Common.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [DoNotObfuscateType]
    [TableInfo(typeof (PlanningReservationNote))]
    [Serializable]
    public class PlanningReservationNote : BusinessObjectBase, INotificationBusinessObject
    {
        #region Members

        public const string PLANNINGRESERVATIONNOTEID_PROPERTYNAME = "PlanningReservationNoteId";
        /// <summary>
        /// The key is created once by the parameterless constructor, and its setter is private, so
        /// code outside this class cannot replace it.
        /// </summary>
        [PropertyName(PLANNINGRESERVATIONNOTEID_PROPERTYNAME), ColumnInfo(isKey:true)]
        private Guid _planningReservationNoteId;

        public const string NOTE_PROPERTYNAME = "Note";
        [PropertyName(NOTE_PROPERTYNAME), ColumnInfo(isMandatory:true)]
        private string _note;

        public const string NOTERTF_PROPERTYNAME = "NoteRTF";
        [PropertyName(NOTERTF_PROPERTYNAME), ColumnInfo(isMandatory:true)]
        private string _noteRTF;

        private RecipientCollection _recipients;

        #endregion

        #region Constructors 

        public PlanningReservationNote()
        {
            // Every new note gets a fresh key here, before any parent or data model is set, so
            // PlanningReservationNoteRel.AddNote can copy the key straight after construction.
            _planningReservationNoteId = Guid.NewGuid();
        }

        public PlanningReservationNote(BusinessObject parent)
            : this()
        {
            // The chained this() call runs first, so the key already exists when the parent is
            // attached; WorkPackage and Project both resolve through this parent.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Ctor für die Deserialize-Methode. 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PlanningReservationNote(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Objects rebuilt from serialized data start in the Clean state.
            ObjectState = BusinessObjectState.Clean;
        }

        /// <summary>
        /// Each call builds a new GarraToPMModel, so the loader is not tied to any model this
        /// object is attached to.
        /// </summary>
        public static BusinessObjectDataLoader<PlanningReservationNote> GetLoader()
        {
            GarraToPMModel dataModel = new GarraToPMModel();
            return dataModel.GetLoader<PlanningReservationNote>();
        }

        #endregion

        #region Properties

        [FieldName("_planningReservationNoteId"), PromptName(PLANNINGRESERVATIONNOTEID_PROPERTYNAME), ColumnInfo(isKey:true)]
        public virtual Guid PlanningReservationNoteId
        {
            get { return _planningReservationNoteId; }
            private set
            {
                var oldValue = _planningReservationNoteId;
                // Events fire only when the object is attached and the value really differs. A
                // handler that sets Cancel keeps the old value and suppresses the changed event. A
                // detached object takes the new value without any event.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONNOTEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _planningReservationNoteId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONNOTEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_note"), PromptName(NOTE_PROPERTYNAME), ColumnInfo(isMandatory:true)]
        public virtual string Note
        {
            get { return _note; }
            set
            {
                var oldValue = _note;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _note = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_noteRTF"), PromptName(NOTERTF_PROPERTYNAME), ColumnInfo(isMandatory:true)]
        public virtual string NoteRTF
        {
            get { return _noteRTF; }
            set
            {
                var oldValue = _noteRTF;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NOTERTF_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _noteRTF = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NOTERTF_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public Project Project
        {
            // The project is found again on every read and is not cached, so it follows any later
            // change of parent.
            get { return FindParentProject(); }
        }

        public PlanningReservation WorkPackage
        {
            get
            {
                // Two parent shapes are handled. Under a PlanningReservationNoteRel, as AddNote
                // sets it, the work package comes from the relation. Otherwise the parent itself
                // is taken as the PlanningReservation, and any other parent yields null.
                var noteRel = Parent as PlanningReservationNoteRel;
                if(noteRel == null)
                    return Parent as PlanningReservation ;

                return noteRel.WorkPackage;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the icon for the notification member
        /// </summary>
        public override Image GetMemberIcon(System.Drawing.Size size)
        {
            return ImageUtils.ResizeImage(BusinessObjectIcons.Description, size, true);
        }

        public override string ToString()
        {
            // Returns the plain text, which is null until Note has been assigned.
            return Note;
        }

        #endregion

        #region INotificationBusinessObject Members

        [MemberVisibility(Section.Notification)]
        public ElementTypes ElementType
        {
            // Always reports WorkPackageNote, whatever the parent is.
            get { return ElementTypes.WorkPackageNote; }
        }

        public RecipientCollection Recipients
        {
            get
            {
                // The list is created and loaded once, for the project found at that moment; a
                // later change of parent does not reload it.
                if(_recipients == null)
                {
                    _recipients = new RecipientCollection(this);
                    _recipients.LoadAll(this.Project);
                }
                return _recipients;
            }
        }

        #endregion

        #region Overrides

        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            // The base handling runs first, so the new state is already applied before recipients
            // are updated.
            base.OnStateChanged(e);

            BusinessObjectState state = e.CurrentState;
            switch (state)
            {
                case BusinessObjectState.Deleted:
                    // Reading Recipients here can load the recipients for the first time, just
                    // before the deletion is passed to them.
                    Recipients.Update(ChangeStates.Deleted);
                    break;
            }
        }


        #endregion

    }
}
