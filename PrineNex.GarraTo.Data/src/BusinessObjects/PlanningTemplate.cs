/*
 * Stores a set of project plannings as XML text encoded into a byte array, and turns that XML back
 * into new plannings inside a project's Gantt model. To save, WriteData reflects over the
 * ColumnInfo-marked properties of each planning and of its constraints, reservations, documents
 * and custom fields, writing them into the cached XmlDocument. It then copies the XML text into
 * Data before either a file write or SaveChanges. To load, Data is filled (optionally from a file)
 * and parsed lazily into that same cached document; InitPlanningItems rewrites old planning ids
 * inside it to the new ids so InitConstraints can later resolve dependencies through the model.
 * Non-fatal load problems are reported through the LoaderMessage event rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Exceptions;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Resources;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Gantt;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents a template based on an project plan or plannings list.
    /// </summary>
    [Serializable, DoNotObfuscateType]
    [TableInfo(typeof(PlanningTemplate))]
    public class PlanningTemplate : BusinessObjectBase, IComparable
    {
        /// <summary>
        /// Occurs if an error occurs while loading the template.
        /// </summary>
        public event LoadErrorHandler LoaderMessage;

        /// <summary>
        /// Handlers receive the template as sender and a localized text from the string resources.
        /// LoadTemplate raises it when dependencies fail to load and when reservations kept a
        /// contact but had no resource.
        /// </summary>
        public delegate void LoadErrorHandler(object sender, string message);

        #region XmlString

        /// <summary>
        /// Converts data bytes into an xml string.
        /// </summary>
        public string XmlString
        {
            // Decodes Data as UTF-16 little-endian text, the encoding the setter uses, so bytes
            // written by SaveToFile and read back by LoadFromFile decode to the same XML; returns
            // null while no data is set.
            get
            {
                if (this.Data != null)
                {
                    UnicodeEncoding encoding = new UnicodeEncoding();
                    return encoding.GetString(this.Data);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // A null value is ignored, so Data cannot be cleared through this property. Any
                // other value goes through the Data setter and raises its change events when
                // attached. The cached XmlDocument is not reset here.
                if (value != null)
                {
                    UnicodeEncoding encoding = new UnicodeEncoding();
                    this.Data = encoding.GetBytes(value);
                }
            }
        }

        #endregion

        #region PlanningTemplateId

        public const string PLANNINGTEMPLATEID_PROPERTYNAME = "PlanningTemplateId";
        [PropertyName("PlanningTemplateId"), ColumnInfo(true, false)]
        private Guid _planningTemplateId;
        [FieldName("_planningTemplateId"), PromptName("PlanningTemplateId"), ColumnInfo(true, false)]
        public virtual Guid PlanningTemplateId
        {
            get { return _planningTemplateId; }
            // The constructor writes the field directly, so the new id is assigned without change
            // events; this setter is reachable only from inside the class.
            private set
            {
                Guid oldValue = _planningTemplateId;
                // Change events fire only for an attached object and a real change. A handler of
                // the changing event can set Cancel to keep the old value, and then no changed
                // event follows.
                if (IsAttached && (oldValue != value))
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }

                _planningTemplateId = value;

                if (IsAttached && (oldValue != value))
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #region Name

        public const string NAME_PROPERTYNAME = "Name";
        [PropertyName("Name"), ColumnInfo(false, false)]
        private string _name;
        [FieldName("_name"), PromptName("Name"), ColumnInfo(false, false, 50)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                string oldValue = _name;
                if (IsAttached && (oldValue != value))
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }

                _name = value;

                if (IsAttached && (oldValue != value))
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #region Data

        public const string DATA_PROPERTYNAME = "Data";
        [PropertyName("Data"), ColumnInfo(false, false)]
        private byte[] _data;
        [FieldName("_data"), PromptName("Data"), ColumnInfo(false, false)]
        public virtual byte[] Data
        {
            get { return _data; }
            set
            {
                byte[] oldValue = _data;
                // Arrays are compared by reference, so assigning a new array with identical bytes
                // still counts as a change and raises both events.
                if (IsAttached && (oldValue != value))
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }

                _data = value;

                if (IsAttached && (oldValue != value))
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #region XmlDocument

        /// <summary>
        /// Parsed form of Data, built on first access and then reused. Setting Data or XmlString
        /// later does not rebuild it; only OverwriteTemplate clears it, so LoadFromFile must run
        /// before the first access for loaded content to be seen. Loading also rewrites ids inside
        /// this cached document.
        /// </summary>
        private XmlDocument _xmlDocument;

        public XmlDocument XmlDocument
        {
            get
            {
                if (_xmlDocument == null)
                {
                    // With no data yet, an empty root element named Plannings is created and
                    // stamped with the current resource culture and the application version;
                    // WriteData later appends Planning elements under it.
                    if (XmlString == null)
                    {
                        _xmlDocument = new XmlDocument();

                        XmlNode root = _xmlDocument.CreateElement("Plannings");
                        _xmlDocument.AppendChild(root);

                        //Save culture
                        XmlAttribute culture = _xmlDocument.CreateAttribute("Culture");
                        // The culture recorded here is what Culture later returns, and it governs
                        // how numbers written by WriteData are parsed back on load.
                        culture.InnerText = IQResourceManager.CurrentCulture.Name;
                        root.Attributes.Append(culture);

                        // Save version
                        Version version = AppConfig.AssemblyVersion;
                        // The version attribute is written for reference; nothing in this class
                        // reads it back.
                        XmlAttribute v = _xmlDocument.CreateAttribute("Version");
                        v.InnerText = version.ToString();
                        root.Attributes.Append(v);
                    }
                    else
                    {
                        _xmlDocument = new XmlDocument();
                        // Clearing the resolver means external resources, such as DTDs referenced
                        // by the stored XML, are not fetched during LoadXml.
                        _xmlDocument.XmlResolver = null;
                        // LoadXml throws XmlException for malformed text, and that exception
                        // surfaces in whichever caller first touches XmlDocument.
                        _xmlDocument.LoadXml(XmlString);
                    }
                }
                return _xmlDocument;
            }
        }

        #endregion

        #region Culture

        /// <summary>
        /// Culture used to parse stored numbers and custom field values. The new CultureInfo takes
        /// user overrides into account, and an unknown culture name in the attribute makes its
        /// constructor throw CultureNotFoundException.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                // Reading XmlDocument here can trigger the lazy parse or the creation of an empty
                // document.
                var node = XmlDocument.SelectSingleNode("/Plannings");
                if (node != null)
                {
                    var attributes = node.Attributes;
                    if (attributes != null)
                    {
                        var cultureAttribute = attributes["Culture"];
                        if (cultureAttribute != null)
                        {
                            return new CultureInfo(cultureAttribute.InnerText, true);
                        }
                    }
                }

                // Templates whose root has no Culture attribute are parsed with the current
                // resource culture.
                return IQResourceManager.CurrentCulture;
            }
        }

        #endregion

        #region Plannings

        /// <summary>
        /// Source list for WriteData. It is set only by the list constructor and OverwriteTemplate,
        /// and WriteData requires it to be set.
        /// </summary>
        private BusinessObjectList<Planning> _plannings;

        private BusinessObjectList<Planning> Plannings
        {
            get { return _plannings; }
        }

        #endregion

        /// <summary>
        /// When false, LoadTemplate clears set progress values and calls SetState(false) on
        /// finished work packages of the loaded plannings.
        /// </summary>
        public bool LoadProgress { get; set; }

        /// <summary>
        /// When false, reservation contacts are dropped during loading, and their UpdateEventType
        /// handlers are detached while XML values are assigned.
        /// </summary>
        public bool LoadResources { get; set; }

        #region Constructors

        public PlanningTemplate()
        {
            // Each instance gets a fresh id, including templates whose data is later filled from a
            // file.
            _planningTemplateId = Guid.NewGuid();
        }

        public PlanningTemplate(BusinessObject parent)
            : this()
        {
            base.SetParentBusinessObject(parent);
        }

        public PlanningTemplate(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Marks a deserialized template Unchanged rather than keeping whatever state the base
            // constructor leaves.
            ObjectState = BusinessObjectState.Unchanged;
        }

        public PlanningTemplate(BusinessObjectList<Planning> plannings)
            : this()
        {
            if (plannings == null)
            {
                throw new ArgumentNullException("plannings");
            }

            // Sorts the caller's list in place by absolute position. WriteData therefore emits
            // Planning elements in that order, and GetTimeDifference later treats the first of
            // them as the reference start.
            plannings.SortByAbsolutePosition();
            _plannings = plannings;
        }

        #endregion

        public static BusinessObjectDataLoader<PlanningTemplate> GetLoader()
        {
            // Builds a new model instance on each call and returns its loader for this type.
            return new GarraToPMModel().GetLoader<PlanningTemplate>();
        }

        #region Methods

        #region Load methods

        /// <summary>
        /// Reads the file into Data, then uses the project's planned start date as the target
        /// start, or the current time when none is planned. A missing file leaves Data unchanged,
        /// so whatever the template already held is loaded instead.
        /// </summary>
        public BusinessObjectList<Planning> LoadTemplate(IGanttModelBusinessObject project, string path, bool automaticCalculation)
        {
            LoadFromFile(path);
            DateTime startDate = project.PlannedStartDate.HasValue ? project.PlannedStartDate.Value : DateTime.Now;

            return this.LoadTemplate(project, startDate, automaticCalculation);
        }

        /// <summary>
        /// Creates new plannings from the template XML, places them after the project's existing
        /// plannings, binds them into the project's Gantt model and recreates their dependencies.
        /// The returned list holds only the new plannings, while project.Plannings ends up with
        /// both old and new.
        /// </summary>
        public BusinessObjectList<Planning> LoadTemplate(IGanttModelBusinessObject project, DateTime startDate, bool automaticCalculation)
        {
            SchedulingGanttModel ganttModel = project.GanttModel;
            BusinessObjectList<Planning> plannings = new BusinessObjectList<Planning>();

            // True when at least one loaded reservation kept a contact but had no resource; the
            // matching message is raised only after scheduling has finished.
            bool tryToAssignResources = InitPlanningItems(plannings, ganttModel, project);

            // Without automatic calculation, each non-summary planning is pinned with a
            // start-no-earlier-than date shifted to the chosen start. With it, every planning gets
            // a dateless as-soon-as-possible constraint, or as-late-as-possible for backward
            // scheduling, and the start date is not used.
            if (automaticCalculation == false)
                ShiftPlannings(startDate, plannings);
            else
                SetPlanningConstraint(project, plannings);

            // New plannings are numbered after the highest existing absolute position: if the
            // project's highest is 7, the loaded ones get 8, 9, 10 and so on in template order.
            int absolutePositionShift = project.Plannings.HighestAbsolutePositionNumber() + 1;

            for (int i = 0; i < plannings.Count; i++)
            {
                Planning planning = plannings[i];
                if (LoadProgress == false)
                {
                    // Only a set progress is reset to 0; a null progress stays null.
                    if (planning.Progress.HasValue)
                        planning.Progress = 0;
                    foreach (PlanningReservation reservation in planning.WorkPackages.Where(wp => wp.IsDone == true))
                    {
                        reservation.SetState(false);
                    }
                }

                // A missing color flag defaults to 0 before the planning joins the project.
                if (planning.ColorFlag == null)
                    planning.ColorFlag = 0;

                planning.AbsolutePosition = absolutePositionShift + i;
                project.Plannings.Add(planning);

                // Reservations are assigned the target project's key and parented to it, so
                // ProjectId elements from the XML never matter.
                foreach (PlanningReservation p in planning.WorkPackages)
                {
                    p.ProjectId = project.PrimaryKeyValue;
                    p.SetParentBusinessObject(project as BusinessObject);
                }
            }

            try
            {
                // Sorting by relative position before DataBind hands the model the plannings in
                // relative-position order rather than the absolute order assigned above.
                project.Plannings.SortByRelativePosition();

                // The schedule session wraps binding and constraint creation, and
                // EndScheduleSession sits in finally so the session is closed even when DataBind
                // or the constraint step throws. InitConstraints opens and closes its own session
                // inside this one.
                ganttModel.BeginScheduleSession();
                ganttModel.DataBind(project.Plannings);
                try
                {
                    // Any exception from constraint creation, such as a malformed id or lag value,
                    // stops that loop and becomes a single dependency message.
                    InitConstraints(project.Plannings, ganttModel);
                }
                catch
                {
                    // Without subscribers, the failure is dropped silently.
                    if (LoaderMessage != null)
                        LoaderMessage(this, IQResourceManager.StringResources.GetString("MESSAGEBOX_COULD_NOT_LOAD_DEPENDENCY"));
                }
            }
            finally
            {
                ganttModel.EndScheduleSession();
            }

            if (tryToAssignResources && LoaderMessage != null)
            {
                LoaderMessage(this, IQResourceManager.StringResources.GetString("TEMPLATE_LOADER_RESOURCESMISSING"));
            }

            return plannings;
        }

        /// <summary>
        /// Applies the same dateless constraint to every planning, summaries included:
        /// as-late-as-possible when the project schedules backward, otherwise as-soon-as-possible.
        /// </summary>
        private void SetPlanningConstraint(IGanttModelBusinessObject project, List<Planning> plannings)
        {
            ActivityConstraintType constraintType = ActivityConstraintType.AsSoonAsPossible;

            if (project.BackwardScheduling)
            {
                constraintType = ActivityConstraintType.AsLateAsPossible;
            }

            foreach (Planning planning in plannings)
            {
                planning.SetContstraint(constraintType, null);
            }
        }

        /// <summary>
        /// Moves the template onto the chosen start by offsetting every non-summary planning by the
        /// gap between the first planning's start and that date. For example, if the first planning
        /// starts three days before the chosen date, a task that began two days after the first one
        /// is pinned to start no earlier than five days after its template start, that is, two days
        /// after the chosen date.
        /// </summary>
        private void ShiftPlannings(DateTime dialogStartDate, List<Planning> plannings)
        {
            // Calculate difference between first item and dialog time
            TimeSpan timeDifference = GetTimeDifference(dialogStartDate, plannings);

            foreach (Planning newPlanning in plannings)
            {
                if (newPlanning.IsSummary == false)
                {
                    DateTime idealStartTime = newPlanning.StartTime.Add(timeDifference);
                    newPlanning.SetContstraint(ActivityConstraintType.StartNoEarlierThan, idealStartTime);
                }
            }
        }

        /// <summary>
        /// Both branches yield startDate minus the first planning's StartDateTime, because the
        /// second computes the reverse gap and then negates it. With the first planning at 10:00
        /// and a start of 08:00, the else branch gives two hours, negated to minus two hours, which
        /// moves plannings earlier. An empty list gives zero.
        /// </summary>
        private TimeSpan GetTimeDifference(DateTime startDate, List<Planning> plannings)
        {
            TimeSpan span = TimeSpan.Zero;
            bool isPositive = true;
            if (plannings.Count > 0)
            {
                if (plannings[0].StartTime <= startDate)
                {
                    span = startDate - plannings[0].StartDateTime;
                    isPositive = true;
                }
                else
                {
                    span = plannings[0].StartDateTime - startDate;
                    isPositive = false;
                }
            }

            if (!isPositive)
            {
                span = -span;
            }

            return span;
        }

        /// <summary>
        /// Creates one Planning per Planning element, parented to the project, and fills it from
        /// the element's children by name. The ids in the XML are the old ones, so as each
        /// planning's elements are read, its constraint and parent references are rewritten to the
        /// new planning's id. This happens both in the shared XmlDocument and in plannings already
        /// created.
        /// </summary>
        private bool InitPlanningItems(List<Planning> plannings, SchedulingBaseModel model, IGanttModelBusinessObject project)
        {
            var tryToAssignResources = false;
            XmlNodeList planningNodes = XmlDocument.SelectNodes("/Plannings/Planning");
            if (planningNodes != null)
            {
                foreach (XmlNode planningNode in planningNodes)
                {
                    Planning planning = new Planning(model);
                    planning.SetParentBusinessObject(project as BusinessObject);
                    plannings.Add(planning);

                    // Holds this planning's own old id, read from its PlanningId element. It is
                    // used when the IsGrouping element arrives, so PlanningId must come before
                    // IsGrouping within the element.
                    string oldParentPlanningId = null;
                    foreach (XmlNode node in planningNode.ChildNodes)
                    {
                        switch (node.Name)
                        {
                            // The old id is only recorded, never assigned; the planning keeps the
                            // id it was created with.
                            case "PlanningId":
                                oldParentPlanningId = node.InnerText;
                                break;
                            // Only the first FromConstraint under this element decides which id
                            // text gets rewritten; see ReplaceToPlanningIds.
                            case "FromConstraints":
                                ReplaceToPlanningIds(planning, node);
                                break;
                            case "ToConstraints":
                                ReplaceFromPlanningIds(planning, node);
                                break;
                            // Reservations load only when work packages may be modified and the
                            // planning is not grouping; otherwise short-circuiting skips
                            // AssignWorkPackageEntries and the reservations are dropped.
                            // IsGrouping here is whatever the planning holds at this point, since
                            // the IsGrouping element's own value is never assigned.
                            case "Resources":
                                if (project.Permission.WorkPackageModifyAllowed &&
                                    planning.IsGrouping == false &&
                                    AssignWorkPackageEntries(node, planning))
                                {
                                    tryToAssignResources = true;
                                }
                                break;
                            // Link entries become new documents in the project; see
                            // AssignPlanningLinkEntries.
                            case "PlanningLinks":
                                AssignPlanningLinkEntries(node, planning);
                                break;
                            // Relations only link documents the project already has; without
                            // document permission they are skipped.
                            case "PlanningDocumentRelations":
                                if (project.Permission.DocumentModifyAllowed == true)
                                    AssignPlanningDocumentRelationEntries(node, planning);
                                break;
                            // WriteData writes this element before the relations, so on load any
                            // missing documents are created before the relations try to link them.
                            case "PlanningDocuments": // backward compatibility
                                if (project.Permission.DocumentModifyAllowed == true)
                                    AssignPlanningDocumentEntries(node, planning);
                                break;
                            case "CustomEntries":
                                AssignCustomEntries(node, planning);
                                break;
                            // The element's value is not assigned; its arrival is the point where
                            // parent references are rewritten. The first call updates
                            // ParentPlanningId elements still to be read, and the second updates
                            // plannings already created from earlier elements, so children on
                            // either side of their parent point at the new id.
                            case "IsGrouping":
                                this.ReplaceParentPlanningId(planning, oldParentPlanningId);
                                ReplaceParentPlanningId(plannings, planning, oldParentPlanningId);
                                break;
                            case "MonitorId":
                                // Do nothing. Deprecated node.
                                break;
                            case "ProjectId":
                                // Do nothing. Project ids are being set when pasting project plan items into other project.
                                break;
                            // Any other element is matched to a writable Planning property of the
                            // same name; unmatched names are ignored.
                            default:
                                AssignNodeData(node, planning);
                                break;
                        }
                    }

                    // Save values before DataBind to maintain the calculated values.
                    // After the databinding we will restore them again.
                    bool isMilestone = planning.IsMilestone;
                    // Times are read after all elements have been assigned. The first child
                    // element is then overwritten with the new id, which requires the PlanningId
                    // column to be the first element WriteData wrote.
                    DateTime start = planning.StartDateTime;
                    DateTime finish = planning.EndDateTime;

                    // Save new guid for new created planning
                    planningNode.ChildNodes[0].InnerText = planning.PlanningId.ToString();

                    planning.StartTime = start;
                    planning.EndTime = finish;

                    // Falls back to the default calendar when the stored calendar id is unknown in
                    // the model. The default calendar must exist there, because the result is used
                    // without a check.
                    WorkCalendar workCalendar = model.FindCalendar(planning.CalendarId);
                    if (workCalendar == null)
                    {
                        // try to find default calendar
                        workCalendar = model.FindCalendar(Calendar.DefaultCalendarId);
                        planning.CalendarId = workCalendar.CalendarId;
                    }

                    // Duration is recomputed as working time between the restored start and finish
                    // under this calendar, not taken from the template, so it follows the
                    // calendars of the target model.
                    TimeSpan workPeriod = workCalendar.WorkBetween(start, finish);
                    planning.Duration = workPeriod;

                    // we need to restore this values
                    // and do not take into account from planning template
                    planning.IsMilestone = isMilestone;
                }
            }

            return tryToAssignResources;
        }

        /// <summary>
        /// Reads a Guid from an element whose name matches a writable PlanningReservation property,
        /// converting it as AssignNodeData would. Returns Guid.Empty when the property is missing
        /// or read-only, is a primary key, has empty text, or converts to text that is not a Guid.
        /// </summary>
        private Guid GetGroupIdFromPlanning(XmlNode planningNode)
        {
            PropertyInfo property = typeof(PlanningReservation).GetProperty(planningNode.Name);
            Guid id = Guid.Empty;

            // The property must exist and the values must not be null or empty when not referring to a primary key
            if (null != property && property.CanWrite)
            {
                ColumnInfoAttribute ci = Attribute.GetCustomAttribute(property, typeof(ColumnInfoAttribute)) as ColumnInfoAttribute;
                bool isPrimaryKey = ci != null ? ci.IsPrimaryKey : false;

                if (!string.IsNullOrEmpty(planningNode.InnerText) && !isPrimaryKey)
                {
                    // For a Guid-typed property, GetNodeValue itself throws FormatException on
                    // malformed text, so TryParse only guards other property types.
                    var result = this.GetNodeValue(planningNode, property);

                    Guid.TryParse(result.ToString(), out id);

                    return id;
                }
            }

            return id;
        }

        /// <summary>
        /// Rewrites every ParentPlanningId element in the document that holds the old id to the
        /// planning's new id; an empty old id changes nothing.
        /// </summary>
        private void ReplaceParentPlanningId(Planning planning, string oldParentPlannigId)
        {
            XmlNodeList planningNodes = XmlDocument.SelectNodes("/Plannings/Planning/ParentPlanningId");
            if (planningNodes != null)
            {
                foreach (XmlNode node in planningNodes)
                {
                    if (!string.IsNullOrEmpty(oldParentPlannigId) && (!string.IsNullOrEmpty(node.InnerText)))
                    {
                        if (node.InnerText.Equals(oldParentPlannigId))
                        {
                            node.InnerText = planning.PlanningId.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same rewrite for plannings already created. The comparison is on Guid.ToString text,
        /// which matches the XML because WriteData wrote Guids with ToString.
        /// </summary>
        private void ReplaceParentPlanningId(List<Planning> plannings, Planning planning, string oldPlanningId)
        {
            foreach (var item in plannings)
            {
                if (item.ParentPlanningId != null)
                {
                    if (item.ParentPlanningId.Value.ToString() == oldPlanningId)
                    {
                        item.ParentPlanningId = planning.PlanningId;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the ToPlanningId of the first FromConstraint under the given FromConstraints
        /// element. Every ToPlanningId anywhere in the document holding that text, in both
        /// FromConstraint and ToConstraint elements, is replaced by the planning's new id. The
        /// element must contain a FromConstraint with a ToPlanningId; otherwise an indexer returns
        /// null and the read throws.
        /// </summary>
        private void ReplaceToPlanningIds(Planning planning, XmlNode planningIdNode)
        {
            XmlNodeList fromIdNodeList = XmlDocument.SelectNodes("/Plannings/Planning/FromConstraints/FromConstraint/ToPlanningId");
            string search = planningIdNode["FromConstraint"]["ToPlanningId"].InnerText;
            if (fromIdNodeList != null)
            {
                foreach (XmlNode idNode in fromIdNodeList)
                {
                    if (idNode.InnerText.Equals(search))
                    {
                        idNode.InnerText = planning.PlanningId.ToString();
                    }
                }
            }

            XmlNodeList toIdNodeList = XmlDocument.SelectNodes("/Plannings/Planning/ToConstraints/ToConstraint/ToPlanningId");
            if (toIdNodeList != null)
            {
                foreach (XmlNode idNode in toIdNodeList)
                {
                    if (idNode.InnerText.Equals(search))
                    {
                        idNode.InnerText = planning.PlanningId.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ReplaceToPlanningIds for FromPlanningId: the first ToConstraint's
        /// FromPlanningId selects the text that is replaced by the new id throughout the document.
        /// </summary>
        private void ReplaceFromPlanningIds(Planning planning, XmlNode planningIdNode)
        {
            XmlNodeList fromIdNodeList = XmlDocument.SelectNodes("/Plannings/Planning/ToConstraints/ToConstraint/FromPlanningId");
            string search = planningIdNode["ToConstraint"]["FromPlanningId"].InnerText;
            if (fromIdNodeList != null)
            {
                foreach (XmlNode idNode in fromIdNodeList)
                {
                    if (idNode.InnerText.Equals(search))
                    {
                        idNode.InnerText = planning.PlanningId.ToString();
                    }
                }
            }

            XmlNodeList toIdNodeList = XmlDocument.SelectNodes("/Plannings/Planning/FromConstraints/FromConstraint/FromPlanningId");
            if (toIdNodeList != null)
            {
                foreach (XmlNode idNode in toIdNodeList)
                {
                    if (idNode.InnerText.Equals(search))
                    {
                        idNode.InnerText = planning.PlanningId.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Builds dependency relations from FromConstraint elements only, after InitPlanningItems
        /// has rewritten their ids; ToConstraint elements serve solely for that rewrite. Both ends
        /// are looked up in the model, so the plannings must be bound before this runs.
        /// </summary>
        private void InitConstraints(List<Planning> plannings, SchedulingBaseModel model)
        {
            model.BeginScheduleSession();
            try
            {
                XmlNodeList constraintNodes = XmlDocument.SelectNodes("/Plannings/Planning/FromConstraints/FromConstraint");
                if (constraintNodes != null)
                {
                    foreach (XmlNode node in constraintNodes)
                    {
                        // Defaults used when an element lacks the matching child: empty ids,
                        // start-to-end type, zero lag and lag format 0.
                        Guid fromPlanningId = Guid.Empty;
                        Guid toPlanningId = Guid.Empty;
                        ConstraintType dependencyType = ConstraintType.StartToEnd;
                        double lag = 0;
                        int lagFormat = 0;

                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            switch (childNode.Name)
                            {
                                case "ToPlanningId":
                                    toPlanningId = new Guid(childNode.InnerText);
                                    break;
                                case "FromPlanningId":
                                    fromPlanningId = new Guid(childNode.InnerText);
                                    break;
                                case "DependencyType":
                                    // The stored integer is cast directly to ConstraintType.
                                    // int.Parse throws on non-numeric text, which ends the whole
                                    // loop.
                                    dependencyType = (ConstraintType)int.Parse(childNode.InnerText);
                                    break;
                                case "Lag":
                                    // Lag is read as a double with the template's culture, as it
                                    // was written.
                                    lag = double.Parse(childNode.InnerText, Culture);
                                    break;
                                case "LagFormat":
                                    lagFormat = int.Parse(childNode.InnerText);
                                    break;
                            }
                        }

                        // Relations whose ends are not found are dropped without notice. Failures
                        // while building or adding a single relation are swallowed, so the
                        // remaining relations still load.
                        Planning fromPlanning = model.FindPlanning(fromPlanningId);
                        Planning toPlanning = model.FindPlanning(toPlanningId);

                        if (fromPlanning != null && toPlanning != null)
                        {
                            try
                            {
                                PlanningConstraintRelation conRelation = new PlanningConstraintRelation(model, fromPlanning, toPlanning, dependencyType, lag, lagFormat);
                                model.Constraints.Add(conRelation);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            finally
            {
                model.EndScheduleSession();
            }
        }

        #endregion

        /// <summary>
        /// Persists through SaveChanges after writing the XML; no file is involved.
        /// </summary>
        public void Save()
        {
            this.Save(string.Empty, false);
        }

        /// <summary>
        /// WriteData runs first so Data holds the current plannings before either target is
        /// written.
        /// </summary>
        public void Save(string path, bool saveToFile)
        {
            this.WriteData();

            if (saveToFile == true)
                SaveToFile(path);
            else
                SaveChanges();
        }

        /// <summary>
        /// Serializes Plannings, except a project summary planning, as Planning elements appended
        /// under the root of the cached document, then copies the text into Data. Because it
        /// appends, calling it again on the same cached document adds the plannings a second time;
        /// OverwriteTemplate clears the cache before saving.
        /// </summary>
        public void WriteData()
        {
            // Column metadata decides which Planning properties become elements, and its order is
            // the element order the loader later sees.
            BusinessObjectMetaData plannningMetaData = new BusinessObjectMetaData(typeof(Planning));

            XmlNode plannings = XmlDocument.SelectSingleNode("/Plannings");

            // The project summary is left out, and any Guid column equal to its id is written
            // empty, so plannings parented to the summary become top-level in the template.
            var projectSummaryPlanning = Plannings.FirstOrDefault(p => p.IsProjectSummary);

            foreach (Planning item in Plannings)
            {
                if (item == projectSummaryPlanning)
                    continue;
                XmlNode planningNode = XmlDocument.CreateElement("Planning");
                plannings.AppendChild(planningNode);

                // write values to XML
                foreach (MemberMetaData info in plannningMetaData.ColumnMetaData)
                {
                    // DescriptionId is skipped; the description text is written separately as
                    // DescriptionRTF below.
                    if (info.ColumnName == "DescriptionId") continue;
                    XmlNode node = XmlDocument.CreateElement(info.ColumnName);
                    planningNode.AppendChild(node);

                    object o = info.Property.GetValue(item, null);

                    if (projectSummaryPlanning != null && o is Guid)
                    {
                        o = (Guid)o == projectSummaryPlanning.PlanningId ? null : o;
                    }

                    if (o != null)
                    {
                        if (o is DateTime)
                        {
                            // Dates are stored as tick counts, which GetNodeValue reads back
                            // without any culture; a DateTime one day after DateTime.MinValue is
                            // written as 864000000000.
                            node.InnerText = ((DateTime)o).Ticks.ToString();
                        }
                        else
                        {
                            // Other values use ToString with the current culture and are parsed
                            // back with the culture recorded on the root element.
                            node.InnerText = o.ToString();
                        }
                    }
                }

                XmlNode descriptionNode = XmlDocument.CreateElement("DescriptionRTF");
                descriptionNode.InnerText = item.DescriptionRTF;
                planningNode.AppendChild(descriptionNode);

                // Records the planning's position number; on load it is treated like any other
                // element, by matching a property name.
                var templatePositionNode = XmlDocument.CreateElement("TemplatePosition");
                templatePositionNode.InnerText = item.PositionNumber.ToString();
                planningNode.AppendChild(templatePositionNode);

                // Constraint, resource, document and custom-field sections follow the columns in
                // this fixed order, and every section except CustomEntries is written only when
                // non-empty.
                CreateFromConstraintsNodes(item, planningNode);

                CreateToConstraintsNodes(item, planningNode);

                CreateResourcesNodes(item, planningNode);

                CreateDocumentNodes(item, planningNode);
                CreateDocumentRelationNodes(item, planningNode);

                CreateCustomFieldNodes(item, planningNode);
            }

            // fills the data field
            XmlString = XmlDocument.OuterXml;
        }

        /// <summary>
        /// Replaces the template content with the given plannings. The data field is cleared
        /// directly, so no change events fire. The cached document is dropped, so a fresh root with
        /// the current culture and version is built, and Save then writes and persists the new XML.
        /// </summary>
        public void OverwriteTemplate(BusinessObjectList<Planning> plannings)
        {
            _plannings = plannings;
            _xmlDocument = null;
            _data = null;
            Save();
        }

        #region LoadFromFile | SaveToFile

        /// <summary>
        /// Writes the content of the Data field to the given path.
        /// </summary>
        /// <param name="templateFileName">The file where the template is stored.</param>
        public void SaveToFile(string templateFileName)
        {
            // Replaces any existing file with the raw bytes of Data, which are UTF-16 text without
            // a byte-order mark. Data must be set, and WriteData ensures this.
            FileInfo fileInfo = new FileInfo(templateFileName);
            if (fileInfo.Exists == true)
            {
                try
                {
                    File.Delete(templateFileName);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            // CreateNew fails when the file already exists, which is why the old file is deleted
            // first.
            using (FileStream stream = new FileStream(templateFileName, FileMode.CreateNew))
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Write(byte[]) writes the array as-is with no length prefix, so LoadFromFile
                    // can read the whole file back as the data.
                    writer.Write(Data);
                    writer.Close();
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Gets the content from a path and fills it into the Data field.
        /// </summary>
        /// <param name="templateFileName">The path where the template is stored.</param>
        public void LoadFromFile(string templateFileName)
        {
            // load template
            FileInfo fileInfo = new FileInfo(templateFileName);
            // A missing file is ignored silently, and Data keeps its previous content.
            if (fileInfo.Exists == true)
            {
                try
                {
                    long length = fileInfo.Length;

                    using (FileStream stream = new FileStream(templateFileName, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader reader = new BinaryReader(stream))
                        {
                            // The whole file becomes Data. Because XmlDocument is cached, this
                            // content is parsed only if the document has not been accessed yet.
                            Data = reader.ReadBytes((int)length);
                            reader.Close();
                            stream.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        #endregion

        #region Assign XML node entries

        /// <summary>
        /// Builds one PlanningReservation per child of the Resources element and adds it to the
        /// planning's work packages. Returns true if any reservation keeps a contact but has no
        /// resource, which can happen only when LoadResources is true, since otherwise contacts are
        /// cleared.
        /// </summary>
        private bool AssignWorkPackageEntries(XmlNode planningNode, Planning planning)
        {
            bool tryToAssignResource = false;

            // The default group is the first group; the planning's sibling GroupId element
            // replaces it only when that group exists in the cache.
            Guid groupGuid = Group.GetFirstGroup().GroupId;

            var groupIdNode = planningNode.ParentNode != null ? planningNode.ParentNode["GroupId"] : null;
            if (groupIdNode != null)
            {
                Guid id = this.GetGroupIdFromPlanning(groupIdNode);
                if (BusinessObjectCache.Groups.Contains(id))
                {
                    groupGuid = id;
                }
            }

            // write resource and description for each planning
            foreach (XmlNode reservationNode in planningNode.ChildNodes)
            {
                // load reservation from xml string
                PlanningReservation reservation = new PlanningReservation(planning.Project);

                try
                {
                    // While LoadResources is false, UpdateEventType is detached from the
                    // reservation and its inner description so that assigning XML values does not
                    // trigger it; the finally block reattaches it even if an assignment throws.
                    if (this.LoadResources == false)
                    {
                        reservation.PropertyValueChanged -= reservation.UpdateEventType;
                        reservation.InnerDescription.PropertyValueChanged -= reservation.UpdateEventType;
                    }

                    // Empty elements are skipped so values set by the constructor survive.
                    foreach (XmlNode node in reservationNode.ChildNodes)
                    {
                        if (!string.IsNullOrEmpty(node.InnerText))
                        {
                            this.AssignNodeData(node, reservation);
                        }
                    }
                }
                finally
                {
                    if (this.LoadResources == false)
                    {
                        reservation.PropertyValueChanged += reservation.UpdateEventType;
                        reservation.InnerDescription.PropertyValueChanged += reservation.UpdateEventType;
                    }
                }

                // The creation date is the load time, not the template's.
                reservation.CreatedDate = DateTime.Now;

                if (reservation.GroupId == Guid.Empty)
                {
                    reservation.GroupId = groupGuid;
                }

                // Unnamed reservations take the planning's display name for both name and budget
                // description.
                if (reservation.Name == null)
                {
                    reservation.Name = planning.DisplayName;
                    reservation.BudgetDescription = planning.DisplayName;
                }

                // Without LoadResources, contact and performer are cleared; with it, the performer
                // is set to the contact.
                if (this.LoadResources == false)
                {
                    reservation.ContactId = null;
                    reservation.PerformedByContactId = Guid.Empty;
                }
                else if (reservation.ContactId != null)
                {
                    reservation.PerformedByContactId = reservation.ContactId.Value;
                }

                if (reservation.Resource == null && reservation.ContactId != null)
                {
                    tryToAssignResource = true;
                }

                // Links the reservation to the new planning and resets both numbering fields to 0
                // for every loaded reservation.
                reservation.PlanningId = planning.PlanningId;
                reservation.ConsecutiveNumber = 0;
                reservation.OrdinalPosition = 0;

                planning.WorkPackages.Add(reservation);
            }

            return tryToAssignResource;
        }

        /// <summary>
        /// Handles the older PlanningDocuments layout. Each child whose DocumentId is not yet in
        /// the project becomes a new Document, filled from the child elements, marked as a
        /// zero-size URL and linked to the planning. A child without a DocumentId element is always
        /// created.
        /// </summary>
        private void AssignPlanningDocumentEntries(XmlNode planningXMLNode, Planning planning)
        {
            foreach (XmlNode childNode in planningXMLNode.ChildNodes)
            {
                bool documentAlreadyExists = false;

                foreach (XmlNode node in childNode.ChildNodes)
                {
                    if (node.Name == "DocumentId")
                    {
                        Guid docId = new Guid(node.InnerText);
                        documentAlreadyExists = planning.Project.Documents.Contains(docId);
                        break;
                    }
                }

                if (!documentAlreadyExists)
                {
                    Document document = new Document(planning.Project);
                    foreach (XmlNode xmlNode in childNode.ChildNodes)
                    {
                        if (string.IsNullOrEmpty(xmlNode.InnerText) == false)
                        {
                            this.AssignNodeData(xmlNode, document);
                        }
                    }
                    document.FileSize = 0;
                    document.FileType = "URL";
                    document.AddBusinessObjectLink(planning);

                    // Documents are added under a lock on the project's document collection.
                    lock (planning.Project.Documents)
                    {
                        planning.Project.Documents.Add(document);
                    }
                }
            }
        }

        /// <summary>
        /// Links the planning to project documents found by the DocumentId in each relation
        /// element. Unknown ids, and a planning without a project, are ignored; no document is
        /// created here.
        /// </summary>
        private void AssignPlanningDocumentRelationEntries(XmlNode planningXMLNode, Planning planning)
        {
            foreach (var node in planningXMLNode.ChildNodes)
            {
                foreach (XmlNode childNode in ((XmlNode)node).ChildNodes)
                {
                    if (childNode.Name == "DocumentId")
                    {
                        Guid docId = new Guid(childNode.InnerText);

                        Document doc = planning.Project != null ? planning.Project.Documents[docId] : null;
                        if (doc == null) break;

                        doc.AddBusinessObjectLink(planning);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new project document per link element from positional children: the third
        /// holds the full name and the fourth the link type. The document goes into a parentless
        /// folder named Projectfolder when one exists, otherwise into no folder; a planning without
        /// a project loads no links.
        /// </summary>
        private void AssignPlanningLinkEntries(XmlNode planningXMLNode, Planning planning)
        {
            Project project = planning.Project;
            if (project == null)
            {
                return;
            }

            foreach (XmlNode childNode in planningXMLNode.ChildNodes)
            {
                Document planningDocument = new Document(project);
                planningDocument.ProjectId = project.ProjectId;
                planningDocument.FullName = childNode.ChildNodes[2].InnerText;
                planningDocument.FileType = string.Empty;
                planningDocument.DocumentFolder = project.DocumentFolders.Where(f => (Guid?)null == f.ParentDocumentFolderId && f.FolderName == "Projectfolder").FirstOrDefault();
                planningDocument.UpdateFileInfo();
                planningDocument.FileSize = 0;

                // Link type 1 marks an internet link and 0 a standard file, and any value other
                // than 1 marks a file link. For type 2, IsInternetLink and IsStandardFile are
                // false and IsFileLink is true. Convert.ToInt32 throws on non-numeric text.
                int linkType = Convert.ToInt32(childNode.ChildNodes[3].InnerText);
                planningDocument.IsInternetLink = linkType == 1;
                planningDocument.IsStandardFile = linkType == 0 ? true : false;
                planningDocument.IsFileLink = planningDocument.IsInternetLink == false ? (bool?)true : false;

                planningDocument.AddBusinessObjectLink(planning);
                lock (project.Documents)
                {
                    project.Documents.Add(planningDocument);
                }
            }
        }

        /// <summary>
        /// Restores custom field values per CustomEntry. An entry whose CustomExpandDefaultId
        /// matches one of the planning's custom fields is assigned property by property. Any other
        /// entry falls back to the older layout: the first two children are name and value, matched
        /// to a custom field by display name.
        /// </summary>
        private void AssignCustomEntries(XmlNode planningNode, Planning planning)
        {
            foreach (XmlNode customEntryNode in planningNode.ChildNodes)
            {
                bool customExpandExists = false;

                foreach (XmlNode customEntryPropertyNode in customEntryNode.ChildNodes)
                {
                    if (customEntryPropertyNode.Name == "CustomExpandDefaultId")
                    {
                        Guid customExpandDefaultId = new Guid(customEntryPropertyNode.InnerText);

                        // SingleOrDefault throws when two custom fields share the default id; no
                        // match leaves the entry for the fallback path.
                        var customTaskField = planning.CustomExpands.Cast<CustomExpand>().Where(c => c.CustomExpandDefaultId == customExpandDefaultId).SingleOrDefault();
                        if (customTaskField == null) break;

                        // All child elements are assigned by name, including the id element;
                        // AssignNodeData skips primary-key and unknown properties.
                        foreach (XmlNode node in customEntryNode.ChildNodes)
                        {
                            this.AssignNodeData(node, customTaskField);
                        }

                        customExpandExists = true;
                        break;
                    }
                }

                if (!customExpandExists)
                {
                    string name = customEntryNode.ChildNodes[0].InnerText;
                    string value = customEntryNode.ChildNodes[1].InnerText;

                    // Workaround to keep compatibility to older versions
                    foreach (CustomExpand customExpand in planning.CustomExpands)
                    {
                        if (customExpand.DisplayName == name)
                        {
                            // Value text is converted according to the field's type, using the
                            // template culture. An unparsable date leaves the field unchanged,
                            // while invalid numeric or boolean text makes Convert.ChangeType
                            // throw. Only the first field with a matching display name is set.
                            switch (customExpand.Type)
                            {
                                case DataTypes.DateTime:
                                    DateTime dateTime = DateTime.Now;
                                    if (DateTime.TryParse(value, out dateTime) == false)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        customExpand.DateTimeValue = dateTime;
                                        break;
                                    }

                                case DataTypes.Int:
                                    customExpand.IntValue = (int)Convert.ChangeType(value, typeof(Int32), Culture);
                                    break;

                                case DataTypes.Decimal:
                                    customExpand.DecimalValue = (double)Convert.ChangeType(value, typeof(double), Culture);
                                    break;

                                case DataTypes.Bool:
                                    customExpand.BoolValue = (bool)Convert.ChangeType(value, typeof(bool), Culture);
                                    break;

                                case DataTypes.Percent:
                                    customExpand.DecimalValue = (double)Convert.ChangeType(value, typeof(double), Culture);
                                    break;

                                default:
                                    customExpand.StringValue = value.ToString();
                                    break;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies one element's text into the property of the same name on T, converting it with
        /// GetNodeValue. T is resolved at compile time, so properties that exist only on a derived
        /// runtime type are not found.
        /// </summary>
        private void AssignNodeData<T>(XmlNode planningNode, T obj) where T : BusinessObject
        {
            PropertyInfo property = typeof(T).GetProperty(planningNode.Name);

            // The property must exist and the values must not be null or empty when not referring to a primary key
            if (null != property && property.CanWrite)
            {
                // The LOCKEDBYSID_PROPERTY property is never restored from a template.
                if (property.Name == LOCKEDBYSID_PROPERTY)
                {
                    return;
                }

                // Primary keys are not copied, so loaded objects keep the ids they were created
                // with; empty text leaves the property at its current value.
                ColumnInfoAttribute ci = Attribute.GetCustomAttribute(property, typeof(ColumnInfoAttribute)) as ColumnInfoAttribute;
                bool isPrimaryKey = ci != null ? ci.IsPrimaryKey : false;

                if (!string.IsNullOrEmpty(planningNode.InnerText) && !isPrimaryKey)
                {
                    object value = this.GetNodeValue(planningNode, property);

                    property.SetValue(obj, value, null);
                }
            }
        }

        #endregion

        #region Create XML node entries

        /// <summary>
        /// Writes a CustomEntries element even when the planning has no custom fields, with one
        /// CustomEntry per field holding every ColumnInfo-marked property.
        /// </summary>
        private void CreateCustomFieldNodes(Planning planning, XmlNode planningNode)
        {
            BusinessObjectMetaData metaData = new BusinessObjectMetaData(typeof(CustomExpand));

            XmlNode customEntriesNode = XmlDocument.CreateElement("CustomEntries");
            planningNode.AppendChild(customEntriesNode);

            foreach (CustomExpand customExpand in planning.CustomExpands)
            {
                XmlNode customEntryNode = XmlDocument.CreateElement("CustomEntry");
                customEntriesNode.AppendChild(customEntryNode);

                foreach (PropertyInfo info in metaData.PropertyInfos)
                {
                    if (Attribute.IsDefined(info, typeof(ColumnInfoAttribute)))
                    {
                        try
                        {
                            XmlNode node = XmlDocument.CreateElement(info.Name);
                            customEntryNode.AppendChild(node);

                            node.InnerText = this.GetNodeText(customExpand, info);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                }
            }
        }

        private void CreateDocumentRelationNodes(Planning planning, XmlNode planningXMLNode)
        {
            // A relation element is written for each linked document that returns a relation
            // object for this planning; documents returning none are skipped.
            List<Document> docs = planning.Documents.ToList();
            if (0 < docs.Count)
            {
                BusinessObjectMetaData metaData = new BusinessObjectMetaData(typeof(DocumentObjectRelation));

                XmlNode planningEntriesNode = XmlDocument.CreateElement("PlanningDocumentRelations");
                planningXMLNode.AppendChild(planningEntriesNode);

                foreach (var doc in docs)
                {
                    DocumentObjectRelation documentObjectRelation = doc.GetObjectRelation(planning);

                    if (documentObjectRelation != null)
                    {
                        XmlNode planningEntryNode = XmlDocument.CreateElement("PlanningDocumentRelation");
                        planningEntriesNode.AppendChild(planningEntryNode);

                        foreach (PropertyInfo info in metaData.PropertyInfos)
                        {
                            if (Attribute.IsDefined(info, typeof(ColumnInfoAttribute)))
                            {
                                try
                                {
                                    XmlNode node = XmlDocument.CreateElement(info.Name);
                                    planningEntryNode.AppendChild(node);
                                    node.InnerText = this.GetNodeText(documentObjectRelation, info);
                                }
                                catch (Exception e)
                                {
                                    throw e;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only documents flagged as internet links are written here, in the older
        /// PlanningDocuments layout that the loader still accepts. IsInternetLink must have a
        /// value, since .Value is read directly.
        /// </summary>
        private void CreateDocumentNodes(Planning planning, XmlNode planningXMLNode)
        {
            List<Document> docs = planning.Documents.ToList();
            if (0 < docs.Count)
            {
                BusinessObjectMetaData metaData = new BusinessObjectMetaData(typeof(Document));

                XmlNode planningEntriesNode = XmlDocument.CreateElement("PlanningDocuments");
                planningXMLNode.AppendChild(planningEntriesNode);

                foreach (var doc in docs)
                {
                    if (doc.IsInternetLink.Value)
                    {
                        XmlNode planningEntryNode = XmlDocument.CreateElement("PlanningDocument");
                        planningEntriesNode.AppendChild(planningEntryNode);

                        foreach (PropertyInfo info in metaData.PropertyInfos)
                        {
                            if (Attribute.IsDefined(info, typeof(ColumnInfoAttribute)))
                            {
                                try
                                {
                                    XmlNode node = XmlDocument.CreateElement(info.Name);
                                    planningEntryNode.AppendChild(node);
                                    node.InnerText = this.GetNodeText(doc, info);
                                }
                                catch (Exception e)
                                {
                                    throw e;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one Resource element per work package, holding its ColumnInfo properties as text
        /// except the lock property and DescriptionId, followed by the description as
        /// DescriptionRTF.
        /// </summary>
        private void CreateResourcesNodes(Planning planning, XmlNode planningNode)
        {
            if (0 < planning.WorkPackages.Count)
            {
                BusinessObjectMetaData metaData = new BusinessObjectMetaData(typeof(PlanningReservation));

                XmlNode resourcesNode = XmlDocument.CreateElement("Resources");
                planningNode.AppendChild(resourcesNode);

                foreach (PlanningReservation reservation in planning.WorkPackages)
                {
                    XmlNode resourceNode = XmlDocument.CreateElement("Resource");
                    resourcesNode.AppendChild(resourceNode);

                    foreach (PropertyInfo info in metaData.PropertyInfos)
                    {
                        if (Attribute.IsDefined(info, typeof(ColumnInfoAttribute)))
                        {
                            if (info.Name == LOCKEDBYSID_PROPERTY || info.Name.Equals("DescriptionId"))
                            {
                                continue;
                            }

                            // Cost rates are left out unless budgets may be read; on load the
                            // missing elements leave those properties at their defaults.
                            if ((info.Name == "CostPerHour" || info.Name == "SecondaryCostPerHour") && !planning.Project.Permission.BudgetReadAllowed)
                            {
                                continue;
                            }

                            XmlNode node = XmlDocument.CreateElement(info.Name);
                            resourceNode.AppendChild(node);
                            node.InnerText = this.GetNodeText(reservation, info);
                        }
                    }

                    XmlNode descriptionNode = XmlDocument.CreateElement("DescriptionRTF");
                    resourceNode.AppendChild(descriptionNode);
                    descriptionNode.InnerText = reservation.DescriptionRTF;
                }
            }
        }

        /// <summary>
        /// Writes one ToConstraint element per relation in ToConstraints, with every ColumnInfo
        /// property except the lock property; the loader uses these only to rewrite planning ids.
        /// </summary>
        private void CreateToConstraintsNodes(Planning planning, XmlNode planningNode)
        {
            if (0 < planning.ToConstraints.Count)
            {
                BusinessObjectMetaData metaData = new BusinessObjectMetaData(typeof(PlanningConstraintRelation));

                XmlNode toConstraintsNode = XmlDocument.CreateElement("ToConstraints");
                planningNode.AppendChild(toConstraintsNode);

                foreach (PlanningConstraintRelation relation in planning.ToConstraints)
                {
                    XmlNode constraintNode = XmlDocument.CreateElement("ToConstraint");
                    toConstraintsNode.AppendChild(constraintNode);

                    foreach (PropertyInfo info in metaData.PropertyInfos)
                    {
                        if (Attribute.IsDefined(info, typeof(ColumnInfoAttribute)) == true && info.Name != LOCKEDBYSID_PROPERTY)
                        {
                            try
                            {
                                XmlNode node = XmlDocument.CreateElement(info.Name);
                                constraintNode.AppendChild(node);
                                node.InnerText = this.GetNodeText(relation, info);
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The FromConstraint elements written here are the ones InitConstraints turns back into
        /// relations.
        /// </summary>
        private void CreateFromConstraintsNodes(Planning planning, XmlNode planningNode)
        {
            if (0 < planning.FromConstraints.Count)
            {
                BusinessObjectMetaData metaData = new BusinessObjectMetaData(typeof(PlanningConstraintRelation));

                XmlNode fromConstraintsNode = XmlDocument.CreateElement("FromConstraints");
                planningNode.AppendChild(fromConstraintsNode);

                foreach (PlanningConstraintRelation relation in planning.FromConstraints)
                {
                    XmlNode constraintNode = XmlDocument.CreateElement("FromConstraint");
                    fromConstraintsNode.AppendChild(constraintNode);

                    foreach (PropertyInfo info in metaData.PropertyInfos)
                    {
                        if (Attribute.IsDefined(info, typeof(ColumnInfoAttribute)) == true && info.Name != LOCKEDBYSID_PROPERTY)
                        {
                            try
                            {
                                XmlNode node = XmlDocument.CreateElement(info.Name);
                                constraintNode.AppendChild(node);
                                node.InnerText = this.GetNodeText(relation, info);
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts a property value to element text. A DateTime becomes its tick count, byte
        /// arrays are decoded with the system default encoding, and anything else uses ToString;
        /// null yields null. GetNodeValue applies the reverse conversions.
        /// </summary>
        private string GetNodeText<T>(T obj, PropertyInfo propertyInfo)
            where T : BusinessObject
        {
            object value = propertyInfo.GetValue(obj, null);
            if (value != null)
            {
                if (value is DateTime)
                {
                    value = ((DateTime)value).Ticks;
                }
                if (value is byte[])
                {
                    value = Encoding.Default.GetString((byte[])value);
                }

                return value.ToString();
            }

            return null;
        }

        /// <summary>
        /// Converts element text to the property's type. Nullable types are unwrapped, Guids are
        /// parsed by the Guid constructor, byte arrays are encoded with the default encoding, and
        /// dates are read as ticks or else as a date string. Other value types are converted with
        /// the template culture, and reference types such as string get the raw text.
        /// </summary>
        private object GetNodeValue(XmlNode node, PropertyInfo propertyInfo)
        {
            Type propertyType = propertyInfo.PropertyType;
            object value = node.InnerText;

            if (propertyType.Name.Equals("Nullable`1"))
            {
                propertyType = Nullable.GetUnderlyingType(propertyType);
            }

            if (typeof(Guid) == propertyType)
            {
                value = new Guid(node.InnerText);
            }
            else if (propertyType == typeof(byte[]))
            {
                value = Encoding.Default.GetBytes(node.InnerText);
            }
            else if (typeof(DateTime) == propertyType)
            {
                var dateTimeResult = DateTime.Now;
                var ticks = DateTime.Now.Ticks;
                // Tick text is tried first because WriteData stores dates that way; "864000000000"
                // becomes one day after DateTime.MinValue. A plain date string is parsed with the
                // current culture, and anything else throws InvalidTypeException.
                if (Int64.TryParse(node.InnerText, out ticks))
                {
                    value = new DateTime(ticks);
                }
                else if (DateTime.TryParse(node.InnerText, out dateTimeResult))
                {
                    value = dateTimeResult;
                }
                else
                {
                    throw new InvalidTypeException(propertyType, propertyType);
                }
            }
            else if (propertyType.IsValueType)
            {
                // With de-DE recorded on the root, the text "12,5" converts to the double 12.5.
                // Text written under a different culture can be misread or rejected here.
                value = Convert.ChangeType(node.InnerText, propertyType, Culture);
            }

            return value;
        }

        #endregion

        #endregion

        /// <summary>
        /// Orders templates by Name using culture-sensitive string comparison. A null argument or a
        /// different runtime type sorts this template after it, and a null Name on this instance
        /// throws.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType()) return 1;
            var p = (PlanningTemplate)obj;
            return Name.CompareTo(p.Name);
        }
    }
}
