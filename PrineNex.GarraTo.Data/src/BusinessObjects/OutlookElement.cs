/*
 * Maps the table that records which Outlook item belongs to which planning or work package for a
 * contact, and drives the synchronization of these items. Each persisted property raises Changing
 * and Changed events only when the object is attached and the value differs, and a cancelled
 * Changing event keeps the old value. After a planning or work package is saved,
 * UpdateSynchronization selects the matching linked items from BusinessObjectCache.MyOutlookItems.
 * It passes each of them, together with the saved item, to the handlers of the static
 * Synchronizing event.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Links a planning or a work package to an item in a contact's Outlook. NotificationType holds
    /// the kind of Outlook item (OutlookNotificationTypes, e.g. task or appointment); IsLinked says
    /// whether the link is active.
    /// </summary>
    [Serializable, DoNotObfuscateType]
    [TableInfo(typeof(OutlookElement))]
    public class OutlookElement : BusinessObjectBase
    {
        public const string ELEMENTID_PROPERTYNAME = "ElementId";
        /// <summary>
        /// The key column, marked by ColumnInfo(true, false), like PlanningId in the view mapping.
        /// </summary>
        [PropertyName(ELEMENTID_PROPERTYNAME), ColumnInfo(true, false)]
        private Guid _elementId;
        [FieldName("_elementId"), PromptName(ELEMENTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ElementId
        {
            get { return _elementId; }
            // The private setter leaves the key to the constructor and to code inside this class.
            private set
            {
                var oldValue = _elementId;
                // Events are raised only when attached and only for a real change; a handler
                // setting Cancel leaves the field unchanged and suppresses the Changed event.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ELEMENTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Written between the two events, so Changing handlers see the old value and
                // Changed handlers the new one.
                _elementId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ELEMENTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string CONTACTID_PROPERTYNAME = "ContactId";
        [PropertyName(CONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
        private Guid _contactId;
        [FieldName("_contactId"), PromptName(CONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ContactId
        {
            get { return _contactId; }
            set
            {
                var oldValue = _contactId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _contactId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string PLANNINGID_PROPERTYNAME = "PlanningId";
        /// <summary>
        /// Not nullable, so an element that was never assigned a planning holds Guid.Empty.
        /// </summary>
        [PropertyName(PLANNINGID_PROPERTYNAME), ColumnInfo(false, false)]
        private Guid _planningId;
        [FieldName("_planningId"), PromptName(PLANNINGID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid PlanningId
        {
            get { return _planningId; }
            set
            {
                var oldValue = _planningId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string PLANNINGRESERVATIONID_PROPERTYNAME = "PlanningReservationId";
        /// <summary>
        /// Null means the element belongs to the planning itself rather than to one of its work
        /// packages; UpdateSynchronization relies on this distinction.
        /// </summary>
        [PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME), ColumnInfo(false, true)]
        private Guid? _planningReservationId;
        [FieldName("_planningReservationId"), PromptName(PLANNINGRESERVATIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningReservationId
        {
            get { return _planningReservationId; }
            set
            {
                var oldValue = _planningReservationId;
                // The nullable comparison treats a change from null to a value, or back, as a
                // change and raises both events.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _planningReservationId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string NOTIFICATIONTYPE_PROPERTYNAME = "NotificationType";
        [PropertyName(NOTIFICATIONTYPE_PROPERTYNAME), ColumnInfo(false, false)]
        private int _notificationType;
        [FieldName("_notificationType"), PromptName(NOTIFICATIONTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int NotificationType
        {
            get { return _notificationType; }
            set
            {
                var oldValue = _notificationType;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NOTIFICATIONTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _notificationType = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NOTIFICATIONTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string ISLINKED_PROPERTYNAME = "IsLinked";
        [PropertyName(ISLINKED_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _isLinked;
        [FieldName("_isLinked"), PromptName(ISLINKED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool IsLinked
        {
            get { return _isLinked; }
            set
            {
                var oldValue = _isLinked;
                // Setting IsLinked to false keeps the row but removes it from
                // UpdateSynchronization, which only considers linked elements.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISLINKED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _isLinked = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISLINKED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Every new instance gets a fresh key.
        /// </summary>
        public OutlookElement()
        {
            // Every new instance gets a fresh key before a parent is set or any property is
            // assigned.
            _elementId = Guid.NewGuid();
        }

        public OutlookElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Marks a deserialized instance Clean, whatever state the base serialization
            // constructor set.
            this.ObjectState = PrineNex.Common.Data.BusinessObjects.BusinessObjectState.Clean;
        }

        public OutlookElement(PrineNex.Common.Data.BusinessObjects.BusinessObject parent) : this()
        {
            // Chains to the parameterless constructor, so the key already exists when the parent
            // is attached.
            SetParentBusinessObject(parent);
        }

        public static PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<OutlookElement> GetLoader()
        {
            // Each call builds a new GarraToPMModel to create the loader.
            return new GarraToPMModel().GetLoader<OutlookElement>();
        }

        /// <summary>
        /// Raised for each linked Outlook item of the current user whose planning or work package
        /// was saved; the Outlook side writes the item's new dates, name, location and progress.
        /// Without a handler (no Outlook host) nothing is synchronized.
        /// </summary>
        public static event Action<OutlookElement, ISynchronizable> Synchronizing;

        /// <summary>
        /// Hands the saved item to the Outlook side for each of the current user's linked Outlook
        /// items that belongs to it: an item of a work package matches on PlanningReservationId,
        /// an item of a planning on PlanningId without a work package.
        /// </summary>
        public static void UpdateSynchronization(ISynchronizable item)
        {
            // Copied to a local so the handler cannot become null between the check and the calls.
            var handler = Synchronizing;
            if (handler == null || item == null)
                return;

            // Example: a saved work package with reservation R matches linked elements with
            // PlanningReservationId R. A saved planning P without a reservation id matches linked
            // elements of P that have no reservation id, so the elements of P's work packages are
            // skipped.
            var elements = BusinessObjectCache.MyOutlookItems.Where(element => element.IsLinked &&
                (item.PlanningReservationId.HasValue
                    ? element.PlanningReservationId == item.PlanningReservationId
                    : element.PlanningId == item.PlanningId && !element.PlanningReservationId.HasValue)).ToList();

            // The matches were copied by ToList, so handlers that change the cache during this
            // loop do not disturb it.
            foreach (var element in elements)
                handler(element, item);
        }
    }
}
