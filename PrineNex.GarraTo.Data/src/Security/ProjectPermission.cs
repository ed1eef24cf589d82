using System;
using System.Security.Principal;

namespace PrineNex.GarraTo.Data.Security
{
  /// <summary>
  /// The rights of one user on one project: the user's own rights and the rights of the roles he
  /// holds in the project (see <see cref="ProjectPermissionBase"/>). A project locked by another
  /// user is blocked: then nothing in it may be modified, while reading stays as the rights say.
  /// Reading or modifying a part of the project (planning, budget, documents...) needs the right
  /// to read the project as well.
  /// </summary>
  [Serializable]
  public class ProjectPermission : ProjectPermissionBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectPermission"/> class.
    /// </summary>
    /// <param name="outlookSid">The sid of the user.</param>
    /// <param name="project">The project.</param>
    public ProjectPermission(SecurityIdentifier outlookSid, IPermissionObject project)
      : base(outlookSid, project)
    {
    }

    /// <summary>
    /// Gets whether the project is locked by another user.
    /// </summary>
    public bool IsBlocked
    {
      get { return InnerItem.IsLocked; }
    }

    public bool ProjectReadAllowed
    {
      get { return IsProjectReadAllowed(); }
    }

    public bool ProjectModifyAllowed
    {
      get { return !IsBlocked && IsProjectModifyAllowed(); }
    }

    public bool NoteAccessAllowed
    {
      get { return ProjectReadAllowed && IsNoteAccessAllowed(); }
    }

    public bool PlanningReadAllowed
    {
      get { return ProjectReadAllowed && IsPlanningAccessAllowed(); }
    }

    public bool PlanningModifyAllowed
    {
      get { return !IsBlocked && PlanningReadAllowed && IsPlanningModifyAllowed(); }
    }

    public bool WorkPackageReadAllowed
    {
      get { return ProjectReadAllowed && IsWorkPackageAccessAllowed(); }
    }

    public bool WorkPackageModifyAllowed
    {
      get { return !IsBlocked && WorkPackageReadAllowed && IsWorkPackageModifyAllowed(); }
    }

    /// <summary>
    /// Gets whether the actions of all users may be read.
    /// </summary>
    public bool ActionReadAllowed
    {
      get { return ProjectReadAllowed && IsActionAccessAllowed(); }
    }

    /// <summary>
    /// Gets whether the actions of all users may be modified.
    /// </summary>
    public bool ActionModifyAllowed
    {
      get { return !IsBlocked && ActionReadAllowed && IsActionModifyAllowed(); }
    }

    /// <summary>
    /// Gets whether the user's own actions may be read.
    /// </summary>
    public bool MyActionReadAllowed
    {
      get { return ProjectReadAllowed && (IsUserActionAccessAllowed() || IsActionAccessAllowed()); }
    }

    /// <summary>
    /// Gets whether the user's own actions may be modified.
    /// </summary>
    public bool MyActionModifyAllowed
    {
      get { return !IsBlocked && MyActionReadAllowed && (IsUserActionModifyAllowed() || IsActionModifyAllowed()); }
    }

    /// <summary>
    /// Gets whether actions may be recorded freely, without a work package.
    /// </summary>
    public bool FreeActionModifyAllowed
    {
      get { return !IsBlocked && MyActionReadAllowed && IsFreeActionModifyAllowed(); }
    }

    public bool MindMapReadAllowed
    {
      get { return ProjectReadAllowed && IsMindMapAccessAllowed(); }
    }

    public bool MindMapModifyAllowed
    {
      get { return !IsBlocked && MindMapReadAllowed && IsMindMapModifyAllowed(); }
    }

    public bool DocumentReadAllowed
    {
      get { return ProjectReadAllowed && IsDocumentAccessAllowed(); }
    }

    public bool DocumentModifyAllowed
    {
      get { return !IsBlocked && DocumentReadAllowed && IsDocumentModifyAllowed(); }
    }

    public bool BudgetReadAllowed
    {
      get { return ProjectReadAllowed && IsBudgetAccessAllowed(); }
    }

    public bool BudgetModifyAllowed
    {
      get { return !IsBlocked && BudgetReadAllowed && IsBudgetModifyAllowed(); }
    }

    public bool CheckListReadAllowed
    {
      get { return ProjectReadAllowed && IsCheckListAccessAllowed(); }
    }

    public bool CheckListModifyAllowed
    {
      get { return !IsBlocked && CheckListReadAllowed && IsCheckListModifyAllowed(); }
    }
  }
}
