/*
 * Links a planning reservation to a note through stored Guid ids, together with a short
 * description, a creation time and the creator's contact id. The note text itself lives in a
 * separate PlanningReservationNote. AddNote creates that note and copies its key into
 * PlanningReservationNoteId, and InnerNote later loads it back by that key from this object's data
 * model. Note, NoteRTF and CreatedByName are looked up lazily and cached in fields that are not
 * mapped columns. The relation also reports its read state from the project's unread list, orders
 * itself by creation time, and copies its inner note when the relation is copied.
 */
using System;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [DoNotObfuscateType]
    [TableInfo(typeof (PlanningReservationNoteRel))]
    [Serializable]
    public class PlanningReservationNoteRel : BusinessObjectBase, IComparable, INoteRelation
    {
        #region Members

        public const string PLANNINGRESERVATIONNOTERELID_PROPERTYNAME = "PlanningReservationNoteRelId";
        [PropertyName(PLANNINGRESERVATIONNOTERELID_PROPERTYNAME), ColumnInfo(isKey:true)]
        private Guid _planningReservationNoteRelId;

        public const string PLANNINGRESERVATIONID_PROPERTYNAME = "PlanningReservationId";
        [PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME), ColumnInfo()]
        private Guid _planningReservationId;

        public const string PLANNINGRESERVATIONNOTEID_PROPERTYNAME = "PlanningReservationNoteId";
        /// <summary>
        /// Holds the key of the linked PlanningReservationNote. InnerNote looks the note up by this
        /// key, and both AddNote and CopyHook overwrite it.
        /// </summary>
        [PropertyName(PLANNINGRESERVATIONNOTEID_PROPERTYNAME), ColumnInfo()]
        private Guid _planningReservationNoteId;

        public const string SHORTDESCRIPTION_PROPERTYNAME = "ShortDescription";
        /// <summary>
        /// AddNote fills this through TruncateNote, which caps the text at 200 characters, below
        /// the 255 declared here.
        /// </summary>
        [PropertyName(SHORTDESCRIPTION_PROPERTYNAME), ColumnInfo(nullable: true, maxLength:255)]
        private string _shortDescription;

        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";
        [PropertyName(CREATEDDATETIME_PROPERTYNAME), ColumnInfo]
        private DateTime _createdDateTime;

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo]
        private Guid _createdByContactId;

        /// <summary>
        /// These are caches, not mapped columns. A null field means the value has not been looked
        /// up yet; once filled, the value is returned without reloading.
        /// </summary>
        private PlanningReservationNote _innerNote;
        private string _note;
        private string _noteRTF;
        private string _createdByName;

        /// <summary>
        /// Names for the derived read-only members below; unlike the constants above, they are not
        /// attached to any field.
        /// </summary>
        public const string NOTERTF_PROPERTYNAME = "NoteRTF";
        public const string NOTE_PROPERTYNAME = "Note";
        public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";

        #endregion

        #region Constructors

        public PlanningReservationNoteRel()
        {
            // Each new relation gets its own key; the note key stays empty until AddNote or
            // CopyHook sets it.
            _planningReservationNoteRelId = Guid.NewGuid();
        }

        public PlanningReservationNoteRel(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Ctor für die Deserialize-Methode. 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PlanningReservationNoteRel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Objects rebuilt from serialized data start in the Clean state.
            ObjectState = BusinessObjectState.Clean;
        }

        public static BusinessObjectDataLoader<PlanningReservationNoteRel> GetLoader()
        {
            // Builds a fresh GarraToPMModel on every call, whereas InnerNote queries the DataModel
            // this object already belongs to.
            GarraToPMModel dataModel = new GarraToPMModel();
            return dataModel.GetLoader<PlanningReservationNoteRel>();
        }

        #endregion

        #region Properties

        [FieldName("_planningReservationNoteRelId"), PromptName(PLANNINGRESERVATIONNOTERELID_PROPERTYNAME), ColumnInfo(isKey:true)]
        public virtual Guid PlanningReservationNoteRelId
        {
            get { return _planningReservationNoteRelId; }
            private set
            {
                var oldValue = _planningReservationNoteRelId;
                // Events fire only when the object is attached and the value really differs. A
                // cancelled changing event keeps the old value and suppresses the changed event.
                // Every setter below follows this same pattern.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONNOTERELID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _planningReservationNoteRelId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONNOTERELID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_planningReservationId"), PromptName(PLANNINGRESERVATIONID_PROPERTYNAME), ColumnInfo()]
        public virtual Guid PlanningReservationId
        {
            get { return _planningReservationId; }
            set
            {
                var oldValue = _planningReservationId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _planningReservationId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_planningReservationNoteId"), PromptName(PLANNINGRESERVATIONNOTEID_PROPERTYNAME), ColumnInfo()]
        public virtual Guid PlanningReservationNoteId
        {
            get { return _planningReservationNoteId; }
            set
            {
                var oldValue = _planningReservationNoteId;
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

        [FieldName("_shortDescription"), PromptName(SHORTDESCRIPTION_PROPERTYNAME), ColumnInfo(nullable: true, maxLength:255)]
        public virtual string ShortDescription
        {
            get { return _shortDescription; }
            set
            {
                var oldValue = _shortDescription;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _shortDescription = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_createdDateTime"), PromptName(CREATEDDATETIME_PROPERTYNAME), ColumnInfo()]
        public virtual DateTime CreatedDateTime
        {
            get { return _createdDateTime; }
            set
            {
                var oldValue = _createdDateTime;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _createdDateTime = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_createdByContactId"), PromptName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo()]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                var oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _createdByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public PlanningReservation WorkPackage
        {
            get
            {
                // Only a direct PlanningReservation parent counts; any other parent gives null,
                // which makes IsRead false.
                return Parent as PlanningReservation;
            }
        }

        #endregion

        #region INoteRelation Members

        public Guid NoteRelationId
        {
            // Exposes the relation's own key, not the key of the inner note.
            get { return PlanningReservationNoteRelId; }
        }

        public PlanningReservationNote InnerNote
        {
            get
            {
                if (_innerNote == null)
                {
                    // Queries this object's data model for notes with a matching key. When several
                    // match, the first is used. When none match, the field stays null and the
                    // query is repeated on the next read.
                    BusinessObjectList<PlanningReservationNote> notes = DataModel.GetLoader<PlanningReservationNote>().Where(note => note.PlanningReservationNoteId == PlanningReservationNoteId);
                    if (notes != null && notes.Count > 0)
                    {
                        _innerNote = notes[0];
                        // The loaded note is placed under this relation's parent rather than under
                        // the relation itself. PlanningReservationNote.WorkPackage accepts both
                        // shapes.
                        _innerNote.SetParentBusinessObject(Parent);
                    }
                }
                return _innerNote;
            }
        }

        [MemberVisibility(Section.Notification | Section.Excel)]
        public string Note
        {
            get
            {
                if (_note == null)
                {
                    // If there is no inner note, an empty string is cached, so this property does
                    // not look again even if the note appears later.
                    _note = InnerNote != null ? InnerNote.Note : string.Empty;
                }
                return _note;
            }
        }

        [MemberVisibility(Section.Notification | Section.Excel)]
        public string NoteRTF
        {
            get
            {
                if (_noteRTF == null)
                {
                    _noteRTF = InnerNote != null ? InnerNote.NoteRTF : string.Empty;
                }
                return _noteRTF;
            }
        }

        [MemberVisibility(Section.HTML)]
        public string DescriptionHTML
        {
            get
            {
                // The conversion runs on every read; only the RTF source is cached.
                return TextConverter.RTFToHTML(NoteRTF);
            }
        }

        [MemberVisibility(Section.Notification | Section.Excel)]
        public string CreatedByName
        {
            get
            {
                if (_createdByName == null)
                {
                    // The name comes from the shared contact cache. An unknown id yields an empty
                    // name, which is cached in the same way as Note.
                    Contact contact = BusinessObjectCache.GetContactById(CreatedByContactId);
                    _createdByName = contact != null ? contact.DisplayName : string.Empty;
                }
                return _createdByName;
            }
        }

        public bool IsUserNote
        {
            get { return CreatedByContactId == Contact.CurrentContact.ContactId; }
        }

        public bool IsRead
        {
            get
            {
                // Reports read only when the work package and its project both exist and the
                // project's unread list lacks this relation's id; a missing work package or
                // project gives false.
                return WorkPackage != null && 
                    WorkPackage.Project != null &&
                    !WorkPackage.Project.UnreadWorkPackageNotes.Contains(PlanningReservationNoteRelId);
            }
        }

        public INotificationBusinessObject AddNote(string note, string noteRtf)
        {
            // The order matters. The new note's key is generated in its constructor and then
            // copied into PlanningReservationNoteId, so the relation points at the note at once.
            // The note is parented to this relation, not to the work package.
            var inNote = new PlanningReservationNote();
            inNote.SetParentBusinessObject(this);
            inNote.Note = note;
            inNote.NoteRTF = noteRtf;
            PlanningReservationNoteId = inNote.PlanningReservationNoteId;
            ShortDescription = TruncateNote(note);
            _innerNote = inNote;
            // Returns the new inner note rather than the relation.
            return inNote;
        }

        private string TruncateNote(string note)
        {
            // The text is cut to 200 characters before trimming and line limiting. Only the first
            // two CRLF-separated lines are kept. For example, "a\r\nb\r\nc" becomes "a\r\nb",
            // while text of one or two lines is kept whole. Breaks made by a lone \n are not
            // split, and a null note returns null.
            if (note != null && note.Length > 200)
                note = note.Substring(0, 200);

            if (note != null)
            {
                note = note.Trim();
                if (note.Contains("\r\n"))
                {
                    var noteSplit = note.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    if (noteSplit.Length > 2)
                    {
                        string s = string.Empty;
                        string sep = string.Empty;
                        for (int i = 0; i < 2; i++)
                        {
                            s += sep + noteSplit[i];
                            sep = "\r\n";
                        }

                        note = s;
                    }
                }

                //Remove illegal white spaces
                note = note.Replace(Convert.ToChar(65535).ToString(), string.Empty);
                // Both characters are stripped after the length and line limits, so the result can
                // be shorter than those limits alone would give.
                note = note.Replace(Convert.ToChar(65533).ToString(), string.Empty);
            }

            return note;
        }

        #endregion

        #region IComparable Members

        public override void CopyHook<T>(T sourceObject)
        {
            // The base copy runs first. When the source has an inner note, which may be loaded
            // here from the source's data model, that note is copied. This relation is then
            // pointed at the copy's key, and the copy is cached and added to this object's data
            // model.
            base.CopyHook(sourceObject);
            PlanningReservationNoteRel sourceTask = sourceObject as PlanningReservationNoteRel;
            if (sourceTask != null)
            {
                if (sourceTask.InnerNote != null)
                {
                    PlanningReservationNote workPackageNote = new PlanningReservationNote(this);
                    workPackageNote.SetDataModel(DataModel);
                    workPackageNote = sourceTask.InnerNote.Copy<PlanningReservationNote>();
                    PlanningReservationNoteId = workPackageNote.PlanningReservationNoteId;
                    _innerNote = workPackageNote;
                    DataModel.Add(workPackageNote);
                }
            }
        }
        int IComparable.CompareTo(object obj)
        {
            // Null, or an object of another type, makes this object compare as greater, so it
            // sorts after that value.
            if (obj == null || obj.GetType() != GetType()) return 1;

            var compareRel = (PlanningReservationNoteRel)obj;

            // Relations sort by ascending creation time, and equal times compare as 0.
            return CreatedDateTime.CompareTo(compareRel.CreatedDateTime);
        }

        #endregion

        #region INoteRelation Members

        void INoteRelation.SetParentBusinessObject(BusinessObject bo)
        {
            // Lets callers holding only an INoteRelation set the parent; the call goes straight to
            // the base implementation.
            base.SetParentBusinessObject(bo);
        }

        #endregion
    }
}
