/*
 * Runs database-backed checks through the data library's own entry points. A recording workflow
 * hook shows which events each save fires, and that a throwing hook still lets the row be written.
 * Chat, project-note and work-package messages are saved and read back from the recipient's unread
 * stream. The tests also check the senders' own copies, the recap link built for each message
 * type, and read-state lookups. Each test restores the static state it changes, either the
 * registered workflow or the current contact, in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Utils;
using PrineNex.GarraTo.Data.Workflows;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// Workflow hooks, activity stream, notifications, reports and the database upgrade, run through
    /// the data library's own entry points on the test database.
    /// </summary>
    [Collection("Database")]
    public class StreamReportsTests
    {
        /// <summary>
        /// Records every event passed to BeginFireWorkflowEvents and can be set to throw.
        /// FireWorkflowEvents does nothing, and the test only counts the Begin calls.
        /// </summary>
        class RecordingWorkflow : IIWorkflowBase
        {
            public readonly List<Tuple<BusinessObject, WorkflowEvent>> Events = new List<Tuple<BusinessObject, WorkflowEvent>>();
            public bool Throw;

            public void BeginFireWorkflowEvents(BusinessObject bo, WorkflowEvent workflowEvent)
            {
                Events.Add(Tuple.Create(bo, workflowEvent));
                // The event is recorded before the throw, so a failing call still counts toward
                // the total.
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
            // The handler registration is static and shared, so finally below clears it for the
            // other tests.
            WorkflowHanlder.Register(workflow);
            try
            {
                var first = new Skill { Name = "Welding" };
                var second = new Skill { Name = "Drawing" };
                using (var model = new GarraToPMModel())
                {
                    model.Add(first);
                    model.Add(second);
                    // Both skills are added before one save, so they give two NewElement events in
                    // the order they were added.
                    model.SaveChanges();
                    first.Name = "Arc welding";
                    model.SaveChanges();
                    model.Delete(second);
                    model.SaveChanges();
                }
                // One event is expected per changed object on each save: two creates, one rename
                // and one delete.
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
                    // The throw comes out of SaveChanges, yet the read below still finds Painting,
                    // so the row was written first.
                    Assert.Throws<InvalidOperationException>(() => model.SaveChanges());
                }
                // The hook is cleared before the check so that reading back fires nothing more
                // into the list.
                WorkflowHanlder.Register(null);
                using (var model = new GarraToPMModel())
                {
                    var names = model.GetQueryable<Skill>().Select(s => s.Name).ToList();
                    Assert.Contains("Arc welding", names);
                    Assert.Contains("Painting", names);
                    Assert.DoesNotContain("Drawing", names);
                }
                // Four events from the first model plus the recorded Painting event.
                Assert.Equal(5, workflow.Events.Count);
            }
            finally
            {
                WorkflowHanlder.Register(null);
            }
        }

        [Fact]
        public void ChatAndNoteMessagesLandInTheStreamAndRecapLinks()
        {
            // Each contact gets a new Guid as its Sid so that reruns do not clash on existing
            // rows.
            var sender = new Contact { Name = "Anna Sender", Sid = Guid.NewGuid().ToString() };
            var receiver = new Contact { Name = "Ben Receiver", Sid = Guid.NewGuid().ToString() };
            var project = new Project { Name = "Stream" };
            using (var model = new GarraToPMModel())
            {
                model.Add(sender);
                model.Add(receiver);
                model.Add(project);
                model.SaveChanges();
            }
            var previous = Contact.CurrentContact;
            Contact.SetCurrentContact(sender);
            try
            {
                // Returns two messages, one owned by the receiver and one owned by the sender.
                // Only the sender's copy comes back already read.
                var chat = EventMessage.CreateChatMessages("Hello Ben", receiver.ContactId);
                var note = EventMessage.CreateProjectNoteAddedMessages("Kick-off done", project.ProjectId, project.Name, receiver.ContactId);
                using (var model = new GarraToPMModel())
                {
                    model.Add(chat[0]);
                    model.Add(chat[1]);
                    model.Add(note);
                    model.SaveChanges();
                }
                using (var model = new GarraToPMModel())
                {
                    // Sorting by text fixes the order: "Hello Ben" comes before "Kick-off done",
                    // so unread[0] is the chat and unread[1] is the note.
                    var unread = model.GetQueryable<EventMessage>().Where(m => m.OwnedByContactId == receiver.ContactId && m.ReadDateTime == null)
                        .OrderBy(m => m.Message).ToList();
                    Assert.Equal(new[] { "Hello Ben", "Kick-off done" }, unread.Select(m => m.Message).ToArray());
                    Assert.All(unread, m => Assert.Equal(sender.ContactId, m.FromContactId));
                    // Single also proves that the sender owns exactly one of these messages, its
                    // copy of the chat.
                    var own = model.GetQueryable<EventMessage>().Single(m => m.OwnedByContactId == sender.ContactId);
                    Assert.NotNull(own.ReadDateTime);

                    var noteRecap = new RecapEventMessage(unread[1], new EventMessageChangeItem[0], sender.Name, null, null, null, sender.ContactId, null);
                    // A project-note recap links to the project's management page, while a chat
                    // recap links to the sender's workplace.
                    Assert.EndsWith("/#/" + project.ProjectId + "/management", noteRecap.ObjectLinkUrl);
                    Assert.Equal("Kick-off done", noteRecap.EventMessage.Message);
                    var chatRecap = new RecapEventMessage(unread[0], new EventMessageChangeItem[0], sender.Name, null, null, null, sender.ContactId, null);
                    Assert.EndsWith("/#/workplace?cid=" + sender.ContactId, chatRecap.ObjectLinkUrl);
                    // A null list of change items is refused, while an empty array is accepted.
                    Assert.Throws<ArgumentNullException>(() => new RecapEventMessage(unread[0], null, sender.Name, null, null, null, sender.ContactId, null));
                }

                // The read state of a note resolves to its project's id, and the read state of a
                // project uses the project's own id.
                var readState = ReadObject.GetReadState(new ProjectNote(project));
                Assert.Equal(project.ProjectId, readState.ProjectId);
                Assert.Equal(project.ProjectId, ReadObject.GetReadState(project).ObjectId);
            }
            finally
            {
                // The current contact is put back even if an assert fails.
                Contact.SetCurrentContact(previous);
            }
        }

        [Fact]
        public void WorkPackageNotesAndDelegationsReachTheReceiver()
        {
            // Each user gets its own password and address, and the sender becomes the current
            // contact for the messages below.
            var sender = Contact.CreateUser("carl@example.org", "Pw8");
            var receiver = Contact.CreateUser("dora@example.org", "Pw9");
            var project = new Project { Name = "Tasks stream" };
            var previous = Contact.CurrentContact;
            Contact.SetCurrentContact(sender);
            // the desktop client is the host that keeps user defaults (the default group)
            AppConfig.Application = AppKeys.GarraToClient;
            // The manager instance is taken while the client key is active, and the key is then
            // switched back to the server application for the rest of the test.
            Assert.NotNull(UserDefaultManager.Instance);
            AppConfig.Application = AppKeys.GarraTo;
            try
            {
                var work = project.CreateWorkPackage("Review");
                using (var model = new GarraToPMModel())
                {
                    model.Add(new object[] { project, work });
                    model.SaveChanges();
                }
                // The note message is built from the loaded view rather than from the work package
                // object.
                var view = WorkPackageView.GetLoader().LoadSingle(work.PlanningReservationId);
                var note = EventMessage.CreateWorkPackageNoteAddedMessage("Draft is ready", receiver.ContactId, view);
                var delegated = EventMessage.CreateWorkPackageDelegatedMessage(work, receiver.ContactId, project.Name, MessageEventType.WorkPackageDelegated);
                // delegating to oneself leaves nothing unread
                var own = EventMessage.CreateWorkPackageDelegatedMessage(work, sender.ContactId, project.Name, MessageEventType.WorkPackageDelegated);
                using (var model = new GarraToPMModel())
                {
                    model.Add(new object[] { note, delegated, own });
                    model.SaveChanges();
                }
                using (var model = new GarraToPMModel())
                {
                    // The list is loaded first, then ordered in memory by event type, so Delegated
                    // comes before NoteAdded and received[1] is the note.
                    var received = model.GetQueryable<EventMessage>().Where(m => m.OwnedByContactId == receiver.ContactId && m.ReadDateTime == null)
                        .ToList().OrderBy(m => m.MessageEventType).ToList();
                    Assert.Equal(new[] { MessageEventType.WorkPackageDelegated, MessageEventType.WorkPackageNoteAdded }, received.Select(m => m.MessageEventType).ToArray());
                    Assert.All(received, m => Assert.Equal(work.PlanningReservationId, m.ObjectId));
                    Assert.All(received, m => Assert.Equal("Review", m.ObjectName));
                    Assert.All(received, m => Assert.Equal("Tasks stream", m.ProjectName));
                    Assert.Equal("Draft is ready", received[1].Message);
                    // The self-delegated copy owned by the sender is already read, so nothing
                    // extra reaches an unread list.
                    Assert.NotNull(model.GetQueryable<EventMessage>().Single(m => m.OwnedByContactId == sender.ContactId).ReadDateTime);

                    var recap = new RecapEventMessage(received[1], new EventMessageChangeItem[0], sender.Name, null, null, null, sender.ContactId, null);
                    // A work-package recap links to the project's tasks page.
                    Assert.EndsWith("/#/" + project.ProjectId + "/tasks", recap.ObjectLinkUrl);
                }
            }
            finally
            {
                Contact.SetCurrentContact(previous);
            }
        }
    }
}
