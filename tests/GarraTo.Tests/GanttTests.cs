using System;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Gantt;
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
        static DateTime Day(int day, int hour) => new DateTime(2027, 3, day, hour, 0, 0);

        [Fact]
        public void ConstraintsAndCalendarGiveTheDatesUndoAndBackwardScheduling()
        {
            using (var model = new GarraToPMModel())
            {
                if (Contact.CurrentContact == null)
                    Contact.SetCurrentContact(new Contact { Name = "Planner", Sid = "S-1-5-21-1-1-1-1001" });
                // Wednesday 3 March is a day off of the standard calendar.
                Calendar.GetDefaultCalendar().NonWorkingTimes.Add(new WorkingTimeDayOff { Name = "Day off", StartTime = Day(3, 0), EndTime = Day(4, 0) });

                var project = new Project { Name = "Gantt", StartDate = Day(1, 0) }; // Monday
                model.Add(project);
                var gantt = project.GanttModel;

                var design = project.CreatePlanning(false, "Design");
                design.Duration = TimeSpan.FromHours(16);
                var build = project.CreatePlanning(false, "Build");
                build.Duration = TimeSpan.FromHours(16);
                var review = project.CreatePlanning(true, "Review");
                project.Plannings.Add(design);
                project.Plannings.Add(build);
                project.Plannings.Add(review);
                foreach (var planning in new[] { design, build, review })
                    gantt.Add(planning);
                gantt.NewConstraint((SchedulingPlanning)design, (SchedulingPlanning)build, ConstraintType.FinishToStart);
                gantt.NewConstraint((SchedulingPlanning)build, (SchedulingPlanning)review, ConstraintType.FinishToStart);

                Assert.Equal(Day(1, 8), design.StartTime);
                Assert.Equal(Day(2, 16), design.EndTime);
                // Wednesday is off, Saturday and Sunday are not working days.
                Assert.Equal(Day(4, 8), build.StartTime);
                Assert.Equal(Day(5, 16), build.EndTime);
                Assert.Equal(Day(5, 16), review.StartTime);

                design.Duration = TimeSpan.FromHours(24);
                Assert.Equal(Day(4, 16), design.EndTime);
                Assert.Equal(Day(8, 16), build.EndTime);
                gantt.Undo();
                Assert.Equal(TimeSpan.FromHours(16), design.Duration);
                Assert.Equal(Day(5, 16), build.EndTime);

                // Backward: everything ends as late as the project's end allows.
                gantt.BackwardScheduling = true;
                Assert.Equal(gantt.EndDate, review.EndTime);
                Assert.Equal(review.StartTime, build.EndTime);
                Assert.Equal(TimeSpan.FromHours(16), build.Duration);
            }
        }
    }
}
