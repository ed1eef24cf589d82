/*
 * Holds one mind map of a project: its stored columns, its tree of nodes and a selection of those
 * nodes, and turns nodes into work packages of the parent project. Nodes and node-contact links
 * are loaded lazily from DataModel on first access, and only for maps that were not newly created.
 * Adding a node to Nodes sets its map id and adds it to DataModel; removing one clears its links
 * and deletes it. The selection list raises SelectedNodeChanged on every insert, removal and
 * clear. Audit names and times are stamped in OnSaving whenever a current contact exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Spatial;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
  [DoNotObfuscateType]
  [TableInfo(typeof(MindMap), true)]
  [ExpandTableName("CustomExpand", typeof(MindMap))]
  [Serializable]
  public class MindMap : BusinessObjectBase, IComparable
  {
    #region Properties

    #region MindMapId Property

    /// <summary>
    /// Name of the MindMapId property.
    /// </summary>
    public const string MINDMAPID_PROPERTYNAME = "MindMapId";

    /// <summary>
    /// Backing field for the MindMapId property.
    /// </summary>
    [PropertyName(MINDMAPID_PROPERTYNAME)] [ColumnInfo(true)] private Guid _mindMapId;

    /// <summary>
    /// Gets or sets the value of the MindMapId property.
    /// </summary>
    [FieldName("_mindMapId")]
    [PromptName(MINDMAPID_PROPERTYNAME)]
    [ColumnInfo(true)]
    public virtual Guid MindMapId
    {
      get => _mindMapId;
      // The setter is private, so the id is set only by the constructors and by whatever reads the
      // field; as in every setter below, the Changing event can cancel the change and neither
      // event is raised while the object is detached or the value is unchanged.
      private set
      {
        var oldValue = _mindMapId;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _mindMapId = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region ProjectId Property

    /// <summary>
    /// Name of the ProjectId property.
    /// </summary>
    public const string PROJECTID_PROPERTYNAME = "ProjectId";

    /// <summary>
    /// Backing field for the ProjectId property.
    /// </summary>
    [PropertyName(PROJECTID_PROPERTYNAME)] [ColumnInfo] private Guid _projectId;

    /// <summary>
    /// Gets or sets the value of the ProjectId property.
    /// </summary>
    [FieldName("_projectId")]
    [PromptName(PROJECTID_PROPERTYNAME)]
    [ColumnInfo]
    public virtual Guid ProjectId
    {
      get => _projectId;
      // Same pattern as MindMapId: on an attached object with a new value, OnPropertyValueChanging
      // runs first and a Cancel leaves the field as it was; otherwise the field is written and
      // OnPropertyValueChanged follows with the old and new values.
      set
      {
        var oldValue = _projectId;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _projectId = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region Name Property

    /// <summary>
    /// Name of the Name property.
    /// </summary>
    public const string NAME_PROPERTYNAME = "Name";

    /// <summary>
    /// Backing field for the Name property.
    /// </summary>
    [PropertyName(NAME_PROPERTYNAME)] [ColumnInfo(false, true)] private string _name;

    /// <summary>
    /// Gets or sets the value of the Name property.
    /// </summary>
    [FieldName("_name")]
    [PromptName(NAME_PROPERTYNAME)]
    [ColumnInfo(false, true, 250)]
    public virtual string Name
    {
      get => _name;
      set
      {
        var oldValue = _name;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _name = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region OrdinalPosition Property

    /// <summary>
    /// Name of the OrdinalPosition property.
    /// </summary>
    public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

    /// <summary>
    /// Backing field for the OrdinalPosition property.
    /// </summary>
    [PropertyName(ORDINALPOSITION_PROPERTYNAME)] [ColumnInfo] private int _ordinalPosition;

    /// <summary>
    /// Gets or sets the value of the OrdinalPosition property.
    /// </summary>
    [FieldName("_ordinalPosition")]
    [PromptName(ORDINALPOSITION_PROPERTYNAME)]
    [ColumnInfo]
    public virtual int OrdinalPosition
    {
      get => _ordinalPosition;
      set
      {
        var oldValue = _ordinalPosition;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _ordinalPosition = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region CreatedByName Property

    /// <summary>
    /// Name of the CreatedByName property.
    /// </summary>
    public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";

    /// <summary>
    /// Backing field for the CreatedByName property.
    /// </summary>
    [PropertyName(CREATEDBYNAME_PROPERTYNAME)] [ColumnInfo(false, true)] private string _createdByName;

    /// <summary>
    /// Gets or sets the value of the CreatedByName property.
    /// </summary>
    [FieldName("_createdByName")]
    [PromptName(CREATEDBYNAME_PROPERTYNAME)]
    [ColumnInfo(false, true, 100)]
    public virtual string CreatedByName
    {
      get => _createdByName;
      set
      {
        var oldValue = _createdByName;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYNAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _createdByName = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYNAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region CreatedDateTime Property

    /// <summary>
    /// Name of the CreatedDateTime property.
    /// </summary>
    public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";

    /// <summary>
    /// Backing field for the CreatedDateTime property.
    /// </summary>
    [PropertyName(CREATEDDATETIME_PROPERTYNAME)] [ColumnInfo(false, true)] private DateTime? _createdDateTime;

    /// <summary>
    /// Gets or sets the value of the CreatedDateTime property.
    /// </summary>
    [FieldName("_createdDateTime")]
    [PromptName(CREATEDDATETIME_PROPERTYNAME)]
    [ColumnInfo(false, true)]
    public virtual DateTime? CreatedDateTime
    {
      get => _createdDateTime;
      set
      {
        var oldValue = _createdDateTime;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _createdDateTime = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region LastChangedByName Property

    /// <summary>
    /// Name of the LastChangedByName property.
    /// </summary>
    public const string LASTCHANGEDBYNAME_PROPERTYNAME = "LastChangedByName";

    /// <summary>
    /// Backing field for the LastChangedByName property.
    /// </summary>
    [PropertyName(LASTCHANGEDBYNAME_PROPERTYNAME)] [ColumnInfo(false, true)]
    private string _lastChangedByName;

    /// <summary>
    /// Gets or sets the value of the LastChangedByName property.
    /// </summary>
    [FieldName("_lastChangedByName")]
    [PromptName(LASTCHANGEDBYNAME_PROPERTYNAME)]
    [ColumnInfo(false, true, 100)]
    public virtual string LastChangedByName
    {
      get => _lastChangedByName;
      set
      {
        var oldValue = _lastChangedByName;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(
            LASTCHANGEDBYNAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _lastChangedByName = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(
            LASTCHANGEDBYNAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region LastChangedDateTime Property

    /// <summary>
    /// Name of the LastChangedDateTime property.
    /// </summary>
    public const string LASTCHANGEDDATETIME_PROPERTYNAME = "LastChangedDateTime";

    /// <summary>
    /// Backing field for the LastChangedDateTime property.
    /// </summary>
    [PropertyName(LASTCHANGEDDATETIME_PROPERTYNAME)] [ColumnInfo(false, true)] private DateTime? _lastChangedDateTime;

    /// <summary>
    /// Gets or sets the value of the LastChangedDateTime property.
    /// </summary>
    [FieldName("_lastChangedDateTime")]
    [PromptName(LASTCHANGEDDATETIME_PROPERTYNAME)]
    [ColumnInfo(false, true)]
    public virtual DateTime? LastChangedDateTime
    {
      get => _lastChangedDateTime;
      set
      {
        var oldValue = _lastChangedDateTime;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangingEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(e);

          if (e.Cancel)
            return;
        }

        _lastChangedDateTime = value;

        if (IsAttached && oldValue != value)
        {
          var e = new BusinessObjectPropertyValueChangedEventArgs(LASTCHANGEDDATETIME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(e);
        }
      }
    }

    #endregion

    #region LockedBySid Property

    /// <summary>
    /// Name of the LockedBySid property.
    /// </summary>
    public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

    /// <summary>
    /// Backing field for the LockedBySid property.
    /// </summary>
    [PropertyName(LOCKEDBYSID_PROPERTYNAME)] [ColumnInfo(false, true)]
    private string _lockedBySid;

    /// <summary>
    /// Gets the sid of the user, who locked this object.
    /// </summary>
    [FieldName("_lockedBySid")]
    [PromptName(LOCKEDBYSID_PROPERTYNAME)]
    [ColumnInfo(false, true, 255)]
    public override string LockedBySid
    {
      get => _lockedBySid;
      // Unlike the other columns, this value is written straight to the field without change
      // events.
      set => _lockedBySid = value;
    }

    #endregion

    #endregion

    /// <summary>
    /// A map can be changed only when it is not locked and the parent project's permission allows
    /// mind map changes.
    /// </summary>
    public bool ModifyAllowed => !IsLocked && Project.Permission.MindMapModifyAllowed;

    public MindMapState State { get; set; }

    [MemberVisibility(Section.NeverSerialize)]
    public List<MindMapNode> ReportNodes => Nodes.ToList();

    [MemberVisibility(Section.All)]
    public BusinessObjectList<MindMapNode> Nodes
    {
      // Built once: later calls return the cached list, so the handlers below are attached only
      // one time.
      get
      {
        if (_nodes != null)
          return _nodes;

        _nodes = new BusinessObjectList<MindMapNode>();
        // A newly created map has nothing stored yet, so it keeps the empty list; otherwise its
        // nodes are read from DataModel in OrdinalPosition order while DataModel is locked.
        if (!IsCreated)
        {
          lock (DataModel)
          {
            var nodeQuery = DataModel.GetQueryable<MindMapNode>();
            nodeQuery =
              nodeQuery.Where(node => node.MindMapId == MindMapId).OrderBy(node => node.OrdinalPosition);
            _nodes = new BusinessObjectList<MindMapNode>(nodeQuery, this);
          }
        }
        // The handlers are attached after the list is filled, so nodes read from the store do not
        // pass through MindMapNode_Inserted and are not added to DataModel again.
        _nodes.Inserted += MindMapNode_Inserted;
        _nodes.Removed += MindMapNode_Removed;
        return _nodes;
      }
    }

    /// <summary>
    /// Runs for every node removed from Nodes, including removals by RemoveGhostNodes and
    /// DeleteSelectedNode, and ends by deleting the node from DataModel.
    /// </summary>
    private void MindMapNode_Removed(object sender, ObserverListRemoveEventArgs<MindMapNode> e)
    {
      e.Item.SetParentBusinessObject(this);

      // Walks from the end so each RemoveAt leaves the earlier indexes valid.
      for (var i = e.Item.NodeContactRelations.Count - 1; i >= 0; i--)
        e.Item.NodeContactRelations.RemoveAt(i);

      // ToList takes a copy first, so the loop keeps working while links are removed from the
      // node's documents.
      foreach (var document in e.Item.Documents.ToList())
      {
        // Remove link
        document.RemoveBusinessObjectLink(e.Item);
      }

      if (e.Item.WorkPackages.Count > 0)
      {
        // Work packages are kept but detached from the node by clearing their MindMapNodeId before
        // the node is deleted.
        for (var i = e.Item.WorkPackages.Count - 1; i >= 0; i--)
        {
          e.Item.WorkPackages[i].MindMapNodeId = null;
        }
      }

      DataModel.Delete(e.Item);
    }

    /// <summary>
    /// A node added to Nodes is bound to this map by id and parent and then queued in DataModel, so
    /// callers only need to add it to the list.
    /// </summary>
    private void MindMapNode_Inserted(object sender, ObserverListInsertEventArgs<MindMapNode> e)
    {
      e.Item.MindMapId = MindMapId;
      e.Item.SetParentBusinessObject(this);
      DataModel.Add(e.Item);
    }

    #region ProjectName property

    private string _projectName;

    /// <summary>
    ///   Returns the name of this instance's parent object.
    /// </summary>
    [MemberVisibility(Section.NeverSerialize)]
    public string ProjectName
    {
      get
      {
        if (_projectName == null)
          _projectName = GetParentBusinessObjectName();
        return _projectName;
      }
    }

    #endregion

    #region ProjectNumber property

    private string _projectNumber;

    /// <summary>
    ///   Returns the number of this instance's parent object.
    /// </summary>
    [MemberVisibility(Section.NeverSerialize)]
    public string ProjectNumber
    {
      get
      {
        if (_projectNumber == null)
          _projectNumber = GetParentBusinessObjectNumber();
        return _projectNumber;
      }
    }

    #endregion

    /// <summary>
    /// Null when the parent is not a Project.
    /// </summary>
    public Project Project => Parent as Project;

    private BusinessObjectList<MindMapNode> _nodes;

    private BusinessObjectList<MindMapNodeContact> _nodeContactRelations;

    /// <summary>
    /// The contact links of all nodes of this map; each node takes its own from here.
    /// </summary>
    internal BusinessObjectList<MindMapNodeContact> NodeContactRelations
    {
      // Loaded once, like Nodes, but with no insert or remove handlers attached.
      get
      {
        if (_nodeContactRelations == null)
        {
          _nodeContactRelations = new BusinessObjectList<MindMapNodeContact>();
          if (!IsCreated)
          {
            lock (DataModel)
            {
              // Contact links carry only a node id, so they are joined against this map's nodes to
              // keep just the links of this map, then ordered by OrdinalPosition.
              var nodeQuery = DataModel.GetQueryable<MindMapNode>().Where(node => node.MindMapId == MindMapId);
              var relationQuery = DataModel.GetQueryable<MindMapNodeContact>()
                .Join(nodeQuery, relation => relation.MindMapNodeId, node => node.MindMapNodeId, (relation, node) => relation)
                .OrderBy(relation => relation.OrdinalPosition);
              _nodeContactRelations = new BusinessObjectList<MindMapNodeContact>(relationQuery, this);
            }
          }
        }
        return _nodeContactRelations;
      }
    }

    private MindMapNode _selectedNode;

    private BusinessObjectList<MindMapNode> _selectedNodes;

    public BusinessObjectList<MindMapNode> SelectedNodes
    {
      // Created once with its four handlers attached; later calls return the same list.
      get
      {
        if (_selectedNodes != null)
          return _selectedNodes;

        _selectedNodes = new BusinessObjectList<MindMapNode>();
        _selectedNodes.Cleared += _selectedNodes_Cleared;
        _selectedNodes.Inserting += _selectedNodes_Inserting;
        _selectedNodes.Inserted += _selectedNodes_Inserted;
        _selectedNodes.Removed += _selectedNodes_Removed;

        return _selectedNodes;
      }
    }

    /// <summary>
    /// Cancels the insert when a node with the same MindMapNodeId is already selected, so a node is
    /// never selected twice.
    /// </summary>
    private void _selectedNodes_Inserting(object sender, ObserverListInsertEventArgs<MindMapNode> e)
    {
      if (_selectedNodes != null && e.Item != null && _selectedNodes.Contains(e.Item.MindMapNodeId))
        e.Cancel = true;
    }

    /// <summary>
    /// After a removal the last remaining entry is reported as the selection, or null when the list
    /// is empty.
    /// </summary>
    private void _selectedNodes_Removed(object sender, ObserverListRemoveEventArgs<MindMapNode> e)
    {
      if (SelectedNodes.Count > 0)
        OnSelectedNodeChanged(SelectedNodes[SelectedNodes.Count - 1]);
      else
        OnSelectedNodeChanged(null);
    }

    /// <summary>
    /// Takes the last entry of the list as the newly selected node and reports it.
    /// </summary>
    private void _selectedNodes_Inserted(object sender, ObserverListInsertEventArgs<MindMapNode> e)
    {
      var node = SelectedNodes[SelectedNodes.Count - 1];
      _selectedNode = node;
      OnSelectedNodeChanged(node);
    }

    private void _selectedNodes_Cleared(object sender, EventArgs args)
    {
      _selectedNode = null;
      OnSelectedNodeChanged(null);
    }

    /// <summary>
    /// Sets the parent before ProjectId so Project can be read from Parent right away.
    /// </summary>
    public MindMap(Project project) : this()
    {
      SetParentBusinessObject(project);
      ProjectId = project.ProjectId;
    }

    /// <summary>
    /// Keeps one top-level node and removes every other node whose ParentNodeId is null; nothing
    /// happens with one or no nodes, or with at most one top-level node.
    /// </summary>
    public void RemoveGhostNodes()
    {
      if (Nodes == null || Nodes.Count <= 1)
        return;

      var parentNodes = Nodes.FindAll(n => n.ParentNodeId == null);

      if (parentNodes == null || parentNodes.Count <= 1)
        return;

      Guid? mainParentNodeId = null;
      // The first top-level node in list order is kept; for a loaded map that is the one with the
      // lowest OrdinalPosition, e.g. in [R1, X, R2] with R1 and R2 top-level, R2 is removed.
      foreach (var n in Nodes)
        if (n.ParentNodeId == null)
        {
          mainParentNodeId = n.MindMapNodeId;
          break;
        }

      if (mainParentNodeId == null)
        return;

      // Goes backwards so RemoveAt does not shift nodes not yet checked; each removal runs
      // MindMapNode_Removed and deletes the node, while the removed node's children stay in the
      // list.
      for (var i = Nodes.Count - 1; i >= 0; i--)
        if (Nodes[i].ParentNodeId == null && Nodes[i].MindMapNodeId != mainParentNodeId)
          Nodes.RemoveAt(i);
    }

    public enum PromotionType
    {
      AllNodes = 0,
      EndNodes,
      SelectedNodes
    }

    /// <summary>
    /// Create work packages from nodes accoring to the chosen accessibility
    /// </summary>
    public void PromoteMindMapNodes(PromotionType promotionType, bool includePromotedNodes)
    {
      // Which nodes are chosen: when includePromotedNodes is false, a node is skipped only if it
      // has work packages and AllWorkPacakgesApplied is true; when true, every candidate is kept.
      IEnumerable<MindMapNode> nodesToBePromoted = new BusinessObjectList<MindMapNode>();
      switch (promotionType)
      {
        case PromotionType.AllNodes:
          nodesToBePromoted = includePromotedNodes ? Nodes
            : Nodes.Where(node => node.WorkPackages.Count == 0 || !node.AllWorkPacakgesApplied);
          break;
        case PromotionType.EndNodes:
          nodesToBePromoted = includePromotedNodes ? Nodes 
            : Nodes.Where(node => node.WorkPackages.Count == 0 || !node.AllWorkPacakgesApplied);
          // EndNodes narrows the filtered nodes further to leaves.
          nodesToBePromoted = nodesToBePromoted.Where(node => node.IsLeaf); //find all leafs
          break;
        case PromotionType.SelectedNodes:
          // An empty selection ends the call without creating anything.
          if (SelectedNodes.Count == 0)
            return;

          nodesToBePromoted = includePromotedNodes ? SelectedNodes
            : SelectedNodes.Where(node => node.WorkPackages.Count == 0 || !node.AllWorkPacakgesApplied);
          break;
      }

      // The filtered sequence is copied into a new list before any work package is created.
      CreateNewWorkPackages(new BusinessObjectList<MindMapNode>(nodesToBePromoted), includePromotedNodes);
    }

    /// <summary>
    /// Create work packages from nodes for all people connected to the node
    /// Create a single work package if no people are connected to it
    /// </summary>
    private void CreateNewWorkPackages(BusinessObjectList<MindMapNode> nodes, bool includePromotedNodes = false)
    {
      // Each node with resources gets one work package per resource, and a node without resources
      // gets a single one with no resource.
      if (nodes == null || nodes.Count == 0)
        return;

      foreach (var node in nodes)
      {
        if (node.Resources.Count > 0)
        {
          foreach (var resource in node.Resources)
          {
            // With includePromotedNodes false, a resource is skipped when the node already has a
            // work package for the same ContactId; e.g. resources P and Q with an existing package
            // for P create only one new package, for Q.
            if (!includePromotedNodes)
            {
              if (node.WorkPackages != null)
                if (node.WorkPackages.Count(wp => wp.Resource?.ContactId == resource.ContactId) == 0
                ) // WorkPacakge with Resources for node are not available
                  CreateWorkPackage(resource, node);
            }
            else
              CreateWorkPackage(resource, node);
          }
        }
        else
          CreateWorkPackage(null, node); // Node has no resources 
      }
    }

    private void CreateWorkPackage(Contact resource, MindMapNode node)
    {
      // The node's Description becomes the package name and its long text and RTF text become the
      // package description; MindMapNodeId ties the package back to the node.
      var workPackage = Project.CreateWorkPackage(node.Description);
      workPackage.Description = node.LongDescription;
      workPackage.DescriptionRTF = node.LongDescriptionRTF;
      workPackage.MindMapNodeId = node.MindMapNodeId;

      if (resource != null)
        workPackage.Resource = resource;

      // Each node document is linked to the package in both directions, and a document already on
      // the package is not linked again.
      foreach (var doc in node.Documents)
      {
        if (!workPackage.Documents.Contains(doc))
        {
          // Add link to workPackage
          doc.AddBusinessObjectLink(workPackage);
          workPackage.Documents.Add(doc);
        }
      }

      // The package is only added to the project here, after all its fields and documents are set.
      Project.WorkPackages.Add(workPackage);
    }

    public override Image GetMemberIcon(Size size)
    {
      return ImageUtils.ResizeImage(BusinessObjectIcons.MindMap, size, true);
    }

    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// Base logic runs first; without a current contact no audit values are set.
    /// </summary>
    public override void OnSaving()
    {
      base.OnSaving();

      var currentContact = Contact.CurrentContact;
      if (currentContact == null)
        return;

      // CreatedByName being null marks a first save, so creator and creation time are set only
      // once.
      if (CreatedByName == null)
      {
        CreatedByName = currentContact.DisplayName;
        CreatedDateTime = DateTime.Now;
      }

      // The last-changed name and time are set on every save that has a current contact.
      LastChangedByName = currentContact.DisplayName;
      LastChangedDateTime = DateTime.Now;

      // Both name values are checked again after being set here.
      ValidateDbValues(CREATEDBYNAME_PROPERTYNAME);
      ValidateDbValues(LASTCHANGEDBYNAME_PROPERTYNAME);
    }

    /// <summary>
    /// Deletes the selected nodes with all their descendants, then clears the selection; a
    /// top-level node is never deleted by this method.
    /// </summary>
    public void DeleteSelectedNode()
    {
      //Find out main nodes
      var fatherNodes = new BusinessObjectList<MindMapNode>();
      foreach (var node in SelectedNodes)
      {
        // Top-level nodes are skipped, so selecting the root alone deletes nothing.
        if (node.ParentNodeId == null)
          continue;

        var father = Nodes[node.ParentNodeId.Value];

        // A node whose parent is also selected and is not top-level is left out, because deleting
        // that parent's subtree already removes it; with the root R, A under R and B under A,
        // selecting A and B keeps only A.
        if (SelectedNodes.Contains(father))
          if (father.ParentNodeId != null)
            continue;

        fatherNodes.Add(node);
      }

      //Find all node to delete
      foreach (var fatherNode in fatherNodes)
      {
        // The descendants come in depth-first order, parent before children, so walking backwards
        // removes children before their parents.
        var childNodes = FindAllChildNodes(fatherNode.MindMapNodeId);

        for (var i = childNodes.Count - 1; i >= 0; i--)
        {
          var childNode = childNodes[i];

          // The Contains checks skip nodes already removed as part of another selected subtree;
          // each Nodes.Remove deletes the node through MindMapNode_Removed.
          if (Nodes.Contains(childNode))
          {
            Nodes.Remove(childNode);

            if (SelectedNodes.Contains(childNode))
              SelectedNodes.Remove(childNode);
          }
        }

        if (Nodes.Contains(fatherNode))
        {
          Nodes.Remove(fatherNode);

          if (SelectedNodes.Contains(fatherNode))
            SelectedNodes.Remove(fatherNode);
        }
      }

      // Clear raises SelectedNodeChanged with null after the removals above have reported their
      // own changes.
      SelectedNodes.Clear();
    }

    /// <summary>
    /// Returns all descendants in depth-first order, each node followed by its own subtree; every
    /// level scans the whole Nodes list.
    /// </summary>
    public BusinessObjectList<MindMapNode> FindAllChildNodes(Guid parrentNodeId)
    {
      var sortedNodes = new BusinessObjectList<MindMapNode>();

      foreach (var node in Nodes)
        if (node.ParentNodeId == parrentNodeId)
        {
          sortedNodes.Add(node);

          sortedNodes.AddRange(FindAllChildNodes(node.MindMapNodeId));
        }

      return sortedNodes;
    }

    /// <summary>
    /// Direct children only, in Nodes order.
    /// </summary>
    public BusinessObjectList<MindMapNode> FindChildNodes(Guid parrentNodeId)
    {
      var nodes = new BusinessObjectList<MindMapNode>();

      foreach (var node in Nodes)
        if (node.ParentNodeId == parrentNodeId)
          nodes.Add(node);

      return nodes;
    }

    /// <summary>
    /// Returns the first top-level node followed by all its descendants in depth-first order, or
    /// null when there is no top-level node; nodes outside that tree are not included.
    /// </summary>
    public BusinessObjectList<MindMapNode> GetSortNodes()
    {
      MindMapNode rootNode = null;
      foreach (var node in Nodes)
        if (node.ParentNodeId == null)
        {
          rootNode = node;
          break;
        }
      if (rootNode == null)
        return null;

      var sortedNodes = new BusinessObjectList<MindMapNode>();
      sortedNodes.Add(rootNode);

      SortChildNodes(ref sortedNodes, rootNode);

      return sortedNodes;
    }

    private void SortChildNodes(ref BusinessObjectList<MindMapNode> sortedNodes, MindMapNode parentNode)
    {
      foreach (var node in Nodes)
        if (node.ParentNodeId == parentNode.MindMapNodeId)
        {
          sortedNodes.Add(node);

          SortChildNodes(ref sortedNodes, node);
        }
    }

    public MindMap()
    {
      // Every new map gets a fresh id, and the other constructors chain here.
      _mindMapId = Guid.NewGuid();
    }


    public MindMap(BusinessObject parent) : this()
    {
      SetParentBusinessObject(parent);
    }

    /// <summary>
    /// A deserialized map is marked Created, so Nodes and NodeContactRelations do not query
    /// DataModel for it.
    /// </summary>
    public MindMap(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      ObjectState = BusinessObjectState.Created;
    }

    public static BusinessObjectDataLoader<MindMap> GetLoader()
    {
      // Each call builds a new model instance to get the loader from.
      var m = new GarraToPMModel();

      return m.GetLoader<MindMap>();
    }

    /// <summary>
    /// When the project does not allow mind map changes, the lock is not taken; a map without a
    /// project still locks normally.
    /// </summary>
    protected override void LockObject()
    {
      // Block locking if planning module is not available
      if (Project != null && !Project.Permission.MindMapModifyAllowed)
        return;

      base.LockObject();
    }

    #region SelectedNodeChanged

    public delegate void SelectionChangeEventHandler(object sender, BusinessObjectSelectionChangedEventArgs e);

    public event SelectionChangeEventHandler SelectedNodeChanged;

    /// <summary>
    /// Does nothing when no handler is attached; otherwise sends the new node, which may be null.
    /// </summary>
    public void OnSelectedNodeChanged(MindMapNode newNode)
    {
      if (SelectedNodeChanged == null)
        return;

      var eventArgs = new BusinessObjectSelectionChangedEventArgs(newNode);
      SelectedNodeChanged(this, eventArgs);
    }

    #endregion

    #region CompareTo

    /// <summary>
    /// Null or an object of another type sorts before this one by returning 1; maps compare by
    /// OrdinalPosition, e.g. 2 against 5 gives a negative result.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null || obj.GetType() != GetType())
        return 1;

      var bp = (MindMap) obj;

      return OrdinalPosition.CompareTo(bp.OrdinalPosition);
    }

    #endregion
  }
}
