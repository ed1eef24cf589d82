/*
 * Stores a named template of planning reservations as UTF-16 XML bytes in Data, which XmlString
 * exposes as text. Save turns the project's WorkPackages into XML through XmlBuilder, then writes
 * the bytes to a file or adds this object to a new GarraToPMModel and saves. Each LoadTemplate
 * overload first fills Data from a stream, a file or the current value, then parses the XML back
 * into reservations. Each parsed reservation is reset into the project's first status and added to
 * the project. A static helper checks a list for an existing name, and instances compare by Name.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Exceptions;
using PrineNex.GarraTo.Data.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents a work package template.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(PlanningReservationTemplate))]
    public class PlanningReservationTemplate : BusinessObjectBase, IComparable
    {
        
#region Fields*

        public const string PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME = "PlanningReservationTemplateId";
        /// <summary>
        /// The scheduler part template identifier.
        /// </summary>
        [PropertyName(PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME)]
        [ColumnInfo(isprimaryKey: true, foreignKey: false)]
        private Guid _planningReservationTemplateId;

        public const string NAME_PROPERTYNAME = "Name";
        /// <summary>
        /// The name.
        /// </summary>
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private string _name;

        public const string DATA_PROPERTYNAME = "Data";
        /// <summary>
        /// The data.
        /// </summary>
        [PropertyName(DATA_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private byte[] _data;


        #endregion

#region Constructors*

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanningReservationTemplate"/> class.
        /// </summary>
        public PlanningReservationTemplate() : base()
        {
            // Every new template gets a fresh identifier. The deserialization constructor does not
            // chain here.
            _planningReservationTemplateId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanningReservationTemplate"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public PlanningReservationTemplate(BusinessObject parent) : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanningReservationTemplate"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public PlanningReservationTemplate(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Marks the instance as Deserialized once the base serialization constructor has run.
            ObjectState = BusinessObjectState.Deserialized;
        }

        #endregion

#region Public static Methods*

        public static BusinessObjectDataLoader<PlanningReservationTemplate> GetLoader()
        {
            // Each call creates a new GarraToPMModel just to obtain a typed loader.
            return new GarraToPMModel().GetLoader<PlanningReservationTemplate>();
        }

        #endregion

#region Public abstract Properties*

        /// <summary>
        /// Gets or sets the PlanningReservationTemplateId.
        /// </summary>
        /// <value>The PlanningReservationTemplateId.</value>
        [FieldName("_planningReservationTemplateId")]
        [PromptName("PlanningReservationTemplateId")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: true, foreignKey: false)]
        public virtual Guid PlanningReservationTemplateId
        {
            get { return _planningReservationTemplateId; }
            // Only this class can change the id, through the usual cancellable Changing/Changed
            // sequence.
            private set
            {
                Guid oldValue = _planningReservationTemplateId;
                // Events fire only when attached and the value differs. Cancel from a Changing
                // handler keeps the old id.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _planningReservationTemplateId = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }


        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        [FieldName("_name")]
        [PromptName("Name")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: false, maxLength: 50)]
        public virtual string Name
        {
            get { return _name; }
            // maxLength 50 is column metadata only; this setter does not enforce it.
            set
            {
                var oldValue = _name;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _name = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data.
        /// </summary>
        /// <value>The Data.</value>
        [FieldName("_data")]
        [PromptName("Data")]
        [PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isprimaryKey: false, foreignKey: false)]
        public virtual byte[] Data
        {
            get { return _data; }
            set
            {
                var oldValue = _data;
                // Arrays compare by reference, so a new array holding identical bytes still raises
                // both events.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }

                _data = value;
                
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }


        #endregion

#region Public Properties*

        public string XmlString
        {
            get
            {
                // UnicodeEncoding here is UTF-16 little-endian. Data must be non-null, or
                // GetString throws ArgumentNullException.
                UnicodeEncoding encoding = new UnicodeEncoding();
                return encoding.GetString(Data);
            }
            set
            {
                // GetBytes writes no byte-order mark, so Data holds only the encoded characters
                // and goes through the Data setter's events.
                UnicodeEncoding encoding = new UnicodeEncoding();
                Data = encoding.GetBytes(value);
            }
        }

        #endregion

#region Public Methods*

        public List<PlanningReservation> LoadTemplate(Project project, Stream fileStream)
        {
            // Reads from the stream's current position for Length bytes. Disposing the
            // BinaryReader also closes the caller's stream.
            using (BinaryReader metaReader = new BinaryReader(fileStream))
                Data = metaReader.ReadBytes((int)fileStream.Length);

            return LoadTemplate(project);
        }

        public BusinessObjectList<PlanningReservation> LoadTemplate(Project project, string path)
        {
            // If the file does not exist, LoadFromFile leaves Data unchanged and the previous
            // template content is parsed.
            LoadFromFile(path);
            return LoadTemplate(project);
        }

        public BusinessObjectList<PlanningReservation> LoadTemplate(Project project)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(XmlString);
            XmlBuilder xml = new XmlBuilder(project);
            // XmlBuilder is bound to the target project when it turns the XML into reservation
            // objects.
            BusinessObjectList<PlanningReservation> workPackages = xml.GetBusinessObjects<PlanningReservation>(doc);

            foreach (PlanningReservation item in workPackages)
            {
                // Every imported reservation starts in the project's first status, so the project
                // needs at least one status.
                item.PlanningReservationStatusId = project.WorkPackageStatuses[0].PlanningReservationStatusId;
                // Planning link, position and consecutive number are cleared so the copies carry
                // no values from their source project.
                item.PlanningId = null;
                item.OrdinalPosition = 0;
                item.ConsecutiveNumber = 0;
                item.BudgetDescription = item.Name;

                // A reservation whose Resource cannot be resolved in this project also loses its
                // contact.
                if (item.Resource == null)
                {
                    item.ContactId = null;
                }

                // Items are added to the project here and also returned, so the caller gets the
                // same instances.
                project.WorkPackages.Add(item);
            }

            return workPackages;
        }

        public void OverwriteTemplate(Project project)
        {
            // The field is cleared directly, so no Changing/Changed events fire before Save
            // regenerates the XML.
            _data = null;
            Save(project);
        }

        public void Save(Project project)
        {
            // An empty path makes the overload below store the template through the model rather
            // than a file.
            Save(project, string.Empty);
        }

        public void Save(Project project, string path)
        {
            XmlBuilder xml = new XmlBuilder(project);
            // All of the project's WorkPackages are serialized, and the XML replaces Data through
            // the XmlString setter.
            XmlDocument doc = xml.GetDocument(project.WorkPackages);
            XmlString = doc.OuterXml;

            if (!string.IsNullOrEmpty(path))
            {
                SaveToFile(path);
            }
            else
            {
                // A new model context is used for each save and disposed afterwards.
                using (GarraToPMModel ctx = new GarraToPMModel())
                {
                    ctx.Add(this);
                    ctx.SaveChanges();
                }
            }
        }

        public void SaveToFile(string templateFileName)
        {
            // An existing file is deleted first because FileMode.CreateNew fails if the file is
            // present.
            if (new FileInfo(templateFileName).Exists)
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

            var stream = new FileStream(templateFileName, FileMode.CreateNew);
            var streamWriter = new BinaryWriter(stream);
            // Writes the raw Data bytes. If Data is null, BinaryWriter.Write throws
            // ArgumentNullException.
            streamWriter.Write(Data);
            streamWriter.Close();
            stream.Close();
        }

        public void LoadFromFile(string templateFileName)
        {
            var info = new FileInfo(templateFileName);
            // A missing file is silently ignored and Data is left as it was.
            if (info.Exists)
            {
                try
                {
                    // The file length is cast to int, so the whole file is read in one call.
                    long length = info.Length;
                    var stream = new FileStream(templateFileName, FileMode.Open, FileAccess.Read);

                    var streamReader = new BinaryReader(stream);
                    Data = streamReader.ReadBytes((int)length);
                    streamReader.Close();
                    stream.Close();
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Matching uses string.Equals, which is ordinal and case-sensitive, so "Plan" and "plan"
        /// are different names.
        /// </summary>
        public static bool ExistPlanningReservationTemplateName(BusinessObjectList<PlanningReservationTemplate> list, string name)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new StringArgumentNullOrEmptyException("name");
            }

            foreach (PlanningReservationTemplate planningReservationTemplate in list)
            {
                if (planningReservationTemplate.Name.Equals(name))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Null or another runtime type returns 1, placing this instance after it. Otherwise
        /// templates sort by Name using culture-sensitive string comparison.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return 1;
            }

            PlanningReservationTemplate current = (PlanningReservationTemplate)obj;
            return Name.CompareTo(current.Name);
        }

        #endregion
    }
}
