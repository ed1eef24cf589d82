/*
 * Represents a checklist as a grid of column definitions (CheckListColumn) and cell values
 * (CheckListValue), both loaded lazily from the data model. Cells belong to a row through a shared
 * RowId and are ordered by OrdinalPosition. The DataTable property projects the grid into a
 * System.Data table with a Guid key column plus one column per checklist column, and its
 * ColumnChanged handler writes cell edits back to the values. Insert and remove handlers on the
 * Columns, Values and related-object lists add or delete items in the data model and drop the
 * cached table, so the next read rebuilds it. Row and column operations renumber ordinal positions
 * from zero, and CopyHook and Paste duplicate cells under fresh row ids.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.Serialization;
    using PrineNex.Common.Collections.Generics;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using PrineNex.Common.Utils;
    using Resources;
    
    [DoNotObfuscateType, TableInfo(typeof(CheckList), true), Serializable]
    public class CheckList : BusinessObjectBase, IComparable<CheckList>
    {
        /// <summary>
        /// Each *_PROPERTYNAME constant is the key passed in the changing and changed event args of
        /// its property and in the PropertyName attribute of its field.
        /// </summary>
        public const string CHECKLISTID_PROPERTYNAME = "CheckListId";
        [ColumnInfo(true, false), PropertyName(CHECKLISTID_PROPERTYNAME)]
        private Guid _checkListId;
        public const string NAME_PROPERTYNAME = "Name";
        [ColumnInfo(false, false), PropertyName(NAME_PROPERTYNAME)]
        private String _name;
        public const string ISPRIVATE_PROPERTYNAME = "IsPrivate";
        [ColumnInfo(false, false), PropertyName(ISPRIVATE_PROPERTYNAME)]
        private Boolean _isPrivate;
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [ColumnInfo(false, false), PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        private Guid _createdByContactId;
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [ColumnInfo(false, false), PropertyName(CREATEDDATE_PROPERTYNAME)]
        private DateTime _createdDate;
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [ColumnInfo(false, true), PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        private String _lockedBySid;
        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
        [ColumnInfo(false, false), PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        private Int32 _ordinalPosition;
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [ColumnInfo(false, false), PropertyName(PROJECTID_PROPERTYNAME)]
        private Guid _projectId;
        /// <summary>
        /// Name of the synthetic Guid column that DataTable adds first. It holds each row's RowId,
        /// and DeleteRow and table_ColumnChanged read it back to find the cells of a row.
        /// </summary>
        public const string PRIMARYKEYCOLUMN_NAME = "PrimaryKeyColumn";
        
        /// <summary>
        /// Lazy cache filled by the Columns getter. While it is null, the next read queries the
        /// data model again.
        /// </summary>
        private BusinessObjectList<CheckListColumn> _columns;
        /// <summary>
        /// Lazy cache filled by the Values getter. It holds every cell of every row, and cells are
        /// told apart by CheckListColumnId and RowId.
        /// </summary>
        private BusinessObjectList<CheckListValue> _values;

        /// <summary>
        /// Cached grid built by the DataTable getter. ResetDataTable sets it back to null whenever
        /// columns or values change.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Backing store for ReleatedObjects, loaded on first read.
        /// </summary>
        public BusinessObjectList<GenericObjectRelation> _releatedObjects;

        /// <summary>
        /// Gets or sets the PrimaryKeyValue.
        /// </summary>
        [FieldName("_checkListId"), PromptName(CHECKLISTID_PROPERTYNAME), ColumnInfo(true, false)]
        public virtual Guid CheckListId
         {
            get
            {
                return _checkListId;
            }
            // The setter is private, and the constructor writes _checkListId directly, so
            // assigning the id at construction raises no changing or changed events.
            private set
            {
                //if the value is changed and the businessobject is attached to the datamodel -> raise event
                Guid oldValue = _checkListId;
                // Events fire only when the object is attached and the value really differs.
                // Assigning the same Guid is a silent no-op.
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(evt);

                    //if change cancelled
                    if (evt.Cancel) return;
                }
                _checkListId = value;
                //if the value is changed -> when businessobject is attached to the datamodel -> raise event
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(evt);
                }
            }
         }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [FieldName("_name"), PromptName(NAME_PROPERTYNAME), ColumnInfo(false, false, 255)]
        public virtual String Name
         {
            get
            {
                return _name;
            }
            set
            {
                //if the value is changed and the businessobject is attached to the datamodel -> raise event
                String oldValue = _name;
                // The string != operator compares by value, so assigning an equal string raises
                // nothing. Going from null to a text, or back, counts as a change.
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(evt);

                    //if change cancelled
                    if (evt.Cancel) return;
                }
                _name = value;
                //if the value is changed -> when businessobject is attached to the datamodel -> raise event
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(evt);
                }
            }
         }

        /// <summary>
        /// Gets or sets the IsPrivate.
        /// </summary>
        [FieldName("_isPrivate"), PromptName(ISPRIVATE_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual Boolean IsPrivate
         {
            get
            {
                return _isPrivate;
            }
            set
            {
                //if the value is changed and the businessobject is attached to the datamodel -> raise event
                Boolean oldValue = _isPrivate;
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangingEventArgs(ISPRIVATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(evt);

                    //if change cancelled
                    if (evt.Cancel) return;
                }
                _isPrivate = value;
                //if the value is changed -> when businessobject is attached to the datamodel -> raise event
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangedEventArgs(ISPRIVATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(evt);
                }
            }
         }

        /// <summary>
        /// Gets or sets the CreatedByContactId.
        /// </summary>
        [FieldName("_createdByContactId"), PromptName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
         {
            get
            {
                return _createdByContactId;
            }
            set
            {
                //if the value is changed and the businessobject is attached to the datamodel -> raise event
                Guid oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(evt);

                    //if change cancelled
                    if (evt.Cancel) return;
                }
                _createdByContactId = value;
                //if the value is changed -> when businessobject is attached to the datamodel -> raise event
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(evt);
                }
            }
         }

        /// <summary>
        /// Gets or sets the CreatedDate.
        /// </summary>
        [FieldName("_createdDate"), PromptName(CREATEDDATE_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
         {
            get
            {
                return _createdDate;
            }
            set
            {
                //if the value is changed and the businessobject is attached to the datamodel -> raise event
                DateTime oldValue = _createdDate;
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(evt);

                    //if change cancelled
                    if (evt.Cancel) return;
                }
                _createdDate = value;
                //if the value is changed -> when businessobject is attached to the datamodel -> raise event
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(evt);
                }
            }
         }


        /// <summary>
        /// Gets or sets the LockedBySid.
        /// </summary>
        [FieldName("_lockedBySid"), PromptName(LOCKEDBYSID_PROPERTYNAME), ColumnInfo(false, true, 255)]
        public override String LockedBySid
         {
            get
            {
                return _lockedBySid;
            }
            // Unlike the other setters, this one raises no changing or changed events, even when
            // the object is attached.
            set
            {
                _lockedBySid = value;
            }
         }

        /// <summary>
        /// Gets or sets the OrdinalPosition.
        /// </summary>
        [FieldName("_ordinalPosition"), PromptName(ORDINALPOSITION_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual Int32 OrdinalPosition
         {
            get
            {
                return _ordinalPosition;
            }
            // Collections renumber this value through this setter, so an attached checklist raises
            // one changed event per renumbered column or cell.
            set
            {
                //if the value is changed and the businessobject is attached to the datamodel -> raise event
                Int32 oldValue = _ordinalPosition;
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(evt);

                    //if change cancelled
                    if (evt.Cancel) return;
                }
                _ordinalPosition = value;
                //if the value is changed -> when businessobject is attached to the datamodel -> raise event
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(evt);
                }
            }
         }

        /// <summary>
        /// Gets or sets the ProjectId.
        /// </summary>
        [FieldName("_projectId"), PromptName(PROJECTID_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual Guid ProjectId
         {
            get
            {
                return _projectId;
            }
            set
            {
                //if the value is changed and the businessobject is attached to the datamodel -> raise event
                Guid oldValue = _projectId;
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(evt);

                    //if change cancelled
                    if (evt.Cancel) return;
                }
                _projectId = value;
                //if the value is changed -> when businessobject is attached to the datamodel -> raise event
                if (IsAttached && oldValue != value)
                {
                    var evt = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(evt);
                }
            }
         }


        /// <summary>
        /// Plain field with no change events. The State property only exposes it.
        /// </summary>
        private CheckListState _state;
        #region Constructor

        /// <summary>
        /// Every new instance gets a fresh Guid as its key, and the Columns and Values getters
        /// filter on that key.
        /// </summary>
        public CheckList() : base()
        {
            _checkListId = Guid.NewGuid();
        }

        /// <summary>
        /// Runs the default constructor first, so a checklist created under a parent also gets a
        /// new id.
        /// </summary>
        public CheckList(BusinessObject parent) : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// After the base class restores the fields, the state is forced to Unchanged, so a
        /// deserialized checklist does not start out marked as modified.
        /// </summary>
        public CheckList(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        /// <summary>
        /// Get a new instance of a dataloader-object for the businessobject
        /// </summary>
        /// <returns>DataLoader</returns>
        public static BusinessObjectDataLoader<CheckList> GetLoader()
        {
            // Builds a new GarraToPMModel on every call, so each loader comes from a separate
            // model instance.
            return new GarraToPMModel().GetLoader<CheckList>();
        }

        public CheckListState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public Project Project
        {
            // Null when the parent is not a Project. ModifyAllowed and LockObject both go through
            // this property.
            get { return Parent as Project; }
        }

        public BusinessObjectList<CheckListColumn> Columns
        {
            get
            {
                // On first read, a checklist that is still being created gets an empty list, and
                // one that is stored is loaded from the data model. The handlers are attached to
                // whichever list ends up cached.
                if (_columns == null)
                {
                    _columns = new BusinessObjectList<CheckListColumn>();
                    if (!IsCreated)
                    {
                        // Locking the shared DataModel keeps concurrent readers from querying it
                        // at the same time as this load.
                        lock (DataModel)
                        {
                            IQueryable<CheckListColumn> q = DataModel.GetQueryable<CheckListColumn>();

                            q = q.Where(column => column.CheckListId == CheckListId)
                                    .OrderBy(column=>column.OrdinalPosition);
                                
                            
                            // Replaces the empty list made just above with one filled from the
                            // query, with this checklist passed as owner.
                            _columns = new BusinessObjectList<CheckListColumn>(q, this);
                        }
                    }
                    // Columns added or removed after loading go through _columns_Inserted and
                    // _columns_Removed, which keep the cells, the ordinals, the data model and the
                    // cached table in step.
                    _columns.Inserted += _columns_Inserted;
                    _columns.Removed += _columns_Removed;
                }
                return _columns;
            }
        }

        [MemberVisibility(Section.ReportFields)]
        public List<CheckListValue> ReportValues
        {
            get
            {
                // Returns an empty list unless ReportFields contains this key. Otherwise it
                // returns a List copy of Values, so changes to the returned list do not reach
                // Values.
                if (!ReportFields.Contains("project_reportchecklist_reportvalues"))
                {
                    return new List<CheckListValue>();
                }

                return Values.ToList();
            }
        }

        public BusinessObjectList<CheckListValue> Values
        {
            get
            {
                // Same lazy pattern as Columns. A stored checklist loads its cells from the data
                // model, and a new one starts with an empty list.
                if (_values == null)
                {
                    _values = new BusinessObjectList<CheckListValue>(); 
                    if (!IsCreated) 
                    {
                        lock (DataModel)
                        {
                            var q1 = DataModel.GetQueryable<CheckListValue>();
                            var q2 = DataModel.GetQueryable<CheckListColumn>();

                            // The query is joined to the columns to keep only the cells whose
                            // column has this CheckListId. The cells are then ordered by row
                            // ordinal.
                            q1 = q1.Join(q2, value => value.CheckListColumnId,
                                column => column.CheckListColumnId,
                                (value, column) => new {value, column})
                                .Where(value => value.column.CheckListId == CheckListId)
                                .OrderBy(value => value.value.OrdinalPosition)
                                .Select(value => value.value);

                            _values = new BusinessObjectList<CheckListValue>(q1, this); 
                        }
                    }
                    // Cells added or removed later are added to or deleted from the data model,
                    // and the cached DataTable is dropped.
                    _values.Inserted += _values_Inserted; 
                    _values.Removed += _values_Removed; 
                }
                return _values;
            }
        }

        public DataTable DataTable
        {
            get
            {
                // Built once and cached until ResetDataTable clears it. The ColumnChanged
                // subscription at the end is removed again by ResetDataTable.
                if (_dataTable == null)
                {
                    _dataTable = new DataTable();

                    DataColumn primaryKeyColumn = new DataColumn();
                    primaryKeyColumn.ColumnName = PRIMARYKEYCOLUMN_NAME;
                    primaryKeyColumn.DataType = typeof (Guid);
                    primaryKeyColumn.Unique = true;
                    // The key column is flagged with an IsKey extended property and carries the
                    // RowId of each row.
                    primaryKeyColumn.ExtendedProperties.Add("IsKey", true);
                    _dataTable.Columns.Add(primaryKeyColumn);

                    
                    var columns = Columns.OrderBy(c => c.OrdinalPosition);
                    foreach (var column in columns)
                    {
                        // Each data column is named after the CheckListColumnId as a string, and
                        // table_ColumnChanged parses that name back into a Guid. The caption holds
                        // the display name, and the data type comes from the column's CLRType.
                        string columnName = column.CheckListColumnId.ToString();
                        // If two columns share an id, only the first one gets a data column.
                        if (!_dataTable.Columns.Contains(columnName))
                        {
                            DataColumn dataTableColumn = new DataColumn();
                            dataTableColumn.ColumnName = columnName;
                            dataTableColumn.Caption = column.Name;
                            dataTableColumn.DataType = column.CLRType;
                            _dataTable.Columns.Add(dataTableColumn);
                        }
                    }

                    // Cells without a RowId must get one before grouping. Otherwise they would all
                    // fall into one Guid.Empty row.
                    CorrectRowIds();

                    // Cells are sorted by row ordinal and grouped by RowId, so rows are added in
                    // ordinal order. For example, cells at ordinals 1, 0, 1 with row ids B, A, B
                    // give row A first, then row B.
                    var values = Values.OrderBy(v => v.OrdinalPosition).GroupBy(v => v.RowId);
                    foreach (var value in values)
                    {
                        DataRow row = _dataTable.NewRow();
                        row[primaryKeyColumn] = value.Key;
                        foreach (var cell in value)
                        {
                            string columnName = cell.CheckListColumnId.ToString();
                            // Cells whose column has no data column, for example a column that no
                            // longer exists, are skipped.
                            if (_dataTable.Columns.Contains(columnName))
                            {
                                object val = cell.GetValue();
                                // A null cell value is stored as DBNull.Value.
                                row[columnName] = val ?? DBNull.Value;
                            }
                        }
                        _dataTable.Rows.Add(row);
                    }
                    // The handler is attached only after the rows are filled, so loading the rows
                    // does not write back into the values.
                    _dataTable.ColumnChanged += table_ColumnChanged;
                }
                return _dataTable;
            }
        }

        /// <summary>
        /// Gives every group of cells that share an OrdinalPosition but have an empty RowId one new
        /// Guid. For example, three empty-id cells at ordinal 2 all get the same new id, and cells
        /// at ordinal 3 get a different one.
        /// </summary>
        private void CorrectRowIds()
        {
            foreach (var rows in Values.OrderBy(v => v.OrdinalPosition).Where(v => v.RowId == Guid.Empty).GroupBy(v => v.OrdinalPosition))
            {
                Guid rowId = Guid.NewGuid();
                foreach (var row in rows)
                {
                    row.RowId = rowId;
                }
            }
        }

        public BusinessObjectList<GenericObjectRelation> ReleatedObjects
        {
            get
            {
                // Loaded once through the loader, filtered by ObjectId equal to this CheckListId,
                // and owned by the parent Project rather than by the checklist.
                if (_releatedObjects == null)
                {
                    _releatedObjects = GenericObjectRelation.GetLoader().Where(r => r.ObjectId == CheckListId);
                    _releatedObjects.SetParentBusinessObject(Project);
                    _releatedObjects.Inserted += _releatedObjects_Inserted;
                    _releatedObjects.Removed += _releatedObjects_Removed;
                }

                return _releatedObjects;
            }
        }

        /// <summary>
        /// Highest row ordinal among the cells, or -1 when there are no cells. The -1 makes NewRow
        /// and Paste start at row 0 on an empty checklist.
        /// </summary>
        public int MaxRow
        {
            get
            {
                if (Values.Count > 0)
                {
                    return Values.Max(v => v.OrdinalPosition);
                }
                return -1;
            }
        }

        public bool ModifyAllowed
        {
            // True only when the checklist is not locked and the owning project's permission
            // allows checklist changes. The project's permission is read through Project.
            get { return !IsLocked && Project.Permission.CheckListModifyAllowed; }
        }

        /// <summary>
        /// Removing a relation from the list deletes it from the data model.
        /// </summary>
        private void _releatedObjects_Removed(object sender, ObserverListRemoveEventArgs<GenericObjectRelation> e)
        {
            DataModel.Delete(e.Item);
        }

        /// <summary>
        /// Stamps the project parent, the project id and this checklist's id as ObjectId on the new
        /// relation, then adds it to the data model.
        /// </summary>
        private void _releatedObjects_Inserted(object sender, ObserverListInsertEventArgs<GenericObjectRelation> e)
        {
            e.Item.SetParentBusinessObject(Project);
            e.Item.ProjectId = ProjectId;
            e.Item.ObjectId = this.CheckListId;
            DataModel.Add(e.Item);
        }

        private void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Reads the RowId of the changed row from the key column, and takes the column id from
            // the data column's name as set up in DataTable.
            DataColumn primaryKeyColumn = DataTable.Columns[PRIMARYKEYCOLUMN_NAME];
            if (primaryKeyColumn == null)
            {
                throw new ArgumentNullException("No primary key coumn defined");
            }

            Guid rowId = (Guid)e.Row[primaryKeyColumn];
            Guid checkListColumnId = Guid.Parse(e.Column.ColumnName);
            
            // Finds the single cell at this column and row. If no cell matches, the edit stays
            // only in the table.
            var value = Values.Where(v => v.Column.CheckListColumnId == checkListColumnId && v.RowId == rowId).FirstOrDefault();
            if (value != null)
            {
                // DBNull from the table becomes null before it is handed to the cell.
                object proposedValue = e.ProposedValue == DBNull.Value ? null : e.ProposedValue; 
                value.SetValue(proposedValue);
            }
        }

        /// <summary>
        /// Drops the cached table first, so the next read reflects the removal, then deletes the
        /// cell from the data model.
        /// </summary>
        private void _values_Removed(object sender, ObserverListRemoveEventArgs<CheckListValue> e)
        {            
            ResetDataTable();
            DataModel.Delete(e.Item);
        }

        /// <summary>
        /// Takes ownership of the new cell, drops the cached table and adds the cell to the data
        /// model.
        /// </summary>
        private void _values_Inserted(object sender, ObserverListInsertEventArgs<CheckListValue> e)
        {
            e.Item.SetParentBusinessObject(this);
            ResetDataTable();
            DataModel.Add(e.Item);
        }

        /// <summary>
        /// Removes every cell of the removed column, going backwards so the removals do not shift
        /// the indexes still to be visited. Each removal runs _values_Removed.
        /// </summary>
        private void _columns_Removed(object sender, ObserverListRemoveEventArgs<CheckListColumn> e)
        {
            for (int index = Values.Count - 1; index >= 0; index--)
            {
                CheckListValue value = Values[index];
                if (value.CheckListColumnId == e.Item.CheckListColumnId)
                {
                    Values.Remove(value);
                }
            }

            // Sorts the columns and renumbers them from zero. For example, ordinals 0, 2, 3 left
            // after a removal become 0, 1, 2.
            Columns.Sort((c1, c2) => c1.OrdinalPosition.CompareTo(c2.OrdinalPosition));
            for (int index = 0; index < Columns.Count; index++)
            {
                Columns[index].OrdinalPosition = index;
            }

            ResetDataTable();
            DataModel.Delete(e.Item);
        }

        private void _columns_Inserted(object sender, ObserverListInsertEventArgs<CheckListColumn> e)
        {
            // If cells for this column id already exist, the handler returns before stamping the
            // column, creating cells or adding it to the data model.
            if (Values.Any(v => v.CheckListColumnId == e.Item.CheckListColumnId))
            {
                return;
            }

            // Places the column last, taking the list count minus one as its ordinal.
            e.Item.OrdinalPosition = Columns.Count - 1;
            e.Item.SetParentBusinessObject(this);
            e.Item.CheckListId = CheckListId;

            // Adds one empty cell per existing row (RowId group), with that row's ordinal and id,
            // so every row gets a cell for the new column. Each Add runs _values_Inserted.
            foreach (var rows in Values.GroupBy(v=>v.RowId))
            {
                CheckListValue row = rows.FirstOrDefault();
                CheckListValue value = new CheckListValue(this);
                value.CheckListColumnId = e.Item.CheckListColumnId;
                value.OrdinalPosition = row != null ? row.OrdinalPosition : MaxRow;
                value.RowId = rows.Key;
                Values.Add(value);
            }

            ResetDataTable();
            DataModel.Add(e.Item);
        }

        /// <summary>
        /// Unhooks the edit handler before dropping the table, so a table that callers still hold
        /// no longer writes edits back. The next DataTable read builds a fresh one.
        /// </summary>
        public void ResetDataTable()
        {
            if (_dataTable != null)
            {
                _dataTable.ColumnChanged -= table_ColumnChanged;
                _dataTable = null;
            }
        }

        /// <summary>
        /// Only constructs a column owned by this checklist. It reaches the data model once the
        /// caller adds it to Columns.
        /// </summary>
        public CheckListColumn NewColumn()
        {
            return new CheckListColumn(this);
        }

        /// <summary>
        /// Removing the column runs _columns_Removed. Renumbering then runs whether or not the
        /// column was in the list.
        /// </summary>
        public void DeleteColumn(CheckListColumn column)
        {
            if (Columns.Contains(column))
            {
                Columns.Remove(column);
            }

            ReorderColumnOrdinalPosition();
        }


        /// <summary>
        /// Adds one cell per column, all sharing a new RowId and the ordinal MaxRow + 1, and
        /// returns that ordinal. For example, with rows 0 to 4 the new row is 5. With no cells,
        /// MaxRow is -1 and the new row is 0.
        /// </summary>
        public int NewRow()
        {
            int rowOrdinalPosition = this.MaxRow;
            Guid rowId = Guid.NewGuid();
            foreach (var column in Columns)
            {
                CheckListValue value = new CheckListValue();
                value.CheckListColumnId = column.CheckListColumnId;
                value.OrdinalPosition = rowOrdinalPosition + 1;
                value.RowId = rowId;
                // The cell is created without a parent. The Inserted handler sets this checklist
                // as its parent and adds it to the data model.
                Values.Add(value);
            }
            return rowOrdinalPosition + 1;
        }

        public void DeleteRow(DataRowView dataRowView)
        {
            DeleteRow(dataRowView.Row);
        }

        public void DeleteRow(DataRow dataRow)
        {
            // The key column is looked up in the row's own table, so any table with a
            // PrimaryKeyColumn of Guid type works, not only the cached one.
            DataColumn primaryKeyColumn = dataRow.Table.Columns[PRIMARYKEYCOLUMN_NAME];
            if (primaryKeyColumn == null)
            {
                throw new ArgumentNullException("No primary key coumn defined");
            }

            Guid rowId = (Guid)dataRow[primaryKeyColumn];
            DeleteRow(rowId);
        }

        public void DeleteRow(Guid rowId)
        {
            // The matching cells are copied into a separate list first, so Values is not changed
            // while it is being filtered. Each removal then runs _values_Removed.
            BusinessObjectList<CheckListValue> removedRows = new BusinessObjectList<CheckListValue>(Values.Where(v => v.RowId == rowId));
            for (int i = removedRows.Count - 1; i >= 0; i--)
            {
                Values.Remove(removedRows[i]);
            }

            // Closes the gap left by the deleted row.
            ReorderRowOrdinalPosition();
        }

        /// <summary>
        /// Renumbers rows from zero in their current order, giving every cell of a row the same
        /// index. For example, rows at 0, 1, 3 become 0, 1, 2. Cells sharing a RowId but carrying
        /// different ordinals still end up with one index.
        /// </summary>
        public void ReorderRowOrdinalPosition()
        {
            var values = Values.OrderBy(k => k.OrdinalPosition).GroupBy(k => k.RowId);

            int index = 0;
            foreach (var rows in values)
            {
                foreach (var cell in rows)
                {
                    cell.OrdinalPosition = index;
                }
                index++;
            }
        }

        /// <summary>
        /// Renumbers columns from zero in their current ordinal order. Ties keep their list order,
        /// because OrderBy is stable.
        /// </summary>
        public void ReorderColumnOrdinalPosition()
        {
            var columns = Columns.OrderBy(k => k.OrdinalPosition);

            int index = 0;
            foreach (var column in columns)
            {
                column.OrdinalPosition = index;
                index++;
            }
        }

        #region NativeOverride
        /// <summary>
        /// Return the displayname of the businessobject
        /// </summary>
        public override String ToString()
        {
            // Returns Name, which may be null.
            return Name;
        }

        /// <summary>
        /// Returns an image, that can be used to represent the businessobject graphically.
        /// </summary>
        /// <returns>an image</returns>
        public override Image GetMemberIcon(Size size)
        {
            return ImageUtils.ResizeImage(BusinessObjectIcons.CheckList, size, true);
        }
        #endregion

        protected override void LockObject()
        {
            // When the project denies checklist changes, the base lock is skipped. Without a
            // Project, the base lock runs.
            if(Project != null && !Project.Permission.CheckListModifyAllowed) return;

            base.LockObject();
        }

        #region Overrides of BusinessObjectBase

        internal bool IsRelatedBusinessObject(BusinessObject businessObject)
        {
            // True when any related-object entry points at the given object's primary key.
            return ReleatedObjects.Any(relation => relation.RelatedObjectId == businessObject.PrimaryKeyValue);
        }

        public override void CopyHook<T>(T sourceObject)
        {
            // The base copy runs first. The columns, cells and relations are copied only when the
            // source is a CheckList.
            base.CopyHook(sourceObject);

            CheckList source = sourceObject as CheckList;
            if (source != null)
            {
                // Maps each source column id to the id of its copy, so the copied cells can be
                // pointed at the new columns.
                Dictionary<Guid, Guid> columnGuids = new Dictionary<Guid, Guid>();

                foreach (var column in source.Columns)
                {
                    CheckListColumn sourceColumn = column.Copy();
                    sourceColumn.CheckListId = CheckListId;
                    Columns.Add(sourceColumn);
                    DataModel.Add(sourceColumn);

                    columnGuids.Add(column.CheckListColumnId, sourceColumn.CheckListColumnId);
                }


                // Each source row gets one new RowId shared by all of its copied cells. A cell
                // whose column has no entry in the map is not added.
                foreach (var cells in source.Values.GroupBy(c=>c.RowId))
                {
                    Guid rowId = Guid.NewGuid();
                    foreach (var cell in cells)
                    {
                        CheckListValue value = cell.Copy();
                        value.CheckListColumnId = CheckListId;
                        value.RowId = rowId;

                        Guid checkListColumnId = Guid.Empty;
                        if (columnGuids.TryGetValue(cell.CheckListColumnId, out checkListColumnId))
                        {
                            value.CheckListColumnId = checkListColumnId;

                            Values.Add(value);
                            DataModel.Add(value);
                        }
                    }
                }

                CopyObjectRelations(source);
            }
        }
        
        /// <summary>
        /// Copies each relation of the source, points it at this checklist and project, and adds it
        /// to this list and to the data model.
        /// </summary>
        private void CopyObjectRelations(CheckList sourceCheckList)
        {
            // Beziehungen kopieren
            foreach (var releatedObject in sourceCheckList.ReleatedObjects)
            {
                GenericObjectRelation relation = releatedObject.Copy();
                relation.ObjectId = this.CheckListId;
                relation.ProjectId = ProjectId;

                ReleatedObjects.Add(relation);
                DataModel.Add(relation);
            }
        }

        #endregion

        /// <summary>
        /// Does nothing and returns an empty list when ModifyAllowed is false. Otherwise it copies
        /// the items for this checklist and appends each row group after MaxRow under a new RowId.
        /// </summary>
        public BusinessObjectList<CheckListValue> Paste(BusinessObjectList<CheckListValue> items)
        {
            BusinessObjectList<CheckListValue> copiedItems = new BusinessObjectList<CheckListValue>();

            if (ModifyAllowed)
            {
                copiedItems = items.Copy(this);

                int maxRow = MaxRow;
                foreach (var rows in copiedItems.GroupBy(r => r.RowId))
                {
                    foreach (CheckListColumn column in Columns)
                    {
                        // Every column of this checklist must have a cell in the group. At the
                        // first group that lacks one, the method returns at once, and groups
                        // already appended stay in Values.
                        if (!rows.Any(r=>r.CheckListColumnId==column.CheckListColumnId))
                        {
                            return copiedItems;
                        }
                    }

                    Guid newRowId = Guid.NewGuid();

                    maxRow++;
                    foreach (var value in rows)
                    {
                        // Values receives a second copy of each cell, while the caller gets back
                        // the first copies made by items.Copy.
                        CheckListValue newValue = value.Copy();
                        newValue.OrdinalPosition = maxRow;
                        newValue.RowId = newRowId;
                        
                        // Cells whose column id is not among this checklist's columns are dropped.
                        if (Columns.Contains(newValue.CheckListColumnId))
                        {
                            Values.Add(newValue);
                        }
                    }
                }
            }

            return copiedItems;
        }

        int IComparable<CheckList>.CompareTo(CheckList obj)
        {
            // A null checklist sorts first. Otherwise the order follows OrdinalPosition.
            if (obj == null) return 1;
            
            return OrdinalPosition.CompareTo(obj.OrdinalPosition);
        }
    }
}
