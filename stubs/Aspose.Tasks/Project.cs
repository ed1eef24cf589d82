// Stands in for Aspose.Tasks (not available): an MS Project project held in memory, with the
// numbering and roll-up calls a writer makes before saving. ProjectReader and ProjectWriter load
// and save it as MS Project XML.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Tasks {
	public class Project {
		public Project() {
			RootTask = new Task(this);
			Calendars = new List<Calendar>();
			Resources = new List<Resource>();
			ResourceAssignments = new List<ResourceAssignment>();
			TaskLinks = new List<TaskLink>();
			IsScheduleFromStart = true;
			MinutesPerDay = 480;
			CurrencyDigits = 2;
			DurationFormat = TimeUnitType.Day;
			WorkFormat = TimeUnitType.Hour;
		}

		public string Name { get; set; }

		public string Title { get; set; }

		public string Company { get; set; }

		public DateTime StartDate { get; set; }

		public DateTime FinishDate { get; set; }

		public DateTime StatusDate { get; set; }

		public DateTime CurrentDate { get; set; }

		public bool IsScheduleFromStart { get; set; }

		public int MinutesPerDay { get; set; }

		public int CurrencyDigits { get; set; }

		public string CurrencySymbol { get; set; }

		public TimeUnitType DurationFormat { get; set; }

		public TimeUnitType WorkFormat { get; set; }

		/// <summary>The project summary task (uid 0); the outline hangs below it.</summary>
		public Task RootTask { get; private set; }

		public List<Calendar> Calendars { get; private set; }

		public List<Resource> Resources { get; private set; }

		public List<ResourceAssignment> ResourceAssignments { get; private set; }

		public List<TaskLink> TaskLinks { get; private set; }

		/// <summary>The uid after the highest resource uid (at least 1; uid 0 is the blank resource).</summary>
		public int NextResourceUid {
			get { return Math.Max(0, Resources.Count == 0 ? 0 : Resources.Max(r => r.Uid)) + 1; }
		}

		/// <summary>The calendar the project is scheduled on: "Standard", else the first base calendar.</summary>
		public Calendar Calendar {
			get { return GetCalendarByName("Standard") ?? Calendars.FirstOrDefault(c => c.IsBaseCalendar); }
		}

		public Calendar GetCalendarByName(string name) {
			return Calendars.FirstOrDefault(c => c.Name == name);
		}

		public Task GetTaskByUid(int uid) {
			return AllTasks().FirstOrDefault(t => t.Uid == uid);
		}

		public Resource GetResourceByUid(int uid) {
			return Resources.FirstOrDefault(r => r.Uid == uid);
		}

		public void AddTaskLink(TaskLink link) {
			if (link == null) throw new ArgumentNullException("link");
			if (link.PredTask == null || link.SuccTask == null) throw new ArgumentException("A link needs a predecessor and a successor.");
			if (link.PredTask == link.SuccTask) throw new ArgumentException("A task can't precede itself.");
			TaskLinks.Add(link);
		}

		/// <summary>The summary task and then every task of the outline, parents before children.</summary>
		internal IEnumerable<Task> AllTasks() {
			var stack = new Stack<Task>();
			stack.Push(RootTask);
			while (stack.Count > 0) {
				Task task = stack.Pop();
				yield return task;
				for (int i = task.Children.Count - 1; i >= 0; i--) {
					stack.Push(task.Children[i]);
				}
			}
		}

		/// <summary>Keeps every uid that is unique so far; the summary task stays 0, new tasks get the next free uids.</summary>
		public void CalcTaskUids() {
			RootTask.Uid = 0;
			AssignUids(AllTasks().Skip(1).ToList(), t => t.Uid, (t, uid) => t.Uid = uid, 1);
		}

		/// <summary>Numbers the tasks in outline order; the summary task is 0.</summary>
		public void CalcTaskIds() {
			int id = 0;
			foreach (Task task in AllTasks()) {
				task.Id = id++;
			}
		}

		public void CalcCalendarUids() {
			AssignUids(Calendars, c => c.Uid, (c, uid) => c.Uid = uid, 1);
		}

		/// <summary>Uid 0 stays with a blank (unnamed) resource; a named resource on 0 gets the next free uid.</summary>
		public void CalcResourceUids() {
			foreach (Resource resource in Resources) {
				if (resource.Uid == 0 && resource.Name != null) resource.Uid = -1;
			}
			AssignUids(Resources, r => r.Uid, (r, uid) => r.Uid = uid, 0);
		}

		/// <summary>Numbers the resources in list order; the blank resource (uid 0, no name) is 0.</summary>
		public void CalcResourceIds() {
			int id = 1;
			foreach (Resource resource in Resources) {
				resource.Id = resource.Uid == 0 && resource.Name == null ? 0 : id++;
			}
		}

		public void CalcResourceAssignmentUids() {
			AssignUids(ResourceAssignments, a => a.Uid, (a, uid) => a.Uid = uid, 1);
		}

		public void CalcResourceAssignmentIds() {
			int id = 1;
			foreach (ResourceAssignment assignment in ResourceAssignments) {
				assignment.Id = id++;
			}
		}

		/// <summary>Sums the work of each resource's assignments.</summary>
		public void CalcResourceFields() {
			foreach (Resource resource in Resources) {
				var assignments = ResourceAssignments.Where(a => a.Resource == resource).ToList();
				resource.Work = new TimeSpan(assignments.Sum(a => a.Work.Ticks));
				resource.ActualWork = new TimeSpan(assignments.Sum(a => a.ActualWork.Ticks));
				resource.RemainingWork = new TimeSpan(assignments.Sum(a => a.RemainingWork.Ticks));
			}
		}

		/// <summary>A resource starts with its first assignment and finishes with its last.</summary>
		public void CalcResourceStartFinish() {
			foreach (Resource resource in Resources) {
				var assignments = ResourceAssignments.Where(a => a.Resource == resource).ToList();
				if (assignments.Count == 0) continue;
				resource.Start = assignments.Min(a => a.Start);
				resource.Finish = assignments.Max(a => a.Finish);
			}
		}

		private static void AssignUids<T>(IList<T> items, Func<T, int> get, Action<T, int> set, int min) {
			var used = new HashSet<int>();
			var renumber = new List<T>();
			foreach (T item in items) {
				if (get(item) >= min && used.Add(get(item))) continue;
				renumber.Add(item);
			}
			int next = Math.Max(min, used.Count == 0 ? min : used.Max() + 1);
			foreach (T item in renumber) {
				set(item, next++);
			}
		}
	}
}
