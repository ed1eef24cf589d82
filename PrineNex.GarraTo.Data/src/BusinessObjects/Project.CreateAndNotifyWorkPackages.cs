/*
 * Extends Project with creation of work packages and with change notification to the recipients of
 * its existing work packages. CreateWorkPackage builds a PlanningReservation tied to this project,
 * fills it with defaults from the project, BusinessObjectCache and Group.GetDefaultGroup(), and
 * stamps its change and creation information. NotifyWorkPackages walks WorkPackages and passes the
 * change state to each package's Recipients, optionally skipping completed packages, then reports
 * the project's HasNotifications. The explicit interface members forward to the base class.
 */
using System;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects {
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, Gantt.IGanttModelBusinessObject {

        public enum FlagColor { none = 0, green, yellow, red }

        [NonSerialized]
        private static Guid PROJECTINCREMENT_BEGINNUMBER_ID = new Guid("a9c05296-e20c-44db-868f-acd30e173957");
        [NonSerialized]
        private static Guid PROJECTINCREMENT_DIGITNUMBER_ID = new Guid("aef84d7f-9570-493a-8820-98b1461aabe3");
        [NonSerialized]
        private static Guid PROJECTINCREMENT_PREFIX_ID = new Guid("a0d11342-f0a0-4fd1-9934-2ee13eeda18b");
        [NonSerialized]
        private static Guid PROJECTINCREMENT_SUFFIX_ID = new Guid("41f553d4-4559-4338-974c-34c7cc88e18a");
        [NonSerialized]
        private static Guid PROJECTREGEX_RULE_ID = new Guid("937796c7-6daa-44c7-90a0-2010d80ba448");
        [NonSerialized]
        private static Guid PROJECTREGEX_EXAMPLE_ID = new Guid("c4a083e5-6dbd-4d48-961d-a3cd97ac49de");

        public PlanningReservation CreateWorkPackage(string name) {
            // The new package starts with one working day of work, taken from the cache, and uses
            // the given name both as its name and as its budget description.
            var workPackage = new PlanningReservation(this) {
                ProjectId = ProjectId,
                WorkAmount = BusinessObjectCache.WorkingHoursPerDay,
                Name = name,
                BudgetDescription = name,
                GroupId = Group.GetDefaultGroup().GroupId
            };
            workPackage.SetChangeInformation();
            workPackage.SetCreatedInformation();
            return workPackage;
        }

        public bool NotifyWorkPackages(ChangeStates eventType) {
            // This overload passes true, so completed work packages are notified as well.
            return NotifyWorkPackages(eventType, true);
        }

        public bool NotifyWorkPackages(ChangeStates eventType, bool notifyCompleted) {
            foreach (var workPackage in WorkPackages) {
                // A package counts as completed when IsDone is true or its Planning reports
                // Progress 100; a null Planning alone never marks it completed. For example,
                // IsDone false with Progress 100 is skipped when notifyCompleted is false.
                if (!notifyCompleted && 
                    (workPackage.IsDone == true || 
                     (workPackage.Planning != null && workPackage.Planning.Progress == 100))) continue;
                workPackage.Recipients.Update(eventType);
            }
            // The result is read from the project after the loop and is not counted from the
            // packages updated here.
            return HasNotifications;
        }

        void IStoredProcedure.SetDataModel(IDataModel dataModel) {
            base.SetDataModel(dataModel);
        }
        //--- IPermissionObject ---//
        bool IPermissionObject.IsCreated {
            get { return base.IsCreated; }
        }
    }
}
