// Stands in for Aspose.Tasks (not available): reads MS Project XML (MSPDI). Other formats (MPP,
// MPX) are not read and throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Aspose.Tasks {
	public class ProjectReader {
		private static readonly XNamespace Ns = Mspdi.Namespace;

		public Project Read(Stream stream) {
			if (stream == null) throw new ArgumentNullException("stream");

			XDocument document;
			try {
				document = XDocument.Load(stream);
			}
			catch (XmlException e) {
				// Aspose.Tasks also reads MPP and MPX from a stream, but here any input that is
				// not well-formed XML fails with NotSupportedException, and the XmlException is
				// kept as its inner exception.
				throw new NotSupportedException("Only MS Project XML can be read.", e);
			}
			XElement root = document.Root;
			if (root.Name != Ns + "Project") throw new NotSupportedException("The XML is not an MS Project XML file.");

			// Only the elements read below are carried into the project. Other MSPDI content in
			// the file, such as baselines, costs and extended attributes, is dropped, whereas
			// Aspose.Tasks loads it.
			var project = new Project();
			project.Name = Text(root, "Name");
			project.Title = Text(root, "Title");
			project.Company = Text(root, "Company");
			project.IsScheduleFromStart = Flag(root, "ScheduleFromStart", true);
			project.StartDate = Date(root, "StartDate");
			project.FinishDate = Date(root, "FinishDate");
			project.CurrentDate = Date(root, "CurrentDate");
			project.StatusDate = Date(root, "StatusDate");
			project.MinutesPerDay = Int(root, "MinutesPerDay", 480);
			project.CurrencyDigits = Int(root, "CurrencyDigits", 2);
			project.CurrencySymbol = Text(root, "CurrencySymbol");
			project.DurationFormat = (TimeUnitType)Int(root, "DurationFormat", (int)TimeUnitType.Day);
			project.WorkFormat = Mspdi.WorkFormatUnit(Int(root, "WorkFormat", 2));

			var calendars = ReadCalendars(root, project);
			ReadTasks(root, project, calendars);
			ReadResources(root, project, calendars);
			ReadAssignments(root, project);
			return project;
		}

		private static Dictionary<int, Calendar> ReadCalendars(XElement root, Project project) {
			var byUid = new Dictionary<int, Calendar>();
			var baseUids = new Dictionary<Calendar, int>();
			foreach (XElement element in Children(root, "Calendars", "Calendar")) {
				var calendar = new Calendar(Text(element, "Name"));
				calendar.Uid = Int(element, "UID", 0);
				baseUids[calendar] = Int(element, "BaseCalendarUID", -1);

				foreach (XElement day in Children(element, "WeekDays", "WeekDay")) {
					int dayType = Int(day, "DayType", 0);
					bool working = Flag(day, "DayWorking", false);
					XElement period = day.Element(Ns + "TimePeriod");
					if (dayType == 0 && period != null) {
						// Older files keep exceptions as week days of type 0 with a time period.
						var exception = new CalendarException();
						exception.FromDate = Date(period, "FromDate");
						exception.ToDate = Date(period, "ToDate");
						exception.DayWorking = working;
						exception.WorkingTimes.AddRange(ReadWorkingTimes(day));
						calendar.Exceptions.Add(exception);
					}
					else if (dayType >= 1 && dayType <= 7) {
						var weekDay = new WeekDay((DayType)dayType);
						weekDay.DayWorking = working;
						weekDay.WorkingTimes.AddRange(ReadWorkingTimes(day));
						calendar.Days.Add(weekDay);
					}
				}

				foreach (XElement item in Children(element, "Exceptions", "Exception")) {
					var exception = new CalendarException();
					exception.Name = Text(item, "Name");
					exception.EnteredByOccurrences = Flag(item, "EnteredByOccurrences", false);
					XElement period = item.Element(Ns + "TimePeriod");
					if (period != null) {
						exception.FromDate = Date(period, "FromDate");
						exception.ToDate = Date(period, "ToDate");
					}
					exception.DayWorking = Flag(item, "DayWorking", false);
					exception.WorkingTimes.AddRange(ReadWorkingTimes(item));
					calendar.Exceptions.Add(exception);
				}

				project.Calendars.Add(calendar);
				byUid[calendar.Uid] = calendar;
			}

			foreach (var pair in baseUids) {
				Calendar baseCalendar;
				if (byUid.TryGetValue(pair.Value, out baseCalendar) && baseCalendar != pair.Key) {
					pair.Key.BaseCalendar = baseCalendar;
				}
			}
			return byUid;
		}

		private static IEnumerable<WorkingTime> ReadWorkingTimes(XElement element) {
			foreach (XElement item in Children(element, "WorkingTimes", "WorkingTime")) {
				string from = Text(item, "FromTime"), to = Text(item, "ToTime");
				if (from == null || to == null) continue;
				yield return new WorkingTime { FromTime = Mspdi.ParseTime(from), ToTime = Mspdi.ParseTime(to) };
			}
		}

		/// <summary>The outline comes from the order of the tasks and their OutlineLevel.</summary>
		private static void ReadTasks(XElement root, Project project, Dictionary<int, Calendar> calendars) {
			var byUid = new Dictionary<int, Task>();
			var links = new List<KeyValuePair<Task, XElement>>();
			var parents = new List<Task> { project.RootTask };

			foreach (XElement element in Children(root, "Tasks", "Task")) {
				int uid = Int(element, "UID", 0);
				int level = Int(element, "OutlineLevel", 1);
				Task task;
				if (uid == 0 || level == 0) {
					task = project.RootTask;
				}
				else {
					task = new Task();
					if (level > parents.Count) level = parents.Count;
					parents[level - 1].Children.Add(task);
					parents.RemoveRange(level, parents.Count - level);
					parents.Add(task);
				}

				task.Uid = uid;
				task.Id = Int(element, "ID", 0);
				task.Name = Text(element, "Name");
				task.IsManual = Flag(element, "Manual", false);
				task.Type = (TaskType)Int(element, "Type", 0);
				task.IsNull = Flag(element, "IsNull", false);
				task.Wbs = Text(element, "WBS");
				task.Start = Date(element, "Start");
				task.Finish = Date(element, "Finish");
				task.Duration = Duration(element, "Duration");
				task.DurationFormat = (TimeUnitType)Int(element, "DurationFormat", (int)TimeUnitType.Day);
				task.Work = Duration(element, "Work");
				task.IsMilestone = Flag(element, "Milestone", false);
				task.PercentComplete = Int(element, "PercentComplete", 0);
				task.PercentWorkComplete = Int(element, "PercentWorkComplete", 0);
				task.ActualStart = Date(element, "ActualStart");
				task.ActualFinish = Date(element, "ActualFinish");
				task.ActualDuration = Duration(element, "ActualDuration");
				task.RemainingDuration = Duration(element, "RemainingDuration");
				task.ConstraintType = (ConstraintType)Int(element, "ConstraintType", 0);
				task.ConstraintDate = Date(element, "ConstraintDate");
				task.NotesText = Text(element, "Notes");
				Calendar calendar;
				if (calendars.TryGetValue(Int(element, "CalendarUID", -1), out calendar)) {
					task.Calendar = calendar;
				}

				byUid[uid] = task;
				foreach (XElement link in element.Elements(Ns + "PredecessorLink")) {
					links.Add(new KeyValuePair<Task, XElement>(task, link));
				}
			}

			foreach (var pair in links) {
				Task pred;
				byUid.TryGetValue(Int(pair.Value, "PredecessorUID", -1), out pred);
				var link = new TaskLink(pred, pair.Key, (TaskLinkType)Int(pair.Value, "Type", (int)TaskLinkType.FinishToStart));
				link.LinkLag = Int(pair.Value, "LinkLag", 0);
				link.LagFormat = (TimeUnitType)Int(pair.Value, "LagFormat", (int)TimeUnitType.Day);
				// A link to a task outside this file keeps a null predecessor.
				project.TaskLinks.Add(link);
			}
		}

		private static void ReadResources(XElement root, Project project, Dictionary<int, Calendar> calendars) {
			foreach (XElement element in Children(root, "Resources", "Resource")) {
				var resource = new Resource(Text(element, "Name"));
				resource.Uid = Int(element, "UID", 0);
				resource.Id = Int(element, "ID", 0);
				resource.Type = (ResourceType)Int(element, "Type", (int)ResourceType.Work);
				resource.MaxUnits = element.Element(Ns + "MaxUnits") != null ? Mspdi.ParseNumber(Text(element, "MaxUnits")) : 1;
				resource.AvailableFrom = Date(element, "AvailableFrom");
				resource.AvailableTo = Date(element, "AvailableTo");
				resource.Start = Date(element, "Start");
				resource.Finish = Date(element, "Finish");
				resource.Work = Duration(element, "Work");
				resource.ActualWork = Duration(element, "ActualWork");
				resource.RemainingWork = Duration(element, "RemainingWork");
				resource.StandardRateFormat = (RateFormatType)Int(element, "StandardRateFormat", (int)RateFormatType.Hour);
				Calendar calendar;
				if (calendars.TryGetValue(Int(element, "CalendarUID", -1), out calendar)) {
					resource.Calendar = calendar;
				}
				project.Resources.Add(resource);
			}
		}

		private static void ReadAssignments(XElement root, Project project) {
			foreach (XElement element in Children(root, "Assignments", "Assignment")) {
				Task task = project.GetTaskByUid(Int(element, "TaskUID", -1));
				int resourceUid = Int(element, "ResourceUID", Mspdi.Unassigned);
				Resource resource = resourceUid == Mspdi.Unassigned ? null : project.GetResourceByUid(resourceUid);

				var assignment = new ResourceAssignment(task, resource);
				assignment.Uid = Int(element, "UID", 0);
				assignment.PercentWorkComplete = Int(element, "PercentWorkComplete", 0);
				assignment.ActualStart = Date(element, "ActualStart");
				assignment.ActualFinish = Date(element, "ActualFinish");
				assignment.ActualWork = Duration(element, "ActualWork");
				assignment.Start = Date(element, "Start");
				assignment.Finish = Date(element, "Finish");
				assignment.Stop = Date(element, "Stop");
				assignment.Resume = Date(element, "Resume");
				assignment.RegularWork = Duration(element, "RegularWork");
				assignment.RemainingWork = Duration(element, "RemainingWork");
				assignment.Units = element.Element(Ns + "Units") != null ? Mspdi.ParseNumber(Text(element, "Units")) : 1;
				assignment.Work = Duration(element, "Work");
				foreach (XElement data in element.Elements(Ns + "TimephasedData")) {
					assignment.TimephasedData.Add(new TimephasedData(Date(data, "Start"), Date(data, "Finish"), Duration(data, "Value")));
				}
				project.ResourceAssignments.Add(assignment);
			}
			project.CalcResourceAssignmentIds();
		}

		private static IEnumerable<XElement> Children(XElement element, string list, string item) {
			XElement container = element.Element(Ns + list);
			return container == null ? Enumerable.Empty<XElement>() : container.Elements(Ns + item);
		}

		private static string Text(XElement element, string name) {
			XElement child = element.Element(Ns + name);
			return child == null ? null : child.Value;
		}

		private static int Int(XElement element, string name, int missing) {
			string text = Text(element, name);
			return string.IsNullOrWhiteSpace(text) ? missing : (int)Math.Round(Mspdi.ParseNumber(text));
		}

		private static bool Flag(XElement element, string name, bool missing) {
			string text = Text(element, name);
			return string.IsNullOrWhiteSpace(text) ? missing : Mspdi.ParseFlag(text);
		}

		private static DateTime Date(XElement element, string name) {
			string text = Text(element, name);
			return string.IsNullOrWhiteSpace(text) || text.Trim() == "NA" ? DateTime.MinValue : Mspdi.ParseDate(text);
		}

		private static TimeSpan Duration(XElement element, string name) {
			string text = Text(element, name);
			return string.IsNullOrWhiteSpace(text) ? TimeSpan.Zero : Mspdi.ParseDuration(text);
		}
	}
}
