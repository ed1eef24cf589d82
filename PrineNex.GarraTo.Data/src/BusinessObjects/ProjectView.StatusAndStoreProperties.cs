/*
 * Holds a group of ProjectView's persisted values: the planned end date and whether it is fixed,
 * who created, last changed and closed the project and when, privacy, recycled and archived flags,
 * document storage settings and a planning date. Every setter follows one pattern. A value equal
 * to the current one is ignored. When the object IsAttached, a cancellable changing notification
 * is raised before the backing field is written and a changed notification after it, both carrying
 * the old and new values. Attributes tie each property to its backing field name, a prompt name
 * and column metadata.
 */
using System;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class ProjectView: BusinessObjectBase, IPermissionObject, IDisposable
    {
        #region Properties

        #region PlannedEndDate

        /// <summary>
        /// The attributes name the backing field, a prompt name and nullable column metadata. The
        /// setter's change tracking works the same whatever these attributes say.
        /// </summary>
        [FieldName("_plannedEndDate")]
        [PromptName("PlannedEndDate")]
        [ColumnInfo(isNullable: true)]
        public virtual DateTime? PlannedEndDate
        {
            get => _plannedEndDate;
            set
            {
                // Nullable DateTime comparison is lifted: two nulls are equal, so setting null
                // over null returns here, while null against any date counts as a change and
                // continues.
                if (_plannedEndDate == value)
                {
                    return;
                }

                // The previous value is captured before the write so both notifications can report
                // it; reading the field after assignment would give the new value twice.
                var oldValue = _plannedEndDate;

                // When the object is not attached, the value is written silently, with no
                // notifications and no chance for anyone to veto it.
                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDENDDATE_PROPERTYNAME, oldValue, value);
                    // Raised before the field changes, so a handler reading PlannedEndDate still
                    // sees the old date while deciding.
                    OnPropertyValueChanging(eVPVC);
                    // A handler that sets Cancel stops the assignment entirely: the field keeps
                    // its old value and no changed notification follows.
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                // The write only happens after the equality check and any veto have been passed.
                _plannedEndDate = value;

                // IsAttached is read again here rather than reused from the first check, so the
                // changed notification follows the attachment state after the write.
                if (IsAttached)
                {
                    // A separate args type reports the completed change; it shares the property
                    // name constant and old/new pair with the changing args.
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDENDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region IsEndDateFixed

        /// <summary>
        /// Declared non-nullable, and the property type is a plain bool, so there is no null state
        /// to store.
        /// </summary>
        [FieldName("_isEndDateFixed")]
        [PromptName("IsEndDateFixed")]
        [ColumnInfo(isNullable: false)]
        public virtual bool IsEndDateFixed
        {
            get => _isEndDateFixed;
            set
            {
                // With a plain bool only the two real flips, false to true and true to false, get
                // past this check.
                if (_isEndDateFixed == value)
                {
                    return;
                }

                var oldValue = _isEndDateFixed;

                if (IsAttached)
                {
                    // The property name constant identifies which property is changing, so a
                    // handler shared by many properties can tell them apart.
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(ISENDDATEFIXED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                // When attached, this line is reached only if no changing handler cancelled; when
                // detached it is reached directly.
                _isEndDateFixed = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(ISENDDATEFIXED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region CreatedByName

        /// <summary>
        /// The column metadata gives a length of 100, but the setter itself does not check or trim
        /// the string, so any limit is applied elsewhere, if at all.
        /// </summary>
        [FieldName("_createdByName")]
        [PromptName("CreatedByName")]
        [ColumnInfo(isNullable: true, length: 100)]
        public virtual String CreatedByName
        {
            get => _createdByName;
            set
            {
                // String equality here compares contents ordinally and case-sensitively: replacing
                // "Smith" with "smith" counts as a change and raises notifications, while null
                // against a non-null name also counts as a change.
                if (_createdByName == value)
                {
                    return;
                }

                var oldValue = _createdByName;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                // The stored reference is the caller's string; strings are immutable, so later use
                // cannot alter it.
                _createdByName = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region CreatedDateTime

        /// <summary>
        /// Nullable column, so a project can carry no creation time at all.
        /// </summary>
        [FieldName("_createdDateTime")]
        [PromptName("CreatedDateTime")]
        [ColumnInfo(isNullable: true)]
        public virtual DateTime? CreatedDateTime
        {
            get => _createdDateTime;
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so assigning a UTC value
                // with the same ticks as the stored local value is treated as unchanged and raises
                // nothing.
                if (_createdDateTime == value)
                {
                    return;
                }

                var oldValue = _createdDateTime;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _createdDateTime = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region LastChangedByName

        /// <summary>
        /// Same 100-length nullable column metadata as the other name properties in this group.
        /// </summary>
        [FieldName("_lastChangedByName")]
        [PromptName("LastChangedByName")]
        [ColumnInfo(isNullable: true, length: 100)]
        public virtual String LastChangedByName
        {
            get => _lastChangedByName;
            set
            {
                if (_lastChangedByName == value)
                {
                    return;
                }

                // Because strings are reference types, oldValue may be null; handlers receiving
                // the old value must allow for that.
                var oldValue = _lastChangedByName;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(LASTCHANGEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _lastChangedByName = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(LASTCHANGEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region LastChangedDateTime

        /// <summary>
        /// Like CreatedDateTime, nothing here sets this automatically: it changes only when a
        /// caller assigns it.
        /// </summary>
        [FieldName("_lastChangedDateTime")]
        [PromptName("LastChangedDateTime")]
        [ColumnInfo(isNullable: true)]
        public virtual DateTime? LastChangedDateTime
        {
            get => _lastChangedDateTime;
            set
            {
                if (_lastChangedDateTime == value)
                {
                    return;
                }

                var oldValue = _lastChangedDateTime;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                // Assignment happens between the two notifications, so handlers of the changing
                // notification and of the changed notification see different field values through
                // the getter.
                _lastChangedDateTime = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region ClosedByName

        /// <summary>
        /// This name is independent of ClosedDateTime: the setters do not keep the two in step, so
        /// one can be set without the other.
        /// </summary>
        [FieldName("_closedByName")]
        [PromptName("ClosedByName")]
        [ColumnInfo(isNullable: true, length: 100)]
        public virtual String ClosedByName
        {
            get => _closedByName;
            set
            {
                if (_closedByName == value)
                {
                    return;
                }

                var oldValue = _closedByName;

                if (IsAttached)
                {
                    // Vetoing here leaves ClosedByName unchanged even if a caller has already set
                    // ClosedDateTime in the same operation.
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(CLOSEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _closedByName = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(CLOSEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region ClosedDateTime

        /// <summary>
        /// Nullable, so null is a valid stored state alongside real dates, and setting null over a
        /// date raises notifications like any other change.
        /// </summary>
        [FieldName("_closedDateTime")]
        [PromptName("ClosedDateTime")]
        [ColumnInfo(isNullable: true)]
        public virtual DateTime? ClosedDateTime
        {
            get => _closedDateTime;
            set
            {
                if (_closedDateTime == value)
                {
                    return;
                }

                var oldValue = _closedDateTime;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(CLOSEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _closedDateTime = value;

                // Runs only after a successful write; a cancelled or equal assignment never
                // reaches this notification.
                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(CLOSEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Non-nullable column paired with a plain Boolean type, so every project has a definite
        /// true or false value.
        /// </summary>
        [FieldName("_private")]
        [PromptName("Private")]
        [ColumnInfo(isNullable: false)]
        public virtual Boolean Private
        {
            get => _private;
            set
            {
                if (_private == value)
                {
                    return;
                }

                var oldValue = _private;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(PRIVATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    // If a handler cancels, the flag stays at its current value and the caller
                    // gets no indication, since the setter simply returns.
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _private = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(PRIVATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region IsRecycled

        /// <summary>
        /// Unlike IsArchived, this flag is nullable, giving three states: null, true and false.
        /// </summary>
        [FieldName("_isRecycled")]
        [PromptName("IsRecycled")]
        [ColumnInfo(isNullable: true)]
        public virtual Boolean? IsRecycled
        {
            get => _isRecycled;
            set
            {
                // Moving from null to false is a change and raises notifications, even though both
                // may read as "not recycled" to a caller; only an identical state, including null
                // to null, returns early.
                if (_isRecycled == value)
                {
                    return;
                }

                var oldValue = _isRecycled;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _isRecycled = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region IsArchived

        /// <summary>
        /// Non-nullable, so unlike IsRecycled it can only be true or false.
        /// </summary>
        [FieldName("_isArchived")]
        [PromptName("IsArchived")]
        [ColumnInfo(isNullable: false)]
        public virtual Boolean IsArchived
        {
            get => _isArchived;
            set
            {
                if (_isArchived == value)
                {
                    return;
                }

                var oldValue = _isArchived;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                // The setter does not touch IsRecycled or Private; each flag changes
                // independently.
                _isArchived = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region DocumentFolder

        /// <summary>
        /// No length is given in the column metadata, unlike the other string properties here, and
        /// the setter places no limit on the value.
        /// </summary>
        [FieldName("_documentFolder")]
        [PromptName("DocumentFolder")]
        [ColumnInfo(isNullable: true)]
        public virtual String DocumentFolder
        {
            get => _documentFolder;
            set
            {
                // As with the other strings, null and a non-null folder differ, and so do values
                // that differ only in letter case.
                if (_documentFolder == value)
                {
                    return;
                }

                var oldValue = _documentFolder;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _documentFolder = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region IsSPSDocumentStore

        /// <summary>
        /// Nullable flag; null, true and false are three distinct stored states, and the setter
        /// treats a move between any two as a change.
        /// </summary>
        [FieldName("_isSPSDocumentStore")]
        [PromptName("IsSPSDocumentStore")]
        [ColumnInfo(isNullable: true)]
        public virtual Boolean? IsSPSDocumentStore
        {
            get => _isSPSDocumentStore;
            set
            {
                // The setter does not clear or require the related SPSSite, SPSDocumentLibrary or
                // SPSSubfolders values when this flag changes.
                if (_isSPSDocumentStore == value)
                {
                    return;
                }

                var oldValue = _isSPSDocumentStore;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(ISSPSDOCUMENTSTORE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _isSPSDocumentStore = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(ISSPSDOCUMENTSTORE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region SPSSite

        /// <summary>
        /// Column metadata declares a length of 255, shared with the two properties that follow.
        /// </summary>
        [FieldName("_sPSSite")]
        [PromptName("SPSSite")]
        [ColumnInfo(isNullable: true, length: 255)]
        public virtual String SPSSite
        {
            get => _sPSSite;
            set
            {
                if (_sPSSite == value)
                {
                    return;
                }

                var oldValue = _sPSSite;

                if (IsAttached)
                {
                    // Handlers receive old and new values as they are, without trimming or
                    // normalising.
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(SPSSITE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _sPSSite = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(SPSSITE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region SPSDocumentLibrary

        /// <summary>
        /// Stored independently of SPSSite; nothing here checks that both are set together.
        /// </summary>
        [FieldName("_sPSDocumentLibrary")]
        [PromptName("SPSDocumentLibrary")]
        [ColumnInfo(isNullable: true, length: 255)]
        public virtual String SPSDocumentLibrary
        {
            get => _sPSDocumentLibrary;
            set
            {
                if (_sPSDocumentLibrary == value)
                {
                    return;
                }

                var oldValue = _sPSDocumentLibrary;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                // When detached, this assignment is the only effect of the setter, so a caller
                // setting several storage properties in turn changes each one silently.
                _sPSDocumentLibrary = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region SPSSubfolders

        /// <summary>
        /// Also a 255-length nullable column; the setter stores the value as given, without
        /// splitting or checking it.
        /// </summary>
        [FieldName("_sPSSubfolders")]
        [PromptName("SPSSubfolders")]
        [ColumnInfo(isNullable: true, length: 255)]
        public virtual String SPSSubfolders
        {
            get => _sPSSubfolders;
            set
            {
                // The equality check is the only filter: any different string, including one with
                // extra whitespace, passes through to notifications.
                if (_sPSSubfolders == value)
                {
                    return;
                }

                var oldValue = _sPSSubfolders;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(SPSSUBFOLDERS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _sPSSubfolders = value;

                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(SPSSUBFOLDERS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #region FirstNotCompletedPlanningDate

        /// <summary>
        /// A nullable date, stored and notified exactly like the other date properties.
        /// </summary>
        [FieldName("_firstNotCompletedPlanningDate")]
        [PromptName("FirstNotCompletedPlanningDate")]
        [ColumnInfo(isNullable: true)]
        public virtual DateTime? FirstNotCompletedPlanningDate
        {
            get => _firstNotCompletedPlanningDate;
            set
            {
                if (_firstNotCompletedPlanningDate == value)
                {
                    return;
                }

                var oldValue = _firstNotCompletedPlanningDate;

                if (IsAttached)
                {
                    // Handlers of this changing notification can cancel just this assignment;
                    // nothing here links the change to other properties.
                    var eVPVC = new BusinessObjectPropertyValueChangingEventArgs(FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(eVPVC);
                    if (eVPVC.Cancel)
                    {
                        return;
                    }
                }

                _firstNotCompletedPlanningDate = value;

                // The last step of the pattern: if the object is still attached after the write,
                // the changed notification reports the old and new dates.
                if (IsAttached)
                {
                    var eVPVC = new BusinessObjectPropertyValueChangedEventArgs(FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eVPVC);
                }
            }
        }

        #endregion

        #endregion
    }
}
