/*
 * Writes lists of business objects into an XML project document and reads them back, using
 * reflection over business object metadata. GetDocument starts a new document with a root element
 * named after the type plus "s", carrying Culture and Version attributes, then recurses through
 * WriteBusinessObjectXml for columns, visible child lists and custom fields. GetBusinessObjects
 * takes a caller's document and needs a Project; for each matching element it creates an instance,
 * binds it to the project and fills it via ReadBusinessObject, which dispatches to AssignChildren
 * or AssignFields and then reads description and custom fields. Both directions share the
 * _xmlDocument field, so each call replaces the document left by the previous one.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Exceptions;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.Utils
{
    /// <summary>
    /// Xml-Builder für die XML-Projektdatei
    /// </summary>
    public class XmlBuilder
    {
        /// <summary>
        /// Holds the document being written or read; GetDocument clears it and GetBusinessObjects
        /// replaces it with the caller's document.
        /// </summary>
        private XmlDocument _xmlDocument;
        /// <summary>
        /// Set once in the constructor; reading uses it for ProjectId, parenting, permissions and
        /// the document lookup.
        /// </summary>
        private Project _project;

        /// <summary>
        /// XMLDocument für die Persistierung des Projektes erstellen und zugreifen
        /// </summary>
        protected XmlDocument XmlDocument
        {
            get
            {
                // Lazy creation: after GetDocument clears the field, the first access here yields
                // a fresh empty document.
                if (_xmlDocument == null)
                {
                    _xmlDocument = new XmlDocument();                    
                }

                return _xmlDocument;
            }
        }

        /// <summary>
        /// Projekt auf read-only setzen
        /// </summary>
        public Project Project
        {
            get
            {
                return _project;
            }
        }
        
        /// <summary>
        /// Initialisiert das XMLDocument auf Basis eine Projektes
        /// </summary>
        /// <param name="project">Zugehöriges Projekt</param>
        public XmlBuilder(Project project)
        {
            _project = project;
        }

        /// <summary>
        /// Erstellt das komplette XMLDocument aus einer Liste von BusinessObjekten
        /// </summary>
        /// <param name="businessObjects">Liste von BusinessObjekten</param>
        /// <returns>XMLDocument mit allen BusinessObjekten</returns>
        public XmlDocument GetDocument<T>(BusinessObjectList<T> businessObjects) where T : BusinessObject
        {                        
            // Starting from a new document matters because an XmlDocument accepts only one root
            // element, so appending a second root to a reused document would throw.
            _xmlDocument = null;

            // For a type named Task the root is "Tasks"; GetBusinessObjects looks up the same
            // name. Accessing the property here also creates the document, so _xmlDocument is not
            // null on the next line.
            XmlNode rootNode = XmlDocument.CreateElement(typeof(T).Name + "s");

            var cultureInfoAttribute = _xmlDocument.CreateAttribute("Culture");
            // Recording the writer's culture lets GetNodeValue parse culture-formatted numbers
            // back with the same culture.
            cultureInfoAttribute.InnerText = IQResourceManager.CurrentCulture.Name;
            rootNode.Attributes.Append(cultureInfoAttribute);

            var version = AppConfig.AssemblyVersion;
            var versionAttribute = _xmlDocument.CreateAttribute("Version");
            versionAttribute.InnerText = version.ToString();
            rootNode.Attributes.Append(versionAttribute);

            XmlDocument.AppendChild(rootNode);
            foreach (var businessObject in businessObjects)
            {
                WriteBusinessObjectXml(rootNode, businessObject);
            }

            return XmlDocument;
        }

        private void WriteBusinessObjectXml(XmlNode parentNode, BusinessObject item)
        {
            // The element is named after the runtime type, and GetBusinessObjects only reads
            // top-level elements whose name equals typeof(T).Name.
            XmlNode itemNode = XmlDocument.CreateElement(item.GetType().Name);
            parentNode.AppendChild(itemNode);

            foreach (PropertyInfo propertyInfo in new BusinessObjectMetaData(item.GetType()).PropertyInfos)
            {
                string propertyName = propertyInfo.Name;
                // These three properties are never written, whatever their attributes.
                if (propertyName == "LockedBySid" || propertyName == "IsRead" || propertyName == "DescriptionId")
                    continue;

                //Fremde Kontakte, die nicht wirklich gebraucht werden, nicht schreiben.
                if (item is Contact && propertyInfo.Name != "ContactId")
                    continue;

                //Alle Columns
                if (Attribute.IsDefined(propertyInfo, typeof(ColumnInfoAttribute)))
                {
                    WriteColumnXml(item, itemNode, propertyInfo);
                }

                //Alle Childs
                if (MemberVisibilityAttribute.IsVisibleMember(propertyInfo, Section.LoadingProject) == Visiblity.Visible)
                {
                    // A visible member whose value is an observer list becomes a container element
                    // with one nested element per child; any other visible member is written as
                    // plain text like a column.
                    var childs = propertyInfo.GetValue(item, null) as IObserverList;
                    if (childs != null)
                    {
                        // The container is created at the first child, so an empty list produces
                        // no element at all.
                        XmlNode propertyNode = null;
                        foreach (BusinessObject child in childs)
                        {
                            BusinessObject bo = child;
                            //Ignore DocumentRelations
                            if (bo is Document)
                            {
                                // For Document children the relation returned for this item is
                                // written instead of the document; on reading, CreateDocumentLink
                                // uses only its DocumentId element.
                                bo = (bo as Document).GetObjectRelation(item);
                            }

                            if (propertyNode == null)
                            {
                                propertyNode = XmlDocument.CreateElement(propertyInfo.Name);
                                itemNode.AppendChild(propertyNode);
                            }
                            // Recursion writes each child with its own columns, lists and custom
                            // fields.
                            WriteBusinessObjectXml(propertyNode, bo);
                        }
                    }
                    else
                    {
                        WriteColumnXml(item, itemNode, propertyInfo);
                    }
                }
            }

            WriteCustomFieldsXml(item, itemNode);
        }

        private void WriteCustomFieldsXml(BusinessObject item, XmlNode itemNode)
        {
            foreach (CustomExpand customExpand in item.CustomExpands)
            {
                object value = customExpand.GetValue();
                // Null values produce no element, so AssignCustomFields leaves such a field
                // untouched on reading.
                if (value == null) continue;

                XmlNode customNode = XmlDocument.CreateElement("c_" + customExpand.CustomExpandDefaultId);
                itemNode.AppendChild(customNode);
                // The value is serialized with BinaryUtils and Base64-encoded so any type fits in
                // element text; AssignCustomFields reverses both steps.
                customNode.InnerText = Convert.ToBase64String(BinaryUtils.SerializeObject(value));
            }
        }

        private void WriteColumnXml(BusinessObject item, XmlNode itemNode, PropertyInfo propertyInfo)
        {
            XmlNode propertyNode = XmlDocument.CreateElement(propertyInfo.Name);
            itemNode.AppendChild(propertyNode);
            // A null string leaves the element without text, which GetNodeValue reads back as
            // null.
            propertyNode.InnerText = GetPropertyValueString(item, propertyInfo);
        }

        private string GetPropertyValueString(BusinessObject item, PropertyInfo propertyInfo)
        {
            var value = propertyInfo.GetValue(item, null);

            if (value != null)
            {
                if (value is DateTime)
                {
                    // Storing the tick count keeps dates culture-independent; GetNodeValue parses
                    // it back with Int64.TryParse, and the DateTimeKind is not stored.
                    value = ((DateTime)value).Ticks;
                }

                if (value is byte[])
                {
                    // Byte arrays become Base64 text, decoded again in GetNodeValue.
                    value = Convert.ToBase64String((byte[])value);
                }

                // ToString without a format provider follows the thread's current culture, which
                // is why the reader uses the culture recorded on the root.
                return value.ToString();
            }
            return null;
        }

        /// <summary>
        /// Liest Business Objects aus einem XML Document innerhalb der IQClientContainer
        /// </summary>
        /// <typeparam name="T">Type von Business Object</typeparam>
        /// <param name="document">XmlDocument mit Datei des gleichen Typen</param>
        /// <returns></returns>
        public BusinessObjectList<T> GetBusinessObjects<T>(XmlDocument document) where T : BusinessObject
        {            
            // Checked first because every read item is parented to this project and receives its
            // ProjectId.
            if (Project == null)
                throw new ArgumentNullException("Project is null");

            // From here on the XmlDocument property returns the caller's document instead of
            // creating one.
            _xmlDocument = document;
            BusinessObjectList<T> businessObjects = new BusinessObjectList<T>();

            XmlNode rootNode = XmlDocument[typeof(T).Name + "s"];
            var cultureInfoAttribute = rootNode.Attributes["Culture"];
            // Without a Culture attribute, values are parsed with the current resource culture.
            var culture = cultureInfoAttribute != null ? new System.Globalization.CultureInfo(cultureInfoAttribute.InnerText) : IQResourceManager.CurrentCulture;

            foreach (XmlNode childNode in rootNode.ChildNodes)
            {
                // Root children with any other element name are ignored.
                if (childNode.Name == typeof(T).Name)
                {
                    T item = Activator.CreateInstance<T>();
                    
                    // The parent and ProjectId are set before the element's own values are read.
                    item.SetParentBusinessObject(Project);

                    //Set ProjectId
                    PropertyInfo propertyInfo = typeof(T).GetProperty("ProjectId", BusinessObjectBindingFlags.InstanceProperties);
                    if (propertyInfo != null)
                        propertyInfo.SetValue(item, Project.ProjectId, null);


                    ReadBusinessObject(item, childNode, culture);

                    businessObjects.Add(item);
                }
            }
            
            return businessObjects;
        }

        private void ReadBusinessObject(BusinessObject bo, XmlNode boNode, System.Globalization.CultureInfo culture)
        {
            // Reading is driven by column metadata only, unlike writing, which walks all property
            // infos.
            foreach (MemberMetaData columnMetaData in new BusinessObjectMetaData(bo.GetType()).ColumnMetaData)
            {
                // Primary keys are never taken from the XML.
                if (columnMetaData.IsPrimaryKey) continue;

                //Skip CostPerHour if no BudgetReadAllowed
                if ((columnMetaData.ColumnName == "CostPerHour" || columnMetaData.ColumnName == "SecondaryCostPerHour") 
                     && !Project.Permission.BudgetReadAllowed) continue;

                XmlNode propertyNode = boNode[columnMetaData.Property.Name];
                if (propertyNode != null)
                {
                    // Whether a node holds child elements or a plain value is decided by the
                    // property's runtime value, mirroring the writer.
                    var children = columnMetaData.Property.GetValue(bo, null) as IObserverList;
                    if (children != null)
                    {
                        AssignChildren(bo, children, propertyNode, culture);
                    }
                    else
                    {
                        AssignFields(bo, columnMetaData.Property, columnMetaData.IsNullable, propertyNode, culture);
                    }
                }
            }
                
            // Description and custom fields are read after all columns.
            AssignDescription(bo, boNode, culture);
            AssignCustomFields(bo, boNode);
        }

        private void AssignDescription(BusinessObject bo, XmlNode boNode, System.Globalization.CultureInfo culture)
        {
            BusinessObjectMetaData boMetaData = new BusinessObjectMetaData(bo.GetType());
            var descriptionNode = boNode["DescriptionRTF"];
            if (descriptionNode != null)
            {
                // DescriptionRTF is searched among all properties, not just columns, and is always
                // assigned as nullable.
                var descriptionProperty = boMetaData.PropertyInfos.FirstOrDefault(p => p.Name == "DescriptionRTF");
                if (descriptionProperty != null)
                {
                    AssignFields(bo, descriptionProperty, true, descriptionNode, culture);
                }
            }
        }

        private void AssignCustomFields(BusinessObject bo, XmlNode boNode)
        {
            foreach (CustomExpand customExpand in bo.CustomExpands)
            {
                var customNode = boNode["c_" + customExpand.CustomExpandDefaultId];
                if (customNode != null)
                {
                    // Reverses WriteCustomFieldsXml: Base64 decode, then BinaryUtils
                    // deserialization.
                    object value = BinaryUtils.DeserializeObject(Convert.FromBase64String(customNode.InnerText));
                    customExpand.SetValue(value);
                }
            }
        }

        private void AssignFields(BusinessObject bo, PropertyInfo property, bool isNullable, XmlNode propertyNode, System.Globalization.CultureInfo culture)
        {
            object value = GetNodeValue(propertyNode, property.PropertyType, culture);
            // Missing values for non-nullable DateTime and string become the current time or an
            // empty string; for other types null reaches SetValue, which gives value types their
            // default.
            if (value == null && !isNullable)
            {
                if (property.PropertyType == typeof(DateTime))
                {
                    value = DateTime.Now;
                }
                else if (property.PropertyType == typeof(string))
                {
                    value = string.Empty;
                }
            }

            property.SetValue(bo, value, null);
        }

        private void AssignChildren(BusinessObject bo, IObserverList children, XmlNode propertyNode, System.Globalization.CultureInfo culture)
        {
            if (children != null)
            {
                // The first generic argument of the list's type decides how each child element is
                // handled.
                Type itemType = children.GetType().GetGenericArguments()[0];

                foreach (XmlNode childNode in propertyNode.ChildNodes)
                {
                    // Documents are not created from the XML; the existing project document is
                    // linked instead.
                    if (itemType == typeof(Document))
                    {
                        CreateDocumentLink(bo, childNode);
                        continue;
                    }

                    if (itemType == typeof(Contact))
                    {
                        // Contacts are taken from the cache, never built from the XML.
                        var contact = GetContact(bo, childNode);
                        if (contact != null)
                            children.Add(contact);

                        continue;
                    }

                    // Other child types are created, filled recursively and only then parented to
                    // bo and added.
                    if (Activator.CreateInstance(itemType) is BusinessObject item)
                    {
                        ReadBusinessObject(item, childNode, culture);
                        item.SetParentBusinessObject(bo);
                        children.Add(item);
                    }
                }
            }
        }

        private Contact GetContact(BusinessObject bo, XmlNode childNode)
        {
            var contactIdNode = childNode["ContactId"];
            if (contactIdNode != null)
            {
                var contact = BusinessObjectCache.GetContactById(new Guid(contactIdNode.InnerText));
                // A cached contact is returned only when IsCreated is false; otherwise the child
                // is dropped.
                if (contact != null && !contact.IsCreated)
                {
                    return contact;
                }
            }

            return null;
        }

        private void CreateDocumentLink(BusinessObject bo, XmlNode childNode)
        {
            // Without document modify permission, document links are skipped silently.
            if (Project.Permission.DocumentModifyAllowed)
            {
                var documentIdNode = childNode["DocumentId"];
                if (documentIdNode != null)
                {
                    Guid documentId = new Guid(documentIdNode.InnerText);
                    Document document = Project.Documents[documentId];
                    // An id missing from Project.Documents yields null and no link is created.
                    document?.AddBusinessObjectLink(bo, null);
                }
            }
        }

        private object GetNodeValue(XmlNode node, Type type, System.Globalization.CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(node.InnerText))
            {
                object value = node.InnerText;
                // Nullable types are unwrapped, so an int? property is parsed as int.
                if (type.Name.Equals("Nullable`1"))
                    type = Nullable.GetUnderlyingType(type);

                if (typeof(Guid) == type)
                {
                    value = new Guid(node.InnerText);
                }
                else if (type == typeof(byte[]))
                {
                    value = Convert.FromBase64String(node.InnerText);
                }
                else if (typeof(DateTime) == type)
                {         
                    DateTime tempDatetime = DateTime.Now;
                    long result = DateTime.Now.Ticks;

                    // Ticks are tried first, so "0" gives DateTime.MinValue; text that is not an
                    // integer falls back to DateTime.TryParse, which uses the current culture, not
                    // the recorded one.
                    if (Int64.TryParse(node.InnerText, out result))
                    {
                        value = new DateTime(result);
                    }
                    else if (DateTime.TryParse(node.InnerText, out tempDatetime))
                    {
                        value = tempDatetime;
                    }
                    else
                    {
                        // Text that is neither ticks nor a date aborts the whole read with this
                        // exception.
                        throw new InvalidTypeException(type, type);
                    }
                }
                else if (type.IsValueType)
                {
                    // Other value types are parsed with the recorded culture, so "1,5" for a
                    // double read with de-DE gives 1.5.
                    value = Convert.ChangeType(node.InnerText, type, culture);
                }

                // Strings and other reference types are returned as the raw element text.
                return value;
            }

            // Empty or missing text yields null, which AssignFields may replace with a default.
            return null;
        }
    }
}
