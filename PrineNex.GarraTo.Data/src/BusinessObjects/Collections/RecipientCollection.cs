using PrineNex.Common.Data.BusinessObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PrineNex.GarraTo.Data.BusinessObjects.Collections
{
    /// <summary>
    /// Recipients of notifications for a single item. Enumeration returns active notifications and
    /// pending delete notifications together.
    /// </summary>
    [DoNotObfuscateType]
    public class RecipientCollection : IEnumerable<EventMessage>
    {
        private Project _parentProject;
        private INotificationBusinessObject _notifyItem;

        private BusinessObjectList<EventMessage> _notifications;
        private BusinessObjectList<EventMessage> _deleteNotifications;

        private bool _isCCRecipientList;

        public RecipientCollection(INotificationBusinessObject notifyItem) : this(notifyItem, false) { }

        public RecipientCollection(INotificationBusinessObject notifyItem, bool isCCRecipientList)
        {
            this._notifyItem = notifyItem;
            _isCCRecipientList = isCCRecipientList;
        }

        /// <summary>
        /// Determines whether notifications are required to be send for this list.
        /// </summary>
        /// <value><c>true</c> if this instance notify required; otherwise, <c>false</c>.</value>
        public bool NotifyRequired
        {
            // True if any active or deleted entry has a pending change.
            get { return (this.Notifications.Any(r => r.ChangeState != ChangeStates.None) || this.DeleteNotifications.Any(r => r.ChangeState != ChangeStates.None)); }
        }

        /// <summary>
        /// Indicates whether the list is a cc recipent list or not.
        /// </summary>
        /// <value><c>true</c> if this instance is cc recipent list; otherwise, <c>false</c>.</value>
        public bool IsCCRecipientList
        {
            get { return _isCCRecipientList; }
        }

        /// <summary>
        /// Get the notify item object.
        /// </summary>
        /// <value>The notify item.</value>
        public INotificationBusinessObject NotifyItem
        {
            get { return this._notifyItem; }
        }

        /// <summary>
        /// Set only by LoadAll. While it is null, adding or removing recipients does not touch the
        /// project relations.
        /// </summary>
        public Project ParentProject
        {
            get { return _parentProject; }
        }

        #region BusinessObjectList

        /// <summary>
        /// This list contains all notifications for the intended business object.
        /// </summary>
        /// <value>The notifications.</value>
        private BusinessObjectList<EventMessage> Notifications
        {
            get
            {
                if (this._notifications == null)
                {
                    this._notifications = new BusinessObjectList<EventMessage>();
                    // Hooked up only on first creation, so the rule of one entry per contact
                    // applies to every insert.
                    this._notifications.Inserting += (NotificationCollection_Inserting);
                }
                return this._notifications;
            }
        }

        /// <summary>
        /// This list contains all notifications for the intended business object, which shoul be deleted. So this list is used to send delete notifications for several objects. 
        /// The notify items are added automatially if somebody is remove from the notification list for an object.
        /// </summary>
        /// <value>The delete notifications.</value>
        private BusinessObjectList<EventMessage> DeleteNotifications
        {
            get
            {
                if (this._deleteNotifications == null)
                {
                    this._deleteNotifications = new BusinessObjectList<EventMessage>();
                }
                return this._deleteNotifications;
            }
        }


        #endregion

        /// <summary>
        /// Goes through the Inserting check, so contacts already present are skipped.
        /// </summary>
        public void AddRange(RecipientCollection items)
        {
            this.Notifications.AddRange(items.Notifications);
            this.DeleteNotifications.AddRange(items.DeleteNotifications);
        }

        /// <summary>
        /// Add an entry to notification list. 
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public EventMessage Add(Contact item)
        {
            return Add(item, ChangeStates.Added);
        }

        /// <summary>
        /// Add an entry to notification list. 
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public EventMessage Add(Contact item, ChangeStates state)
        {
            return Add(item, state, null);
        }

        /// <summary>
        /// Add an entry to notification list. 
        /// </summary>
        /// <param name="item">The contact.</param>
        /// <param name="state">The state.</param>
        /// <param name="changeArgs">The listener for changes.</param>
        /// <returns></returns>
        public EventMessage Add(Contact item, ChangeStates state, BusinessObjectPropertyValueChangedEventArgs changeArgs)
        {
            if (item == null)
            {
                return null;
            }

            // At most one notification per contact. Adding the same contact again only updates its
            // state and change list.
            var notification = this.Notifications.FirstOrDefault(e => e.ToContactId == item.ContactId);

            if (notification == null)
            {
                notification = new EventMessage(item);
                notification.SetObject(this.NotifyItem);
                notification.ChangeState = state;
                notification.IsCCRecipient = this.IsCCRecipientList;

                // Explicit set the associated project in case the current event does not relate to a project
                var project = this.ParentProject;
                // Without a loaded parent project, the project is looked up from the item itself.
                if (project == null && this.NotifyItem is BusinessObjectBase)
                {
                    project = (this.NotifyItem as BusinessObjectBase).FindParentProject();
                }
                notification.SetProject(project);

                this.Notifications.Add(notification);
            }
            else
            {
                notification.ChangeState = state;
            }

            //Change listener for creating the message from the changed business object
            if (changeArgs != null)
            {
                notification.ChangedValues.Add(new EventMessageChangeItem(changeArgs));
            }

            return notification;
        }

        /// <summary>
        /// Removing an entry fires Removed, which deletes the project relations and queues a delete
        /// notification for each relation that was not newly created.
        /// </summary>
        public void Remove(Contact contact)
        {
            var item = this.Notifications.FirstOrDefault(m => m.ToContactId == contact.ContactId);

            //Remove from notification
            if (item != null)
            {
                this.Notifications.Remove(item);
            }
        }

        public IEnumerable<EventMessage> Update(ChangeStates state)
        {
            return this.Update(state, null);
        }

        /// <summary>
        /// Update all recipients.
        /// </summary>
        /// <param name="state">the new state</param>
        /// <param name="changeArgs">The change args.</param>
        /// <returns></returns>
        public IEnumerable<EventMessage> Update(ChangeStates state, BusinessObjectPropertyValueChangedEventArgs changeArgs)
        {
            foreach (var notification in this.Notifications)
            {
                notification.ChangeState = state;

                //Change listener for creating the message from the changed business object
                if (changeArgs != null)
                {
                    notification.ChangedValues.Add(new EventMessageChangeItem(changeArgs));
                }
            }

            // Returns the live list, not a copy.
            return this.Notifications;
        }

        public void LoadAll(Project parentProject)
        {
            if (parentProject == null)
            {
                return;
            }

            this._parentProject = parentProject;

            try
            {
                // The handlers are detached so that clearing and reloading do not delete or create
                // project relations. The finally block attaches them again even if loading fails.
                // Removing a handler that was never attached does nothing, so the first call is
                // harmless.
                this.Notifications.Inserted -= (NotificationCollection_Inserted);
                this.Notifications.Removed -= (NotificationCollection_Removed);

                this.Notifications.Clear();

                var notifications = parentProject.NotificationObjectRelations.Where(n => n.ObjectId == this.NotifyItem.PrimaryKeyValue);
                foreach (var item in notifications)
                {
                    var contact = BusinessObjects.Caching.BusinessObjectCache.GetContactById(item.ContactId);
                    if (contact != null)
                    {
                        // Add never returns null here because the contact is non-null. Loaded
                        // entries start unchanged.
                        this.Add(contact as Contact, ChangeStates.None).GlobalAppointmentId = item.GlobalAppointmentId;
                    }
                }
            }
            finally
            {
                this.Notifications.Inserted += (NotificationCollection_Inserted);
                this.Notifications.Removed += (NotificationCollection_Removed);
            }
        }

        private void NotificationCollection_Inserting(Object sender, PrineNex.Common.Collections.Generics.ObserverListInsertEventArgs<EventMessage> e)
        {
            // Cancels null entries and duplicate contacts.
            if (e.Item == null || this.Notifications.Any(m => m.ToContactId == e.Item.ToContactId))
            {
                e.Cancel = true;
            }
        }

        private void NotificationCollection_Removed(Object sender, PrineNex.Common.Collections.Generics.ObserverListRemoveEventArgs<EventMessage> e)
        {
            if (this.ParentProject != null)
            {
                var relationsToRemove = this.ParentProject.NotificationObjectRelations.Where(r => r.ContactId == e.Item.ToContactId && r.ObjectId == this.NotifyItem.PrimaryKeyValue).ToList();
                foreach (var relation in relationsToRemove)
                {
                    if (!relation.IsCreated)
                    {
                        // Only relations that were already saved need a delete notification. A
                        // relation created in this session is simply dropped.
                        e.Item.ChangeState = ChangeStates.Modified;
                        this.DeleteNotifications.Add(e.Item);
                    }
                    this.ParentProject.NotificationObjectRelations.Remove(relation);
                }
            }
        }

        private void NotificationCollection_Inserted(Object sender, PrineNex.Common.Collections.Generics.ObserverListInsertEventArgs<EventMessage> e)
        {
            if (this.ParentProject != null)
            {
                //Check if is already in project relations
                if (this.ParentProject.NotificationObjectRelations.Any(r => r.ContactId == e.Item.ToContactId && r.ObjectId == this.NotifyItem.PrimaryKeyValue))
                {
                    return;
                }

                NotificationObjectRelation noteObject = new NotificationObjectRelation();
                noteObject.ObjectId = this.NotifyItem.PrimaryKeyValue;
                noteObject.ProjectId = this.ParentProject.ProjectId;
                noteObject.ContactId = e.Item.ToContactId;
                this.ParentProject.NotificationObjectRelations.Add(noteObject);

                // Newly inserted recipients with no state set are marked as ResourceAdded so they
                // get notified.
                if (e.Item.ChangeState == ChangeStates.None)
                {
                    e.Item.ChangeState = ChangeStates.ResourceAdded;
                }
            }
        }


        #region Generics

        public IEnumerator<EventMessage> GetEnumerator()
        {
            // Union removes duplicates by equality, so an entry in both lists appears only once.
            return this.Notifications.Union(this.DeleteNotifications).GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Notifications.Union(this.DeleteNotifications).GetEnumerator();
        }
        #endregion
    }
}
