/*
 * Stores a mind map as a UTF-16 XML template inside the Data byte array, and rebuilds new mind
 * maps from such a template. Save walks the mind map given to the constructor or to
 * OverwriteTemplate. It writes each node's column properties, resources, documents, relations and
 * custom fields as elements into a lazily built, cached XmlDocument. It then stores the XML back
 * into Data and either writes a file or calls SaveChanges. LoadTemplate reads that same cached
 * document, creates a mind map under a project, fills nodes by reflection and remaps parent ids to
 * the new node ids. Because the cache is built once and is cleared only by OverwriteTemplate, Data
 * must be filled, for example by LoadFromFile, before XmlDocument or Culture is first read.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Collections.Generic;
	using PrineNex.Common.Data.BusinessObjects;
	using PrineNex.Common.Data.BusinessObjects.MetaData;
	using PrineNex.Common.Data;
	using PrineNex.GarraTo.Data;
	using PrineNex.Common.Collections.Generics;
	using PrineNex.Common.Collections;
	using PrineNex.Common;
	using System.Text;
	using System.Linq;
	using System.Xml;
	using System.IO;
	using PrineNex.Common.Resources;
    using PrineNex.Common.Exceptions;
    using PrineNex.GarraTo.Data.BusinessObjects.Caching;


	[Serializable()]
	[DoNotObfuscateType]
	[TableInfo(typeof(MindMapTemplate))]
	public class MindMapTemplate : BusinessObjectBase, IComparable
	{
		public const string MINDMAPTEMPLATEID_PROPERTYNAME = "MindMapTemplateId";
		[PropertyName("MindMapTemplateId")]
		[ColumnInfo(true, false)]
		private Guid _mindMapTemplateId;
		public const string NAME_PROPERTYNAME = "Name";
		[PropertyName("Name")]
		[ColumnInfo(false, false)]
		private string _name;
		public const string DATA_PROPERTYNAME = "Data";
		[PropertyName("Data")]
		[ColumnInfo(false, false)]
		private byte[] _data;
		/// <summary>
		/// Cached parse of XmlString, or a fresh skeleton when there is no data. Save,
		/// LoadTemplate, InitMindMapItems and Culture all share it. Setting Data or XmlString does
		/// not reset it; only OverwriteTemplate sets it back to null.
		/// </summary>
		private XmlDocument _xmlDocument = null;
		/// <summary>
		/// The mind map that Save serializes and whose name seeds a new skeleton document. It is
		/// set only by the MindMapTemplate(MindMap) constructor and by OverwriteTemplate; while it
		/// is null, Save returns without doing anything.
		/// </summary>
		private MindMap _mindMap = null;

		public MindMapTemplate() : base()
		{
			// Every constructor except the serialization one chains here, so each new template
			// starts with its own fresh id.
			this._mindMapTemplateId = Guid.NewGuid();
		}

		public MindMapTemplate(BusinessObject parent) : this()
		{
			this.SetParentBusinessObject(parent);
		}

		public MindMapTemplate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			// The base constructor restores the serialized state; the object is then marked
			// NotCreated.
			this.ObjectState = BusinessObjectState.NotCreated;
		}

		/// <summary>
		/// Returns a new Query object for this type
		/// </summary>
		public static BusinessObjectDataLoader<MindMapTemplate> GetLoader()
		{
			// Each call builds a new GarraToPMModel and asks it for a loader typed to
			// MindMapTemplate.
			return (new GarraToPMModel()).GetLoader<MindMapTemplate>();
		}

		[FieldName("_mindMapTemplateId")]
		[PromptName("MindMapTemplateId")]
		[ColumnInfo(true, false)]
		public virtual Guid MindMapTemplateId
		{
			get
			{
				return this._mindMapTemplateId;
			}
			private set
			{
				Guid oldValue = _mindMapTemplateId;
                // Change events fire only while the object is attached and the value really
                // differs. A changing handler that sets Cancel leaves the field as it was and
                // suppresses the changed event; when detached, the field is assigned silently.
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs("MindMapTemplateId", oldValue, value);
					this.OnPropertyValueChanging(args);
					if (args.Cancel)
                    {
						return;
					}
				}
				_mindMapTemplateId = value;
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs("MindMapTemplateId", oldValue, value);
					this.OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_name")]
		[PromptName("Name")]
		[ColumnInfo(false, false, 50)]
		public virtual string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				string oldValue = _name;
                // Same guarded pattern as MindMapTemplateId: if the changing handler cancels,
                // _name keeps its old value and no changed event is raised.
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs("Name", oldValue, value);
					this.OnPropertyValueChanging(args);
					if (args.Cancel)
                    {
						return;
					}
				}
				_name = value;
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs("Name", oldValue, value);
					this.OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_data")]
		[PromptName("Data")]
		[ColumnInfo(false, false)]
		public virtual byte[] Data
		{
			get
			{
				return this._data;
			}
			set
			{
				byte[] oldValue = _data;
                // The != test compares array references, not contents. A new array with identical
                // bytes therefore still raises both events, and editing the current array in place
                // raises none.
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs("Data", oldValue, value);
					this.OnPropertyValueChanging(args);
					if (args.Cancel)
                    {
						return;
					}
				}
				_data = value;
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs("Data", oldValue, value);
					this.OnPropertyValueChanged(args);
				}
			}
		}



		public string XmlString
		{
			get
			{
				// Data is decoded as UTF-16 little-endian with UnicodeEncoding, the same encoding
				// the setter uses, so text round-trips through Data unchanged.
				if (this.Data != null)
				{
					var enc = new UnicodeEncoding();
					return enc.GetString(this.Data);
				}
				return null;
			}
			set
			{
				// Assigning null is ignored and Data keeps its bytes, so XmlString cannot clear
				// the template. A non-null value goes through the Data setter and its change
				// events.
				if (value != null)
				{
					UnicodeEncoding encoding = new UnicodeEncoding();
					this.Data = encoding.GetBytes(value);
				}
			}
		}

		private MindMap MindMap
		{
			get { return this._mindMap; }
		}

		public System.Globalization.CultureInfo Culture
		{
			get
			{
				// Reading XmlDocument here builds the cache if needed. The Culture attribute is
				// written from the current culture when a skeleton is created, so numbers that
				// Save wrote with ToString are parsed back in the culture they were written in,
				// e.g. 1.5 saved as "1,5" under de-DE is read back as 1.5.
				var itemsNode = XmlDocument.SelectSingleNode("/MindMap");
				if (itemsNode != null)
				{
					var attribute = itemsNode.Attributes["Culture"];
					if (attribute != null)
					{
						return new System.Globalization.CultureInfo(attribute.InnerText, true);
					}
				}
				return IQResourceManager.CurrentCulture;
			}
		}

		public XmlDocument XmlDocument
		{
			get
			{
				// The document is built only once. Without stored XML, a skeleton is created: a
				// MindMap root holding a MindMapName element plus Culture and Version attributes.
				// That branch reads this.MindMap.Name, so it needs the mind map field to be set.
				if (null == _xmlDocument)
				{
					if (XmlString == null)
					{
						this._xmlDocument = new System.Xml.XmlDocument();
						var root = _xmlDocument.CreateElement("MindMap");

						var nameElement = _xmlDocument.CreateElement("MindMapName");
						nameElement.InnerText = (this.MindMap.Name);
						root.AppendChild(nameElement);

						_xmlDocument.AppendChild(root);
						var cultureAttribute = _xmlDocument.CreateAttribute("Culture");
						cultureAttribute.InnerText = IQResourceManager.CurrentCulture.Name;
						root.Attributes.Append(cultureAttribute);

                        var versionAttribute = _xmlDocument.CreateAttribute("Version");
                        var assVersion = AppConfig.AssemblyVersion;
                        versionAttribute.InnerText = assVersion.ToString();
                        root.Attributes.Append(versionAttribute);
					}
					else
					{
						this._xmlDocument = new System.Xml.XmlDocument();
						// With no resolver, LoadXml does not fetch external DTDs or entities
						// referenced by the stored XML.
						this._xmlDocument.XmlResolver = null;
						this._xmlDocument.LoadXml(this.XmlString);
					}
				}
				return _xmlDocument;
			}
		}

		/// <summary>
		/// Use this constructor to save an existing mind map as a template. A null mind map is
		/// rejected at once.
		/// </summary>
		public MindMapTemplate(MindMap mindMap) : this()
		{
			if (mindMap == null)
				throw new ArgumentNullException("mindMap");

			this._mindMap = mindMap;
		}

		public MindMap LoadTemplate(string path, Project project)
		{
			// If the file does not exist, Data stays as it was. If XmlDocument was already built,
			// the cached document is used and the file's contents are not parsed.
			this.LoadFromFile(path);
			return LoadTemplate(project);
		}

		public MindMap LoadTemplate(Project project)
		{
			// Each call creates another mind map, parented to the project and added to
			// project.MindMaps only after all nodes are built. The name is taken from MindMapName
			// when that element is present.
			var mindMap = new MindMap();
			mindMap.SetParentBusinessObject(project);

			var mindMapNameElement = XmlDocument.SelectSingleNode("/MindMap/MindMapName");
			if (mindMapNameElement != null)
			{
				mindMap.Name = (mindMapNameElement.InnerText);
			}
			
			InitMindMapItems(mindMap);
			project.MindMaps.Add(mindMap);
			return mindMap;
		}

		private void InitMindMapItems(MindMap mindMap)
		{		
			// Only top-level Node elements under the root are read. Each becomes a new MindMapNode
			// that keeps its own generated MindMapNodeId.
			var itemsNode = XmlDocument.SelectNodes("/MindMap/Node");

		    if (itemsNode != null)
		    {
		        // Maps the node id text stored in the template to the id of the newly created
		        // node. A duplicate stored id keeps the mapping of the first node that carried it.
		        var newGuiDDictionary = new Dictionary<string, Guid>();
		        // The document permission is read once per load. Without it, the link,
		        // document-relation and document sections of every node are skipped.
		        bool isDocumentsAllowedInCurrentLicense = mindMap.Project.Permission.DocumentModifyAllowed;

		        foreach (XmlNode rootNode in itemsNode)
		        {
		            MindMapNode node = new MindMapNode(mindMap);
		            foreach (XmlNode mindMapNodenode in rootNode.ChildNodes)
		            {
		                // Child elements are dispatched by name. Any name not listed goes to
		                // AssignNodeData, which sets a public writable MindMapNode property of the
		                // same name; elements without such a property, or with empty text, are
		                // ignored.
		                switch (mindMapNodenode.Name)
		                {
		                    case "MindMapNodeId":
		                        if (!newGuiDDictionary.ContainsKey(mindMapNodenode.InnerText))
		                        {
		                            // The stored id is not copied onto the node; it is only
		                            // remembered so that parent references can be redirected
		                            // later.
		                            newGuiDDictionary.Add(mindMapNodenode.InnerText, node.MindMapNodeId);
		                        }
		                        break;
		                    case "Resources":
                                AssignResourceEntries(mindMapNodenode, node);
		                        break;
		                    case "MindMapNodeLinks":
		                        if (!isDocumentsAllowedInCurrentLicense) break;
                                AssignMindMapNodeLinkEntries(mindMapNodenode, node);
		                        break;
		                    case "MindMapNodeDocumentRelations":
		                        if (!isDocumentsAllowedInCurrentLicense) break;
                                // Relations only find documents that are already in the project.
                                // Save writes a node's MindMapNodeDocuments before its relations,
                                // so documents created from the same node are present by then.
                                AssignMindMapNodeDocumentRelationEntries(mindMapNodenode, node);
		                        break;
		                    case "MindMapNodeDocuments":
		                        if (!isDocumentsAllowedInCurrentLicense) break;
                                AssignMindMapNodeDocumentEntries(mindMapNodenode, node);
		                        break;
		                    case "CustomEntries":
		                        AssignCustomEntries(mindMapNodenode, node);
		                        break;
		                    default:
                                AssignNodeData(mindMapNodenode, node);
		                        break;
		                }
		            }

					// Font sizes above 150 are reset to 12, e.g. 200 becomes 12, while 150 is
					// kept.
					if (node.FontSize > 150)
						node.FontSize = 12;
					
					mindMap.Nodes.Add(node);
		        }

                // This runs as a second pass because a child may appear before its parent in the
                // XML. Both sides use the default Guid string format, so the texts match; a parent
                // id with no entry in the dictionary stays as stored.
                foreach (MindMapNode node in mindMap.Nodes)
                {
                    if (node.ParentNodeId != null)
                    {
                        var newId = Guid.Empty;
                        if (newGuiDDictionary.TryGetValue(node.ParentNodeId.ToString(), out newId))
                            node.ParentNodeId = newId;
                    }
                }
		    }
		}

		/// <summary>
		/// Rebinds the template to another mind map. Clearing _data directly skips the change
		/// events, and clearing the cache makes XmlDocument build a fresh skeleton from the new
		/// mind map's name before Save persists it through SaveChanges.
		/// </summary>
		public void OverwriteTemplate(MindMap mindMap)
		{
			this._mindMap = mindMap;
			this._data = null;
			this._xmlDocument = null;
			this.Save();
		}

		public void Save()
		{
			// An empty path with saveToFile false stores through SaveChanges; Save(path) writes
			// the file instead and does not call SaveChanges.
			Save(string.Empty, false);
		}

		public void Save(string path)
		{
			Save(path, true);
		}

		public void Save(string path, bool saveToFile)
		{
			// A template that was only loaded, and so has no mind map, cannot be saved; the call
			// returns silently.
			if (this.MindMap == null)
			{
				return;
			}

			var mindMap = this.MindMap;
			BusinessObjectMetaData mindMapNodeMetaData = new BusinessObjectMetaData(typeof(MindMapNode));
			// Document nodes are written only with read permission; relation, resource and
			// custom-field nodes are written regardless of it.
			var isDocumentReadAllowedInCurrentLicense = this.MindMap.Project.Permission.DocumentReadAllowed;

			// New Node elements are appended to the root of the cached document; Node elements
			// from an earlier save are removed first. OverwriteTemplate resets the cache before saving.
			var mindMapNode = XmlDocument.SelectSingleNode("/MindMap");
			// ToList takes a snapshot first, because removing children while iterating the live
			// XmlNodeList would skip entries.
			foreach (XmlNode oldNode in mindMapNode.SelectNodes("Node").Cast<XmlNode>().ToList())
				mindMapNode.RemoveChild(oldNode);

			for (int i = 0; i < mindMap.Nodes.Count; i++)
			{
				MindMapNode node = mindMap.Nodes[i];
				var rootNode = XmlDocument.CreateElement("Node");
				mindMapNode.AppendChild(rootNode);
				
				// Each column except DescriptionId becomes an element named after its column name.
				// Only names that match a public writable property are restored on load. byte[] is
				// written as Encoding.Default text, DateTime as its Ticks, and everything else
				// with ToString in the current culture; a null value leaves the element empty.
				foreach (MemberMetaData metaData in mindMapNodeMetaData.ColumnMetaData)
				{
					if (metaData.ColumnName != "DescriptionId")
					{
						var newNode = XmlDocument.CreateElement(metaData.ColumnName);
						rootNode.AppendChild(newNode);
						var value = metaData.Property.GetValue(node, null);   
						if (value != null && value is byte[])
						{	
							var encoder = Encoding.Default;
							newNode.InnerText = (encoder.GetString(value as byte[]));     
						}
						else if (value != null && value is DateTime)
						{
							newNode.InnerText = (((DateTime)value).Ticks.ToString());    
						}
						else if (value != null)
						{
							newNode.InnerText = (value.ToString());
						}
					}
				}

                // LongDescriptionRTF is written separately because it is not among the column
                // metadata written above.
                var rtfNode = XmlDocument.CreateElement("LongDescriptionRTF");
                rtfNode.InnerText = node.LongDescriptionRTF;
                rootNode.AppendChild(rtfNode);

				//Position für Template
				var position = XmlDocument.CreateElement("TemplatePosition");
				// The zero-based index of the node in Nodes, e.g. the third node gets "2".
				position.InnerText = i.ToString();
				rootNode.AppendChild(position);

				// Resources, documents, relations and custom fields are appended in this order. On
				// load the sections are dispatched by element name, so the order matters only
				// where relations need documents to exist first.
				CreateResourceNodes(node, rootNode);
				if (isDocumentReadAllowedInCurrentLicense)
				{
					CreateDocumentNodes(node, rootNode);
				}
				CreateDocumentRelationNodes(node, rootNode);
				CreateCustomFieldNodes(node, rootNode);
			}

            // The XML is stored through the XmlString and Data setters, so change events fire
            // while the object is attached.
            this.XmlString = XmlDocument.OuterXml;

			if (saveToFile)
			{
				SaveToFile(path);
			}
			else
			{
				this.SaveChanges();
			}
		}

		/// <summary>
		/// Saves template as file under templateFileName
		/// </summary>
		/// <param name="templateFileName">Full path to template file</param>
		public void SaveToFile(String templateFileName)
		{
			// An existing file is deleted and then created anew with CreateNew. Data must be
			// non-null, because BinaryWriter.Write throws on a null array.
			FileInfo fi = new FileInfo(templateFileName);

			if (fi.Exists)
			{
				try
				{
					File.Delete(templateFileName);
				}
				catch (Exception ex)
				{
					// The failure from File.Delete is passed on to the caller.
					throw ex;
				}
			}
			
			FileStream fs = new FileStream(templateFileName, FileMode.CreateNew);
			BinaryWriter writer = new BinaryWriter(fs);
			writer.Write(this.Data);
			writer.Close();
			fs.Close();
		}

		/// <summary>
		/// Loads byte array from file into Data property
		/// </summary>
		/// <param name="templateFileName">Full path to template file</param>
		public void LoadFromFile(String templateFileName)
		{
			// A missing file is silently ignored and Data keeps its current value. The whole file
			// is read in one ReadBytes call sized from its length.
			FileInfo fi = new FileInfo(templateFileName);
			if (fi.Exists)
			{
				try
				{
					long numBytes = fi.Length;
					FileStream fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read);
					BinaryReader reader = new BinaryReader(fs);
					// Assigning through the Data property raises change events while attached. The
					// cached XmlDocument is not refreshed by this assignment.
					this.Data = reader.ReadBytes((int)numBytes);
					reader.Close();
					fs.Close();
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

        private void AssignResourceEntries(XmlNode mindMapNodeXMLNode, MindMapNode node)
        {
            foreach (XmlNode childNode in mindMapNodeXMLNode.ChildNodes)
            {
                // Each Resource element holds ContactId as its first child, as written by
                // CreateResourceNodes. A malformed Guid throws FormatException, and a contact
                // missing from BusinessObjectCache or flagged IsCreated is skipped.
                var resource = BusinessObjectCache.GetContactById(new Guid(childNode.ChildNodes[0].InnerText));
                if (resource != null && !resource.IsCreated)
                {
                    node.Resources.Add(resource);
                }
            }
        }

        private void AssignMindMapNodeDocumentEntries(XmlNode mindMapNodeXMLNode, MindMapNode node)
        {
            foreach (XmlNode mindMapNodeDocumentNode in mindMapNodeXMLNode.ChildNodes)
            {
                // Stays false when there is no DocumentId element or when the project lacks that
                // id. In both cases a new document is created from the element's children.
                bool hasDocument = false;
                foreach (XmlNode mindMapNodedocumentnode in mindMapNodeDocumentNode.ChildNodes)
                {
                    if (mindMapNodedocumentnode.Name == "DocumentId")
                    {
                        var docId = new Guid(mindMapNodedocumentnode.InnerText);
                        hasDocument = node.Project.Documents.Contains(docId);
                        break;
                    }
                }
				
				// A document the project already has is neither recreated nor linked here; linking
				// it is left to the MindMapNodeDocumentRelations section.
				if (!hasDocument)
                {
                    var doc = new Document(node.Project);
                    
                    foreach (XmlNode mindMapNodedocumentnode in mindMapNodeDocumentNode.ChildNodes)
                    {
                        // Every child element is copied onto the new document by matching property
                        // name. Elements with empty text, without a writable property or for
                        // primary-key columns are skipped.
                        AssignNodeData<Document>(mindMapNodedocumentnode, doc);
                    }

                    //FileSize per Default auf 0 setzen.
                    doc.FileSize = 0;
                    // Restored documents always get FileType "URL" and are linked to the node
                    // before being added to the project under a lock on the document collection.
                    doc.FileType = "URL";
					doc.AddBusinessObjectLink(node, null);

                    lock (node.Project.Documents)
                     node.Project.Documents.Add(doc);
                }

			}
		}

        private void AssignMindMapNodeDocumentRelationEntries(XmlNode mindMapNodeXMLNode, MindMapNode node)
        {
            foreach (XmlNode mindMapNodeDocumentNode in mindMapNodeXMLNode.ChildNodes)
            {
                foreach (XmlNode mindMapNodedocumentnode in mindMapNodeDocumentNode.ChildNodes)
                {
                    if (mindMapNodedocumentnode.Name == "DocumentId")
                    {
                        var docId = new Guid(mindMapNodedocumentnode.InnerText);
                        // Only the first DocumentId of each relation element is used. If the
                        // project has no such document, the relation is silently dropped.
                        var doc = node.Project.Documents[docId];
                        if (doc == null) break;
                        doc.AddBusinessObjectLink(node, null);
                        break;
                    }
                }
			}
		}

        private void AssignMindMapNodeLinkEntries(XmlNode mindMapNodeXMLNode, MindMapNode node)
        {
            var proj = node.Project;
            foreach (XmlNode mindMapNodeLinkNode in mindMapNodeXMLNode.ChildNodes)
            {
                // Link entries are read by position: the third child is the full name and the
                // fourth is an integer link type.
                var doc = new Document(proj);
                doc.ProjectId = proj.ProjectId;
                doc.FullName = mindMapNodeLinkNode.ChildNodes[2].InnerText;
                // The document goes into the top-level folder named "Projectfolder", or into no
                // folder when the project has none.
                doc.DocumentFolder = proj.DocumentFolders.Where(f => f.ParentDocumentFolderId == null && f.FolderName == "Projectfolder").FirstOrDefault();
                doc.FileType = String.Empty;
                doc.FileSize = 0;
                doc.UpdateFileInfo();

                var linkType = Convert.ToInt32(mindMapNodeLinkNode.ChildNodes[3].InnerText);
                // Link type 1 marks an internet link and 0 a standard file, and anything that is
                // not an internet link counts as a file link. For example, type 2 gives
                // IsInternetLink false, IsStandardFile false and IsFileLink true; a non-numeric
                // value throws FormatException.
                doc.IsInternetLink = (linkType == 1);

                doc.IsStandardFile = (linkType == 0);
                doc.IsFileLink = doc.IsInternetLink == false;
                doc.AddBusinessObjectLink(node, null);

                lock (proj.Documents)
                    proj.Documents.Add(doc);
            }
        }

        private void AssignCustomEntries(XmlNode mindMapNodeXMLNode, MindMapNode node)
        {
            foreach (XmlNode customEntryNode in mindMapNodeXMLNode.ChildNodes)
            {
                // check for CustomExpandDefaultId
                // if CustomExpandDefaultId != null: Get CustomExpand and continue.
                // else: Reset CustomExpand and set Value.

                bool foundDefaultId = false;
                foreach (XmlNode defaultIdNode in customEntryNode.ChildNodes)
                {
                    if (defaultIdNode.Name == "CustomExpandDefaultId")
                    {
                        Guid customExpandDefaultId = new Guid(defaultIdNode.InnerText);
                        // SingleOrDefault throws if two custom expands share the same default id.
                        // When none matches, the loop breaks and the name/value fallback below is
                        // used.
                        var customExpand = node.CustomExpands.Cast<CustomExpand>()
                                               .Where(c => c.CustomExpandDefaultId == customExpandDefaultId)
                                               .SingleOrDefault();
                        if (customExpand == null) break;

                        foundDefaultId = true;
                        foreach (XmlNode propertyNode in customEntryNode.ChildNodes)
                        {
                            // All children of the entry are applied to the matched custom expand,
                            // the CustomExpandDefaultId element included, under AssignNodeData's
                            // rules.
                            AssignNodeData<CustomExpand>(propertyNode, customExpand);
                        } 
                        break;
                    }
                }

                if (!foundDefaultId)
                {
                    // The fallback reads the first child as display name and the second as value,
                    // and updates only the first custom expand with that display name. Enum values
                    // are not restored.
                    string name = customEntryNode.ChildNodes[0].InnerText;
                    string value = customEntryNode.ChildNodes[1].InnerText;

                    foreach (CustomExpand customExpand in node.CustomExpands)
                    {
                        if (customExpand.DisplayName == name)
                        {
                            switch (customExpand.Type)
                            {
                                case DataTypes.Enum:
                                    break;
                                case DataTypes.DateTime:
                                    DateTime DTValue = DateTime.Now;
                                    // Parsed in the current culture; text that does not parse
                                    // leaves the date unchanged.
                                    if (!DateTime.TryParse(value, out DTValue)) break;
                                    customExpand.DateTimeValue = DTValue;
                                    break;
                                case DataTypes.Int:
                                    // Numbers and booleans are converted with the template's
                                    // Culture; text that cannot be converted throws.
                                    customExpand.IntValue = (int)Convert.ChangeType(value, typeof(int), Culture);
                                    break;
                                case DataTypes.Decimal:
                                    customExpand.DecimalValue = (double)Convert.ChangeType(value, typeof(double), Culture);
                                    break;
                                case DataTypes.Bit:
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

        private void AssignNodeData<T>(XmlNode mindMapNodeXMLNode, T obj) where T : BusinessObject
        {
            // Looks up a public property whose name equals the element name exactly; unmatched or
            // read-only properties are ignored.
            PropertyInfo propInfo = typeof(T).GetProperty(mindMapNodeXMLNode.Name);

            if (null != propInfo && propInfo.CanWrite)
            {
                var columnInfo = Attribute.GetCustomAttribute(propInfo, typeof(ColumnInfoAttribute)) as ColumnInfoAttribute;
                bool isPrimaryKey = (columnInfo != null) ? columnInfo.IsPrimaryKey : false;

                // Empty text is never assigned, so a null written by Save leaves the target's
                // current value. Primary-key columns are skipped so that the object keeps its own
                // key.
                if (!String.IsNullOrEmpty(mindMapNodeXMLNode.InnerText) && !isPrimaryKey)
                {
                    object nodeValue = GetNodeValue(mindMapNodeXMLNode, propInfo);
                    propInfo.SetValue(obj, nodeValue, null);
                }
            }
        }

        private void CreateCustomFieldNodes(MindMapNode node, XmlNode mindMapNodeXMLNode)
        {
            // A CustomEntries element is appended even when the node has no custom expands. Each
            // custom expand gets one CustomEntry with one element per ColumnInfo property.
            BusinessObjectMetaData customExpandMetaData = new BusinessObjectMetaData(typeof(CustomExpand));
            var customEntriesNode = XmlDocument.CreateElement("CustomEntries");
            mindMapNodeXMLNode.AppendChild(customEntriesNode);
            foreach (CustomExpand customExpand in node.CustomExpands)
            {
                var customEntryNode = XmlDocument.CreateElement("CustomEntry");
                customEntriesNode.AppendChild(customEntryNode);

                foreach (PropertyInfo propInfo in customExpandMetaData.PropertyInfos)
                {
                    if (Attribute.IsDefined(propInfo, typeof(ColumnInfoAttribute)))
                    {
                        try
                        {
                            var propertyNode = XmlDocument.CreateElement(propInfo.Name);
                            customEntryNode.AppendChild(propertyNode);
                            // GetNodeText returns null for a null value, which leaves the element
                            // empty and skipped on load.
                            propertyNode.InnerText = GetNodeText<CustomExpand>(customExpand, propInfo);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
            }
        }

        private void CreateDocumentRelationNodes(MindMapNode node, XmlNode mindMapnodeXMLNode)
        {
            // Nothing is written for a node without documents. A document with no relation object
            // for this node gets no element.
            List<Document> docList = node.Documents.ToList();

            if (0 < docList.Count)
            {
                PropertyInfo[] linkPropertyInfos = typeof(DocumentObjectRelation).GetProperties(BusinessObjectBindingFlags.InstanceProperties);
                var mindMapNodeDocumentsNode = XmlDocument.CreateElement("MindMapNodeDocumentRelations");
                mindMapnodeXMLNode.AppendChild(mindMapNodeDocumentsNode);
                foreach (Document document in docList)
                {
                    DocumentObjectRelation link = document.GetObjectRelation(node);
                    if (link != null)
                    {
                        var mindMapNodeDocumentRelationsNode = XmlDocument.CreateElement("MindMapNodeDocumentRelation");
                        mindMapNodeDocumentsNode.AppendChild(mindMapNodeDocumentRelationsNode);

                        foreach (PropertyInfo linkProp in linkPropertyInfos)
                        {
                            if (Attribute.IsDefined(linkProp, typeof(ColumnInfoAttribute)))
                            {
                                try
                                {
                                    var mindMapNodeDocumentElement = XmlDocument.CreateElement(linkProp.Name);
                                    mindMapNodeDocumentRelationsNode.AppendChild(mindMapNodeDocumentElement);
                                    mindMapNodeDocumentElement.InnerText = GetNodeText<DocumentObjectRelation>(link, linkProp);
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Only documents with IsInternetLink true are written; documents whose flag is null or
        /// false are left out of the template.
        /// </summary>
        private void CreateDocumentNodes(MindMapNode node, XmlNode mindMapnodeXMLNode)
        {
            List<Document> docList = node.Documents.ToList();

            if (0 < docList.Count)
            {
                PropertyInfo[] docPropertyInfos = typeof(Document).GetProperties(BusinessObjectBindingFlags.InstanceProperties);
                var mindMapNodeDocumentsNode = XmlDocument.CreateElement("MindMapNodeDocuments");
                mindMapnodeXMLNode.AppendChild(mindMapNodeDocumentsNode);

                foreach (Document document in docList)
                {
                   if (document.IsInternetLink != null && document.IsInternetLink.Value)
                    {
                        var documentNode = XmlDocument.CreateElement("MindMapNodeDocument");
                        mindMapNodeDocumentsNode.AppendChild(documentNode);

                        foreach (PropertyInfo propInfo in docPropertyInfos)
                        {
                            if (Attribute.IsDefined(propInfo, typeof(ColumnInfoAttribute)))
                            {
                                try
                                {
                                    var propertyNode = XmlDocument.CreateElement(propInfo.Name);
                                    documentNode.AppendChild(propertyNode);
                                    propertyNode.InnerText = GetNodeText<Document>(document, propInfo);
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Resources element is written only when the node has resources, each entry holding
        /// just the ContactId that AssignResourceEntries reads back as its first child.
        /// </summary>
        private void CreateResourceNodes(MindMapNode node, XmlNode mindMapnodeXMLNode)
        {
            if (0 < node.Resources.Count)
            {
                var mindMapNodeResourceNode = XmlDocument.CreateElement("Resources");
                mindMapnodeXMLNode.AppendChild(mindMapNodeResourceNode);

                foreach (Contact resource in node.Resources)
                {
                    var resourceNode = XmlDocument.CreateElement("Resource");
                    mindMapNodeResourceNode.AppendChild(resourceNode);

                    var resourceIdNode = XmlDocument.CreateElement("ContactId");
                    resourceIdNode.InnerText = resource.ContactId.ToString();
                    resourceNode.AppendChild(resourceIdNode);
                }
            }
        }

		/// <summary>
		/// Mirrors the format used for node columns in Save: DateTime becomes its Ticks, byte[]
		/// becomes Encoding.Default text, and other values use ToString in the current culture. A
		/// null value returns null.
		/// </summary>
		private string GetNodeText<T>(T obj, PropertyInfo propertyInfo) where T : BusinessObject
		{
			var value = propertyInfo.GetValue(obj, null);
			if (value != null)
			{
				if (value is DateTime)
				{
					value = ((DateTime)value).Ticks;
				}
				if(value is byte[])
				{
					value = Encoding.Default.GetString((byte[])value);
				}
				return value.ToString();
			}
			return null;
		}

		/// <summary>
		/// Converts element text into the property's type, using the underlying type for Nullable
		/// properties. Strings and other reference types receive the raw text unchanged.
		/// </summary>
		private object GetNodeValue(XmlNode node, PropertyInfo propertyInfo)
		{
            Type propertyType = propertyInfo.PropertyType;
			object returnValue = node.InnerText;
			if (propertyType.Name.Equals("Nullable`1"))
			{
				propertyType = Nullable.GetUnderlyingType(propertyType);
			}
			if (typeof(Guid) == propertyType)
			{
				returnValue = new Guid(node.InnerText);
			}
			else if (propertyType == typeof(byte[]))
			{
				returnValue = Encoding.Default.GetBytes(node.InnerText);
			}
			else if (typeof(DateTime) == propertyType)
			{
				var dt = DateTime.Now;
				var ticks = DateTime.Now.Ticks;

				// Ticks, as written by GetNodeText, are tried first, then a date string in the
				// current culture. Text that fits neither throws InvalidTypeException.
				if (Int64.TryParse(node.InnerText, out ticks))
				{
					returnValue = new DateTime(ticks);
				}
				else if (DateTime.TryParse(node.InnerText, out dt))
				{
					returnValue = dt;
				}
				else
				{
					throw new InvalidTypeException(propertyType, propertyType);
				}
			}
			else if (propertyType.IsValueType)
			{
				// Other value types are converted with the template's Culture, e.g. "42" for an
				// int? property becomes 42.
				returnValue = Convert.ChangeType(node.InnerText, propertyType, Culture);
			}

			return returnValue;
		}

        /// <summary>
        /// A null object or one of a different type compares as smaller, so this template sorts
        /// after it. Otherwise names are compared with String.CompareTo, which uses the current
        /// culture.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return 1;
            }
            MindMapTemplate item = (MindMapTemplate)obj;
            return this.Name.CompareTo(item.Name);
        }
	}
}
