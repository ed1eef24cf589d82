/*
 * Exposes the project, client, division, contact, assigner and group columns of WorkPackageView as
 * properties, plus a CustomExpand navigation list that is created on first use. Every scalar
 * setter follows the same sequence: remember the old value, ask listeners for permission through a
 * cancellable changing event, store the value, then announce it through a changed event. Both
 * events are raised only while IsAttached is true and the new value differs from the old one.
 * Detached objects therefore accept values silently, with nothing able to veto them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;

namespace PrineNex.GarraTo.Data.BusinessObjects {
    public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, ICalendarContractor {

        /// <summary>
        /// The attributes tie the property to the _projectImageId field and mark the column with
        /// useSynchronization false and isReadOnly true. The setter does not check these flags
        /// itself, so code that assigns the property still changes the field.
        /// </summary>
        [FieldName("_projectImageId")]
        [PromptName("ProjectImageId")]
        [ColumnInfo(useSynchronization:false, isReadOnly:true)]
        public virtual Guid? ProjectImageId {
            get {
                return this._projectImageId;
            }
            set {
                // The old value is read before anything else so that the changing and changed
                // events carry the same before-value, even if a changing handler touches the
                // object.
                Guid? oldProjectImageId = this._projectImageId;
                // For Guid? the == operator uses lifted equality. Null against null counts as
                // equal, so no events fire, while null against any Guid counts as different.
                // Setting a detached object goes straight to the assignment with no veto possible.
                if(this.IsAttached && (!(oldProjectImageId == value))) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldProjectImageId, value);
                    // Raised before the field changes, so handlers still see the old value through
                    // the getter and can inspect the proposed value in args.
                    this.OnPropertyValueChanging(args);
                    // A cancelled change returns before the assignment, so the field keeps its old
                    // value and no changed event is raised. Callers get no error and must re-read
                    // the property to notice the veto.
                    if(args.Cancel) {
                        return;
                    }
                }

                // Reached when the object is detached, when the value is unchanged, or when no
                // handler cancelled; in the unchanged case the write is harmless.
                this._projectImageId = value;

                // The same test as before the assignment, so a changed event only follows a change
                // that could have been vetoed. IsAttached is evaluated again here, after the
                // changing handlers have run.
                if(this.IsAttached && (!(oldProjectImageId == value))) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldProjectImageId, value);
                    // Fired after the field is written, so handlers that read ProjectImageId
                    // already get the new value.
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Client columns come from the view as read-only text; ClientName allows up to 255
        /// characters according to its ColumnInfo size.
        /// </summary>
        [FieldName("_clientName")]
        [PromptName("ClientName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string ClientName {
            get {
                return this._clientName;
            }
            set {
                string oldClientName = this._clientName;
                // String != compares contents, not references. Null and an empty string count as
                // different, and so do values that differ only in case, so "abc" replacing "ABC"
                // raises both events.
                if(this.IsAttached && (oldClientName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(CLIENTNAME_PROPERTYNAME, oldClientName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                // No trimming or length check against the declared size happens here, so a value
                // longer than 255 characters is stored as given.
                this._clientName = value;

                if(this.IsAttached && (oldClientName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CLIENTNAME_PROPERTYNAME, oldClientName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// ClientNumber is declared with size 50, smaller than the 255 used by the name columns,
        /// but the setter does not enforce either limit.
        /// </summary>
        [FieldName("_clientNumber")]
        [PromptName("ClientNumber")]
        [ColumnInfo(size:50, useSynchronization:false, isReadOnly:true)]
        public virtual string ClientNumber {
            get {
                return this._clientNumber;
            }
            set {
                string oldClientNumber = this._clientNumber;
                // The same attached-and-different guard as the other string columns; assigning the
                // current number again raises nothing.
                if(this.IsAttached && (oldClientNumber != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(CLIENTNUMBER_PROPERTYNAME, oldClientNumber, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._clientNumber = value;

                if(this.IsAttached && (oldClientNumber != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CLIENTNUMBER_PROPERTYNAME, oldClientNumber, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// ProjectStatusName and ProjectStatusProgress are two separate columns; setting one never
        /// updates the other, so callers that change the status must set both.
        /// </summary>
        [FieldName("_projectStatusName")]
        [PromptName("ProjectStatusName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string ProjectStatusName {
            get {
                return this._projectStatusName;
            }
            set {
                string oldProjectStatusName = this._projectStatusName;
                if(this.IsAttached && (oldProjectStatusName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTSTATUSNAME_PROPERTYNAME, oldProjectStatusName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._projectStatusName = value;

                if(this.IsAttached && (oldProjectStatusName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTSTATUSNAME_PROPERTYNAME, oldProjectStatusName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Nullable progress value with no range check in the setter, so negative numbers or values
        /// above any expected maximum are stored unchanged.
        /// </summary>
        [FieldName("_projectStatusProgress")]
        [PromptName("ProjectStatusProgress")]
        [ColumnInfo(useSynchronization:false, isReadOnly:true)]
        public virtual int? ProjectStatusProgress {
            get {
                return this._projectStatusProgress;
            }
            set {
                int? oldProjectStatusProgress = this._projectStatusProgress;
                // Lifted int? comparison: from null to 0 counts as a change and raises both
                // events, from 5 to 5 raises none, and from 5 to null raises both.
                if(this.IsAttached && (!(oldProjectStatusProgress == value))) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTSTATUSPROGRESS_PROPERTYNAME, oldProjectStatusProgress, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._projectStatusProgress = value;

                if(this.IsAttached && (!(oldProjectStatusProgress == value))) {
                    // The boxed old and new int? values go into the event args; a null value
                    // reaches handlers as null, not as 0.
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTSTATUSPROGRESS_PROPERTYNAME, oldProjectStatusProgress, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// DivisionName follows the same attached-only event sequence; no other property here
        /// changes when it is set.
        /// </summary>
        [FieldName("_divisionName")]
        [PromptName("DivisionName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string DivisionName {
            get {
                return this._divisionName;
            }
            set {
                string oldDivisionName = this._divisionName;
                if(this.IsAttached && (oldDivisionName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONNAME_PROPERTYNAME, oldDivisionName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._divisionName = value;

                if(this.IsAttached && (oldDivisionName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONNAME_PROPERTYNAME, oldDivisionName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// ContactName, FirstName, LastName and ContactDisplayName are stored independently. None
        /// is derived from the others, so changing FirstName leaves ContactDisplayName as it was.
        /// </summary>
        [FieldName("_contactName")]
        [PromptName("ContactName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string ContactName {
            get {
                return this._contactName;
            }
            set {
                string oldContactName = this._contactName;
                // As with every string column here, an assignment that cancels in the changing
                // event leaves the previous name in place with no exception.
                if(this.IsAttached && (oldContactName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTNAME_PROPERTYNAME, oldContactName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._contactName = value;

                if(this.IsAttached && (oldContactName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTNAME_PROPERTYNAME, oldContactName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_firstName")]
        [PromptName("FirstName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string FirstName {
            get {
                return this._firstName;
            }
            set {
                string oldFirstName = this._firstName;
                // Each name setter raises its own pair of events, so setting first and last name
                // raises two separate changing/changed pairs, each of which can be cancelled on
                // its own.
                if(this.IsAttached && (oldFirstName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(FIRSTNAME_PROPERTYNAME, oldFirstName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._firstName = value;

                if(this.IsAttached && (oldFirstName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(FIRSTNAME_PROPERTYNAME, oldFirstName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_lastName")]
        [PromptName("LastName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string LastName {
            get {
                return this._lastName;
            }
            set {
                string oldLastName = this._lastName;
                if(this.IsAttached && (oldLastName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(LASTNAME_PROPERTYNAME, oldLastName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._lastName = value;

                if(this.IsAttached && (oldLastName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(LASTNAME_PROPERTYNAME, oldLastName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// ContactDisplayName is a separate column, not built from FirstName and LastName at read
        /// time; the getter simply returns the stored field.
        /// </summary>
        [FieldName("_contactDisplayName")]
        [PromptName("ContactDisplayName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string ContactDisplayName {
            get {
                return this._contactDisplayName;
            }
            set {
                string oldContactDisplayName = this._contactDisplayName;
                if(this.IsAttached && (oldContactDisplayName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTDISPLAYNAME_PROPERTYNAME, oldContactDisplayName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._contactDisplayName = value;

                if(this.IsAttached && (oldContactDisplayName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTDISPLAYNAME_PROPERTYNAME, oldContactDisplayName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Address is a single text column of up to 255 characters, and no parsing or normalisation
        /// is done when it is set.
        /// </summary>
        [FieldName("_address")]
        [PromptName("Address")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string Address {
            get {
                return this._address;
            }
            set {
                string oldAddress = this._address;
                if(this.IsAttached && (oldAddress != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(ADDRESS_PROPERTYNAME, oldAddress, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._address = value;

                if(this.IsAttached && (oldAddress != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ADDRESS_PROPERTYNAME, oldAddress, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// The contact image id uses the same Guid? comparison as ProjectImageId; clearing it to
        /// null from a value raises both events.
        /// </summary>
        [FieldName("_contactImageId")]
        [PromptName("ContactImageId")]
        [ColumnInfo(useSynchronization:false, isReadOnly:true)]
        public virtual Guid? ContactImageId {
            get {
                return this._contactImageId;
            }
            set {
                Guid? oldContactImageId = this._contactImageId;
                if(this.IsAttached && (!(oldContactImageId == value))) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTIMAGEID_PROPERTYNAME, oldContactImageId, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._contactImageId = value;

                if(this.IsAttached && (!(oldContactImageId == value))) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTIMAGEID_PROPERTYNAME, oldContactImageId, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// AssignedByDisplayName and AssignedByImageId are independent columns, so updating the
        /// name does not touch the image id.
        /// </summary>
        [FieldName("_assignedByDisplayName")]
        [PromptName("AssignedByDisplayName")]
        [ColumnInfo(size:255, useSynchronization:false, isReadOnly:true)]
        public virtual string AssignedByDisplayName {
            get {
                return this._assignedByDisplayName;
            }
            set {
                string oldAssignedByDisplayName = this._assignedByDisplayName;
                if(this.IsAttached && (oldAssignedByDisplayName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(ASSIGNEDBYDISPLAYNAME_PROPERTYNAME, oldAssignedByDisplayName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._assignedByDisplayName = value;

                if(this.IsAttached && (oldAssignedByDisplayName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ASSIGNEDBYDISPLAYNAME_PROPERTYNAME, oldAssignedByDisplayName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_assignedByImageId")]
        [PromptName("AssignedByImageId")]
        [ColumnInfo(useSynchronization:false, isReadOnly:true)]
        public virtual Guid? AssignedByImageId {
            get {
                return this._assignedByImageId;
            }
            set {
                Guid? oldAssignedByImageId = this._assignedByImageId;
                // Lifted Guid? equality again: replacing one Guid with a different Guid is a
                // change, while assigning the same Guid raises nothing.
                if(this.IsAttached && (!(oldAssignedByImageId == value))) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(ASSIGNEDBYIMAGEID_PROPERTYNAME, oldAssignedByImageId, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._assignedByImageId = value;

                if(this.IsAttached && (!(oldAssignedByImageId == value))) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ASSIGNEDBYIMAGEID_PROPERTYNAME, oldAssignedByImageId, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// GroupName is declared with size 50, like ClientNumber. The setter applies the usual
        /// attached-only, change-only event sequence.
        /// </summary>
        [FieldName("_groupName")]
        [PromptName("GroupName")]
        [ColumnInfo(size:50, useSynchronization:false, isReadOnly:true)]
        public virtual string GroupName {
            get {
                return this._groupName;
            }
            set {
                string oldGroupName = this._groupName;
                // An attached object whose group name is set to its current value skips both
                // events and only rewrites the field.
                if(this.IsAttached && (oldGroupName != value)) {

                    var args = new BusinessObjectPropertyValueChangingEventArgs(GROUPNAME_PROPERTYNAME, oldGroupName, value);
                    this.OnPropertyValueChanging(args);
                    if(args.Cancel) {
                        return;
                    }
                }

                this._groupName = value;

                if(this.IsAttached && (oldGroupName != value)) {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(GROUPNAME_PROPERTYNAME, oldGroupName, value);
                    this.OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Navigation property holding CustomExpand children. Unlike the columns above, it has no
        /// changing or changed events and no public setter.
        /// </summary>
        [NavigationInfo("CustomExpand")]
        public virtual BusinessObjectList<CustomExpand> CustomExpand {
            get {
                // Every read first raises the before-access event, so handlers are consulted on
                // each access, not just the first.
                var args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(CUSTOMEXPAND_PROPERTYNAME);
                this.OnNavigationPropertyBeforeAccess(args);
                // When access is denied, a new empty list is returned and not stored. Items added
                // to it are lost, and the next read raises the event again.
                if(!args.AllowAccess) {
                    return new BusinessObjectList<CustomExpand>();
                }

                // The list is created lazily on the first allowed read. The Inserted and Removed
                // handlers are attached only here, once per created list, so repeated reads do not
                // subscribe them twice.
                if(this._customExpand == null) {
                    this._customExpand = new BusinessObjectList<CustomExpand>();
                    this._customExpand.Inserted += this.CustomExpand_Inserted;
                    this._customExpand.Removed += this.CustomExpand_Removed;
                }
                return this._customExpand;
            }
            // A list assigned through this private setter is returned as-is by the getter, which
            // attaches the Inserted and Removed handlers only to lists it creates itself.
            private set {
                this._customExpand = value;
            }
        }
        /// <summary>
        /// Both handlers have empty bodies, so inserting into or removing from CustomExpand
        /// currently raises no property events and changes no other state on this object.
        /// </summary>
        void CustomExpand_Inserted(object sender, ObserverListInsertEventArgs<CustomExpand> e) { }
        void CustomExpand_Removed(object sender, ObserverListRemoveEventArgs<CustomExpand> e) { }

    }
}
