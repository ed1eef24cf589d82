/*
 * Stores a checklist template as UTF-16 XML in a byte array and converts it to and from a live
 * CheckList, XML files and semicolon-separated CSV files. WriteData turns the held CheckList's
 * columns and values into an XML document, which the XmlDocument property builds lazily, and
 * stores its text in Data through XmlString. Save and OverwriteTemplate run that step before
 * storing Data in the database or a file. ReadData and LoadData go the other way: they rebuild
 * columns and values from the XML and give every Guid a fresh value while keeping the links
 * between them consistent. The CSV methods read and write the table without XML, quoting cells
 * that hold separators or line breaks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Windows.Controls.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(CheckListTemplate))]
    public class CheckListTemplate : BusinessObjectBase, IComparable
    {
        #region Fields
        /// <summary>
        /// Cached parse of Data, built on the first read of the XmlDocument property. WriteData
        /// edits this same instance before copying its text back into Data.
        /// </summary>
        private XmlDocument _xmlDocument;

        /// <summary>
        /// The property-name constants are passed in the changing and changed events.
        /// NAME_PROPERTYNAME also names the root attribute that WriteData writes and ReadData reads
        /// back.
        /// </summary>
        public const string CHECKLISTTEMPLATEID_PROPERTYNAME = "CheckListTemplateId";
        [PropertyName("CheckListTemplateId")]
        [ColumnInfo(true, false)]
        private Guid _checkListTemplateId;

        public const string NAME_PROPERTYNAME = "Name";
        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private string _name;

        public const string DATA_PROPERTYNAME = "Data";
        /// <summary>
        /// Raw template bytes, which hold the UTF-16 encoding of the XML text. SaveToFile writes
        /// them unchanged.
        /// </summary>
        [PropertyName("Data")]
        [ColumnInfo(false, false)]
        private byte[] _data;
        #endregion

        #region Properties
        /// <summary>
        /// Get the checklist that belongs to this template
        /// </summary>
        private CheckList CheckList
        {
            get
            {
                // Set by the CheckList constructor and by OverwriteTemplate. WriteData and
                // SaveToCSV read through it, so they need a template that was created with a
                // CheckList or given one by OverwriteTemplate.
                return _CheckList;
            }
        }

        /// <summary>
        /// Get the xmlDocument
        /// </summary>
        /// <remarks>
        /// If the xmlDocument doesn't consist a xml-layout, it contains directly the layout.
        /// If the xmlDocument no exists, it creates one.
        /// </remarks>
        public XmlDocument XmlDocument
        {
            // Once built, the document is reused until _xmlDocument is cleared, as
            // OverwriteTemplate does. Later changes to Data do not reach an already built
            // document.
            get
            {
                // no document available
                if (_xmlDocument == null)
                {
                    // there is no layout definition
                    if (XmlString == null)
                    {
                        // create new XmlDocument and add the XmlNode
                        _xmlDocument = new XmlDocument();

                        // create root node
                        XmlNode root = _xmlDocument.CreateElement("CheckList");
                        _xmlDocument.AppendChild(root);

                        // get attributes
                        XmlAttribute culture = _xmlDocument.CreateAttribute("Culture");
                        // With no Data, an empty CheckList root is created. It carries the current
                        // culture name and the application's assembly version as attributes, and
                        // WriteData later fills it with columns and rows.
                        culture.InnerText = IQResourceManager.CurrentCulture.Name;
                        root.Attributes.Append(culture);
                        //Add assembly version
                        Version assemblyVersion = AppConfig.AssemblyVersion;
                        XmlAttribute version = _xmlDocument.CreateAttribute("Version");
                        version.InnerText = assemblyVersion.ToString();
                        root.Attributes.Append(version);
                    }
                        // create an XmlDocument
                    else
                    {
                        _xmlDocument = new XmlDocument();
                        // Without a resolver, the parser fetches no external DTDs or entities that
                        // the stored text refers to.
                        _xmlDocument.XmlResolver = null;
                        _xmlDocument.LoadXml(XmlString);
                    }
                }
                return _xmlDocument;
            }
        }

        /// <summary>
        /// Get or set the xml-contents directly as a string
        /// </summary>
        public string XmlString
        {
            get
            {
                // Data is decoded as UTF-16 little-endian, matching the setter below. For example,
                // the 8 bytes written for "<a/>" decode back to its 4 characters.
                if (Data != null)
                {
                    // get string from binary data
                    UnicodeEncoding encoding = new UnicodeEncoding();
                    return (encoding.GetString(Data));                    
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // A null assignment is ignored and leaves Data unchanged. Clearing the bytes
                // therefore has to go through Data or _data directly.
                if(value != null)
                {
                    // set the binary data of this layout l/o the string
                    UnicodeEncoding encoding = new UnicodeEncoding();
                    Data = encoding.GetBytes(value);
                }
            }
        }

        private CheckList _CheckList;

        [FieldName("_checkListTemplateId")]
        [PromptName("CheckListTemplateId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid CheckListTemplateId
        {
            get
            {
                return _checkListTemplateId;
            }
            private set
            {
                // This setter pattern is shared by all three properties. Only an attached object
                // whose value changes raises the changing event, a handler may cancel it and keep
                // the old field value, and the changed event follows the assignment.
                Guid oldValue = _checkListTemplateId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    { return; }
                }

                _checkListTemplateId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }

        [FieldName("_name")]
        [PromptName("Name", null, false, false)]
        [ColumnInfo(false, false, 50)]
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                string oldValue = _name;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    { return; }
                }

                _name = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }

        [FieldName("_data")]
        [PromptName("Data", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual byte[] Data
        {
            get
            {
                return _data;
            }
            set
            {
                byte[] oldValue = _data;
                // For byte arrays the inequality compares references. Assigning a new array with
                // identical contents still counts as a change and raises both events.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    { return; }
                }

                _data = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CheckListTemplate()
        {
            // Every new template gets its own id, and the other constructors chain here so they
            // get one too.
            _checkListTemplateId = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CheckListTemplate(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CheckListTemplate(CheckList checkList)
            : this()
        {
            // The CheckList passed here is the source that WriteData and SaveToCSV serialize.
            if (checkList == null)
            { throw new ArgumentNullException("checklist"); }

            _CheckList = checkList;
        } 

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        public CheckListTemplate(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Detached;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get the loader for checklist templates
        /// </summary>
        public static BusinessObjectDataLoader<CheckListTemplate> GetLoader()
        {
            // Each call creates a new GarraToPMModel and asks it for a loader typed to this class.
            return new GarraToPMModel().GetLoader<CheckListTemplate>();
        }

        #region Save Functions
        /// <summary>
        /// Save the xml data to the database
        /// </summary>
        public void Save()
        {
            // An empty path with saveToFile set to false sends the freshly written Data to the
            // database through SaveChanges.
            Save(string.Empty, false);
        }

        /// <summary>
        /// Save the xml data to a predefined path
        /// </summary>
        /// <param name="path">Path to save</param>
        /// <param name="saveToFile">true, when the data should stored to a file</param>
        public void Save(string path, bool saveToFile)
        {
            // Data is regenerated from the current CheckList before either target is written, so a
            // file and a database row both receive up-to-date XML.
            WriteData();

            // save to DataBase or File?
            if (saveToFile)
            { SaveToFile(path); }
            else
            { SaveChanges(); }
        }

        /// <summary>
        /// Save the checklist as CSV
        /// </summary>
        public void SaveToCSV(string path)
        {
            StringBuilder csv = new StringBuilder();

            // Columns whose data type is Guid are left out of the header. The row loop below drops
            // fields whose runtime value is a Guid.
            IEnumerable<string> csvHeader = from DataColumn column in CheckList.DataTable.Columns
                                            where column.DataType != typeof(Guid)
                                            select column.Caption;

            csv.AppendLine(string.Join(";", (csvHeader)));

            foreach (DataRow row in CheckList.DataTable.Rows)
            {
                // Each field is turned into text. Text that starts with an RTF header is reduced
                // to plain text, every cell is quoted when needed, and the cells are joined with
                // semicolons.
                IEnumerable<string> csvRow = from field in row.ItemArray
                                                where field.GetType() != typeof(Guid)
                                                select field.ToString() into field
                                                select QuoteCSVCell(field.StartsWith(@"{\rtf") ? TextConverter.RTFToPlainText(field) : field);

                csv.AppendLine(String.Join(";", (csvRow)));
            }

            // Encoding.Default is used here and in SafeReadLinesAsync, so a file written here is
            // read back with the same encoding.
            File.WriteAllText(path, csv.ToString(),Encoding.Default);
        } 

        /// <summary>
        /// Encloses a cell in quotes when it holds a separator or line break, or starts with a quote
        /// </summary>
        private static string QuoteCSVCell(string cell)
        {
            // For example, a;b becomes "a;b". The text say "hi" stays as it is, because it holds
            // no separator and does not start with a quote. "x" becomes """x""", since inner
            // quotes are doubled. When reading, SplitCSVLine keeps such a quoted cell whole.
            if (cell.IndexOfAny(new[] { ';', '\r', '\n' }) < 0 && !cell.StartsWith("\""))
            { return cell; }
            return "\"" + cell.Replace("\"", "\"\"") + "\"";
        }
        #endregion

        #region Save
        /// <summary>
        /// Replaces the source CheckList and drops both the cached document and the bytes. The
        /// XmlDocument getter then builds a fresh root with the current culture and version,
        /// WriteData fills it, and Save stores it in the database. _data is cleared directly, so
        /// that step raises no Data change event.
        /// </summary>
        public void OverwriteTemplate(CheckList checkList)
        {
            _CheckList = checkList;
            _xmlDocument = null;
            _data = null;
            Save();
        }

        /// <summary>
        /// Write the checklist data into a xml-format
        /// </summary>
        /// <exception cref="System.Exception">
        /// Exceptions can occur on Set/GetValue invocation. Especially invalid casts can occur.
        /// </exception>
        public void WriteData()
        {
            #region BusinessObjectMetaData initialisation
            // NOTE: With this initialisation we can analyse the attributes so
            // we dont need to access them in the code

            //Initialize Metadata
            var checkListMetaData = new BusinessObjectMetaData(typeof(CheckList));
            // The column and value metadata lists decide which properties become child elements
            // and which names those elements get. LoadData reads the same lists back.
            var checkListColumnMetaData = new BusinessObjectMetaData(typeof(CheckListColumn));
            var checkListValueMetaData = new BusinessObjectMetaData(typeof(CheckListValue));
            #endregion

            // Get the root node
            XmlNode root = XmlDocument.SelectSingleNode("/CheckList");
            // Removing all child elements lets WriteData run repeatedly on the same document
            // without duplicating columns or rows. The root's attributes are kept.
            while (root.HasChildNodes)
            { root.RemoveChild(root.FirstChild); }

            // Add contact-specific data to the root node
            XmlAttribute templateName = _xmlDocument.CreateAttribute(NAME_PROPERTYNAME);
            // _xmlDocument is already set here because the XmlDocument property was read just
            // above. Appending an attribute whose name already exists replaces the old one, so
            // repeated writes keep a single Name attribute.
            templateName.InnerText = CheckList.Name;
            root.Attributes.Append(templateName);

            #region CheckListColumns
            // Each column becomes a CheckListColumn element with one child per metadata column. A
            // null property value leaves its child empty, and DateTime values are written as tick
            // counts, which LoadData parses back.
            foreach (CheckListColumn column in CheckList.Columns)
            {
                XmlElement columnElement = XmlDocument.CreateElement("CheckListColumn");
                root.AppendChild(columnElement);

                // collect binding data for CheckListColumn
                foreach (MemberMetaData columnMetaData in checkListColumnMetaData.ColumnMetaData)
                {
                    try
                    {
                        // create element
                        XmlNode element = XmlDocument.CreateElement(columnMetaData.ColumnName);
                        columnElement.AppendChild(element);

                        // get value to set
                        object value = columnMetaData.Property.GetValue(column, null);

                        if (value != null)
                        {
                            if (value is DateTime)
                            {
                                element.InnerText = (((DateTime)value).Ticks).ToString();
                            }
                            else
                            {
                                element.InnerText = value.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            #endregion

            #region CheckListValues
            //Get Checklistvalue rows
            var rows = from r in CheckList.Values
                       orderby r.OrdinalPosition
                       group r by r.RowId
                       into tmpRows
                       select tmpRows;

            // The query sorts all values by OrdinalPosition and then groups them by RowId, and
            // grouping keeps the sorted order. For example, values at positions 0 and 2 with RowId
            // A and at position 1 with RowId B give row A with its two values in position order,
            // then row B.
            foreach (var row1 in rows)
            {
                XmlElement valueElement1 = XmlDocument.CreateElement("CheckListRow");
                root.AppendChild(valueElement1);

                foreach (CheckListValue value in row1)
                {
                    XmlElement valueElement = XmlDocument.CreateElement("CheckListValue");
                    valueElement1.AppendChild(valueElement);

                    // serialize binding data
                    foreach (MemberMetaData valueMetaData in checkListValueMetaData.ColumnMetaData)
                    {
                        try
                        {
                            // create element
                            XmlNode element = XmlDocument.CreateElement(valueMetaData.ColumnName);
                            valueElement.AppendChild(element);

                            // get value to set
                            object Value = valueMetaData.Property.GetValue(value, null);

                            if (Value != null)
                            {
                                if (Value is DateTime)
                                {
                                    element.InnerText = (((DateTime)Value).Ticks).ToString();
                                }
                                else if (Value is byte[])
                                {
                                    // Byte arrays are stored as Base64 text, which LoadData
                                    // decodes with Convert.FromBase64String.
                                    element.InnerText = Convert.ToBase64String((byte[])Value);
                                }
                                else
                                {
                                    element.InnerText = Value.ToString();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
            }
            #endregion
            // Copying the XML text into XmlString stores it as UTF-16 bytes in Data through the
            // Data setter. This raises the Data change events when the object is attached.
            XmlString = XmlDocument.OuterXml;
        }
        #endregion

        #region Read
        /// <summary>
        /// Create a checklist with the contents of the xml-file
        /// </summary>
        /// <param name="checkList">The created checklist will be returned in this parameter.</param>
        public void ReadData(ref CheckList checkList)
        {
            // Maps each Guid read from the XML to a newly generated one, so the imported objects
            // get fresh ids. A value's column id and row id still point to the matching new column
            // and row, because all LoadData calls of this read share the map.
            Dictionary<Guid, Guid> replaceGuid = new Dictionary<Guid, Guid>();

            if (checkList == null)
            {
                // A null argument is replaced by a new CheckList, which reaches the caller through
                // the ref parameter.
                checkList = new CheckList();
            }
           
            XmlNode Root = this.XmlDocument.SelectSingleNode("/CheckList");
            if (Root != null)
            {
                //Get checklist name
                XmlNode nameNode = Root.Attributes.GetNamedItem(CheckListTemplate.NAME_PROPERTYNAME);
                // A missing Name attribute gives an empty name rather than null.
                checkList.Name = (nameNode != null) ? nameNode.Value : string.Empty;

                // Columns are loaded before values so their ids are already in replaceGuid when
                // the values' column references are remapped.
                XmlNodeList columnNodes  = Root.SelectNodes("CheckListColumn");
                if (columnNodes != null)
                {
                    #region CheckListColumn attribute
                    // init checklist column
                    BusinessObjectMetaData checkListColumnMetaData = new BusinessObjectMetaData(typeof(CheckListColumn));
                    Type checkListColumnType = typeof(CheckListColumn);

                    // CheckListColumn section
                    foreach (XmlNode currentColumn in columnNodes)
                    {
                        CheckListColumn column = new CheckListColumn();
                        LoadData(column, checkListColumnMetaData, checkListColumnType ,currentColumn, replaceGuid);
                        // Each new column takes the data model of the target CheckList.
                        // LoadTemplate sets that model before it calls this method.
                        column.SetDataModel(checkList.DataModel);
                        checkList.Columns.Add(column);
                    }
                    #endregion
                }

                // The absolute path collects the values of every row into one list. The row
                // grouping comes back through each value's RowId, which LoadData remaps like any
                // other Guid.
                XmlNodeList valueNodes = Root.SelectNodes("/CheckList/CheckListRow/CheckListValue");
                if (valueNodes != null)
                {
                    #region CheckListValue attribute
                    // init checklist value
                    BusinessObjectMetaData checkListValueMetaData = new BusinessObjectMetaData(typeof(CheckListValue));
                    Type checkListValueType = typeof(CheckListValue);

                    // checklistvalue section
                    foreach (XmlNode currentFolder in valueNodes)
                    {
                        CheckListValue value = new CheckListValue();
                        LoadData(value, checkListValueMetaData, checkListValueType, currentFolder, replaceGuid);
                        checkList.Values.Add(value);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Load data from an XML-File and assign it to the business object
        /// </summary>
        /// <exception cref="System.Exception">
        /// Exceptions can occur on Set/GetValue invocation. Especially invalid casts can occur.
        /// </exception>
        private static void LoadData(BusinessObjectBase businessObject, BusinessObjectMetaData nodeMetaData, Type nodeType, XmlNode currentNode, Dictionary<Guid, Guid> replaceGuid)
        {
            foreach (MemberMetaData column in nodeMetaData.ColumnMetaData)
            {
                // A property without a matching child element is not touched and keeps the value
                // it got at construction.
                XmlNode element = currentNode.SelectSingleNode(column.ColumnName);
                string value = (element != null) ? element.InnerText : null;
                if (value != null)
                {
                    Type type = column.Property.PropertyType;
                    // Nullable properties are converted as their underlying type, so a DateTime?
                    // goes through the DateTime branch.
                    if (type.IsNullable())
                    {
                        type = type.GetGenericArguments()[0];
                    }
                    object valueToSet = null;
                    if (type == typeof(Guid))
                    {
                        valueToSet = TypeDescriptor.GetConverter(type).ConvertFromString(value);
                        if (type == typeof(Guid))
                        {
                            // The first sight of a Guid generates a new one and records the pair,
                            // and later sightings reuse it. Guid.Empty is never recorded, so each
                            // empty Guid becomes a different new Guid. For example, a column id X
                            // read first maps to Y, and a value whose column id is X then also
                            // gets Y.
                            if (!replaceGuid.ContainsKey((Guid)valueToSet))
                            {
                                Guid newGuid = Guid.NewGuid();
                                if ((Guid)valueToSet != Guid.Empty)
                                {
                                    replaceGuid.Add((Guid)valueToSet, newGuid);
                                }
                                valueToSet = newGuid;
                            }
                            else
                            {
                                valueToSet = replaceGuid[(Guid)valueToSet];
                            }
                        }
                    }
                    else if (type == typeof(DateTime))
                    {
                        DateTime newDate = SqlDateTime.MinValue.Value;
                        long newLong = 0;
                        bool isLong = false;
                        
                        // The text is tried as a date first and then as a tick count, the form
                        // WriteData uses. A failed TryParse leaves DateTime.MinValue, which the
                        // clamp below raises to SqlDateTime.MinValue, so unreadable text also ends
                        // at that value.
                        if (!DateTime.TryParse(value, out newDate))
                        {
                            isLong = long.TryParse(value, out newLong);
                        }
                            
                            
                        if(isLong)
                            newDate = new DateTime(newLong);
                        
                        if (newDate < SqlDateTime.MinValue.Value)
                            newDate = SqlDateTime.MinValue.Value;

                        valueToSet = newDate;

                        // An empty element still passes through the parsing above but ends as
                        // null, so the property is set to null.
                        if (String.IsNullOrEmpty(value))
                        {
                            valueToSet = null;
                        }
                    }
                    else if (type == typeof(byte[]))
                    {
                        valueToSet = Convert.FromBase64String(value);
                    }
                    else
                    {
                        TypeConverter conv = TypeDescriptor.GetConverter(type);
                        // Reference types are converted even from empty text, so an empty element
                        // gives an empty string. Value types skip empty text and leave valueToSet
                        // null.
                        if(!type.IsValueType)
                        {
                            valueToSet = conv.ConvertFromString(value);
                        }
                        else
                        {
                            if(!string.IsNullOrEmpty(value))
                                valueToSet = conv.ConvertFromString(value);
                        }
                    }
                    // The property is looked up again by ColumnName on nodeType. A metadata column
                    // whose name matches no public property of that type is read but never set.
                    PropertyInfo prop = nodeType.GetProperty(column.ColumnName);
                    if (prop != null)
                    {
                        prop.SetValue(businessObject, valueToSet);
                    }
                }
            }
        }
        #endregion

        #region File
        /// <summary>
        /// Save the XmlDocument in an Xml-file
        /// </summary>
        public void SaveToFile(string templateFileName)
        {
            //Delete existing files
            FileInfo newFile = new FileInfo(templateFileName);
            // An existing file is removed first because FileMode.CreateNew below fails when the
            // file already exists.
            if (newFile.Exists)
            {
                try
                {
                    File.Delete(templateFileName);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            //Writing data to external file
            using (FileStream fs = new FileStream(templateFileName, FileMode.CreateNew))
            using (BinaryWriter w = new BinaryWriter(fs))
            {
                // Writes the raw bytes of Data with no length prefix. LoadFromFile reads the whole
                // file back into Data.
                w.Write(Data);
                w.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Load from an external xml-file
        /// </summary>
        /// <returns><see langword="null"/> when the file does not exists, otherwise the created checklist.</returns>
        public CheckList LoadFromFile(string templateFileName)
        {
            FileInfo template = new FileInfo(templateFileName);
            if (template.Exists)
            {
                try
                {
                    //Getting the File Length
                    long fileLength = template.Length;

                    //Reading data from the External file
                    using (FileStream fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read))
                    using (BinaryReader r = new BinaryReader(fs))
                    {
                        // The whole file is read in one call, using its length. The bytes replace
                        // Data through the setter before ReadData parses them.
                        Data = r.ReadBytes((int)fileLength);
                        r.Close();
                        fs.Close();
                    }

                    //Create the list
                    CheckList checkList = new CheckList();
                    ReadData(ref checkList);

                    return checkList;

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Create a Checklist with the contents
        /// </summary>
        /// <param name="fileName">Filename with name, path and extention</param>
        /// <returns>Returns the checklist</returns>
        public async Task<CheckList> LoadFromCSVAsync(string fileName)
        {
           
            FileInfo template = new FileInfo(fileName);
            CheckList checkList = new CheckList();
            // The file name, including its extension, becomes the checklist name.
            checkList.Name = template.Name;

            List<string> lines = await SafeReadLinesAsync(fileName);
            // The first line is taken as the header and removed, so the loop below sees only data
            // lines.
            string columnString = lines[0];
            lines.RemoveAt(0);

            // Create the columns from the header line
            string[] columns = columnString.Split(';');

            // The header is split on every semicolon with no quote handling. Each part becomes a
            // text column, numbered with positions 0, 1, 2 and so on.
            int i = 0;
            foreach (string columnName in columns)
            {
                CheckListColumn newColumn = new CheckListColumn();
                newColumn.Name = columnName;
                newColumn.OrdinalPosition = i;
                // CSV templates don't support formulas
                newColumn.Type = DataTypes.Text;
                i++;

                checkList.Columns.Add(newColumn);
            }

            // Create the rows
            i = 0;
            // Holds a row whose quoted cell is still open. Each next line is appended with
            // Environment.NewLine until SplitCSVLine can close the cell, and a row still open when
            // the file ends is not added.
            string openRow = null;
            foreach (string line in lines)
            {
                // A quoted cell can hold line breaks, so its row goes on in the next line.
                string valueString = openRow == null ? line : openRow + Environment.NewLine + line;
                string[] values = SplitCSVLine(valueString);
                openRow = values == null ? valueString : null;
                if (values == null)
                    continue;

                // which column is the value part of
                int j = 0;

                // every row gets a new guid
                Guid valueRowId = Guid.NewGuid();

                foreach (string valueName in values)
                {
                    CheckListValue newValue = new CheckListValue();
                    // Cells are matched to columns by position j. A row with fewer cells than the
                    // header gets fewer values, and surplus cells are dropped by the break below.
                    newValue.CheckListColumnId = checkList.Columns[j].CheckListColumnId;
                    newValue.StringValue = CSVCellToString(valueName);
                    // all values of one row share the row id
                    newValue.RowId = valueRowId;
                    checkList.Values.Add(newValue);
                    j++;
                    // just to be sure - happens losing a '\r' when saving it as txt
                    if (j >= columns.Length) break;
                }
            }

            return checkList;
        }

        /// <summary>
        /// Splits a CSV line at the separators outside quoted cells. Returns null while a quoted
        /// cell is still open at the end of the line.
        /// </summary>
        private static string[] SplitCSVLine(string line)
        {
            List<string> cells = new List<string>();
            bool quoted = false;
            int start = 0;
            for (int k = 0; k < line.Length; k++)
            {
                // A quote toggles the quoted state only when the current cell starts with a quote,
                // so a quote in the middle of an unquoted cell is plain text. A doubled quote
                // inside a quoted cell toggles twice and leaves the state unchanged. For example,
                // a;"b;c";d splits into a, "b;c" and d, keeping the quotes for CSVCellToString.
                if (line[k] == '"' && line[start] == '"')
                { quoted = !quoted; }
                else if (line[k] == ';' && !quoted)
                {
                    cells.Add(line.Substring(start, k - start));
                    start = k + 1;
                }
            }
            cells.Add(line.Substring(start));
            // An empty line gives one empty cell, since the loop does not run and the whole line
            // is added.
            return quoted ? null : cells.ToArray();
        }

        /// <summary>
        /// Reads lines from a text file thats in use.
        /// </summary>
        /// <param name="path">Path to the file</param>
        /// <returns>Lines</returns>
        public async Task<List<string>> SafeReadLinesAsync(string path)
        {
            var lines = new List<string>();
            // FileShare.ReadWrite lets the file be opened while another process still has it open
            // for writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4096, FileOptions.SequentialScan))
            using (StreamReader sr = new StreamReader(fs, Encoding.Default))
            {
                // ReadLineAsync splits on a carriage return, a line feed or both, and returns null
                // at the end of the file, which ends the loop.
                while (await sr.ReadLineAsync() is var line && line != null)
                    lines.Add(line);
            }

            return lines;
        }

        /// <summary>
        /// CSV can have quotes as start/end quotes or it can contain quotes inside a cell
        /// Removes a quote if its a start/end quote
        /// Removes the outermost quotes if they are a start/end quote
        /// </summary>
        /// <param name="str">Line as string</param>
        /// <returns>String to add to checklist value</returns>
        public static string CSVCellToString(string str)
        {
            // Cells without a quote are returned unchanged. In the others, String.Replace finally
            // turns each doubled quote into a single one, reversing the doubling done by
            // QuoteCSVCell.
            if (str.Contains("\""))
            {
                str = str.ReplaceFirst("\"", string.Empty);
                str = str.ReplaceLast("\"", string.Empty);
                str = str.Replace("\"\"", "\"");
            }

            return str;
        }

        /// <summary>
        /// Load a checklist from another checklist or checklisttemplate
        /// </summary>
        /// <param name="project"></param>
        /// <returns>Returns the new CheckList object</returns>
        public CheckList LoadTemplate(Project project)
        {
            CheckList checkList = new CheckList();
            // The project's data model is set before ReadData so each loaded column gets the same
            // model. Afterwards the checklist is parented to the project and added to its
            // CheckLists.
            checkList.SetDataModel(project.DataModel);
            ReadData(ref checkList);
            checkList.SetParentBusinessObject(project);
            project.CheckLists.Add(checkList);

            return checkList;
        } 
        #endregion

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(Object obj)
        {
            // Null, or an object of another runtime type, sorts before this one. Otherwise
            // templates compare by Name with String.CompareTo, which uses the current culture.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return 1;
            }

            CheckListTemplate other = (CheckListTemplate)obj;

            return this.Name.CompareTo(other.Name);
        }
        #endregion
    }
}
