/*
 * Keeps a project's typed contact lists (manager, employee, customer, partner, additional,
 * reviewer) in step with one list of ProjectContactRelation rows, and mirrors that list into the
 * data model. When a typed list raises an insert event, a handler adds a relation row to
 * ContactRelations. That list's Inserted handler then stamps the ProjectId, adds the row to
 * DataModel and clears the cached permission. Removal runs the same path in reverse, and trace
 * entries record each change. The file also loads the project from a stored-procedure result set,
 * deletes budgets, clones under permission checks and releases owned objects on Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraPrinting;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Web.Azure;
using PrineNex.Common.Windows.Outlook;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;
using PrineNex.GarraTo.Data.Utils;
using PrineNex.GarraTo.Data.Web.Clients;
using PrineNex.GarraTo.Data.Web.Models;

using PrineNex.GarraTo.Data.Web.Models.Azure;
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents an Project within the GarraTo database.
    /// </summary>
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        #region private methods

        private void DeleteBudgets()
        {
            // Both the queries and the deletes run while holding the DataModel lock, so other code
            // that locks the same model cannot interleave with them.
            lock (DataModel)
            {   
                // This cast assumes the model is a GarraToPMModel. Any other model gives null,
                // and the next line then throws a NullReferenceException.
                var interntalDataModel = DataModel as GarraToPMModel;
                // Nothing is executed here: budgetIds stays a deferred query for the BudgetId of
                // each budget of this project until ToList materializes it.
                var budgetIds = interntalDataModel.GetQueryable<Budget>().Where(budget => budget.ProjectId == ProjectId).Select(budget => budget.BudgetId);

                // Joins positions to their budgets on BudgetId and keeps only those whose budget
                // has this ProjectId, yielding the position ids; this query is also deferred until
                // its ToList call.
                var budgetPositionIds = interntalDataModel.GetQueryable<BudgetPosition>().Join(interntalDataModel.GetQueryable<Budget>(), position => position.BudgetId, budget => budget.BudgetId, (position, budget) => new { position, budget }).Where(budget => budget.budget.ProjectId == ProjectId).Select(budget => budget.position.BudgetPositionId);
                interntalDataModel.Delete<Budget>(budgetIds.ToList());
                interntalDataModel.Delete<BudgetPosition>(budgetPositionIds.ToList());
            }
        }

        private void RemoveDocumentsFromApi(IEnumerable<Document> documents)
        {
            // Chooses the deletion channel: inside an Azure role environment each file is deleted
            // through AzureAccount.Service; otherwise the document service API is used if enabled;
            // if neither holds, nothing is removed.
            if (RoleEnvironment.IsAvailable)
            {
                foreach (Document document in documents)
                {
                    AzureAccount.Service.DeleteFile(new WebDocument(document));
                }
            }
            else if (UseDocumentServiceApi)
            {
                foreach (Document document in documents)
                {
                    DocumentServiceClient.Current.DeleteAsync(document);
                }
            }
        }

        private BusinessObjectList<ProjectContactRelation> GetContactRelations(IEnumerable<ProjectContactRelation> queryable)
        {
            // Starts as an empty list, which is what a project still in creation mode gets back,
            // with the same handlers attached.
            var result = new BusinessObjectList<ProjectContactRelation>();

            // create observerlist only if project-object is not in creation mode!!
            if (!IsCreated)
            {
                queryable = queryable.OrderBy(r => r.OrdinalPosition);
                // Rows are ordered by OrdinalPosition before wrapping, so the list order follows
                // the stored positions; the project is passed as the list's owner.
                result = new BusinessObjectList<ProjectContactRelation>(queryable, this);
            }

            // Warm up the contact cache
            var contactIds = result.Select(wp => wp.ContactId);
            // Called only to load the related contacts into the cache ahead of later lookups; the
            // return value is discarded, and an empty relation list asks for no ids.
            BusinessObjectCache.GetContactsById(contactIds);

            // The handlers are attached only after the list is filled, so rows that came from the
            // result set are not added to the data model again; only later inserts and removals
            // reach it.
            result.Inserted += _contactRelations_Inserted;
            result.Removed += _contactRelations_Removed;

            return result;
        }

        /// <summary>
        /// Deletes the removed contact relation from the data model.
        /// </summary>
        private void _contactRelations_Removed(object sender, ObserverListRemoveEventArgs<ProjectContactRelation> e)
        {
            // Invalidate Permissions
            _permission = null;

            // The cached permission is cleared first because it may depend on the contact
            // relations; the next Permission access has to rebuild it.
            DataModel.Delete(e.Item);
        }

        /// <summary>
        /// Adds the inserted contact relation to the data model.
        /// </summary>
        private void _contactRelations_Inserted(object sender, ObserverListInsertEventArgs<ProjectContactRelation> e)
        {
            // Invalidate Permissions
            _permission = null;

            // ProjectId is stamped before the row is added so the new relation always points at
            // this project, whatever id it was created with.
            e.Item.ProjectId = ProjectId;
            DataModel.Add(e.Item);
        }

        private void ManagerContacts_Inserting(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            // The membership check by primary key keeps a contact from getting a second manager
            // relation; an item already in the list changes nothing and adds no trace.
            if (!ManagerContacts.Contains(e.Item.PrimaryKeyValue))
            {
                var con = new ProjectContactRelation(this) { ProjectId = ProjectId, ContactId = e.Item.PrimaryKeyValue, ContactType = (int)ProjectContactType.Manager, OrdinalPosition = e.Item.OrdinalPosition };
                // Adding to ContactRelations raises its Inserted handler, which puts the row into
                // the data model, so no separate Add call is needed here.
                ContactRelations.Add(con);

                // The subscription lets later OrdinalPosition changes on the contact flow into its
                // manager relation through SetOrdinalPosition.
                e.Item.PropertyValueChanged += ManagerContacts_PropertyValueChanged;

                AddContactTraceEntry(MANAGERCONTACSLABEL_PROPERTYNAME, e.Item);
            }
        }

        private void ManagerContacts_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Remove duplicate relations
            var relations = ContactRelations.FindAll(currentRelation => currentRelation.ContactId == e.Item.PrimaryKeyValue && currentRelation.ContactType == (int)ProjectContactType.Manager);
            foreach (var relation in relations)
            {
                // Each Remove raises the ContactRelations Removed handler, which deletes that row
                // from the data model.
                ContactRelations.Remove(relation);
            }

            RemoveContactTraceEntry(MANAGERCONTACSLABEL_PROPERTYNAME, e.Item);
        }

        private void RemoveContactTraceEntry(string propertyName, Contact contact)
        {
            // The property is looked up by name through reflection; the first matching trace for
            // this contact is removed, and when none matches nothing happens.
            var pInfo = GetType().GetProperty(propertyName);
            var projectTrace = Trace.Where(trace => trace.BusinessObjectId == contact.ContactId && trace.Equals(pInfo)).FirstOrDefault();

            if (projectTrace != null)
            {
                Trace.Remove(projectTrace);
            }
        }

        private void ManagerContacts_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Only OrdinalPosition changes are forwarded; every other property change on the
            // contact is ignored.
            if (e.PropertyName != "OrdinalPosition")
                return;

            var contact = sender as Contact;
            SetOrdinalPosition(contact, ProjectContactType.Manager);
        }

        private void EmployeeContacts_Inserting(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            // Same flow as the manager case, but with the Employee contact type and the employee
            // trace label.
            if (!EmployeeContacts.Contains(e.Item.PrimaryKeyValue))
            {
                var con = new ProjectContactRelation(this) { ProjectId = ProjectId, ContactId = e.Item.PrimaryKeyValue, ContactType = (int)ProjectContactType.Employee, OrdinalPosition = e.Item.OrdinalPosition };
                ContactRelations.Add(con);

                e.Item.PropertyValueChanged += EmployeeContacts_PropertyValueChanged;

                AddContactTraceEntry(EMPLOYEECONTACTSLABEL_PROPERTYNAME, e.Item);
            }
        }

        private void EmployeeContacts_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Remove duplicate relations
            var relations = ContactRelations.FindAll(currentRelation => currentRelation.ContactId == e.Item.PrimaryKeyValue && currentRelation.ContactType == (int)ProjectContactType.Employee);
            foreach (var relation in relations)
            {
                ContactRelations.Remove(relation);
            }

            RemoveContactTraceEntry(EMPLOYEECONTACTSLABEL_PROPERTYNAME, e.Item);
        }

        private void EmployeeContacts_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName != "OrdinalPosition")
                return;

            var contact = sender as Contact;
            SetOrdinalPosition(contact, ProjectContactType.Employee);
        }

        private void CustomerContacts_Inserting(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            // Same flow as the manager case, but with the Customer contact type and the customer
            // trace label.
            if (!CustomerContacts.Contains(e.Item.PrimaryKeyValue))
            {
                var con = new ProjectContactRelation(this) { ProjectId = ProjectId, ContactId = e.Item.PrimaryKeyValue, ContactType = (int)ProjectContactType.Customer, OrdinalPosition = e.Item.OrdinalPosition };
                ContactRelations.Add(con);

                e.Item.PropertyValueChanged += CustomerContacts_PropertyValueChanged;

                AddContactTraceEntry(CUSTOMERCONTACSLABEL_PROPERTYNAME, e.Item);
            }
        }

        private void CustomerContacts_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Remove duplicate relations
            var relations = ContactRelations.FindAll(currentRelation => currentRelation.ContactId == e.Item.PrimaryKeyValue && currentRelation.ContactType == (int)ProjectContactType.Customer);
            foreach (var relation in relations)
            {
                ContactRelations.Remove(relation);
            }

            RemoveContactTraceEntry(CUSTOMERCONTACSLABEL_PROPERTYNAME, e.Item);
        }

        private void CustomerContacts_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName != "OrdinalPosition")
                return;

            var contact = sender as Contact;
            SetOrdinalPosition(contact, ProjectContactType.Customer);
        }

        private void PartnerContacts_Inserting(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            // Unlike the other insert handlers, this one casts and null-checks the item and uses
            // ContactId rather than PrimaryKeyValue, both for the membership test and for the new
            // relation.
            var contact = (Contact)e.Item;
            if (contact != null && !PartnerContacts.Contains(contact.ContactId))
            {
                var con = new ProjectContactRelation(this) { ProjectId = ProjectId, ContactId = contact.ContactId, ContactType = (int)ProjectContactType.Partner, OrdinalPosition =  e.Item.OrdinalPosition };
                ContactRelations.Add(con);

                e.Item.PropertyValueChanged += PartnerContacts_PropertyValueChanged;

                AddContactTraceEntry(PARTNERCONTACSLABEL_PROPERTYNAME, e.Item);
            }
        }

        private void PartnerContacts_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Remove duplicate relations
            var relations = ContactRelations.FindAll(currentRelation => currentRelation.ContactId == e.Item.PrimaryKeyValue && currentRelation.ContactType == (int)ProjectContactType.Partner);
            foreach (var relation in relations)
            {
                ContactRelations.Remove(relation);
            }

            RemoveContactTraceEntry(PARTNERCONTACSLABEL_PROPERTYNAME, e.Item);
        }

        private void PartnerContacts_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName != "OrdinalPosition")
                return;

            var contact = sender as Contact;
            SetOrdinalPosition(contact, ProjectContactType.Partner);
        }



        private void ReviewerContacts_Inserting(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            // Reviewers are stored with the RequestReviewer contact type and traced under the
            // project reviewer label.
            if (!ReviewerContacts.Contains(e.Item.PrimaryKeyValue))
            {
                var con = new ProjectContactRelation(this) { ProjectId = ProjectId, ContactId = e.Item.PrimaryKeyValue, ContactType = (int)ProjectContactType.RequestReviewer, OrdinalPosition = e.Item.OrdinalPosition };
                ContactRelations.Add(con);
                e.Item.PropertyValueChanged += ReviewerContacts_PropertyValueChanged;

                AddContactTraceEntry(PROJECTREVIEWERCONTACTSLABEL_PROPERTYNAME, e.Item);
            }
        }

        private void AdditionalContacts_Inserting(object sender, ObserverListInsertEventArgs<Contact> e)
        {
            // Same flow as the manager case, but with the Additional contact type and the
            // additional trace label.
            if (!AdditionalContacts.Contains(e.Item.PrimaryKeyValue))
            {
                var con = new ProjectContactRelation(this) { ProjectId = ProjectId, ContactId = e.Item.PrimaryKeyValue, ContactType = (int)ProjectContactType.Additional, OrdinalPosition = e.Item.OrdinalPosition };
                ContactRelations.Add(con);
                e.Item.PropertyValueChanged += AdditionalContacts_PropertyValueChanged;

                AddContactTraceEntry(ADDITIONALCONTACSLABEL_PROPERTYNAME, e.Item);
            }
        }

        private void AdditionalContacts_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Remove duplicate relations
            var relations = ContactRelations.FindAll(currentRelation => currentRelation.ContactId == e.Item.PrimaryKeyValue && currentRelation.ContactType == (int)ProjectContactType.Additional);
            foreach (var relation in relations)
            {
                ContactRelations.Remove(relation);
            }

            RemoveContactTraceEntry(ADDITIONALCONTACSLABEL_PROPERTYNAME, e.Item);
        }

        private void ReviewerContacts_Removed(object sender, ObserverListRemoveEventArgs<Contact> e)
        {
            // Remove duplicate relations
            var relations = ContactRelations.FindAll(currentRelation => currentRelation.ContactId == e.Item.PrimaryKeyValue && currentRelation.ContactType == (int)ProjectContactType.RequestReviewer);
            foreach (var relation in relations)
            {
                ContactRelations.Remove(relation);
            }

            RemoveContactTraceEntry(PROJECTREVIEWERCONTACTSLABEL_PROPERTYNAME, e.Item);
        }

        private void AdditionalContacts_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName != "OrdinalPosition")
                return;

            var contact = sender as Contact;
            SetOrdinalPosition(contact, ProjectContactType.Additional);
        }

        private void ReviewerContacts_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName != "OrdinalPosition")
                return;

            var contact = sender as Contact;
            SetOrdinalPosition(contact, ProjectContactType.RequestReviewer);
        }

        private void AddContactTraceEntry(string propertyName, Contact contact)
        {
            // If a trace already exists for this property and contact, only its ChangedValue is
            // overwritten, so repeated inserts do not pile up entries.
            var trace = GetProjectTrace(propertyName, contact.ContactId);
            if (trace != null)
            {
                // Overwrite when a trace-item for the changed property already exists
                var value = GetType().GetProperty(propertyName).GetValue(this, null);
                // The current value of the named property is read through reflection; a null value
                // is stored as an empty string.
                trace.ChangedValue = value != null ? value.ToString() : string.Empty;
            }
            else
            {
                // With no trace yet, a general entry for the property is added, followed by a
                // sub-trace that captures the contact's DisplayName.
                AddTraceEntry(propertyName, contact);
                var displayNameInfo = contact.GetType().GetProperty("DisplayName", BusinessObjectBindingFlags.InstanceProperties);

                // The sub-trace is skipped when the contact type has no DisplayName instance
                // property; otherwise it is tagged with "Project" as the changed object and the
                // list property name as the field.
                if (displayNameInfo != null)
                {
                    var subTrace = new ProjectTrace(displayNameInfo, contact);
                    subTrace.ChangedObject = "Project";
                    subTrace.ChangedField = propertyName;

                    Trace.Add(subTrace);
                }
            }
        }

        private void SetOrdinalPosition(Contact contact, ProjectContactType type)
        {
            // Matches on both contact and type, so a contact that is both manager and customer
            // keeps separate positions; for example, moving the manager entry to 3 sets only the
            // Manager relation to 3. If no relation matches, nothing changes.
            var relation = ContactRelations.Find(currentRelation => currentRelation.ContactId == contact.PrimaryKeyValue && currentRelation.ContactType == (int)type);
            if (relation != null)
            {
                relation.OrdinalPosition = contact.OrdinalPosition;
            }
        }

        public Func<IDataModel, object[], IEnumerable> ExecuteFunc()
        {
            // Returns the stored-procedure delegate; p[0] must be the project Guid, and the cast
            // throws for anything else.
            return (m, p) =>
            {
                var interntalDataModel = m as GarraToPMModel;
                var projectId = (Guid)p[0];
                string internalToken = null;
                // The token is optional: a single parameter leaves it null, while a second
                // parameter must be a string.
                if (p.Length > 1)
                {
                    internalToken = (string)p[1];
                }

                return interntalDataModel.GetProject(projectId, internalToken);
            };
        }

        /// <summary>
        /// Use follow by external call to the method "BuildSynchronizedResult" to create dependent objects!!!!!
        /// </summary>
        /// <param name="resultSet"></param>
        public void LoadFromResultSet(IEnumerable resultSet)
        {
            // Each helper picks its own row type out of the mixed result set; the fields are
            // assigned only after all four lists are built.
            var customExpands = GetCustomExpands(resultSet.OfType<CustomExpand>());
            var categoryReleations = GetCategoryRelations(resultSet.OfType<ProjectCategoryRelation>());
            var contactRelations = GetContactRelations(resultSet.OfType<ProjectContactRelation>());
            var noteRelations = GetNoteRelations(resultSet.OfType<ProjectNoteRelation>());

            _customExpands = customExpands;
            _categoryReleations = categoryReleations;
            _contactRelations = contactRelations;
            _noteRelations = noteRelations;

            // For a loaded project with note access, the note list gets a live query on the model
            // filtered by ProjectId, in place of the rows from the result set.
            if (!IsCreated && Permission.NoteAccessAllowed)
                _noteRelations.EntityList = DataModel.GetQueryable<ProjectNoteRelation>().Where(relation => relation.ProjectId == ProjectId);

            // Check for duplicate keys
            _isNumberDuplicated = resultSet.OfType<Project>().Count() > 1;
            // Choose the first client
            _currentClient = resultSet.OfType<Client>().FirstOrDefault();
        }

        public void UpdateProject()
        {
            try
            {
                // Project has to be fully loaded to avoid data loss
                if (IsCreated || _isProjectUpdating)
                    return;

                _isProjectUpdating = true;

                DataModel.Refresh(NoteRelations);
            }
            finally
            {
                // The finally block clears the flag even when Refresh throws, so later calls are
                // not blocked.
                _isProjectUpdating = false;
            }
        }

        public Project Clone()
        {
            // Only this first gate shows a message box; the later gates return null without
            // telling the user.
            if (!GlobalPermission.IsProjectCreateOrRequestAllowed())
            {
                MessageBox.Show(ResourceManager.GetString("MSGBOX_CREATEPROJECT_PERMISSIONDENIED"), ResourceManager.GetString("GARRATO_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            if (Permission == null)
            {
                return null;
            }

            // Cloning requires read access to actions, budgets, documents, planning and mind maps;
            // lacking any one of the five returns null.
            if (!Permission.ActionReadAllowed || !Permission.BudgetReadAllowed || !Permission.DocumentReadAllowed || !Permission.PlanningReadAllowed || !Permission.MindMapReadAllowed)
            {
                return null;
            }

            return Copy<Project>();
        }

        public override void CopyHook<T>(T sourceObject)
        {
            // The base copy runs first; then the name gets the localized suffix, for example
            // "Alpha" becomes "Alpha (S)" with suffix text S.
            base.CopyHook(sourceObject);
            Name = String.Format("{0} ({1})", Name, ResourceManager.GetString("COPY_SUFFIX_TEXT"));

            // Relations are copied from the source cast as Project, which is null when the source
            // is of another type.
            CopyUtils.CopyProjectRelations(this, sourceObject as Project);
        }

        /// <summary>
        /// get the five observer lists belonging to the possible contact groups
        /// </summary>
        /// <returns>the observer list collection</returns>
        public BusinessObjectList<ContactGroup> GetContactGroups()
        {
            // Builds five groups in a fixed order (Manager, Employee, Partner, Customer,
            // Additional), each labeled from resources and wrapping the live typed list.
            var colProjectContacts = new BusinessObjectList<ContactGroup>();

            ContactGroup loContacts;

            // Manager
            loContacts = new ContactGroup(ResourceManager.GetString("CONTACT_GROUP_PROEJECT_MANAGER"), ManagerContacts);
            colProjectContacts.Add(loContacts);

            // Employee
            loContacts = new ContactGroup(ResourceManager.GetString("CONTACT_GROUP_PROEJECT_TEAM"), EmployeeContacts);
            colProjectContacts.Add(loContacts);

            // Partner
            loContacts = new ContactGroup(ResourceManager.GetString("CONTACT_GROUP_PROEJECT_PARTNER"), PartnerContacts);
            colProjectContacts.Add(loContacts);

            // Customer
            loContacts = new ContactGroup(ResourceManager.GetString("CONTACT_GROUP_PROEJECT_CUSTOMER"), CustomerContacts);
            colProjectContacts.Add(loContacts);

            // Additional
            loContacts = new ContactGroup(ResourceManager.GetString("CONTACT_GROUP_PROEJECT_ADDITIONAL"), AdditionalContacts);
            colProjectContacts.Add(loContacts);

            return colProjectContacts;
        }

        public ObserverList<IOutlookContact> GetContacts()
        {
            // Merges the lists in the order Manager, Employee, Customer, Partner, Additional,
            // skipping any ContactId already taken, so a contact that is both manager and customer
            // appears once, at its manager position.
            var allContacts = new BusinessObjectList<Contact>();

            foreach (var contact in ManagerContacts)
            {
                if (!allContacts.Contains(contact.ContactId))
                {
                    allContacts.Add(contact);
                }
            }

            foreach (var contact in EmployeeContacts)
            {
                if (!allContacts.Contains(contact.ContactId))
                {
                    allContacts.Add(contact);
                }
            }

            foreach (var contact in CustomerContacts)
            {
                if (!allContacts.Contains(contact.ContactId))
                {
                    allContacts.Add(contact);
                }
            }

            foreach (var contact in PartnerContacts)
            {
                if (!allContacts.Contains(contact.ContactId))
                {
                    allContacts.Add(contact);
                }
            }

            foreach (var contact in AdditionalContacts)
            {
                if (!allContacts.Contains(contact.ContactId))
                {
                    allContacts.Add(contact);
                }
            }

            // The contacts are copied one by one into a new list typed as IOutlookContact, which
            // is what callers receive.
            var result = new ObserverList<IOutlookContact>();
            foreach (var contact in allContacts)
            {
                result.Add(contact);
            }

            return result;
        }

        #endregion private methods

        #region IDisposable methods

        /// <summary>
        /// Releases all resource used by the <see cref="Project"/> object.
        /// </summary>
        public override void Dispose()
        {
            // Dispose EntityObjects
            if (_ganttModel != null)
            {
                // The Gantt model is disposed before base.Dispose, but its field is cleared only
                // at the end of the method.
                _ganttModel.Dispose();
            }

            base.Dispose();

            if (_initialProject != null)
            {
                // The initial project snapshot and the decrypted image stream are disposed and
                // then set to null, so a second Dispose call skips them.
                _initialProject.Dispose();
                _initialProject = null;
            }

            // Dispose Stream
            if (_decryptedImage != null)
            {
                _decryptedImage.Dispose();
                _decryptedImage = null;
            }

            // Invalidate members
            _mindMaps = null;
            // These fields are only dropped, not disposed, so the lists can be garbage-collected
            // and any later access finds null.
            _notificationList = null;
            _workPackages = null;
            _plannings = null;
            _ganttModel = null;
            _planningDependencies = null;
            _documentObjectRelations = null;
        }

        #endregion

        #region protected methods

        protected override void LockObject()
        {
            // Without modify permission, or when the project is recycled, the method returns
            // without locking; base.LockObject runs only when both checks pass.
            if (!Permission.ProjectModifyAllowed)
                return;

            if (IsRecycled == true)
                return;

            base.LockObject();
        }

        #endregion protected methods

        #region private methods

        private void _notificationObjectRelations_Removed(object sender, ObserverListRemoveEventArgs<NotificationObjectRelation> e)
        {
            // Notification relations are mirrored into the data model the same way as contact
            // relations, but without clearing the cached permission.
            DataModel.Delete(e.Item);
        }

        private void _notificationObjectRelations_Inserted(object sender, ObserverListInsertEventArgs<NotificationObjectRelation> e)
        {
            DataModel.Add(e.Item);
        }

        #endregion private methods

        // Properties
        internal bool BudgetsInitialized
        {
            get
            {
                // True only when budgets are loaded and the list is not empty; a null list or an
                // empty one both give false.
                return _budgets != null && _budgets.Count > 0;
            }
        }
    }
}
