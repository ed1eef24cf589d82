/*
 * Converts between this application's planning data and Aspose.Tasks project files, and builds
 * mind map nodes from MindManager maps. On export, GetProjectFile decides from the runtime type of
 * the export data whether to export plannings or a mind map. It builds calendars, then adds
 * resources, tasks, links and assignments in that order, because each later step looks up task and
 * resource uids that earlier steps stored in the two id mappers. On import, LoadMSProjectFile
 * reads a stream and creates calendars. It then walks the task tree recursively to create
 * plannings or nodes, and resolves links by mapping file task uids back to the new objects. The
 * mappers, the calendar uid table, the import list and the data type are instance state, and the
 * mappers keep their entries for the life of the instance.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PrineNex.GarraTo.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt.Data;
using Aspose.Tasks;
using DayType = Aspose.Tasks.DayType;
using TaskLinkType = Aspose.Tasks.TaskLinkType;
using ConstraintType = Aspose.Tasks.ConstraintType;
using Project = PrineNex.GarraTo.Data.BusinessObjects.Project;
using Calendar = PrineNex.GarraTo.Data.BusinessObjects.Calendar;
using WorkingTime = PrineNex.GarraTo.Data.BusinessObjects.WorkingTime;
#endregion

namespace PrineNex.GarraTo.Data.Utils.Converter {
	/// <summary>
	/// Provides methods to convert gant data to ms project files and vice versa
	/// </summary>
	public class PlanningConverter {
		/// <summary>
		/// References the current project
		/// </summary>
		private Project _project;

		/// <summary>
		/// References the plannings
		/// </summary>
		private BusinessObjectList<Planning> _plannings;

		/// <summary>
		/// References the mindMap
		/// </summary>
		private MindMap _mindMap;

		/// <summary>
		/// References a temporary list of imported plannings
		/// </summary>
		private BusinessObjectList<BusinessObject> _importList;

		/// <summary>
		/// References the type of data to convert
		/// </summary>
		private DataType _dataType;

		/// <summary>
		/// Import-time table from an Aspose calendar Uid (key) to the Guid of the app calendar that
		/// was created or matched for it. AddCalendarsFromMPXCalendars fills it, and
		/// AddPlanningsFromMPXTask reads it to set each planning's CalendarId.
		/// </summary>
		private Hashtable _projectCalendaIds;

		/// <summary>
		/// Creates the table lazily on first access, so readers never get null. The calendar import
		/// clears it at its start, so uids from an earlier file do not carry over.
		/// </summary>
		public Hashtable ProjectCalendarIds {
			get {
				if (_projectCalendaIds == null) {
					_projectCalendaIds = new Hashtable();
				}
				return _projectCalendaIds;
			}
		}

		/// <summary>
		/// Maps contact ids to ms project resource uids
		/// </summary>
		private UniqueIdIntMapList _resourceMapper = new UniqueIdIntMapList();

		/// <summary>
		/// Maps planning and mind map node ids to ms project task uids
		/// </summary>
		private UniqueIdIntMapList _taskMapper = new UniqueIdIntMapList();

		/// <summary>
		/// Tries to load an Aspose.Tasks license file by relative name. Any exception is swallowed,
		/// so construction succeeds whether or not the license loads.
		/// </summary>
		public PlanningConverter() {
			try {
				new Aspose.Tasks.License().SetLicense("Aspose.Tasks.lic");
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Creates an ms project file from an GarraTo project
		/// </summary>
		/// <param name="project">the project</param>
		/// <param name="exportData">the export data</param>
		/// <param name="filePath">the path to the file</param>
		/// <returns>if the export was done</returns>
		public bool SaveMSProjectFile(Project project, Object exportData, String filePath, ConverterFileFormat fileFormat) {
			// Starts as true and only stays true when the XML branch completes without an
			// exception.
			bool document_tasks = true;
			
            try {
                // GetProjectFile throws for an unsupported data type, null arguments or an empty
                // planning list. The catch below turns any of these into a false result.
                Aspose.Tasks.Project file_tasks = this.GetProjectFile(project, exportData, fileFormat);

                // create the file
                string extention = "." + fileFormat.ToString().ToLower();
                // The extension comes from the enum name in lower case, so XML gives ".xml". The
                // check is case-insensitive: "Plan.XML" is kept as is, while "Plan" becomes
                // "Plan.xml".
                if (!filePath.ToLower().EndsWith(extention)) 
					filePath += extention;

				// For a file path, DirectoryInfo.Name is the last path segment. So
				// "C:\out\Plan.xml" names the project "Plan.xml".
				DirectoryInfo directory = new DirectoryInfo(filePath);
				file_tasks.Name = directory != null ? directory.Name : project.Name;
                
                ProjectWriter writer_task = new ProjectWriter();

                // Only the XML format is written to disk and reported as success. The MPX branch
                // returns false after passing the path to RemoveClutter, and any other format
                // returns false.
                if (fileFormat == ConverterFileFormat.MPX) {
                    document_tasks = false;
                    RemoveClutter(filePath);
                }
                else if (fileFormat == ConverterFileFormat.XML) {
                    // FileMode.Create replaces an existing file at the path instead of appending
                    // to it.
                    FileStream fileStream = new FileStream(filePath, FileMode.Create);
                    writer_task.Write(file_tasks, fileStream, TasksDataFormat.XML);
					fileStream.Close();
                }
                else
                    document_tasks = false;
            }
            catch {
                // Every exception, including argument errors from GetProjectFile and IO errors,
                // ends up as a plain false with no details.
                document_tasks = false;
            }

			return document_tasks;
		}

        /// <summary>
        /// Creates an GarraTo planning project stream from an GarraTo project
        /// </summary>
        /// <param name="project">the project</param>
        /// <param name="exportData">the export data</param>
        /// <returns>a stream if the export was done</returns>
        public MemoryStream GetProjectFileStream(Project project, Object exportData, ConverterFileFormat fileFormat) {
            // create the file
            Aspose.Tasks.Project file_tasks = this.GetProjectFile(project, exportData, fileFormat);
            // Here the project name comes straight from the app project, whereas SaveMSProjectFile
            // uses the file name.
            file_tasks.Name = project.Name;

            ProjectWriter writer_task = new ProjectWriter();

            // Only XML produces a stream. For other formats the project is still fully built and
            // then dropped, and null is returned. The caller owns the returned stream.
            if (fileFormat == ConverterFileFormat.XML) {
                MemoryStream memStream = new MemoryStream();
                writer_task.Write(file_tasks, memStream, TasksDataFormat.XML);
                return memStream;
            }
            return null;
        }

        /// <summary>
        /// Builds an in-memory Aspose project from either a planning list or a mind map. It sets
        /// the shared _dataType and the matching source field, which the Add* helpers below read.
        /// </summary>
        public Aspose.Tasks.Project GetProjectFile(Project project, Object exportData, ConverterFileFormat fileFormat) {
            // The type check is an exact match, so a subclass of BusinessObjectList<Planning> or
            // MindMap is rejected with an ArgumentException.
            if (exportData.GetType() == typeof(BusinessObjectList<Planning>)) {
                _dataType = DataType.Planning;
                _plannings = exportData as BusinessObjectList<Planning>;
            }
            else if (exportData.GetType() == typeof(MindMap)) {
                _dataType = DataType.MindMap;
                _mindMap = exportData as MindMap;
            }
            else {
                throw new ArgumentException("unknown export data type");
            }

            // check for parameters
            if (project == null) throw new ArgumentNullException("project");
            if (exportData == null)	throw new ArgumentNullException("exportData");
            // Guards against a failed as-cast leaving the source field for the chosen mode null.
            if (_mindMap == null && DataType.MindMap == this._dataType)	throw new ArgumentNullException("_mindMap");
            if (_plannings == null && _dataType == DataType.Planning) throw new ArgumentNullException("_plannings");

            _project = project;

            // Starts with a fresh Aspose project. Its existing calendars, if any, are reconciled
            // by name below.
            Aspose.Tasks.Project file = new Aspose.Tasks.Project();

            // Any exception below is passed on to the caller, so a partly filled file is never
            // returned.
            try {
                // set project values
                DateTime minDate = DateTime.Now;
                // For a mind map export both the project start and finish stay at the current
                // time, because nodes carry no dates.
                DateTime maxDate = DateTime.Now;

                if (_dataType == DataType.Planning) {
                    // Builds one Aspose calendar per distinct calendar used by the plannings, plus
                    // the default calendar.
                    var usedCalendars = CreateWorkingTimeCalendars();

                    if (file.Calendars.Count > 0) {
                        // Drops any calendar already in the file whose name matches one of ours,
                        // so each name (for instance "Standard") appears once. Later lookups by
                        // name then find our version.
                        file.Calendars.RemoveAll(p => usedCalendars.Any(u => u.Name == p.Name));
                    }

					file.Calendars.AddRange(usedCalendars);
					// Calendar uids must be assigned now, because AddResourceToMPXFile finds base
					// calendars by name and AddTaskToMPXFile assigns calendars to tasks before the
					// final recalculation.
					file.CalcCalendarUids();

                    // Min and Max throw on an empty planning list. The exception then reaches the
                    // caller.
                    minDate = _plannings.Min(p => p.StartDateTime);
                    // The project spans the earliest planning start to the latest planning end.
                    // For example, plannings from day 3 to day 10 and from day 5 to day 20 give a
                    // span from day 3 to day 20.
                    maxDate = _plannings.Max(p => p.EndDateTime);
                }

                file.StartDate = minDate;
                file.FinishDate = maxDate;
                file.StatusDate = DateTime.Now;
                file.CurrentDate = DateTime.Now;
                file.IsScheduleFromStart = true;
				file.Title = _project.Name + " " + _project.Number;
                file.Company = _project.ClientNumberName;
				// Minutes per day follow the app's configured working hours. For example, 8 hours
				// gives 480.
				file.MinutesPerDay = WorkingTime.WorkingHoursPerDay * 60;

                file.CurrencyDigits = PrineNex.Common.Resources.IQResourceManager.DecimalDigits;
                file.CurrencySymbol = PrineNex.Common.Resources.IQResourceManager.CurrencySymbol;
                // Durations are shown in days and work in hours. This matches the DurationFormat
                // set on each task below.
                file.DurationFormat = TimeUnitType.Day;
                file.WorkFormat = TimeUnitType.Hour;

                // The order is required. Links need both tasks in _taskMapper, and assignments
                // need both the task uid and the resource uid. A mind map exports only resources
                // and tasks, with no links or assignments.
                switch (_dataType) {
                    case DataType.Planning:
                        AddResourcesToMPXFile(file, _plannings);
                        AddTasksToMPXFile(file, _plannings);
                        AddRelationsToMPXFile(file, _plannings);
                        AddReservationsToMPXFile(file, _plannings);
                        break;

                    case DataType.MindMap:
                        AddResourcesToMPXFile(file, _mindMap);
                        AddTasksToMPXFile(file, _mindMap);
                        break;
                }
					
				// Recomputes every id and uid once all items are in place, so the numbering
				// matches the final content of the file.
				file.CalcCalendarUids();
				file.CalcResourceAssignmentIds();
				file.CalcResourceAssignmentUids();
				file.CalcResourceFields();
				file.CalcResourceIds();
				file.CalcResourceStartFinish();
				file.CalcResourceUids();
				file.CalcTaskIds();
				file.CalcTaskUids();

            }
            catch(Exception){
                throw;
            }

            return file;
        }

        /// <summary>
        /// Creates one ms project calendar for each customized calendar
        /// </summary>
		/// <returns>the list of ms project calendars</returns>
		private List<Aspose.Tasks.Calendar> CreateWorkingTimeCalendars() {
			// Builds one Aspose calendar per app calendar referenced by the plannings, plus the
			// default calendar, with weekly working times and non-working exceptions.
			List<Aspose.Tasks.Calendar> list = new List<Aspose.Tasks.Calendar>();

			// Keyed by CalendarId, so each calendar is converted once. The Calendar object of the
			// first planning that uses an id is the one kept.
			Hashtable usedProjectCalendars = new Hashtable();

			foreach (Planning planning in _plannings) {
				if (!usedProjectCalendars.ContainsKey(planning.CalendarId)) {
					usedProjectCalendars.Add(planning.CalendarId, planning.Calendar);
				}
			}

			// The default calendar is always added, even if no planning uses it, so a calendar
			// named "Standard" always exists for the name lookups in AddResourceToMPXFile.
			if (!usedProjectCalendars.ContainsKey(GarraTo.Data.BusinessObjects.Calendar.DefaultCalendarId)) {
				var uiCalendar = PrineNex.GarraTo.Data.BusinessObjects.Calendar.GetDefaultCalendar();
				usedProjectCalendars.Add(GarraTo.Data.BusinessObjects.Calendar.DefaultCalendarId, new WorkCalendar(uiCalendar));
			}

			foreach (Guid key in usedProjectCalendars.Keys) {
				WorkCalendar workCalendar = usedProjectCalendars[key] as WorkCalendar;

				// The default calendar is exported under the name "Standard" and every other
				// calendar under its app name. The resource export uses the same naming rule when
				// it looks calendars up by name.
				var mspCalendar = new Aspose.Tasks.Calendar(workCalendar.CalendarId == GarraTo.Data.BusinessObjects.Calendar.DefaultCalendarId ? "Standard" : workCalendar.CalendarName);

				// Casts 0 to 6 to DayOfWeek, which runs from Sunday to Saturday.
				for (int dayNo = 0; dayNo < 7; dayNo++) {
					DayOfWeek dayOfWeek = (DayOfWeek)dayNo;
					var asposeWeekDay = GetAsposeWeekDay(dayOfWeek);
					// Aspose working times need full DateTime values, but only the time of day
					// matters. Times are therefore anchored on the earliest date with that
					// weekday, which is the same anchor the import side uses.
					DateTime minDateForDow = GetMinDateForWeekday(dayOfWeek);

					// Non-working weekdays get no WeekDay entry at all, so the calendar has only
					// the working days in its Days list.
					if (workCalendar.IsWorkingDay(dayOfWeek)) {
						asposeWeekDay.DayWorking = true;

						var plannerWorkingTimes = workCalendar.GetWorkingTimes((DayOfWeek)dayNo);

						foreach (var wt in plannerWorkingTimes) {
							Aspose.Tasks.WorkingTime asposeWorkingTime = new Aspose.Tasks.WorkingTime();
							// Only hours and minutes of each app working time are copied. For
							// example, a span from 08:00 to 12:00 becomes From 08:00 and To 12:00
							// on the anchor date, and seconds are dropped.
							asposeWorkingTime.FromTime = new DateTime(minDateForDow.Year, minDateForDow.Month, minDateForDow.Day,
								wt.StartTime.Hours, wt.StartTime.Minutes, 0);
							asposeWorkingTime.ToTime = new DateTime(minDateForDow.Year, minDateForDow.Month, minDateForDow.Day,
								wt.EndTime.Hours, wt.EndTime.Minutes, 0);
							asposeWeekDay.WorkingTimes.Add(asposeWorkingTime);
						}

						mspCalendar.Days.Add(asposeWeekDay);
					}
				}

				// Each non-working period of the app calendar becomes a calendar exception
				// covering its start to its end, with DayWorking false.
				foreach (var held in workCalendar.InnerGarraToCalendar.NonWorkingTimes) {
					var ce = new CalendarException();
					ce.EnteredByOccurrences = false;
					ce.FromDate = held.StartTime;
					ce.ToDate = held.EndTime;
					ce.DayWorking = false;
					mspCalendar.Exceptions.Add(ce);
				}
				list.Add(mspCalendar);
			}

            return list;
        }

        /// <summary>
        /// Starts from DateTime.MinValue, which is a Monday, and steps forward at most six days.
        /// For example, Monday returns MinValue itself and Sunday returns MinValue plus six days.
        /// Export and import both use these dates as weekday anchors.
        /// </summary>
        private DateTime GetMinDateForWeekday(DayOfWeek dow) {
            DateTime min = DateTime.MinValue;

			while (min.DayOfWeek != dow)
				min = min.AddDays(1);

            return min;
        }

        /// <summary>
        /// Maps a System.DayOfWeek to a new Aspose WeekDay. All seven values have a case, so null
        /// is returned only for an out-of-range cast value.
        /// </summary>
        private WeekDay GetAsposeWeekDay(DayOfWeek day) {
            WeekDay aw = null;

            switch (day) {
                case System.DayOfWeek.Friday:
                    aw = new WeekDay(DayType.Friday);
                    break;
                case System.DayOfWeek.Monday:
                    aw = new WeekDay(DayType.Monday);
                    break;
                case System.DayOfWeek.Saturday:
                    aw = new WeekDay(DayType.Saturday);
                    break;
                case System.DayOfWeek.Sunday:
                    aw = new WeekDay(DayType.Sunday);
                    break;
                case System.DayOfWeek.Thursday:
                    aw = new WeekDay(DayType.Thursday);
                    break;
                case System.DayOfWeek.Tuesday:
                    aw = new WeekDay(DayType.Tuesday);
                    break;
                case System.DayOfWeek.Wednesday:
                    aw = new WeekDay(DayType.Wednesday);
                    break;
            }

            return aw;
        }


		/// <summary>
		/// Removes unnecessary parameters from the file
		/// </summary>
		/// <param name="filePath">the path to the file</param>
		/// <returns>if the remove was done</returns>
		private bool RemoveClutter(String filePath) {
			// Rewrites Yes and No flag fields to 1 and 0 in a Windows-1252 text file, both
			// mid-line and at a CRLF line end. For example, "A,Yes,No\r\n" first becomes
			// "A,Yes,0\r\n" and then "A,1,0\r\n". Only CRLF line endings are matched. Any read or
			// write error returns false.
			try {
                string str = File.ReadAllText(filePath, Encoding.GetEncoding(1252));
                str = str.Replace(",No\r\n", ",0\r\n");
                str = str.Replace(",Yes\r\n", ",1\r\n");
                str = str.Replace(",No,", ",0,");
                str = str.Replace(",Yes,", ",1,");
                File.WriteAllText(filePath, str, Encoding.GetEncoding(1252));
			}
			catch {
				return false;
			}

			return true;
		}

		#region ms project export functions

		/// <summary>
		/// Adds resources to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="plannings">the plannings</param>
		private void AddResourcesToMPXFile(Aspose.Tasks.Project file, BusinessObjectList<Planning> plannings) {
			// Visits plannings by index in list order. Null entries are skipped inside
			// AddResourceToMPXFile.
			for (Int32 i = 0; i < plannings.Count; i++) {
				Planning planning = plannings[i];
				AddResourceToMPXFile(file, planning);
			}
		}

		/// <summary>
		/// Visits every node in list order. Resources do not depend on the task hierarchy, so no
		/// sorting is needed here.
		/// </summary>
		private void AddResourcesToMPXFile(Aspose.Tasks.Project file, MindMap _mindMap) {
			for (Int32 i = 0; i < _mindMap.Nodes.Count; i++) {
				MindMapNode node = _mindMap.Nodes[i];
				AddResourceToMPXFile(file, node);
			}
		}

		/// <summary>
		/// Adds tasks to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="plannings">the plannings</param>
		private void AddTasksToMPXFile(Aspose.Tasks.Project file, BusinessObjectList<Planning> plannings) {
			for (Int32 i = 0; i < plannings.Count; i++) {
				Planning planning = plannings[i];
				AddTaskToMPXFile(file, planning);
			}
		}

		private void AddTasksToMPXFile(Aspose.Tasks.Project file, MindMap _mindMap) {
			// Each node's parent must already be in _taskMapper when the node is added, so the
			// sorted order must list every parent before its children. Otherwise the parent
			// lookup's .Value throws.
			BusinessObjectList<MindMapNode> nodes = _mindMap.GetSortNodes();
			for (Int32 i = 0; i < nodes.Count; i++) {
				MindMapNode node = nodes[i];
				AddTaskToMPXFile(file, node);
			}
		}

		/// <summary>
		/// Adds relations to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="plannings">the plannings</param>
		private void AddRelationsToMPXFile(Aspose.Tasks.Project file, BusinessObjectList<Planning> plannings) {
			// Runs after all tasks exist, because every link looks up both its predecessor and its
			// successor task uid.
			for (Int32 i = 0; i < plannings.Count; i++) {
				Planning planning = plannings[i];
				AddRelationToMPXFile(file, planning);
			}
		}

		/// <summary>
		/// Adds reservations to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="plannings">the plannings</param>
		private void AddReservationsToMPXFile(Aspose.Tasks.Project file, BusinessObjectList<Planning> plannings) {
			// Runs last, because each assignment needs the planning's task uid and its contacts'
			// resource uids.
			for (Int32 i = 0; i < plannings.Count; i++) {
				Planning planning = plannings[i];
				AddReservationToMPXFile(file, planning);
			}
		}

		/// <summary>
		/// Adds the resources of a planning to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="planning">the planning</param>
		private void AddResourceToMPXFile(Aspose.Tasks.Project file, Planning planning) {

			if (planning == null) return;

			// Contacts are deduplicated through _resourceMapper by ContactId. A contact used by
			// several plannings therefore becomes one resource, set up from the first planning
			// that introduces it.
			if (0 < planning.Resources.Count) {
				foreach (Contact resource in planning.Resources) {
					if (!_resourceMapper.FindByGuidId(resource.ContactId).HasValue) {
						var mspResource = new Aspose.Tasks.Resource(resource.DisplayName);
						mspResource.MaxUnits = 1;
						mspResource.Type = ResourceType.Work;
						var start = new DateTime(1900, 12, 31);
						mspResource.AvailableFrom = start;
						var end = new DateTime(2100, 12, 31);
						mspResource.AvailableTo = end;

						// Before the first real resource is added, an empty resource takes the
						// first slot in the file's resource list.
						if (file.Resources.Count == 0) {
							file.Resources.Add(new Aspose.Tasks.Resource());
						}

						// Takes the next free uid before the resource is added. CalcResourceUids
						// below then reconciles the numbering.
						mspResource.Uid = file.NextResourceUid;
						mspResource.StandardRateFormat = RateFormatType.Hour;

						// The resource gets its own calendar, named after the resource, whose base
						// calendar is the planning's calendar found by its exported name. Later
						// plannings that share the contact but use another calendar do not change
						// this calendar.
						var used = file.GetCalendarByName(planning.Calendar.CalendarId == GarraTo.Data.BusinessObjects.Calendar.DefaultCalendarId ? "Standard" : planning.Calendar.CalendarName);
						var copied = new Aspose.Tasks.Calendar(mspResource.Name);

						copied.BaseCalendar = used;

						file.Calendars.Add(copied);
						file.CalcCalendarUids();
						mspResource.Calendar = copied;

						file.Resources.Add(mspResource);
						file.CalcResourceUids();
						file.CalcResourceIds();

						// The mapping is stored after the uid recalculation, so assignments later
						// find the resource under its final uid.
						_resourceMapper.Add(new UniqueIdIntMap(resource.ContactId, mspResource.Uid));
					}
				}
			}
			else if (file.Resources.Count == 0) {
				Aspose.Tasks.Resource dummyRes = new Aspose.Tasks.Resource();
				dummyRes.Uid = 0;
				file.Resources.Add(dummyRes);
				file.CalcResourceUids();
				file.CalcResourceIds();
			}
		}

		/// <summary>
		/// Mind map resources get only a name and an availability window. Unlike planning resources
		/// they get no units, type, rate format or calendar, and no placeholder is added.
		/// </summary>
		private void AddResourceToMPXFile(Aspose.Tasks.Project file, MindMapNode node) {
			if (node == null) return;

			if (0 < node.Resources.Count) {
				foreach (Contact resource in node.Resources) {
					if (!_resourceMapper.FindByGuidId(resource.ContactId).HasValue) {
						var mspResource = new Aspose.Tasks.Resource(resource.DisplayName);
						var start = new DateTime(1900, 12, 31);
						mspResource.AvailableFrom = start;
						var end = new DateTime(2100, 12, 31);
						mspResource.AvailableTo = end;
						file.Resources.Add(mspResource);
						file.CalcResourceIds();
						file.CalcResourceUids();

						_resourceMapper.Add(new UniqueIdIntMap(resource.ContactId, mspResource.Uid));
					}
				}
			}
		}

		/// <summary>
		/// Adds a task to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="planning">the planning</param>
		private void AddTaskToMPXFile(Aspose.Tasks.Project file, Planning planning) {
			// Creates one Aspose task from a planning, places it under its parent task or the
			// root, and records the planning id to task uid mapping.
			if (planning == null) return;

            Aspose.Tasks.Task mspTask = new Aspose.Tasks.Task();

            // Takes the first file calendar whose name equals the planning calendar's name. If
            // none matches, the task gets no explicit calendar.
            foreach (Aspose.Tasks.Calendar aspCalendar in file.Calendars) {
                if (aspCalendar.Name == planning.Calendar.CalendarName) {
                    mspTask.Calendar = aspCalendar;
                    break;
                }
            }

			// Summary plannings set only name, progress, start, actual start and notes. Finish and
			// duration are not set for them here.
			if (planning.IsGrouping) {
                // Strips CRLF pairs from the name, so "Phase\r\n1" becomes "Phase1". A null name
                // stays null.
                mspTask.Name = (planning.Name != null ? planning.Name.Replace("\r\n", string.Empty) : planning.Name);
				mspTask.PercentComplete = planning.Progress.GetValueOrDefault();
				mspTask.Start = planning.StartDateTime;
                mspTask.ActualStart = planning.StartDateTime;
                mspTask.DurationFormat = TimeUnitType.Day;
                if (!string.IsNullOrEmpty(planning.Description)) {
                    // Notes use LF line breaks, so each CRLF pair becomes a single LF.
                    mspTask.NotesText = (planning.Description.Replace("\r\n", "\n"));
                }
			}
			else {
                // A milestone gets zero duration. Actual start and finish are set only when
                // progress is exactly 100.
                if (planning.IsMilestone) {
                    mspTask.Name = planning.Name;
                    mspTask.IsMilestone = true;
                    if (planning.Progress.HasValue) {
                        mspTask.PercentComplete = planning.Progress.Value;
                        if (planning.Progress.Value == 100) {
                            mspTask.ActualStart = planning.StartDateTime;
                            mspTask.ActualFinish = planning.EndDateTime;
                        }
                    }
                    else {
                        // A planning with no progress value is exported as 0 percent complete.
                        mspTask.PercentComplete = 0;
                    }
                    mspTask.Start = planning.StartDateTime;
                    mspTask.Finish = planning.EndDateTime;
                    mspTask.Duration = new TimeSpan(0, 0, 0);
                    mspTask.DurationFormat = TimeUnitType.Day;
                    if (!string.IsNullOrEmpty(planning.Description)) {
                        mspTask.NotesText = (planning.Description.Replace("\r\n", "\n"));
                    }
                    mspTask.IsManual = false;
				}
				else {
                    mspTask.Name = planning.Name;
                    if (planning.Progress.HasValue) {
                        mspTask.PercentComplete = planning.Progress.Value;
                    }
                    else {
                        mspTask.PercentComplete = 0;
                    }
                    mspTask.Start = planning.StartDateTime;
                    if (!string.IsNullOrEmpty(planning.Description)) {
                        mspTask.NotesText = (planning.Description.Replace("\r\n", "\n"));
                    }
                    mspTask.Finish = planning.EndDateTime;

                    // Splits the planned duration by progress. For example, 10 days at 30 percent
                    // gives 3 days actual and 7 days remaining. The division uses 100.0 so the
                    // percentage is not truncated, and only the final tick count is cut to a whole
                    // number.
                    TimeSpan actual = new TimeSpan((long) (planning.Duration.Ticks * (mspTask.PercentComplete / 100.0)));
                    mspTask.ActualDuration = actual;
                    
                    TimeSpan remaining = new TimeSpan((planning.Duration.Ticks - actual.Ticks));
                    mspTask.RemainingDuration = remaining;

                    // A finished planning uses its done date as actual finish when it has one, and
                    // otherwise its planned end.
                    if (planning.Progress.HasValue) {
                        if (planning.Progress.Value == 100) {
                            if (planning.DoneDate.HasValue) {
                                mspTask.ActualFinish = planning.DoneDate.Value;
                            }
                            else {
                                mspTask.ActualFinish = planning.EndDateTime;
                            }
                        }
                    }

                    mspTask.Duration = planning.Duration;
                    mspTask.DurationFormat = TimeUnitType.Day;
				}
			}

            // Every exported task is fixed-duration, whatever kind of planning it came from.
            mspTask.Type = TaskType.FixedDuration;
            mspTask.Wbs = planning.PSPCode;
            // The constraint type is always mapped. The constraint date is copied only when the
            // planning has one.
            mspTask.ConstraintType = GetTaskConstraint(planning.Constraint);
            if (planning.ConstraintDate.HasValue) {
                mspTask.ConstraintDate = planning.ConstraintDate.Value;
            }

            // The parent planning must already have been added as a task, so parents must come
            // before children in the list. If the parent is missing, .Value on the empty lookup
            // throws, and GetProjectFile passes that on.
            if (planning.ParentPlanningId.HasValue) {
                int parentUid = _taskMapper.FindByGuidId(planning.ParentPlanningId.Value).Value;
                Aspose.Tasks.Task mspTaskParent = file.GetTaskByUid(parentUid);
                mspTaskParent.Children.Add(mspTask);
            }
            else {
                file.RootTask.Children.Add(mspTask);
            }

            // Uids are recalculated before mspTask.Uid is read, so the stored mapping matches the
            // uid used by later lookups.
            file.CalcTaskUids();
			file.CalcTaskIds();
            _taskMapper.Add(new UniqueIdIntMap(planning.PlanningId, mspTask.Uid));
		}

		/// <summary>
		/// Import mapping from an Aspose constraint to the app's constraint type. Any unlisted
		/// value becomes ASAP.
		/// </summary>
		private PrineNex.Common.Gantt.Data.ActivityConstraintType GetActivityConstraint(Aspose.Tasks.ConstraintType taskConstraint) {
			switch (taskConstraint) {
				case ConstraintType.AsLateAsPossible:
					return ActivityConstraintType.ALAP;
				case ConstraintType.AsSoonAsPossible:
					return ActivityConstraintType.ASAP;
				case ConstraintType.FinishNoEarlierThan:
					return ActivityConstraintType.FNET;
				case ConstraintType.FinishNoLaterThan:
					return ActivityConstraintType.FNLT;
				case ConstraintType.MustFinishOn:
					return ActivityConstraintType.MFO;
				case ConstraintType.MustStartOn:
					return ActivityConstraintType.MSO;
				case ConstraintType.StartNoEarlierThan:
					return ActivityConstraintType.SNET;
				case ConstraintType.StartNoLaterThan:
					return ActivityConstraintType.SNLT;
				default:
					return ActivityConstraintType.ASAP;
			}
		}

		/// <summary>
		/// Export mapping, the inverse of GetActivityConstraint. Any unlisted value becomes
		/// AsSoonAsPossible.
		/// </summary>
		private Aspose.Tasks.ConstraintType GetTaskConstraint(PrineNex.Common.Gantt.Data.ActivityConstraintType activityConstraintType) {
			switch (activityConstraintType) {
				case ActivityConstraintType.ALAP:
					return ConstraintType.AsLateAsPossible;
				case ActivityConstraintType.ASAP:
					return ConstraintType.AsSoonAsPossible;
				case ActivityConstraintType.FNET:
					return ConstraintType.FinishNoEarlierThan;
				case ActivityConstraintType.FNLT:
					return ConstraintType.FinishNoLaterThan;
				case ActivityConstraintType.MFO:
					return ConstraintType.MustFinishOn;
				case ActivityConstraintType.SNET:
					return ConstraintType.StartNoEarlierThan;
				case ActivityConstraintType.SNLT:
					return ConstraintType.StartNoLaterThan;
				case ActivityConstraintType.MSO:
					return ConstraintType.MustStartOn;
				default:
					return ConstraintType.AsSoonAsPossible;
			}
		}

		/// <summary>
		/// Adds a task to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="mindMapNode">the mindMapNode</param>
		private void AddTaskToMPXFile(Aspose.Tasks.Project @file, MindMapNode mindMapNode) {
			// Nodes have no dates, so each task runs from now to one day later. The long
			// description goes into Notes, not NotesText as for plannings.
			if (mindMapNode == null) return;

			Aspose.Tasks.Task mspTask = new Aspose.Tasks.Task();
			mspTask.Name = mindMapNode.Description;
			mspTask.PercentComplete = mindMapNode.Progress;
            mspTask.Start = DateTime.Now;
            mspTask.ActualStart = DateTime.Now;
            if (!string.IsNullOrEmpty(mindMapNode.LongDescription)) {
                mspTask.Notes = (mindMapNode.LongDescription.Replace("\r\n", "\n"));
            }
            mspTask.Finish = DateTime.Now.AddDays(1);
            mspTask.DurationFormat = TimeUnitType.Day;

			// As with plannings, the parent node must have been added first, or .Value throws.
			if (mindMapNode.ParentNodeId.HasValue) {
				int uid = _taskMapper.FindByGuidId(mindMapNode.ParentNodeId.Value).Value;
				Aspose.Tasks.Task parentTask = file.GetTaskByUid(uid);
				parentTask.Children.Add(mspTask);
			}
			else {
				file.RootTask.Children.Add(mspTask);
			}

            file.CalcTaskIds();
			file.CalcTaskUids();
			_taskMapper.Add(new UniqueIdIntMap(mindMapNode.MindMapNodeId, mspTask.Uid));
		}

		/// <summary>
		/// Adds the relations of a planning to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="planning">the planning</param>
		private void AddRelationToMPXFile(Aspose.Tasks.Project @file, Planning planning) {
			// Creates one task link for each constraint in the planning's ToConstraints. Both ends
			// are looked up by planning id, so the links point at the exported tasks.
			if (planning == null) return;

			if (0 < planning.ToConstraints.Count) {
				foreach (PlanningConstraintRelation relation in planning.ToConstraints) {
					// Every predecessor and successor must already have been added as a task. If
					// either is missing, .Value throws and GetProjectFile passes the exception on.
					int uidPred = _taskMapper.FindByGuidId(relation.FromPlanningId).Value;
					Aspose.Tasks.Task predTask = file.GetTaskByUid(uidPred);
					int uidSucc = _taskMapper.FindByGuidId(relation.ToPlanningId).Value;
					Aspose.Tasks.Task succTask = file.GetTaskByUid(uidSucc);

					// FinishToStart is the fallback for any dependency type the switch does not
					// list.
					var type = TaskLinkType.FinishToStart;

					switch ((PrineNex.Common.Gantt.Data.ConstraintType)relation.DependencyType) {
						case PrineNex.Common.Gantt.Data.ConstraintType.FinishToFinish:
							type = TaskLinkType.FinishToFinish;
							break;
						case PrineNex.Common.Gantt.Data.ConstraintType.FinishToStart:
							type = TaskLinkType.FinishToStart;
							break;
						case PrineNex.Common.Gantt.Data.ConstraintType.StartToFinish:
							type = TaskLinkType.StartToFinish;
							break;
						case PrineNex.Common.Gantt.Data.ConstraintType.StartToStart:
							type = TaskLinkType.StartToStart;
							break;
					}

					TaskLink taskLink = new TaskLink(predTask, succTask, type);

					// A non-zero lag is written with a minute format, converted from Lag with
					// Convert.ToInt32. A zero lag leaves the link at its default.
					if (relation.Lag != 0)
                    {
                        taskLink.LagFormat = TimeUnitType.Minute;
                        taskLink.LinkLag = Convert.ToInt32(relation.Lag);
                    }

					file.AddTaskLink(taskLink);
				}
			}
		}

		/// <summary>
		/// Adds the reservations of a planning to the file
		/// </summary>
		/// <param name="file">the ms project file</param>
		/// <param name="planning">the planning</param>
		private void AddReservationToMPXFile(Aspose.Tasks.Project file, Planning planning) {
			// Creates resource assignments for one planning, with work, actual and remaining work
			// taken from its work packages. A planning without resources instead gets one
			// assignment to a standalone resource that is not added to the file.
			if (planning == null) return;

			// The branch is chosen by the Resources count, but the loop runs over WorkPackages.
			// Only work packages with a contact produce an assignment.
			if (0 < planning.Resources.Count) {   
				foreach (PlanningReservation reservation in planning.WorkPackages) {
					if (reservation.ContactId.HasValue) {
						int uidTask = _taskMapper.FindByGuidId(planning.PlanningId).Value;
						Aspose.Tasks.Task task = file.GetTaskByUid(uidTask);

                        // The work package's contact must have been mapped by AddResourceToMPXFile
                        // for this export. Otherwise .Value throws.
                        int uidTaskRes = _resourceMapper.FindByGuidId(reservation.ContactId.Value).Value;
						Aspose.Tasks.Resource resource = file.GetResourceByUid(uidTaskRes);

						Aspose.Tasks.ResourceAssignment resAssignment = new ResourceAssignment(task, resource);

                        // Converts work from hours to minutes. For example, 16 hours gives 960.
                        double work = reservation.WorkAmount * 60;

                        resAssignment.RegularWork = resAssignment.ActualWork;
                        resAssignment.Start = task.Start;
                        resAssignment.Finish = task.Finish;

                        // For a started task, stop and resume are set at its finish, units are
                        // work minutes divided by duration minutes (960 / 2400 = 0.4), and
                        // timephased data is built from the task calendar.
                        if (task.PercentComplete > 0) {
                            resAssignment.Stop = task.Finish;
                            resAssignment.Resume = task.Finish;

                            if(task != null)
                            if(task.Duration != TimeSpan.Zero)
                                resAssignment.Units = work / task.Duration.TotalMinutes;
                            resAssignment.TimephasedDataFromTaskDuration(task.Calendar);
                            resAssignment.ActualStart = task.Start;
                        }

                        if (task.PercentComplete == 100) {
                            resAssignment.ActualFinish = task.Finish;
                        }

                        // Work is the work amount in hours. WorkComplete is used as a multiplier
                        // for actual work: 16 hours at 0.25 gives 4 hours actual and 12 hours
                        // remaining.
                        resAssignment.Work = TimeSpan.FromHours(reservation.WorkAmount);
                        double workHours = reservation.WorkAmount * planning.WorkComplete;
                        resAssignment.ActualWork = TimeSpan.FromHours(workHours);
                        resAssignment.RemainingWork = TimeSpan.FromHours(reservation.WorkAmount - resAssignment.ActualWork.TotalHours);

                        // This replaces any units set above, using hours on both sides. For
                        // example, 16 hours over a 40-hour duration gives 0.4, and a zero duration
                        // gives 0.
                        resAssignment.Units = planning.Duration.TotalHours != 0 ? (reservation.WorkAmount / planning.Duration.TotalHours) : 0;

                        resAssignment.RegularWork = TimeSpan.FromHours(reservation.WorkAmount);
                        // Work completion is copied from the task rather than derived from the
                        // work values set above.
                        resAssignment.PercentWorkComplete = task.PercentWorkComplete;

						// Assignment ids, uids and resource start and finish are recalculated
						// after each addition, so the next assignment sees a consistent file.
						file.ResourceAssignments.Add(resAssignment);
						file.CalcResourceAssignmentUids();
						file.CalcResourceAssignmentIds();
                        file.CalcResourceStartFinish();
					}
				}
			}
			else
            {
                // A planning without resources still gets one assignment. It is attached to a
                // standalone resource with Uid -1 that is never added to the file's resource list.
                int uidTask = _taskMapper.FindByGuidId(planning.PlanningId).Value;
                Aspose.Tasks.Task task = file.GetTaskByUid(uidTask);
                Aspose.Tasks.Resource resource = new Aspose.Tasks.Resource();
                resource.Uid = -1;

                Aspose.Tasks.ResourceAssignment resAssignment = new ResourceAssignment(task, resource);

                resAssignment.Work = task.Duration;

                // Work equals the task duration. For example, 24 hours at a WorkComplete of 0.5
                // gives 12 hours actual and 12 hours remaining, and regular work is set to the
                // actual part.
                double workHours = task.Duration.TotalHours * planning.WorkComplete;
                resAssignment.ActualWork = TimeSpan.FromHours(workHours);
                resAssignment.RemainingWork = TimeSpan.FromHours(task.Duration.TotalHours - resAssignment.ActualWork.TotalHours);
                resAssignment.RegularWork = resAssignment.ActualWork;
                resAssignment.PercentWorkComplete = task.PercentComplete;

                // Only started tasks that are not milestones get stop, resume and actual start.
                // Milestones and unstarted tasks keep just start and finish.
                if (!task.IsMilestone && task.PercentComplete > 0) {
                    resAssignment.Stop = task.Finish;
                    resAssignment.Resume = task.Finish;
                    resAssignment.ActualStart = task.Start;
                }

                resAssignment.Start = task.Start;
                resAssignment.Finish = task.Finish;
                resAssignment.Units = 1;

                file.ResourceAssignments.Add(resAssignment);
                file.CalcResourceAssignmentUids();
                file.CalcResourceAssignmentIds();
                file.CalcResourceStartFinish();
            }
		}
		
		public BusinessObjectList<MindMapNode> LoadMindManagerFile(string filePath) {
			return ImportMindManagerMap(filePath);
		}
	
		/// <summary>
		/// An empty or null path returns an empty list. Otherwise the first topic of the map is
		/// taken as the central node, which has no parent, and its subtopics are added recursively.
		/// </summary>
		private BusinessObjectList<MindMapNode> ImportMindManagerMap(string filePath) {
			BusinessObjectList<MindMapNode> nodes = new BusinessObjectList<MindMapNode>();
			if (string.IsNullOrEmpty(filePath))
				return nodes;

			Utils.MindManagerUtils.MindManager.MindManagerMap map = new Utils.MindManagerUtils.MindManager.MindManagerMap(filePath);
			if (map != null) {
				Utils.MindManagerUtils.Schemas.MindManager.Topic centralTopic = map.AllTopics.First();
				MindMapNode node = new MindMapNode();
				node.SetNodeValues(centralTopic, map);
				nodes.Add(node);
				if (centralTopic.SubTopics != null)
					ResolveChildTopics(centralTopic, nodes, map, node); 
			}
			return nodes;
		}

		/// <summary>
		/// Child topics are resolved before this node is added to the list, so its descendants come
		/// before it in the list. The parent link is set from the node passed in.
		/// </summary>
		private void GetMindMapNodesFromTopic(Utils.MindManagerUtils.Schemas.MindManager.Topic topic, MindMapNode node, BusinessObjectList<MindMapNode> nodes, Utils.MindManagerUtils.MindManager.MindManagerMap map) {
			MindMapNode childNode = new MindMapNode();
			childNode.SetNodeValues(topic, map);
			if (topic.SubTopics != null || topic.FloatingTopics != null)
				ResolveChildTopics(topic, nodes, map, childNode);
			childNode.ParentNodeId = node.MindMapNodeId;
			nodes.Add(childNode);
		}

		/// <summary>
		/// Subtopics and floating topics are both turned into children of the same node, with
		/// subtopics first.
		/// </summary>
		private void ResolveChildTopics(Utils.MindManagerUtils.Schemas.MindManager.Topic topic, BusinessObjectList<MindMapNode> nodes, Utils.MindManagerUtils.MindManager.MindManagerMap map, MindMapNode childNode) {
			if (topic.SubTopics != null) {
				foreach (Utils.MindManagerUtils.Schemas.MindManager.Topic childTopic in topic.SubTopics.Topic) {
					ResolveSubAndFloatingTopics(nodes, map, childNode, childTopic);
				}
			}
			if (topic.FloatingTopics != null) {
				foreach (Utils.MindManagerUtils.Schemas.MindManager.Topic childTopic in topic.FloatingTopics.Topic) {
					ResolveSubAndFloatingTopics(nodes, map, childNode, childTopic);
				}			
			}
		}

		/// <summary>
		/// A topic with its own subtopics or floating topics recurses through
		/// GetMindMapNodesFromTopic. A leaf becomes a single node under childNode.
		/// </summary>
		private void ResolveSubAndFloatingTopics(BusinessObjectList<MindMapNode> nodes, Utils.MindManagerUtils.MindManager.MindManagerMap map, MindMapNode childNode, Utils.MindManagerUtils.Schemas.MindManager.Topic childTopic) {
			if (childTopic.SubTopics != null || childTopic.FloatingTopics != null) {
				GetMindMapNodesFromTopic(childTopic, childNode, nodes, map);
			}
			else {
				MindMapNode node = new MindMapNode();
				node.ParentNodeId = childNode.MindMapNodeId;
				node.SetNodeValues(childTopic, map);
				nodes.Add(node);
			}
		}
		
		/// <summary>
		/// Loads business objects from an ms project file.
		/// </summary>
		/// <param name="filePath">the path to the file</param>
		/// <returns>the imported business objects</returns>
		public BusinessObjectList<T> LoadMSProjectFile<T>(String filePath, ConverterFileFormat fileFormat) where T : BusinessObject {
			// Passes no current project. A planning import dereferences the project, so only a
			// mind map import works through this overload.
			return LoadMSProjectFile<T>(filePath, fileFormat, null);
		}

		public BusinessObjectList<T> LoadMSProjectFile<T>(String filePath, ConverterFileFormat fileFormat, Project currentProject) where T : BusinessObject {
			// Opens the file read-only. The using block releases the stream whether or not the
			// import succeeds.
			using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
				try {
					return LoadMSProjectFile<T>(fileStream, fileFormat, currentProject);
				}
				finally {
					fileStream.Close();
				}
			}
		}

		public BusinessObjectList<T> LoadMSProjectFile<T>(Stream fileStream, ConverterFileFormat fileFormat, Project currentProject) where T : BusinessObject {
			// The generic type argument decides the import mode. Any type other than Planning or
			// MindMapNode is rejected before the stream is read.
			if (typeof(T) == typeof(Planning)) {
				_dataType = DataType.Planning;
			}
			else if (typeof(T) == typeof(MindMapNode)) {
				_dataType = DataType.MindMap;
			}
			else {
				throw new ArgumentException("unknown export data type");
			}

			if (fileStream == null) {
				throw new ArgumentNullException("filePath");
			}
			// A fresh import list per call collects everything created from this file. Parent and
			// link lookups search it by primary key.
			_importList = new BusinessObjectList<BusinessObject>();
			Aspose.Tasks.Project mspFile = null;
			BusinessObjectList<T> GarraToMyPlanningModels = new BusinessObjectList<T>();

			mspFile = new ProjectReader().Read(fileStream);

			switch (_dataType) {
				case DataType.Planning:
					// Plannings go straight into currentProject and its gantt model, so the
					// returned list stays empty. A false result from either step returns null.
					if (!AddPlanningsFromMPXFile(mspFile, currentProject)) return null;
					if (!AddPlanningLinksFromMPXFile(mspFile, currentProject)) return null;
					break;
				case DataType.MindMap:
					if (!AddMindMapFromMPXFile(mspFile)) return null;
					// Imported nodes get the default style and are returned cast to T.
					foreach (var item in _importList) {
						if(item is MindMapNode){
							((item as MindMapNode)).SetNodeToDefaultStyle();
						}
						GarraToMyPlanningModels.Add(item as T);
					}
					break;
			}

			return GarraToMyPlanningModels;
		}

		/// <summary>
		/// Creates the file's calendars, walks the task tree into plannings, adds them to the
		/// project, and rebinds the gantt model inside a schedule session.
		/// </summary>
		private Boolean AddPlanningsFromMPXFile(Aspose.Tasks.Project file, Project currentProject) {
			Group firstGroup = Group.GetFirstGroup();
			Guid groupId = firstGroup != null ? firstGroup.GroupId : Guid.Empty;

			AddCalendarsFromMPXCalendars(file.Calendars, currentProject);

			bool result = AddPlanningsFromMPXTask(file.RootTask, groupId, currentProject);

			// Starts at MaxValue, so if there are only summary plannings the gantt start date
			// below is left unchanged.
			DateTime planningProjectMinDate = DateTime.MaxValue;

            foreach (Planning planning in _importList) {
                if (!planning.IsGrouping && planning.StartDateTime < planningProjectMinDate) {
                    planningProjectMinDate = planning.StartDateTime;
                }

                // All imported plannings are added to the project, even if the tree walk returned
                // false.
                currentProject.Plannings.Add(planning);
            }

			Gantt.SchedulingGanttModel garraToGanttModel = currentProject.GanttModel;

			// EndScheduleSession is in the finally block, so the session is closed even if sorting
			// or DataBind throws.
			try {
                currentProject.Plannings.SortByRelativePosition();
				garraToGanttModel.BeginScheduleSession();

				// The gantt start only moves earlier. For example, with a start of day 10 and an
				// earliest imported start of day 4, it becomes day 4. An earliest start of day 12
				// leaves it at day 10.
				if (garraToGanttModel.StartDate > planningProjectMinDate) {
					garraToGanttModel.StartDate = planningProjectMinDate;
				}
				
				garraToGanttModel.DataBind(currentProject.Plannings);
			}
			finally {
				garraToGanttModel.EndScheduleSession();
			}

			return result;
		}

		/// <summary>
		/// Converts each usable file calendar into an app calendar, or links it to an existing
		/// equal calendar, and records the uid-to-id mapping for every calendar handled.
		/// </summary>
		private void AddCalendarsFromMPXCalendars(IEnumerable<Aspose.Tasks.Calendar> arrayList, Project currentProject) {
			ProjectCalendarIds.Clear();

			// Names already used by the project's calendars, so new calendars get unique names.
			List<string> calendarNames = new List<string>();
			foreach (Gantt.WorkCalendar cal in currentProject.GanttModel.Calendars) {
				calendarNames.Add(cal.CalendarName);
			}

			foreach (Aspose.Tasks.Calendar mspCalendar in arrayList) {
				// Skips unnamed calendars, and calendars that are neither base calendars nor have
				// any day definitions.
				if (!String.IsNullOrEmpty(mspCalendar.Name) && (mspCalendar.IsBaseCalendar || (mspCalendar.Days != null && mspCalendar.Days.Count != 0))) {
					try {
						var calModel = new Calendar();
						calModel.Name = mspCalendar.Name;

						for (int dayNo = 0; dayNo < 7; dayNo++) {
							// Asks the file calendar for its working times on the weekday anchor
							// date. Each returned span becomes an app working time for that
							// weekday.
							DateTime testStart = GetMinDateForWeekday((DayOfWeek)dayNo);
							var workingtimes = mspCalendar.GetWorkingTimes(testStart);
							foreach (Aspose.Tasks.WorkingTime wtTest in workingtimes) {
								WorkingTime wt = new WorkingTime();
								wt.CalendarId = calModel.CalendarId;
								wt.WeekDay = dayNo;
								wt.IsWorkDay = true;

								DateTime morningTemp = new DateTime(1900, 01, 01, wtTest.FromTime.Hour, wtTest.FromTime.Minute, 0);
								DateTime eveningTemp = new DateTime(1900, 01, 01, wtTest.ToTime.Hour, wtTest.ToTime.Minute, 0);

								// Handles a shift that ends on the next day. For example, 22:00 to
								// 06:00 the next day gets an end on the following day at 06:00, so
								// the end stays after the start.
								if (wtTest.FromTime.Day < wtTest.ToTime.Day) {
									eveningTemp = eveningTemp.AddDays(1);
								}

								wt.StartTime = morningTemp;
								wt.EndTime = eveningTemp;

								// Reuses the calendar's WorkingTimeDay for this weekday if one
								// exists, so several spans on the same weekday share one day
								// entry, which is added only once.
								WorkingTimeDay workingTimeDay = (from wd in calModel.WorkingDays
								                                 where wd.WeekDay == dayNo
								                                 select wd).FirstOrDefault() ?? new WorkingTimeDay(calModel.CalendarId, dayNo);
								workingTimeDay.WorkingTimes.Add(wt);

								if (!calModel.WorkingDays.Contains(workingTimeDay)) {
									calModel.AddWorkingDay(workingTimeDay);
								}
							}
						}

						// Compares against every cached calendar using Calendar.Equals. A match is
						// linked instead of created.
						var dublicateCalendar = CheckCalendarExists(calModel, currentProject);

						if (dublicateCalendar != null) {
							// kalender existiert schon - verlinken
							ProjectCalendarIds.Add(mspCalendar.Uid, dublicateCalendar.CalendarId);
						}
						else {
							// Picks a name not already taken, then reserves it so later calendars
							// in this file avoid it too.
							calModel.Name = GetCalendarName(calendarNames, mspCalendar.Name);
							calendarNames.Add(calModel.Name);

							// calendar id merken für später
							ProjectCalendarIds.Add(mspCalendar.Uid, calModel.CalendarId);

							// create the datastructure
							calModel.WorkingDays.ForEach(wd => {
								wd.WorkingTimes.ForEach(wt => {
									currentProject.DataModel.Add(wt);
								});
							});

							currentProject.DataModel.Add(calModel);
							currentProject.GanttModel.Calendars.Add(new WorkCalendar(calModel));
						}
					}
					catch (Exception) {
					}
				}
			}
		}

		/// <summary>
		/// Reloads the business object cache first, so calendars saved since the last load are
		/// included in the comparison.
		/// </summary>
		private Calendar CheckCalendarExists(Calendar templateCalendar, Project currentProject) {
			BusinessObjects.Caching.BusinessObjectCache.ReloadCache();

			foreach (Calendar currentCalendar in BusinessObjects.Caching.BusinessObjectCache.Calendars) {
				if (currentCalendar.Equals(templateCalendar)) {
					return currentCalendar;
				}
			}
			return null;
		}

		/// <summary>
		/// Appends the first free counter. For example, if "Night" and "Night 1" are taken, the
		/// result is "Night 2". The loop ends because the list is finite.
		/// </summary>
		private String GetCalendarName(List<String> calendarNames, String name) {
			int counter = 0;
			while (true) {
				var tempname = counter == 0 ? name : name + " " + counter;
				if (!calendarNames.Contains(tempname))
					return tempname;
				counter++;
			}
		}

		/// <summary>
		/// Creates one planning per child task, recursing into subtasks. Each planning is added to
		/// the import list and mapper before its own children are processed, so they can find it as
		/// parent.
		/// </summary>
		private Boolean AddPlanningsFromMPXTask(Aspose.Tasks.Task parentTask, Guid groupId, Project currentProject) {
			IEnumerator taskChildEnumerator = parentTask.Children.GetEnumerator();
			Boolean result = true;
			// Absolute positions continue after the project's highest existing position.
			int position = currentProject.Plannings.HighestAbsolutePositionNumber() + 1;

			while (taskChildEnumerator.MoveNext()) {
				Aspose.Tasks.Task task = (Aspose.Tasks.Task)taskChildEnumerator.Current;

				// Tasks with uid 0 and null tasks are skipped and create no planning.
				if (task.Uid == 0 || task.IsNull) continue;
				
				Planning planning = new Planning(currentProject.GanttModel, currentProject);

				_importList.Add(planning);
				_taskMapper.Add(new UniqueIdIntMap(planning.PlanningId, task.Uid));

				planning.Name = task.Name;
				planning.Description = task.NotesText;
				planning.DescriptionRTF = task.NotesRTF;
				planning.Progress = task.PercentComplete;
				planning.PSPCode = task.Wbs;
				planning.IsMilestone = task.IsMilestone;
				planning.Constraint = GetActivityConstraint(task.ConstraintType);
	            // A constraint date is copied only for constraint types other than as soon as
	            // possible and as late as possible.
	            if (task.ConstraintType != ConstraintType.AsSoonAsPossible && task.ConstraintType != ConstraintType.AsLateAsPossible) {
					planning.ConstraintDate = task.ConstraintDate;
				}

				planning.IsGrouping = task.IsSummary;
                // The calendar comes from the task's own calendar through the uid table. Without
                // one, the planning takes the first imported calendar, and with no imported
                // calendars the gantt default.
                if (task.Calendar != null) {
					planning.CalendarId = (Guid)ProjectCalendarIds[task.Calendar.Uid];
				}
				else if (ProjectCalendarIds.Count > 0) {
					// Hashtable enumeration order is not insertion order, so the first value is
					// whichever calendar id the table enumerates first.
					planning.CalendarId = ProjectCalendarIds.Values.Cast<Guid>().FirstOrDefault();
					planning.Calendar = currentProject.GanttModel.Calendars.Cast<Gantt.WorkCalendar>().FirstOrDefault(wc => wc.CalendarId == planning.CalendarId);
				} else {
					planning.CalendarId = currentProject.GanttModel.DefaultWorkCalendar.CalendarId;
					planning.Calendar = currentProject.GanttModel.DefaultWorkCalendar;
				}
			
				if (!planning.IsGrouping) {
                    // The duration comes from the planning calendar's WorkBetween for the task's
                    // start and finish. Milestones and non-positive results get zero duration.
                    // Summary plannings get no dates or duration here.
                    TimeSpan s = planning.Calendar.WorkBetween(task.Start, task.Finish);
					planning.StartDateTime = task.Start;
					planning.EndDateTime = task.Finish;
					if (!planning.IsMilestone && s.Ticks > 0) {
						planning.Duration = s;
					}
					else {
						planning.Duration = TimeSpan.Zero;
					}
				}

				// The parent is looked up by file uid among the imported objects. If it is
				// missing, the walk stops with false, but the plannings collected so far stay in
				// the import list.
				if (task.ParentTask != null && task.ParentTask.Uid != 0) {
					Planning parentPlanning = FindBusinessObjectByTask<Planning>(task.ParentTask);
					if (parentPlanning == null) {
						return false;
					}
					planning.ParentPlanningId = parentPlanning.PlanningId;
				}

				planning.AbsolutePosition = position;
				position++;

				// Recurses into the children of a task that has any.
				if (0 < task.Children.Count) {
					result = AddPlanningsFromMPXTask(task, groupId, currentProject);
				}
			}
			return result;
		}

		/// <summary>
		/// Mind map import walks the task tree from the root task.
		/// </summary>
		private Boolean AddMindMapFromMPXFile(Aspose.Tasks.Project file) {
			return AddMindMapFromMPXTask(file.RootTask);
		}

		private Boolean AddMindMapFromMPXTask(Aspose.Tasks.Task parentTask) {
			IEnumerator taskChildEnumerator = parentTask.Children.GetEnumerator();
			Boolean result = true;

			while (taskChildEnumerator.MoveNext()) {
				Aspose.Tasks.Task task = (Aspose.Tasks.Task)taskChildEnumerator.Current;

				// The uid 0 task is skipped, so its direct children find no mapped parent and
				// become top-level nodes.
				if (task.Uid == 0)
					continue;

				MindMapNode node = new MindMapNode();
				_importList.Add(node);
				_taskMapper.Add(new UniqueIdIntMap(node.MindMapNodeId, task.Uid));

				node.Description = task.Name;
				node.LongDescription = task.Notes;
				node.Progress = task.PercentComplete;

				// A task whose parent was never mapped gets no parent id and stays top-level.
				MindMapNode parentNode = FindBusinessObjectByTask<MindMapNode>(task.ParentTask);
				if (parentNode != null) {
					node.ParentNodeId = parentNode.MindMapNodeId;
				}

				if (task.Children.Count > 0) {
					result = AddMindMapFromMPXTask(task);
				}
			}
			return result;
		}

		/// <summary>
		/// Reverse lookup from a file task uid to the Guid of the object created for it, then a
		/// linear search of the import list by primary key. Returns null when the uid is unmapped
		/// or no object matches.
		/// </summary>
		private T FindBusinessObjectByTask<T>(Aspose.Tasks.Task task) where T : BusinessObject {
			Guid? uid = _taskMapper.FindByIntId(task.Uid);

			if (uid == null) {
				return null;
			}

			T resultObj = null;

			foreach (BusinessObject obj in _importList) {
				// Each import call holds objects of only one type in the import list, so the cast
				// matches the caller's type argument.
				T objT = (T)obj;

				if (objT.PrimaryKeyValue.Equals(uid.Value)) {
					resultObj = objT as T;
					break;
				}
			}

			return resultObj;
		}

		private Boolean AddPlanningLinksFromMPXFile(Aspose.Tasks.Project file, Project currentProject) {
			foreach (TaskLink link in file.TaskLinks) {
				// Links without both a predecessor and a successor are skipped. If either end does
				// not resolve to an imported planning, the method stops with false.
				if (link.SuccTask != null && link.PredTask != null) {
					Planning succPlanning = FindBusinessObjectByTask<Planning>(link.SuccTask);

					if (succPlanning == null) {
						return false;
					}

					Planning predPlanning = FindBusinessObjectByTask<Planning>(link.PredTask);

					if (predPlanning == null) {
						return false;
					}

					// Link types the switch does not list fall back to FinishToStart.
					PrineNex.Common.Gantt.Data.ConstraintType type = PrineNex.Common.Gantt.Data.ConstraintType.FinishToStart;

					switch (link.LinkType) {
						case TaskLinkType.FinishToFinish:
							type = PrineNex.Common.Gantt.Data.ConstraintType.FinishToFinish;
							break;
						case TaskLinkType.FinishToStart:
							type = PrineNex.Common.Gantt.Data.ConstraintType.FinishToStart;
							break;
						case TaskLinkType.StartToFinish:
							type = PrineNex.Common.Gantt.Data.ConstraintType.StartToFinish;
							break;
						case TaskLinkType.StartToStart:
							type = PrineNex.Common.Gantt.Data.ConstraintType.StartToStart;
							break;
					}

					// The link lag is passed on without conversion.
					var relation = new PlanningConstraintRelation(currentProject.GanttModel, predPlanning, succPlanning, type, link.LinkLag, 0);

					// The relation is added to the gantt model's constraints after being cast to
					// the scheduling dependency type.
					currentProject.GanttModel.Constraints.Add((SchedulingPlanningDependency)relation);
				}
			}
			return true;
		}
		#endregion
	}
}
