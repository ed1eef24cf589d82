using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Workflows;
using Xunit;

namespace GarraTo.Tests
{
    // TEMP: until the shared DatabaseFixture lands.
    public class StreamDatabase
    {
        public StreamDatabase()
        {
            GarraToPMModelConnection.SetInstance("Server=127.0.0.1;Port=3306;Database=wt_stream_t;User Id=garrato;Password=garrato", DBMSType.MYSQL);
            bool exists;
            using (var model = new GarraToPMModel())
                exists = model.Database.Exists();
            if (!exists)
                using (var model = new GarraToPMModel())
                    model.CreateDatabase();
        }
    }

    /// <summary>
    /// Workflow hooks, activity stream, notifications, reports and the database upgrade, run through
    /// the data library's own entry points on the test database.
    /// </summary>
    public class StreamReportsTests : IClassFixture<StreamDatabase>
    {
        class RecordingWorkflow : IIWorkflowBase
        {
            public readonly List<Tuple<BusinessObject, WorkflowEvent>> Events = new List<Tuple<BusinessObject, WorkflowEvent>>();
            public bool Throw;

            public void BeginFireWorkflowEvents(BusinessObject bo, WorkflowEvent workflowEvent)
            {
                Events.Add(Tuple.Create(bo, workflowEvent));
                if (Throw)
                    throw new InvalidOperationException("workflow failed");
            }

            public void FireWorkflowEvents(BusinessObject bo, WorkflowEvent workflowEvent)
            {
            }
        }

        [Fact]
        public void SavingFiresWorkflowEventsAndAFailingWorkflowStillSaves()
        {
            var workflow = new RecordingWorkflow();
            WorkflowHanlder.Register(workflow);
            try
            {
                var first = new Skill { Name = "Welding" };
                var second = new Skill { Name = "Drawing" };
                using (var model = new GarraToPMModel())
                {
                    model.Add(first);
                    model.Add(second);
                    model.SaveChanges();
                    first.Name = "Arc welding";
                    model.SaveChanges();
                    model.Delete(second);
                    model.SaveChanges();
                }
                Assert.Equal(new[] { WorkflowEvent.NewElement, WorkflowEvent.NewElement, WorkflowEvent.ChangeElement, WorkflowEvent.DeleteElement },
                    workflow.Events.Select(e => e.Item2).ToArray());
                Assert.Same(first, workflow.Events[2].Item1);
                Assert.Same(second, workflow.Events[3].Item1);

                // A workflow that throws does not stop the save: the row is written, then the error comes out.
                workflow.Throw = true;
                var third = new Skill { Name = "Painting" };
                using (var model = new GarraToPMModel())
                {
                    model.Add(third);
                    Assert.Throws<InvalidOperationException>(() => model.SaveChanges());
                }
                WorkflowHanlder.Register(null);
                using (var model = new GarraToPMModel())
                {
                    var names = model.GetQueryable<Skill>().Select(s => s.Name).ToList();
                    Assert.Contains("Arc welding", names);
                    Assert.Contains("Painting", names);
                    Assert.DoesNotContain("Drawing", names);
                }
                Assert.Equal(5, workflow.Events.Count);
            }
            finally
            {
                WorkflowHanlder.Register(null);
            }
        }
    }
}
