// Stands in for Aspose.Tasks (not available): a task of the project's outline. The outline is a
// tree under Project.RootTask (uid 0, the project summary task).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Aspose.Tasks {
	public class Task {
		private string _notes;
		private Project _project;

		public Task() {
			Children = new TaskCollection(this);
			Type = TaskType.FixedUnits;
			DurationFormat = TimeUnitType.Day;
		}

		internal Task(Project project) : this() {
			_project = project;
		}

		/// <summary>The project whose outline holds this task, found through the parents.</summary>
		internal Project Project {
			get { return _project ?? (ParentTask != null ? ParentTask.Project : null); }
		}

		/// <summary>0 for the project summary task and for a task the project hasn't numbered yet.</summary>
		public int Uid { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }

		public bool IsNull { get; set; }

		public TaskType Type { get; set; }

		public string Wbs { get; set; }

		public Task ParentTask { get; internal set; }

		public TaskCollection Children { get; private set; }

		/// <summary>0 for the project summary task, 1 for its children, and so on.</summary>
		public int OutlineLevel {
			get { return ParentTask == null ? 0 : ParentTask.OutlineLevel + 1; }
		}

		public bool IsSummary {
			get { return Children.Count > 0; }
		}

		public bool IsMilestone { get; set; }

		public bool IsManual { get; set; }

		public DateTime Start { get; set; }

		public DateTime Finish { get; set; }

		public TimeSpan Duration { get; set; }

		public TimeUnitType DurationFormat { get; set; }

		public TimeSpan Work { get; set; }

		public int PercentComplete { get; set; }

		public int PercentWorkComplete { get; set; }

		public DateTime ActualStart { get; set; }

		public DateTime ActualFinish { get; set; }

		public TimeSpan ActualDuration { get; set; }

		public TimeSpan RemainingDuration { get; set; }

		public ConstraintType ConstraintType { get; set; }

		public DateTime ConstraintDate { get; set; }

		public Calendar Calendar { get; set; }

		/// <summary>The notes as plain text (MS Project XML keeps notes as text).</summary>
		public string Notes {
			get { return _notes; }
			set { _notes = value; }
		}

		public string NotesText {
			get { return _notes; }
			set { _notes = value; }
		}

		/// <summary>The notes as a plain RTF document, or null without notes.</summary>
		public string NotesRTF {
			get {
				if (_notes == null) return null;

				var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
				foreach (char c in _notes.Replace("\r\n", "\n")) {
					if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
					else if (c == '\n') rtf.Append(@"\par ");
					else if (c > 127) rtf.Append(@"\u").Append((int)(short)c).Append('?');
					else rtf.Append(c);
				}
				return rtf.Append('}').ToString();
			}
		}

		public override string ToString() {
			return Name;
		}
	}

	/// <summary>The child tasks of a task; adding a task makes this task its parent.</summary>
	public class TaskCollection : IEnumerable<Task> {
		private readonly Task _owner;
		private readonly List<Task> _tasks = new List<Task>();

		internal TaskCollection(Task owner) {
			_owner = owner;
		}

		public int Count {
			get { return _tasks.Count; }
		}

		public Task this[int index] {
			get { return _tasks[index]; }
		}

		public void Add(Task task) {
			if (task == null) throw new ArgumentNullException("task");
			for (Task t = _owner; t != null; t = t.ParentTask) {
				if (t == task) throw new ArgumentException("A task can't become its own descendant.");
			}
			if (task.ParentTask != null) {
				task.ParentTask.Children.Remove(task);
			}
			task.ParentTask = _owner;
			_tasks.Add(task);
		}

		public bool Remove(Task task) {
			if (!_tasks.Remove(task)) return false;
			task.ParentTask = null;
			return true;
		}

		public IEnumerator<Task> GetEnumerator() {
			return _tasks.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return _tasks.GetEnumerator();
		}
	}
}
