/*
 * Adds to the generated note-relation entity a lazily loaded link to its ProjectNote, cached
 * display values, note creation and copying, and ordering by creation time. The linked note is
 * fetched through DataModel by ProjectNoteId on first access and then kept in _innerNote, which
 * AddNote and CopyHook also set directly. Note, NoteRTF and CreatedByName store their first
 * computed value and keep returning it afterwards.
 */
using System;
using System.Data.Entity;
using System.Linq;

using System.Drawing;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class ProjectNoteRelation : IComparable, INoteRelation
    {
        public const string NOTERTF_PROPERTYNAME = "NoteRTF";
        public const string NOTE_PROPERTYNAME = "Note";
        public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";

        #region Properties

        public Guid NoteRelationId { get { return ProjectNoteRelationId; } }

        private ProjectNote _innerNote;
        public ProjectNote InnerNote
        {
            get
            {
                // When no note matches, _innerNote stays null, so the lookup runs again on every
                // later access.
                if (_innerNote == null)
                {
                    var note = DataModel.GetLoader<ProjectNote>().Where(n => n.ProjectNoteId == ProjectNoteId);
                    if (note != null && note.Count > 0)
                    {
                        _innerNote = note[0];
                        // The loaded note gets this relation's Parent, not the relation itself.
                        _innerNote.SetParentBusinessObject(Parent);
                    }
                }
                return _innerNote;
            }
        }

        private string _note;
        [MemberVisibility(Section.Details)]
        public string Note { get { if (_note == null) { _note = InnerNote != null ? InnerNote.Note : string.Empty; } return _note; } }

        private string _noteRTF;
        [MemberVisibility(Section.Details)]
        public string NoteRTF { get { if (_noteRTF == null) { _noteRTF = InnerNote != null ? InnerNote.NoteRTF : string.Empty; } return _noteRTF; } }

        private string _createdByName;

        [MemberVisibility(Section.Details)]
        public string CreatedByName { get { if (_createdByName == null) { var cr = BusinessObjectCache.GetContactById(CreatedByContactId); _createdByName = cr != null ? cr.DisplayName : string.Empty; } return _createdByName; } }

        public bool IsUserNote
        {
            get { return this.CreatedByContactId == Contact.CurrentContact.ContactId; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates the note, links it by copying its new id into ProjectNoteId and fills
        /// ShortDescription from the plain text; the note is returned so the caller can handle it
        /// further.
        /// </summary>
        public INotificationBusinessObject AddNote(string note, string noteRtf)
        {
            ProjectNote newNote = new ProjectNote();

            if (Parent != null)
            {
                newNote.SetParentBusinessObject(Parent);
            }

            newNote.Note = note;
            newNote.NoteRTF = noteRtf;
            ProjectNoteId = newNote.ProjectNoteId;

            ShortDescription = TruncateNote(note);
            _innerNote = newNote;

            return newNote;
        }

        /// <summary>
        /// Cuts to 200 characters, trims, and keeps only the first two CRLF-separated lines. For
        /// example, "a\r\nb\r\nc" becomes "a\r\nb", while text with exactly two lines is unchanged.
        /// The two characters removed at the end are stripped after truncation, so the result can
        /// be shorter than 200. A null note gives null.
        /// </summary>
        private string TruncateNote(string note)
        {
            //set the max length of the comment
            if (note != null && note.Length > 200)
                note = note.Substring(0, 200);

            //show the first two lines only.
            if (note != null)
            {
                note = note.Trim();

                if (note.Contains("\r\n"))
                {
                    var lines = note.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    if (lines.Length > 2)
                    {
                        var tempnote = string.Empty;
                        var linebreak = string.Empty;

                        for (var i = 0; i < 2; i++)
                        {
                            tempnote = tempnote + linebreak + lines[i];
                            linebreak = "\r\n";
                        }

                        note = tempnote;
                    }
                }
            }
            if (note == null)
                return null;
            note = note.Replace(Convert.ToChar(65535).ToString(), string.Empty);
            note = note.Replace(Convert.ToChar(65533).ToString(), string.Empty);
            return note;
        }

        /// <summary>
        /// Copies the source's inner note instead of sharing it, points ProjectNoteId at the copy
        /// and registers the copy with DataModel.
        /// </summary>
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook(sourceObject);
            var sourceNote = sourceObject as ProjectNoteRelation;
            if (sourceNote != null && sourceNote.InnerNote != null)
            {
                var newNote = sourceNote.InnerNote.Copy<ProjectNote>();
                ProjectNoteId = newNote.ProjectNoteId;
                _innerNote = newNote;
                DataModel.Add(newNote);
            }
        }

        public override Image GetMemberIcon(Size size)
        {
            return ImageUtils.ResizeImage(BusinessObjectIcons.Description, size, true);
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders by CreatedDateTime, earliest first. Null or an object of another runtime type
        /// returns 1, so this relation sorts after it.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
                return 1;

            var right = (ProjectNoteRelation)obj;
            return this.CreatedDateTime.CompareTo(right.CreatedDateTime);
        }

        #endregion

        /// <summary>
        /// Explicit interface member that forwards to the base implementation.
        /// </summary>
        void INoteRelation.SetParentBusinessObject(BusinessObject bo)
        {
            base.SetParentBusinessObject(bo);
        }

    }
}
