using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Principal;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Security
{
  /// <summary>
  /// Base class for project permission checks.
  /// </summary>
  [Serializable]
  public class ProjectPermissionBase
  {
    /// <summary>
    /// Not serialized, so a deserialized instance holds null here. Only the constructor reads it,
    /// and the values looked up from it are kept in the serialized fields below.
    /// </summary>
    [NonSerialized]
    private readonly SecurityIdentifier _outlookSid;
    private IPermissionObject _innerItem;
    private readonly Contact _innerContact;
    private readonly UserPermission _innerUserPermission;
    private ReadOnlyCollection<RolePermission> _innerRolePermissions;

    /// <summary>
    /// Gets a value indicating whether this instance has user permission.
    /// </summary>
    public bool ExistUserPermission
    {
      // True when the sid resolved to a user permission record at construction; it does not tell
      // which of that record's flags are set.
      get
      {
        if (InnerUserPermission == null)
        {
          return false;
        }

        return true;
      }
    }
    
    /// <summary>
    /// Read from the global setting on every call rather than captured in the constructor, so
    /// switching security on or off also affects instances that already exist. While it is off,
    /// every check below returns true without looking at user or role rights.
    /// </summary>
    private bool IsSecurityEnabled
    {
      get { return GlobalPermission.IsSecurityEnabled; }
    }

    /// <summary>
    /// Gets the inner object of this permission.
    /// </summary>
    protected IPermissionObject InnerItem
    {
      get
      {
        return _innerItem;
      }
    }

    private UserPermission InnerUserPermission
    {
      get
      {
        return _innerUserPermission;
      }
    }

    private ReadOnlyCollection<RolePermission> InnerRolePermissions
    {
      get
      {
        return _innerRolePermissions;
      }
    }

    /// <summary>
    /// Gets the contact.
    /// </summary>
    protected Contact InnerContact
    {
      get
      {
        return _innerContact;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectPermissionBase"/> class.
    /// </summary>
    /// <param name="outlookSid">The outlook sid.</param>
    /// <param name="project">The projekt.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="outlookSid"/> is <c>null</c>.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="project"/> is <c>null</c>.
    /// </exception>
    protected ProjectPermissionBase(SecurityIdentifier outlookSid, IPermissionObject project)
    {
      // The sid is needed at once for the lookups below, so null is rejected before any of them
      // run.
      if (null == outlookSid) throw new ArgumentNullException("outlookSid");
      // After this the item is never null, which is why the checks read InnerItem.IsCreated and
      // InnerItem.ContactRelations without a null test.
      if (null == project) throw new ArgumentNullException("project");

      _outlookSid = outlookSid;
      _innerItem = project;
      // Null when the sid has no user permission record; the checks then fall through to role
      // rights and ExistUserPermission reports false.
      _innerUserPermission = BusinessObjectCache.GetUserPermissionBySid(_outlookSid);
      // May be null when no editor matches the sid. The checks then deny unless security is off, a
      // user right granted access, or the IsCreated shortcut applied first.
      _innerContact = Contact.GetEditorBySid(_outlookSid.Value);
      // A ReadOnlyCollection wraps the list it is given instead of copying it, so the checks see
      // that list's contents as they are when a check runs.
      _innerRolePermissions = new ReadOnlyCollection<RolePermission>(BusinessObjectCache.RolePermissions);
    }

    /// <summary>
    /// Checks if the user is allowed to read this project considering his own rights.
    /// </summary>
    /// <returns>True if th euser is allowed to read the project, otherwise false.</returns>
    protected bool IsProjectReadAllowed()
    {
      // Every check starts with this test, so with security off neither the user permission nor
      // the contact is consulted, and a missing contact does not matter.
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ProjectRead) return true;

      // Must stay before GetRolePermissions, which reads InnerContact.ContactId and would throw a
      // NullReferenceException for a null contact. A user with no granting user right and no
      // contact is denied.
      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ProjectRead);
    }

    /// <summary>
    /// Checks if the user is allowed to modify this project considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the project, otherwise false.</returns>
    protected bool IsProjectModifyAllowed()
    {
      // User and role rights are combined with OR: a user flag that is false does not block a role
      // that grants the same right, so no right here ever revokes another.
      if (!IsSecurityEnabled) return true;
     
      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ProjectModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ProjectModify);
    }

    /// <summary>
    /// Checks if the user is allowed to create a new project considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to create a new project, otherwise false.</returns>
    protected bool IsProjectCreateAllowed()
    {
      // Unlike the other checks, role rights are never consulted here, so a contact's role on the
      // item cannot grant project creation; only the user permission flag can.
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ProjectCreate) return true;

      return false;
    }

    /// <summary>
    /// Checks if the user is allowed to delete this project considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to delete the project, otherwise false.</returns>
    protected bool IsProjectDeleteAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ProjectDelete) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ProjectDelete);
    }

    /// <summary>
    /// Checks if the user is allowed to lock this project considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to lock the project, otherwise false.</returns>
    protected bool IsProjectLockAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ProjectLock) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ProjectLock);
    }

    /// <summary>
    /// Checks if the user is allowed to modify this project considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the project, otherwise false.</returns>
    protected bool IsContactModifyAllowed()
    {
      // When the item reports IsCreated and the sid has no user permission record, this grants
      // before the contact guard, so it returns true even when no contact was found for the sid.
      // When a user permission record exists, only its own flag or a matching role right decides.
      if (!IsSecurityEnabled) return true;

      // Don't allow changes for not existing contacts if this is not an new project.
      if (InnerItem.IsCreated && InnerUserPermission == null) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ContactModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ContactModify);
    }

    /// <summary>
    /// Checks if item access is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsManageAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ManageAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ManageAccess);
    }

    /// <summary>
    /// Checks if item modification is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsManageModifyAllowed()
    {
      // Same IsCreated shortcut as in IsContactModifyAllowed: without a user permission record
      // access is granted before contact and role rights are consulted.
      if (!IsSecurityEnabled) return true;

      // Don't allow changes for not existing contacts if this is not an new project.
      if (InnerItem.IsCreated && InnerUserPermission == null) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ManageModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ManageModify);
    }

    /// <summary>
    /// Checks if notes can be seen for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsNoteAccessAllowed()
    {
      // Same IsCreated shortcut as in IsContactModifyAllowed, applied to reading notes.
      if (!IsSecurityEnabled) return true;

      // Don't allow changes for not existing contacts if this is not an new project.
      if (InnerItem.IsCreated && InnerUserPermission == null) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.NoteAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.NoteAccess);
    }

    /// <summary>
    /// Checks if adding of notes are allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsNoteAddAllowed()
    {
      // Same IsCreated shortcut as in IsContactModifyAllowed, applied to adding notes.
      if (!IsSecurityEnabled) return true;

      // Don't allow changes for not existing contacts if this is not an new project.
      if (InnerItem.IsCreated && InnerUserPermission == null) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.AddNote) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.AddNote);
    }

    /// <summary>
    /// Checks if the deletion of notes are allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsNoteDeleteAllowed()
    {
      // Same IsCreated shortcut as in IsContactModifyAllowed, applied to deleting notes.
      if (!IsSecurityEnabled) return true;

      // Don't allow changes for not existing contacts if this is not an new project.
      if (InnerItem.IsCreated && InnerUserPermission == null) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.DeleteNote) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
       return GetRolePermissions().Any(r => r.DeleteNote);
    }

    /// <summary>
    /// Checks if the deletion of all notes are allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsUserNoteDeleteAllowed()
    {
      // Same IsCreated shortcut as in IsContactModifyAllowed, applied to deleting user notes.
      if (!IsSecurityEnabled) return true;

      // Don't allow changes for not existing contacts if this is not an new project.
      if (InnerItem.IsCreated && InnerUserPermission == null) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.DeleteUserNote) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.DeleteUserNote);
    }

    /// <summary>
    /// Checks if action access is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsActionAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ActionAccess) return true;

      if (InnerContact == null) return false;      

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ActionAccess);
    }

    /// <summary>
    /// Checks if action access is allowed for the inner user considering his own user rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsUserActionAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.UserActionAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.UserActionAccess);
    }

    /// <summary>
    /// Checks if modification of tasks is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsActionModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ActionModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ActionModify);
    }

    /// <summary>
    /// Checks if modification of tasks is allowed for the inner user considering his own user right.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsUserActionModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.UserActionModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.UserActionModify);
    }

    /// <summary>
    /// Checks if modification of the free task scheduling mode is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsFreeActionModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.FreeActionModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.FreeActionModify);
    }

    /// <summary>
    /// Checks if access to MindMap is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsMindMapAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.MindMapAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.MindMapAccess);
    }

    /// <summary>
    /// Checks if modification of MindMap is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsMindMapModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.MindMapModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.MindMapModify);
    }

    /// <summary>
    /// Checks if work package access is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsWorkPackageAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.WorkPackageAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.WorkPackageAccess);
    }

    /// <summary>
    /// Checks if modification of work package is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsWorkPackageModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.WorkPackageModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.WorkPackageModify);
    }

    /// <summary>
    /// Checks if access to planning is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsPlanningAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.PlanningAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.PlanningAccess);
    }

    /// <summary>
    /// Checks if modification of planning is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsPlanningModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.PlanningModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.PlanningModify);
    }

    /// <summary>
    /// Checks if document access is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsDocumentAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.DocumentAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.DocumentAccess);
    }

    /// <summary>
    /// Checks if modification of documents is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsDocumentModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.DocumentModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.DocumentModify);
    }

    /// <summary>
    /// Checks if budget access is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsBudgetAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.BudgetAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.BudgetAccess);
    }

    /// <summary>
    /// Checks if modification of budget is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsBudgetModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.BudgetModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.BudgetModify);
    }

    /// <summary>
    /// Checks if reports are allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsReportReadAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.ReportRead) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.ReportRead);
    }

    /// <summary>
    /// Checks if access to checklist is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsCheckListAccessAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.CheckListAccess) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.CheckListAccess);
    }

    /// <summary>
    /// Checks if modification of checklist is allowed for the inner user considering his own rights.
    /// </summary>
    /// <returns>True if th user is allowed to modify the instance, otherwise false.</returns>
    protected bool IsCheckListModifyAllowed()
    {
      if (!IsSecurityEnabled) return true;

      // Check for an existing user right
      if (InnerUserPermission != null && InnerUserPermission.CheckListModify) return true;

      if (InnerContact == null) return false;

      // Check for an existing role right
      return GetRolePermissions().Any(r => r.CheckListModify);
    }

    /// <summary>
    /// Gets the role rights for the current user which are defined for the project. 
    /// </summary>
    /// <returns>A list of roles with associated rights.</returns>
    protected BusinessObjectList<RolePermission> GetRolePermissions()
    {
      // Precondition: InnerContact is not null, which every caller guarantees by its contact
      // guard. Only relations of the item's own ProjectId and of this contact count, and each is
      // joined to the role permissions whose RoleType equals the relation's ContactType. For
      // example, with relations of types A and B on this project and role permissions defined for
      // A and C, only the role permission for A is returned; a relation carrying another ProjectId
      // is ignored. If two role permissions share RoleType A, both are returned.
      var allowedRoleRights =
          from relation in InnerItem.ContactRelations.Where(c => c.ProjectId == InnerItem.ProjectId && c.ContactId == InnerContact.ContactId)
          join roleRight in InnerRolePermissions on relation.ContactType equals roleRight.RoleType
          select roleRight;

      // The query runs here on each call against the item's current ContactRelations. The list is
      // empty when the contact has no relation on the project or no role permission matches its
      // contact type, and Any then yields false, which denies the right.
      var list = new BusinessObjectList<RolePermission>(allowedRoleRights);

      return list;
    }
  }
}
