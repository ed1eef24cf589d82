// Stands in for Aspose.Tasks (not available): writes a project as MS Project XML (MSPDI). Other
// formats (MPP, MPX) are not written and throw NotSupportedException.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Aspose.Tasks {
	public class ProjectWriter {
		public void Write(Project project, Stream stream, TasksDataFormat format) {
			if (project == null) throw new ArgumentNullException("project");
			if (stream == null) throw new ArgumentNullException("stream");
			if (format != TasksDataFormat.XML) throw new NotSupportedException("Only MS Project XML can be written, not " + format + ".");

			var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false };
			using (XmlWriter xml = XmlWriter.Create(stream, settings)) {
				xml.WriteStartDocument(true);
				// Only the elements written below are emitted. Baselines, costs, extended
				// attributes and the other MSPDI data that Aspose.Tasks writes are left out of the
				// file.
				xml.WriteStartElement("Project", Mspdi.Namespace);
				xml.WriteElementString("SaveVersion", "14");
				Text(xml, "Name", project.Name);
				Text(xml, "Title", project.Title);
				Text(xml, "Company", project.Company);
				xml.WriteElementString("ScheduleFromStart", Mspdi.Flag(project.IsScheduleFromStart));
				Date(xml, "StartDate", project.StartDate);
				Date(xml, "FinishDate", project.FinishDate);
				xml.WriteElementString("CurrencyDigits", project.CurrencyDigits.ToString());
				Text(xml, "CurrencySymbol", project.CurrencySymbol);
				if (project.Calendar != null) xml.WriteElementString("CalendarUID", project.Calendar.Uid.ToString());
				xml.WriteElementString("MinutesPerDay", project.MinutesPerDay.ToString());
				// MinutesPerWeek is derived here as five working days of MinutesPerDay (480 gives
				// 2400) rather than written from a project setting as in Aspose.Tasks.
				xml.WriteElementString("MinutesPerWeek", (project.MinutesPerDay * 5).ToString());
				xml.WriteElementString("DurationFormat", ((int)project.DurationFormat).ToString());
				xml.WriteElementString("WorkFormat", Mspdi.WorkFormatCode(project.WorkFormat).ToString());
				Date(xml, "CurrentDate", project.CurrentDate);
				Date(xml, "StatusDate", project.StatusDate);

				xml.WriteStartElement("Calendars");
				foreach (Calendar calendar in project.Calendars) {
					WriteCalendar(xml, calendar);
				}
				xml.WriteEndElement();

				xml.WriteStartElement("Tasks");
				foreach (Task task in project.AllTasks()) {
					WriteTask(xml, project, task);
				}
				xml.WriteEndElement();

				xml.WriteStartElement("Resources");
				foreach (Resource resource in project.Resources) {
					WriteResource(xml, resource);
				}
				xml.WriteEndElement();

				xml.WriteStartElement("Assignments");
				foreach (ResourceAssignment assignment in project.ResourceAssignments) {
					WriteAssignment(xml, project, assignment);
				}
				xml.WriteEndElement();

				xml.WriteEndElement();
				xml.WriteEndDocument();
			}
		}

		private static void WriteCalendar(XmlWriter xml, Calendar calendar) {
			xml.WriteStartElement("Calendar");
			xml.WriteElementString("UID", calendar.Uid.ToString());
			Text(xml, "Name", calendar.Name);
			xml.WriteElementString("IsBaseCalendar", Mspdi.Flag(calendar.IsBaseCalendar));
			xml.WriteElementString("BaseCalendarUID", calendar.BaseCalendar != null ? calendar.BaseCalendar.Uid.ToString() : "-1");

			xml.WriteStartElement("WeekDays");
			foreach (WeekDay day in calendar.Days) {
				xml.WriteStartElement("WeekDay");
				xml.WriteElementString("DayType", ((int)day.DayType).ToString());
				xml.WriteElementString("DayWorking", Mspdi.Flag(day.DayWorking));
				WriteWorkingTimes(xml, day.DayWorking ? day.WorkingTimes : null);
				xml.WriteEndElement();
			}
			xml.WriteEndElement();

			if (calendar.Exceptions.Count > 0) {
				xml.WriteStartElement("Exceptions");
				foreach (CalendarException exception in calendar.Exceptions) {
					xml.WriteStartElement("Exception");
					xml.WriteElementString("EnteredByOccurrences", Mspdi.Flag(exception.EnteredByOccurrences));
					xml.WriteStartElement("TimePeriod");
					Date(xml, "FromDate", exception.FromDate);
					Date(xml, "ToDate", exception.ToDate);
					xml.WriteEndElement();
					xml.WriteElementString("Occurrences", "1");
					Text(xml, "Name", exception.Name);
					xml.WriteElementString("Type", "1");
					xml.WriteElementString("DayWorking", Mspdi.Flag(exception.DayWorking));
					WriteWorkingTimes(xml, exception.DayWorking ? exception.WorkingTimes : null);
					xml.WriteEndElement();
				}
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
		}

		private static void WriteWorkingTimes(XmlWriter xml, System.Collections.Generic.List<WorkingTime> times) {
			if (times == null || times.Count == 0) return;
			xml.WriteStartElement("WorkingTimes");
			foreach (WorkingTime time in times) {
				xml.WriteStartElement("WorkingTime");
				xml.WriteElementString("FromTime", Mspdi.Time(time.FromTime));
				xml.WriteElementString("ToTime", Mspdi.Time(time.ToTime));
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
		}

		private static void WriteTask(XmlWriter xml, Project project, Task task) {
			// A summary task spans its children, as MS Project rolls it up.
			DateTime start = task.IsSummary ? RollupStart(task) : task.Start;
			DateTime finish = task.IsSummary ? RollupFinish(task) : task.Finish;
			TimeSpan duration = task.IsSummary ? Mspdi.WorkBetween(task.Calendar ?? project.Calendar, start, finish) : task.Duration;
			var assignments = project.ResourceAssignments.Where(a => a.Task == task).ToList();
			TimeSpan work = assignments.Count > 0 ? new TimeSpan(assignments.Sum(a => a.Work.Ticks)) : task.Work;

			xml.WriteStartElement("Task");
			xml.WriteElementString("UID", task.Uid.ToString());
			xml.WriteElementString("ID", task.Id.ToString());
			Text(xml, "Name", task.ParentTask == null ? task.Name ?? project.Title ?? project.Name : task.Name);
			xml.WriteElementString("Manual", Mspdi.Flag(task.IsManual));
			xml.WriteElementString("Type", ((int)task.Type).ToString());
			xml.WriteElementString("IsNull", Mspdi.Flag(task.IsNull));
			Text(xml, "WBS", task.Wbs);
			xml.WriteElementString("OutlineNumber", OutlineNumber(task));
			xml.WriteElementString("OutlineLevel", task.OutlineLevel.ToString());
			Date(xml, "Start", start);
			Date(xml, "Finish", finish);
			xml.WriteElementString("Duration", Mspdi.Duration(duration));
			xml.WriteElementString("DurationFormat", ((int)task.DurationFormat).ToString());
			xml.WriteElementString("Work", Mspdi.Duration(work));
			xml.WriteElementString("Milestone", Mspdi.Flag(task.IsMilestone));
			xml.WriteElementString("Summary", Mspdi.Flag(task.IsSummary));
			xml.WriteElementString("PercentComplete", task.PercentComplete.ToString());
			xml.WriteElementString("PercentWorkComplete", task.PercentWorkComplete.ToString());
			Date(xml, "ActualStart", task.ActualStart);
			Date(xml, "ActualFinish", task.ActualFinish);
			xml.WriteElementString("ActualDuration", Mspdi.Duration(task.ActualDuration));
			xml.WriteElementString("RemainingDuration", Mspdi.Duration(task.RemainingDuration));
			xml.WriteElementString("ConstraintType", ((int)task.ConstraintType).ToString());
			xml.WriteElementString("CalendarUID", task.Calendar != null ? task.Calendar.Uid.ToString() : "-1");
			Date(xml, "ConstraintDate", task.ConstraintDate);
			Text(xml, "Notes", task.NotesText);

			foreach (TaskLink link in project.TaskLinks) {
				if (link.SuccTask != task || link.PredTask == null) continue;
				xml.WriteStartElement("PredecessorLink");
				xml.WriteElementString("PredecessorUID", link.PredTask.Uid.ToString());
				xml.WriteElementString("Type", ((int)link.LinkType).ToString());
				xml.WriteElementString("CrossProject", "0");
				xml.WriteElementString("LinkLag", link.LinkLag.ToString());
				xml.WriteElementString("LagFormat", ((int)link.LagFormat).ToString());
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
		}

		private static void WriteResource(XmlWriter xml, Resource resource) {
			xml.WriteStartElement("Resource");
			xml.WriteElementString("UID", resource.Uid.ToString());
			xml.WriteElementString("ID", resource.Id.ToString());
			Text(xml, "Name", resource.Name);
			xml.WriteElementString("Type", ((int)resource.Type).ToString());
			xml.WriteElementString("IsNull", "0");
			xml.WriteElementString("MaxUnits", Mspdi.Number(resource.MaxUnits));
			Date(xml, "AvailableFrom", resource.AvailableFrom);
			Date(xml, "AvailableTo", resource.AvailableTo);
			Date(xml, "Start", resource.Start);
			Date(xml, "Finish", resource.Finish);
			xml.WriteElementString("Work", Mspdi.Duration(resource.Work));
			xml.WriteElementString("ActualWork", Mspdi.Duration(resource.ActualWork));
			xml.WriteElementString("RemainingWork", Mspdi.Duration(resource.RemainingWork));
			xml.WriteElementString("StandardRateFormat", ((int)resource.StandardRateFormat).ToString());
			xml.WriteElementString("CalendarUID", resource.Calendar != null ? resource.Calendar.Uid.ToString() : "-1");
			xml.WriteEndElement();
		}

		private static void WriteAssignment(XmlWriter xml, Project project, ResourceAssignment assignment) {
			bool hasResource = assignment.Resource != null && project.Resources.Contains(assignment.Resource);

			xml.WriteStartElement("Assignment");
			xml.WriteElementString("UID", assignment.Uid.ToString());
			xml.WriteElementString("TaskUID", assignment.Task != null ? assignment.Task.Uid.ToString() : "-1");
			xml.WriteElementString("ResourceUID", (hasResource ? assignment.Resource.Uid : Mspdi.Unassigned).ToString());
			xml.WriteElementString("PercentWorkComplete", assignment.PercentWorkComplete.ToString());
			Date(xml, "ActualFinish", assignment.ActualFinish);
			Date(xml, "ActualStart", assignment.ActualStart);
			xml.WriteElementString("ActualWork", Mspdi.Duration(assignment.ActualWork));
			Date(xml, "Finish", assignment.Finish);
			xml.WriteElementString("RegularWork", Mspdi.Duration(assignment.RegularWork));
			xml.WriteElementString("RemainingWork", Mspdi.Duration(assignment.RemainingWork));
			Date(xml, "Start", assignment.Start);
			Date(xml, "Stop", assignment.Stop);
			Date(xml, "Resume", assignment.Resume);
			xml.WriteElementString("Units", Mspdi.Number(assignment.Units));
			xml.WriteElementString("Work", Mspdi.Duration(assignment.Work));
			foreach (TimephasedData data in assignment.TimephasedData) {
				xml.WriteStartElement("TimephasedData");
				xml.WriteElementString("Type", "1");
				xml.WriteElementString("UID", assignment.Uid.ToString());
				Date(xml, "Start", data.Start);
				Date(xml, "Finish", data.Finish);
				xml.WriteElementString("Unit", "2");
				xml.WriteElementString("Value", Mspdi.Duration(data.Value));
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
		}

		/// <summary>Example: the second child of the first task is 1.2; the summary task is 0.</summary>
		private static string OutlineNumber(Task task) {
			if (task.ParentTask == null) return "0";
			int position = 1;
			foreach (Task sibling in task.ParentTask.Children) {
				if (sibling == task) break;
				position++;
			}
			return task.ParentTask.ParentTask == null ? position.ToString() : OutlineNumber(task.ParentTask) + "." + position;
		}

		private static DateTime RollupStart(Task task) {
			DateTime start = DateTime.MaxValue;
			foreach (Task child in task.Children) {
				DateTime childStart = child.IsSummary ? RollupStart(child) : child.Start;
				if (childStart != DateTime.MinValue && childStart < start) start = childStart;
			}
			return start == DateTime.MaxValue ? task.Start : start;
		}

		private static DateTime RollupFinish(Task task) {
			DateTime finish = DateTime.MinValue;
			foreach (Task child in task.Children) {
				DateTime childFinish = child.IsSummary ? RollupFinish(child) : child.Finish;
				if (childFinish > finish) finish = childFinish;
			}
			return finish == DateTime.MinValue ? task.Finish : finish;
		}

		private static void Text(XmlWriter xml, string name, string value) {
			if (value != null) xml.WriteElementString(name, value);
		}

		/// <summary>Unset dates (DateTime.MinValue) are left out.</summary>
		private static void Date(XmlWriter xml, string name, DateTime value) {
			if (value != DateTime.MinValue) xml.WriteElementString(name, Mspdi.Date(value));
		}
	}
}
