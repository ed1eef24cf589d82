/*
 * Runs two scheduling checks against the database model. The first chains three plannings
 * finish-to-start on the standard calendar, with one extra day off, and checks the computed dates.
 * It then checks how a duration change moves the chain and how Undo restores it, that the done
 * date follows progress, and that backward scheduling ties the chain to the project's end. The
 * second binds work packages to SchedulingResourceModel and checks per-contact load, team and
 * division averages, and the overbooking flag. Both tests rely on the static current contact.
 */
using System;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Gantt;
using SchedulingReservation = PrineNex.GarraTo.Data.Gantt.SchedulingReservation;
using SchedulingResource = PrineNex.GarraTo.Data.Gantt.SchedulingResource;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// A project's planning scheduled through the SchedulingGanttModel that Project.GanttModel
    /// creates, on the database's standard calendar (Monday to Friday, 8:00 to 16:00).
    /// </summary>
    [Collection("Database")]
    public class GanttTests
    {
        /// <summary>
        /// Builds a timestamp on day number day of the test month at the given hour. Day(1, ...) is
        /// the Monday the project starts on, so each later day number is a weekday offset from it.
        /// </summary>
        static DateTime Day(int day, int hour) => new DateTime(2027, 3, day, hour, 0, 0);

        [Fact]
        public void ConstraintsAndCalendarGiveTheDatesUndoAndBackwardScheduling()
        {
            using (var model = new GarraToPMModel())
            {
                // The current contact is static and may already have been set by another test in
                // the collection, so one is created only when none is present.
                if (Contact.CurrentContact == null)
                    Contact.SetCurrentContact(new Contact { Name = "Planner", Sid = "S-1-5-21-1-1-1-1001" });
                // Wednesday 3 March is a day off of the standard calendar.
                Calendar.GetDefaultCalendar().NonWorkingTimes.Add(new WorkingTimeDayOff { Name = "Day off", StartTime = Day(3, 0), EndTime = Day(4, 0) });

                // The project starts at midnight, but the first task is expected at Day(1, 8), so
                // scheduling moves the start to the calendar's first working hour.
                var project = new Project { Name = "Gantt", StartDate = Day(1, 0) }; // Monday
                model.Add(project);
                // Plannings are added to this model one by one below, and constraints can only
                // join plannings it already holds.
                var gantt = project.GanttModel;

                var design = project.CreatePlanning(false, "Design");
                design.Duration = TimeSpan.FromHours(16);
                var build = project.CreatePlanning(false, "Build");
                build.Duration = TimeSpan.FromHours(16);
                // Review gets no duration, and the asserts expect it to start exactly where Build
                // ends.
                var review = project.CreatePlanning(true, "Review");
                project.Plannings.Add(design);
                project.Plannings.Add(build);
                project.Plannings.Add(review);
                foreach (var planning in new[] { design, build, review })
                    gantt.Add(planning);
                // Each planning is cast to SchedulingPlanning for the constraint, so
                // CreatePlanning must return that type or the cast throws.
                gantt.NewConstraint((SchedulingPlanning)design, (SchedulingPlanning)build, ConstraintType.FinishToStart);
                gantt.NewConstraint((SchedulingPlanning)build, (SchedulingPlanning)review, ConstraintType.FinishToStart);

                Assert.Equal(Day(1, 8), design.StartTime);
                // 16 hours from Monday 8:00 fill Monday (8 h) and Tuesday (8 h), so Design ends on
                // Tuesday at 16:00.
                Assert.Equal(Day(2, 16), design.EndTime);
                // Wednesday is off, Saturday and Sunday are not working days.
                Assert.Equal(Day(4, 8), build.StartTime);
                // Build's 16 hours start on Thursday, because Wednesday is the added day off, and
                // they fill Thursday and Friday.
                Assert.Equal(Day(5, 16), build.EndTime);
                Assert.Equal(Day(5, 16), review.StartTime);

                design.Duration = TimeSpan.FromHours(24);
                // With 24 hours, Design takes Monday, Tuesday and Thursday (Wednesday is skipped)
                // and ends on Thursday at 16:00.
                Assert.Equal(Day(4, 16), design.EndTime);
                // Build then starts on Friday at 8:00. It works 8 h that day, skips Saturday and
                // Sunday, and finishes its second 8 h on Monday day 8 at 16:00.
                Assert.Equal(Day(8, 16), build.EndTime);
                // Undo reverts the last change, which is the 24-hour duration. The asserts below
                // show the dependent end date is recomputed too.
                gantt.Undo();
                Assert.Equal(TimeSpan.FromHours(16), design.Duration);
                Assert.Equal(Day(5, 16), build.EndTime);

                // Done date follows progress; clearing the progress clears it.
                design.Progress = 100;
                Assert.NotNull(design.DoneDate);
                // Setting progress to null, rather than to 0, is the case that must clear the done
                // date.
                design.Progress = null;
                Assert.Null(design.DoneDate);

                // Backward: everything ends as late as the project's end allows.
                gantt.BackwardScheduling = true;
                // After the switch, Review is placed so that it ends on the model's end date, and
                // Build must end where Review starts. Durations are kept, so Build still spans 16
                // hours.
                Assert.Equal(gantt.EndDate, review.EndTime);
                Assert.Equal(review.StartTime, build.EndTime);
                Assert.Equal(TimeSpan.FromHours(16), build.Duration);
            }
        }

        [Fact]
        public void ResourceLoadSumsOverlapsAveragesTheTeamAndFlagsOverbooking()
        {
            // Fixed dates let the expected percentages below be worked out by hand from the
            // calendar.
            using (var model = new GarraToPMModel())
            {
                // The application key is set to the client before any contact is created. The last
                // test in this document sets the same key so that UserDefaultManager.Instance is
                // not null.
                PrineNex.Common.AppConfig.Application = PrineNex.Common.AppKeys.GarraToClient;
                // The oldest contact in the database acts as the current contact. First throws if
                // the table is empty.
                Contact.SetCurrentContact(model.GetQueryable<Contact>().OrderBy(c => c.CreatedDate).First());
                var anna = Contact.NewDefault("anna@crew.example.org", AddressBook.GLOBALADDRESSBOOKID);
                var ben = Contact.NewDefault("ben@crew.example.org", AddressBook.GLOBALADDRESSBOOKID);
                var team = new Team { Name = "Site crew" };
                model.Add(anna);
                model.Add(ben);
                model.Add(team);
                team.Members.Add(anna);
                team.Members.Add(ben);
                var project = new Project { Name = "Site", StartDate = Day(1, 0) };
                model.Add(project);
                var planning = project.CreatePlanning(false, "Build");
                project.Plannings.Add(planning);
                // 6 h in 12 working hours, 6 h in 6, 4 h in 8: 50 %, 100 %, 50 %.
                foreach (var w in new[] { Tuple.Create(anna, 6.0, Day(1, 8), Day(2, 12)), Tuple.Create(anna, 6.0, Day(1, 8), Day(1, 14)), Tuple.Create(ben, 4.0, Day(1, 8), Day(1, 16)) })
                {
                    // Each tuple is (contact, hours of work, start, end). The load is the work
                    // divided by the working hours between start and end.
                    var package = project.CreateWorkPackage("Work");
                    package.Resource = w.Item1;
                    package.WorkAmount = w.Item2;
                    package.StartDateTime = w.Item3;
                    package.EndDateTime = w.Item4;
                    planning.WorkPackages.Add(package);
                }
                // The resource model reads saved data, so the packages must be written before
                // DataBind.
                model.SaveChanges();

                var load = new SchedulingResourceModel();
                // Only a team is bound here, so the model's single top-level resource is the crew,
                // with one child row per member.
                load.DataBind(new BusinessObjectList<Team> { team }, new BusinessObjectList<Division>(), new BusinessObjectList<Planning> { planning });
                var crew = load.Resources.OfType<SchedulingResource>().Single();
                var annaRow = crew.ChildResources.OfType<SchedulingResource>().Single(r => r.ResourceId == anna.ContactId);
                // Units are read in reservation order, and each reservation covers one span over
                // which the load stays the same.
                Func<SchedulingResource, float[]> units = row => row.Reservations.OfType<SchedulingReservation>().Select(r => r.Units).ToArray();
                // From Monday 8:00 to 14:00 both packages of this contact overlap, giving 0.5 +
                // 1.0 = 1.5. From 14:00 to Tuesday 12:00 only the first package is left, at 0.5.
                Assert.Equal(new[] { 1.5f, 0.5f }, units(annaRow));
                // The crew averages its two contacts: (150 + 50) / 2, (50 + 50) / 2, 50 / 2.
                Assert.Equal(new[] { 1f, 0.5f, 0.25f }, units(crew));
                // Info holds the enum value as a number string. This contact's row goes over 1.0,
                // so it is flagged.
                Assert.Equal(((int)SchedulingResourceModel.ResourceInfoType.Waring).ToString(), annaRow.Info);
                // The crew's highest average is exactly 1, and its Info must differ from the
                // flagged row.
                Assert.NotEqual(annaRow.Info, crew.Info);

                // A division over a sub-division of the two: the sub-division's average stands for both.
                var works = new Division { DisplayName = "Works" };
                var assembly = new Division { DisplayName = "Assembly" };
                model.Add(works);
                model.Add(assembly);
                works.ChildDivisions.Add(assembly);
                assembly.Resources.Add(anna);
                assembly.Resources.Add(ben);
                var divisions = new SchedulingResourceModel();
                divisions.DataBind(new BusinessObjectList<Team>(), new BusinessObjectList<Division> { works }, new BusinessObjectList<Planning> { planning });
                // Only the division list is bound here. Its single top-level row expects the same
                // three averages as the team, because the sub-division holds the same two
                // contacts.
                Assert.Equal(new[] { 1f, 0.5f, 0.25f }, units(divisions.Resources.OfType<SchedulingResource>().Single()));
            }
        }
    }
}
