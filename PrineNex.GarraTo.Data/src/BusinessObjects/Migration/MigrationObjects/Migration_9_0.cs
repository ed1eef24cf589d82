/*
 * Upgrades stored data to model version 9.0. Up alters a few column types. UpdateData converts
 * stored date/times to UTC, moves long text columns into Description rows, builds document
 * folders, sets planning reservation costs, merges contacts sharing a Sid and assigns new image
 * ids. UpdateCleanUp drops the old description columns and the folder view, then writes the new
 * version. Each data step has two modes, chosen by whether the database type is a key of
 * DbTypesWithBulkSupport: it either changes business objects tracked by the data model or queues
 * insert, update and delete entities in three shared fields, which are sent in batches at the end
 * of UpdateData. Set-based work is queued as raw SQL in DataOperations, written with $ as a
 * placeholder for the identifier escape character.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Model;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Telemetry;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.Utils;
using DbType = PrineNex.Common.Data.SQL.DBMSType;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects.Migration.MigrationObjects
{
    /// <summary>
    /// Migration_9.0 is a class that migrates the data model from version 8.3 to 9.0
    /// </summary>
    public class Migration_9_0 : GarraToPMModelMigration
    {

        // attributes defined for bulk support
        List<DbInsertEntity> EntitiesToInsert = new List<DbInsertEntity>();
        /// <summary>
        /// Queued row deletions, filled only by the document folder step in bulk mode;
        /// ExecuteDeleteStatements sends them in batches and then empties the list.
        /// </summary>
        List<DbDeleteEntity> EntitiesToDelete = new List<DbDeleteEntity>();
        /// <summary>
        /// Queued row updates keyed only by primary key value, not by table, so the date,
        /// description, document, contact and image steps can all add columns to one update entity
        /// per row. Every step except MigrateDateTimes looks the key up before creating an entry.
        /// Entities that end up with no columns are skipped when the batch runs.
        /// </summary>
        Dictionary<Guid, DbUpdateEntity> EntitiesToUpdate = new Dictionary<Guid, DbUpdateEntity>();


        /// <summary>
        /// See <see cref="GarraToPMModelMigration.Up()"/>
        /// </summary>
        public override void Up()
        {
            // perform first SQL updates for tables, columns and triggers

            UpdateColumns();
        }

        /// <summary>
        /// See <see cref="GarraToPMModelMigration.UpdateData()"/>
        /// </summary>
        public override void UpdateData()
        {
            //--> default timeout at least 3 minutes because of performance

            this.DataModel.Database.CommandTimeout = 180;

            // The steps run in this order and only queue work. MigrateDateTimes must come first
            // because it registers update entities with Dictionary.Add without checking, which
            // would throw on a key that a later step had already registered.
            MigrateDateTimes();
            MigrateDescription();
            MigrateDocumentFolders();
            MigratePlanningReservationCostPerHour();
            MigrateContactsWithSameSid();
            CreateContactPictures();
            UpdateProjectImageId();

            // Queued entities are sent only for database types listed in DbTypesWithBulkSupport.
            // For other types the steps changed tracked business objects instead, so apart from
            // what the contact merge step queues, the lists are empty at this point.
            if (DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
            {
                FileLogger.Write("Start ExecuteUpdateStatements");
                // Updates are sent first, then inserts, then deletes. Each Execute method clears
                // its own list after its last batch, so calling it again sends nothing.
                this.ExecuteUpdateStatements(this.DataModel, this.Transaction);
                FileLogger.Write("Start ExecuteInsertStatements");
                this.ExecuteInsertStatements(this.DataModel, this.Transaction);
                FileLogger.Write("Start ExecuteDeleteStatements");
                this.ExecuteDeleteStatements(this.DataModel, this.Transaction);
                FileLogger.Write("End ExecuteDeleteStatements");
            }
        }

        /// <summary>
        /// See <see cref="GarraToPMModelMigration.UpdateCleanUp()"/>
        /// </summary>
        public override void UpdateCleanUp()
        {
            // The base clean-up runs before the 9.0 drop operations are appended to
            // DataOperations.
            base.UpdateCleanUp();

            // For each of the eight tables from GetDescriptionColumnDict, both the text column and
            // its RTF sibling are dropped. For example, Contact loses Notes and NotesRTF. Their
            // contents were copied into Description by the UPDATE statements that
            // MigrateDescription queued.
            foreach (KeyValuePair<string, string> kvp in this.GetDescriptionColumnDict())
            {
                this.DataOperations.Add(base.GetDropColumnOperation(kvp.Key, kvp.Value));
                this.DataOperations.Add(base.GetDropColumnOperation(kvp.Key, kvp.Value + "RTF"));
            }

            // The database may report the view name in lowercase, as PostgreSQL does, so both
            // spellings are accepted. The drop operation is queued only when the view is present,
            // which avoids failing on a database that lacks it.
            if (DatabaseTablesAndColumns.Any(d => d.Key == "FolderView" || d.Key.ToLower() == "folderview"))
            {
                this.DataOperations.Add(base.GetDropViewOperation("FolderView"));
            }

            //--> update version

            base.SetVersionToConfigurationTable(this.TargetVersion);
        }

        /// <summary>
        /// See <see cref="IGarraToPMModelMigration.TargetVersion"/>
        /// </summary>
        public override Version TargetVersion
        {
            // A new Version(9, 0) is returned on every read; UpdateCleanUp stores this value as
            // the configuration version.
            get { return new Version(9, 0); }
        }

        /// <summary>
        /// Update all table and view columns
        /// </summary>
        private void UpdateColumns()
        {
            // The ProjectId columns of Document, NotificationObjectRelation and
            // DocumentObjectRelation are altered to a Guid column through the base helper
            // AlterColumnSafe.
            base.AlterColumnSafe("Document", "ProjectId", c => c.Guid());
            base.AlterColumnSafe("NotificationObjectRelation", "ProjectId", c => c.Guid());
            base.AlterColumnSafe("DocumentObjectRelation", "ProjectId", c => c.Guid());

            //--> Update ChangedValue of ProjectTrace because its nvarchar(400) in combination with Arabic Chars causes errors
            if (this.Configuration.DbType == DbType.SqlServer)
            {
                // Only on SQL Server is ProjectTrace.ChangedValue altered, to a string column with
                // no length given, replacing the fixed-length type described above.
                base.AlterColumnSafe("ProjectTrace", "ChangedValue", c => c.String());
            }
        }

        #region Migrate Date/Times for Action and Planning

        /// <summary>
        /// Migrates the DateTimeColumns of every table
        /// </summary>
        private void MigrateDateTimes()
        {

            // Every DateTime or DateTime? column of every non-view table that exists in the
            // database is read, converted from SourceTimeZoneInfo to UTC, clamped to the
            // SqlDateTime range and written back. The value goes either onto an update entity or
            // onto a business object property.
            FileLogger.Write("Start MigrateDateTimes");
            //--> get currently existing columns database

            var columnsInDatabase = DatabaseTablesAndColumns;
            // PostgreSQL reports table names in lowercase, so the lookup in columnsInDatabase and
            // the Action check below use the lowercased name for that database type.
            var isPostgreSQLDb = this.DataModel.DataConfiguration.DbType == DbType.PostgreSQL;
            //--> loop through all tables and build default or globalized entities

            foreach (BusinessObjectMetaData table in GarraToPMModel.MetaData.TableMetaData)
            {
                // ProjectTrace rows keep their stored date/times unchanged.
                if (table.TableName == "ProjectTrace") continue;
                //--> build default entity

                string columnTableName = table.TableName;
                if (isPostgreSQLDb)
                {
                    columnTableName = columnTableName.ToLower();
                }
                // Views, and model tables that don't exist in the database yet, are skipped.
                if (!table.IsView && columnsInDatabase.ContainsKey(columnTableName))
                {
                    bool hasDateTimeColumns = table.ColumnMetaData.Any(c => c.Property.PropertyType == typeof(DateTime) ||
                                                                            c.Property.PropertyType == typeof(DateTime?));
                    if (hasDateTimeColumns)
                    {
                        // Names of the columns that really exist in the database for this table.
                        var columns = columnsInDatabase[columnTableName];

                        //--> primaryKey with name and all date/time members of meta data table

                        List<MemberMetaData> metaDataColumnsForSelect = table.ColumnMetaData.Where(c => c.Property.PropertyType == typeof(DateTime) ||
                                                                                                       c.Property.PropertyType == typeof(DateTime?)).ToList();

                        // add primary key used in handling dateTimeColumns to actions later on
                        metaDataColumnsForSelect.Insert(0, table.ColumnMetaData.FirstOrDefault(c => c.IsPrimaryKey));

                        // Removing model columns that are absent from the database keeps this list
                        // aligned with the query, so result[i] is always the value of
                        // metaDataColumnsForSelect[i], with the primary key at index 0.
                        metaDataColumnsForSelect.RemoveAll(c => !columns.Contains(c.ColumnName));

                        var metaDataColumnsForSelectAsCriteriaOperatorArray = metaDataColumnsForSelect.Select(c => new OperandProperty(c.ColumnName)).ToArray<CriteriaOperator>();

                        IEnumerable<object[]> sqlResult;

                        // Only the primary key and the date/time columns are fetched. Each row
                        // comes back as an object array in the order of the operand array.
                        sqlResult = ((IQueryable)this.DataModel.GetQueryable(table.Type))
                        .DoSelectSeveral(new CriteriaToExpressionConverter(), metaDataColumnsForSelectAsCriteriaOperatorArray);

                        foreach (object[] result in sqlResult)
                        {
                            // create object and set primary key for update

                            BusinessObject businessObject = null;
                            DbUpdateEntity updateEntity = null;
                                                      
                            // In bulk mode, one update entity per row collects the converted
                            // columns. Otherwise a business object that carries only the primary
                            // key is attached to the data model, and its date properties are set
                            // further down.
                            if (DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                            {
                                updateEntity = new DbUpdateEntity(table.TableName, table.PrimaryKeyName, (Guid)result[0], this.Configuration.DbType);
                                // MigrateDateTimes is the first step to fill EntitiesToUpdate, so
                                // the entity is added directly without a lookup.
                                EntitiesToUpdate.Add(updateEntity._primaryKeyValue, updateEntity);
                            }
                            else
                            {
                                businessObject = Activator.CreateInstance(table.Type) as BusinessObject;
                                businessObject.SetPrimaryKeyValue((Guid)result[0]);
                                businessObject.Attach(this.DataModel, BusinessObjectState.Deleted);
                                businessObject.AttachByType(this.DataModel);

                            }
                            // loop through all columns (without primary key) and set the DataTime values

                            for (int i = 0; i < metaDataColumnsForSelect.Count(); i++)
                            {
                                // The loop starts at index 0, the primary key. That column passes
                                // this check but is dropped by the type check below because its
                                // property is a Guid, not a DateTime.
                                if (columns.Contains(metaDataColumnsForSelect.ElementAt(i).ColumnName))
                                {
                                    object value = result[i];
                                    // A null date is left as it is.
                                    if (value != null)
                                    {
                                        Type dateTimeColumnPropertyType = metaDataColumnsForSelect.ElementAt(i).Property.PropertyType;

                                        if (dateTimeColumnPropertyType == typeof(DateTime) || dateTimeColumnPropertyType == typeof(DateTime?))
                                        {
                                            // workaround for changing Start- and EndDateTime property of actions
                                            if ((isPostgreSQLDb && columnTableName == "action") || (!isPostgreSQLDb && columnTableName == "Action"))
                                            {
                                                // For Action rows, reaching StartDateTime converts
                                                // both start and end together, and EndDateTime is
                                                // skipped when reached on its own. This keeps the
                                                // end at its original distance from the start.
                                                // Neither value goes through the range clamp below.
                                                if (metaDataColumnsForSelect.ElementAt(i).ColumnName == "StartDateTime")
                                                {
                                                    // workaround for changing Start- and EndDateTime property of actions of GarraToServerOwn
                                                    MigrateActionStartEndDateTime(result, businessObject, metaDataColumnsForSelect, table, updateEntity);
                                                    // Starttime is always before endtime; that means end date must be >= start date!;                                                
                                                    continue;
                                                }
                                                else if (metaDataColumnsForSelect.ElementAt(i).ColumnName == "EndDateTime")
                                                {
                                                    //--> EndDateTime are handled in context with Start-Fix
                                                    continue;
                                                }
                                            }

                                            PropertyInfo businessObjectProperty = null;
                                            if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                                            {
                                                // The property is found by reflection using the
                                                // column name, so this path expects each property to
                                                // have the same name as its column.
                                                businessObjectProperty = table.Type.GetProperty(metaDataColumnsForSelect.ElementAt(i).ColumnName, BusinessObjectBindingFlags.InstanceProperties);
                                            }

                                            DateTime dateTime = (DateTime)value;
                                            try
                                            {
                                                // The stored value is read as wall-clock time in the
                                                // source zone. For example, with a source zone fixed
                                                // at UTC+1, a stored 10:00 becomes 09:00.
                                                DateTime migrateDateTime = ConvertToUtc(dateTime, this.SourceTimeZoneInfo);

                                                // sometimes the dates are too far away from minValue or maxValue and exeption is throwd while parsing the date as datetime:
                                                // System.ArgumentException: Die angegebene Zeichenfolge wurde nicht in ein DateTime konvertiert.
                                                // Server-Datum und -Zeit außerhalb des Bereichs.

                                                // instead of SqlDate i use SqlDateTime because SQLDate is only available since .Net 4
                                                SqlDateTime minMaxDateTime = SqlDateTime.MinValue;
                                                // Values below SqlDateTime.MinValue (1 January 1753)
                                                // are raised to it, and values above
                                                // SqlDateTime.MaxValue (31 December 9999
                                                // 23:59:59.997) are lowered to it. For example, a
                                                // converted 0001-01-01 is stored as 1753-01-01
                                                // 00:00.
                                                if (minMaxDateTime.Value > migrateDateTime)
                                                {
                                                    minMaxDateTime = SqlDateTime.MinValue;
                                                    migrateDateTime = minMaxDateTime.Value;
                                                }
                                                else
                                                {
                                                    minMaxDateTime = SqlDateTime.MaxValue;
                                                    if (minMaxDateTime.Value < migrateDateTime)
                                                    {
                                                        minMaxDateTime = SqlDateTime.MaxValue;
                                                        migrateDateTime = minMaxDateTime.Value;
                                                    }
                                                }

                                                // set new date

                                                if (DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                                                {
                                                    // Bulk mode adds the value to the row's update
                                                    // entity; the model path sets the reflected property
                                                    // on the attached business object.
                                                    updateEntity.AddColumn(metaDataColumnsForSelect.ElementAt(i).ColumnName, migrateDateTime);
                                                }
                                                else
                                                {
                                                    businessObjectProperty.SetValue(businessObject, migrateDateTime);
                                                }


                                            }
                                            catch (ArgumentException ex)
                                            {
                                                // An ArgumentException from the conversion or the
                                                // write is logged together with the original value
                                                // and the table and key. Only that column of that
                                                // row stays unconverted, and the loop carries on.
                                                FileLogger.Write(ex.Message);
                                                FileLogger.Write(dateTime.ToShortDateTimeString());
                                                FileLogger.Write(table.TableName + " " + result[0].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #region Attention
        /// <summary>
        /// workaround for changing Start- and EndDateTime property of actions of GarraToServerOwn 
        /// </summary>
        private void MigrateActionStartEndDateTime(object[] action, BusinessObject bo, List<MemberMetaData> dateTimeColumns, BusinessObjectMetaData actionMetaData, DbUpdateEntity updateEntity)
        {
            // The indices come from the same list that built the query, so they pick the start and
            // end values out of the row array.
            int startDateTimeColumnIndex = dateTimeColumns.FindIndex(c => c.ColumnName == "StartDateTime");
            int endDateTimeColumnIndex = dateTimeColumns.FindIndex(c => c.ColumnName == "EndDateTime");

            DateTime actionStartDateTime = (DateTime)action[startDateTimeColumnIndex];
            DateTime actionEndDateTime = (DateTime)action[endDateTimeColumnIndex];
            // The span is the difference between the truncated start and end values, taken before
            // conversion.
            TimeSpan actionTimeSpan = actionEndDateTime.Truncate() - actionStartDateTime.Truncate();

            DateTime newStartDateTime = ConvertToUtc(actionStartDateTime, this.SourceTimeZoneInfo);
            DateTime newEndDateTime = ConvertToUtc(actionEndDateTime, this.SourceTimeZoneInfo);

            // Start and end can get different UTC offsets in the source zone, so the converted
            // span is compared with the original span.
            TimeSpan newTimeSpan = newEndDateTime.Truncate() - newStartDateTime.Truncate();

            //--> if not equal, we have to recalculate the endday
            if (newTimeSpan.CompareTo(actionTimeSpan) != 0)
            {
                // When the spans differ, the end is rebuilt as the converted start plus the
                // original span rather than taken from its own conversion.
                newEndDateTime = newStartDateTime + (actionTimeSpan);
            }

            // Bulk mode writes both columns to the shared update entity; the model path writes
            // them to the attached object.
            if (DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
            {
                updateEntity.AddColumn("StartDateTime", newStartDateTime);
                updateEntity.AddColumn("EndDateTime", newEndDateTime);
            }
            else
            {
                // The PropertyInfo objects come from the metadata entries of the two columns, not
                // from reflection on the type.
                PropertyInfo startDateTimeActionPropertyInfo = actionMetaData.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "StartDateTime").Property;
                PropertyInfo endDateTimeColumnPropertyInfo = actionMetaData.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "EndDateTime").Property;
                startDateTimeActionPropertyInfo.SetValue(bo, newStartDateTime);
                endDateTimeColumnPropertyInfo.SetValue(bo, newEndDateTime);
            }
        }        
        #endregion
        /// <summary>
        /// The Kind is reset to Unspecified because TimeZoneInfo.ConvertTimeToUtc throws when a
        /// Local or Utc kind doesn't match the given source zone. The ticks are then treated as
        /// wall-clock time in the source zone. A time that the zone skips at a clock change makes
        /// it throw ArgumentException, which MigrateDateTimes catches.
        /// </summary>
        private DateTime ConvertToUtc(DateTime dateTime, TimeZoneInfo sourceTimeZoneInfo)
        {
            //--> create a clean dateTime and ConvertTimeToUtc

            return TimeZoneInfo.ConvertTimeToUtc(new DateTime(dateTime.Ticks, DateTimeKind.Unspecified), SourceTimeZoneInfo);
        }

        #endregion

        #region Migrating descriptions


        /// <summary>
        /// Migrates all description columns in every table
        /// </summary>
        private void MigrateDescription()
        {
            // This runs in two phases. First, every row of every table with a DescriptionId column
            // is given a new Description row and points at it. Then one set-based UPDATE per table
            // in GetDescriptionColumnDict copies the old text and RTF columns into that
            // Description row, and a last UPDATE fills Action.DisplayName.
            FileLogger.Write("Start MigrateDescription");
            string escapeCharacter;
            string sqlCommand;
            MigrationOperation operation;

            // loop through all tables and build default or globalized entities

            foreach (BusinessObjectMetaData table in GarraToPMModel.MetaData.TableMetaData)
            {
                string tableName = table.TableName;
                // build default entity
                if (!table.IsView && (table.TableName != "Description"))
                {

                    // The lowercased name is used only in the log line below; queries go through
                    // table.Type.
                    if (this.DataModel.DataConfiguration.DbType == DbType.PostgreSQL)
                    {
                        tableName = tableName.ToLower();
                    }

                    // Only tables that have a DescriptionId column get a Description row per
                    // record.
                    if (table.ColumnMetaData.Any(c => c.ColumnName == "DescriptionId"))
                    {
                        FileLogger.Write(string.Format("Start Description Migration of {0} table", tableName));
                        //--> get description entries of table in a dictionary

                        // for datamodel.save!

                        Dictionary<Guid, BusinessObjectBase> entriesDictionary = null;
                        // The model path reuses objects the data model already tracks, keyed by
                        // primary key, instead of attaching a second copy of the same row.
                        if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                        {
                            entriesDictionary = GenericBusinessObjectUtils.ToDictionaryByType(table.Type, this.DataModel);
                        }

                        // query for required data

                        var requiredColumnsCriteriaPropertyNames = new List<MemberMetaData> { table.ColumnMetaData.FirstOrDefault(c => c.IsPrimaryKey) }.Select(c => new OperandProperty(c.ColumnName)).ToArray<CriteriaOperator>();
                        // Only primary keys are fetched here; the text itself is copied later by
                        // the SQL built after the loop.
                        var sqlResult = ((IQueryable)this.DataModel.GetQueryable(table.Type)).DoSelectSeveral(new CriteriaToExpressionConverter(), requiredColumnsCriteriaPropertyNames);

                        //--> compare rows with enties, existing in db, but not in Model
                        foreach (object[] rowResult in sqlResult)
                        {
                            if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                            {
                                //--> new Description out of old one existing in table

                                BusinessObject businessObject;
                                // A tracked object is reused; an untracked row is represented by a
                                // new object that carries only its key and is attached to the
                                // model, as in MigrateDateTimes.
                                if (entriesDictionary.ContainsKey((Guid)rowResult[0]))
                                {
                                    businessObject = entriesDictionary[(Guid)rowResult[0]];
                                }
                                else
                                {
                                    businessObject = Activator.CreateInstance(table.Type) as BusinessObject;
                                    businessObject.SetPrimaryKeyValue((Guid)rowResult[0]);
                                    businessObject.Attach(this.DataModel, BusinessObjectState.Deleted);
                                    businessObject.AttachByType(this.DataModel);
                                }

                                // DescriptionId is created in DataModel
                                var description = new Description();
                                // we have to use the new created descrition ID for the model.save later on
                                table.Type.GetProperty("DescriptionId", BusinessObjectBindingFlags.InstanceProperties).SetValue(businessObject, description.DescriptionId);
                                // ADD Will merge the properties of businessObject to Description of datamodel.save
                                this.DataModel.Add(description);
                            }
                            else // create db entries
                            {
                                // the DescriptionId is not generated by the db for bulk insert (because of sql column type uniqid)
                                // so we have to create it before insert.

                                // Insert Description

                                DbInsertEntity insertEntity = new DbInsertEntity("Description", this.Configuration.DbType);
                                // Each row gets its own new Description row, which starts without
                                // text. The UPDATE statements below fill it by matching on
                                // DescriptionId.
                                Guid descriptionId = Guid.NewGuid();
                                insertEntity.AddColumn("DescriptionId", descriptionId);

                                EntitiesToInsert.Add(insertEntity);

                                // Insert Update-Statement for Update of Plan/Note/LongDescr/

                                Guid primaryKeyOfTable = (Guid)rowResult[0];
                                DbUpdateEntity updateEntity = null;

                                // The row may already have an update entity from the date step, in
                                // which case DescriptionId is added to that same entity.
                                if (EntitiesToUpdate.ContainsKey(primaryKeyOfTable))
                                {
                                    updateEntity = EntitiesToUpdate[primaryKeyOfTable];
                                }
                                else
                                {
                                    updateEntity = new DbUpdateEntity(table.TableName, table.PrimaryKeyName, primaryKeyOfTable, this.Configuration.DbType);
                                    EntitiesToUpdate.Add(updateEntity._primaryKeyValue, updateEntity);
                                }

                                updateEntity.AddColumn("DescriptionId", descriptionId);

                            }
                        }


                    }
                }
            }

            #region Some extra SQL-Code to minimize sql-time

            // Task -> DescriptionId
            // stored procedure is started much faster using the op --> SQL delegate
            escapeCharacter = SQLCommandExtensions.ToSQLQuery("$");

            // Text is copied table by table. The column name names the text column, and its RTF
            // sibling is that name plus "RTF".
            var migrationDictionary = this.GetDescriptionColumnDict();

            string descriptionTableName = "$Description$";
            foreach (KeyValuePair<string, string> kvp in migrationDictionary)
            {
                var tableName = kvp.Key;
                var descriptionColumnName = kvp.Value;

                // PostgreSQL and MySQL use the multi-table UPDATE form with both names lowercased.
                // For Contact this yields UPDATE $description$, $contact$ SET $description$.$Text$
                // = $contact$.$Notes$, $description$.$TextRTF$ = $contact$.$NotesRTF$ WHERE
                // $contact$.$DescriptionId$ = $description$.$DescriptionId$. Lowercasing
                // descriptionTableName again on each pass changes nothing.
                if (this.DataModel.DataConfiguration.DbType == DbType.PostgreSQL || this.DataModel.DataConfiguration.DbType == DbType.MySQL)
                {
                    descriptionTableName = descriptionTableName.ToLower();
                    tableName = tableName.ToLower();
                    sqlCommand = "UPDATE " + descriptionTableName + ", $" + tableName + "$ ";
                    sqlCommand += "SET ";
                    sqlCommand += descriptionTableName + ".$Text$ = $" + tableName + "$.$" + descriptionColumnName + "$, ";
                    sqlCommand += descriptionTableName + ".$TextRTF$ = $" + tableName + "$.$" + descriptionColumnName + "RTF$ ";
                    sqlCommand += "WHERE $" + tableName + "$.$DescriptionId$ = " + descriptionTableName + ".$DescriptionId$";
                }
                else if (this.DataModel.DataConfiguration.DbType == DbType.Oracle)
                {
                    // Oracle sets both columns from a correlated subquery, and the EXISTS clause
                    // limits the update to Description rows that this table references.
                    sqlCommand = "UPDATE " + descriptionTableName;
                    sqlCommand += " SET (";
                    sqlCommand += descriptionTableName + ".$Text$, ";
                    sqlCommand += descriptionTableName + ".$TextRTF$) = ";
                    sqlCommand += "(SELECT $" + tableName + "$.$" + descriptionColumnName + "$, ";
                    sqlCommand += "$" + tableName + "$.$" + descriptionColumnName + "RTF$ ";
                    sqlCommand += "FROM $" + tableName + "$ ";
                    sqlCommand += "WHERE " + descriptionTableName + ".$DescriptionId$ = $" + tableName + "$.$DescriptionId$) ";
                    sqlCommand += "WHERE EXISTS (SELECT NULL FROM $" + tableName + "$ WHERE ";
                    sqlCommand += "$" + tableName + "$.$DescriptionId$ = " + descriptionTableName + ".$DescriptionId$)";
                }
                else
                {
                    // The remaining database types use UPDATE … FROM with a join. For Contact this
                    // gives UPDATE $Description$ SET … FROM $Contact$, $Description$ WHERE
                    // $Contact$.$DescriptionId$ = $Description$.$DescriptionId$.
                    sqlCommand = "UPDATE " + descriptionTableName + " ";
                    sqlCommand += "SET ";
                    sqlCommand += descriptionTableName + ".$Text$ = $" + tableName + "$.$" + descriptionColumnName + "$, ";
                    sqlCommand += descriptionTableName + ".$TextRTF$ = $" + tableName + "$.$" + descriptionColumnName + "RTF$ ";
                    sqlCommand += "FROM $" + tableName + "$, " + descriptionTableName + " ";
                    sqlCommand += "WHERE $" + tableName + "$.$DescriptionId$ = " + descriptionTableName + ".$DescriptionId$";
                }





                // Each $ stands for an identifier quote and is replaced by the escape character
                // that ToSQLQuery returned for "$".
                sqlCommand = sqlCommand.Replace("$", escapeCharacter);
                // The statement is only queued here. It reads the old text columns, so it needs
                // them to still exist when it runs; UpdateCleanUp queues the drops of those same
                // columns.
                operation = new SqlOperation(sqlCommand);
                this.DataOperations.Add(operation);
            }

            // Intialize DisplayName with ToDoText

            var action = "$Action$";
            // SubStr is used for every database type except SQL Server, which gets SubString. The
            // PostgreSQL branch only lowercases the table name and keeps SubStr.
            var strMethdod = "SubStr";
            if (this.DataModel.DataConfiguration.DbType == DbType.PostgreSQL)
            {
                action = action.ToLower();
                strMethdod = "SubStr";
            }
            else if (this.DataModel.DataConfiguration.DbType == DbType.SqlServer)
            {
                strMethdod = "SubString";
            }
            sqlCommand = "UPDATE " + action + " ";


            sqlCommand += "SET ";
            // DisplayName gets characters 1 to 255 of Action.Description, so a 300-character
            // description loses its last 45 characters. This reads Action.Description, which
            // UpdateCleanUp later drops.
            sqlCommand += action + ".$DisplayName$ = " + strMethdod + "(" + action + ".$Description$, 1, 255)";
            sqlCommand = sqlCommand.Replace("$", escapeCharacter);

            operation = new SqlOperation(sqlCommand);
            this.DataOperations.Add(operation);

            #endregion

        }

        #endregion

        #region Create document folders
        /// <summary>
        /// Creates the document folders of all projects and assigns the documents to them
        /// </summary>
        private void MigrateDocumentFolders()
        {
            // A root "ProjectFolder" is created for each existing project that a document refers
            // to, and each document is then placed in that root or in a subfolder found from its
            // path. Documents that are folders themselves, or whose project is gone, are deleted.
            // Folder objects collected in memory are saved at the end, either as insert entities
            // or by adding them to the data model.
            FileLogger.Write("Start MigrateDocumentFolders");
            // get Table information of Document and Project

            var documentTable = GarraToPMModel.MetaData.TableMetaData.FirstOrDefault<BusinessObjectMetaData>(t => t.TableName == "Document");
            var projectTable = GarraToPMModel.MetaData.TableMetaData.FirstOrDefault<BusinessObjectMetaData>(t => t.TableName == "Project");

            // define requested columns
            var requiredDocumentColumns = new List<MemberMetaData>();
            // The order of the columns matters: both per-document methods read row positions 0 to
            // 6 as key, ProjectId, FileType, IsInternetLink, Path, InternetLinkPath and
            // IsSPSDocument.
            requiredDocumentColumns.Add(documentTable.ColumnMetaData.FirstOrDefault(c => c.IsPrimaryKey));
            requiredDocumentColumns.Add(documentTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "ProjectId"));
            requiredDocumentColumns.Add(documentTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "FileType"));
            requiredDocumentColumns.Add(documentTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "IsInternetLink"));
            requiredDocumentColumns.Add(documentTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "Path"));
            requiredDocumentColumns.Add(documentTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "InternetLinkPath"));
            requiredDocumentColumns.Add(documentTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "IsSPSDocument"));

            var requiredProjectColumns = new List<MemberMetaData>();
            // Project rows are read by position as 0 = key, 1 = DocumentFolder (the project's
            // document root path) and 2 = IsSPSDocumentStore.
            requiredProjectColumns.Add(projectTable.ColumnMetaData.FirstOrDefault(c => c.IsPrimaryKey));
            requiredProjectColumns.Add(projectTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "DocumentFolder"));
            requiredProjectColumns.Add(projectTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "IsSPSDocumentStore"));

            // create selection for parameters of query
            var requiredDocumentColumnsCriteriaPropertyNames = requiredDocumentColumns
                .Select(c => new OperandProperty(c.ColumnName))
                .ToArray<CriteriaOperator>();

            // create selection of query to load all documents
            var result = ((IQueryable)this.DataModel.GetQueryable(typeof(Document)))
                .DoSelectSeveral(new CriteriaToExpressionConverter(), requiredDocumentColumnsCriteriaPropertyNames);

            // now get a disctincted list of all existing projects (even if project not exists some documents may still point to it
            var projectsToCreateProjectFolder = result.Select(d => d[1] as Guid?).Distinct();

            // define required columns
            var requiredProjectColumnsCriteriaPropertyNames = requiredProjectColumns
                 .Select(c => new OperandProperty(c.ColumnName))
                 .ToArray<CriteriaOperator>();

            // select only projects which are used by a document and have a valid value
            var resultProject = ((IQueryable)this.DataModel.GetLoader<Project>().GetQueryable().Where(p => projectsToCreateProjectFolder.Contains(p.ProjectId)))
                .DoSelectSeveral(new CriteriaToExpressionConverter(), requiredProjectColumnsCriteriaPropertyNames);


            // projects maps each existing project id to the id of its new root folder. folders
            // holds every DocumentFolder to be saved; it starts with the roots and is handed to
            // SearchAndCreateParentDocumentFolder as the list of known folders.
            var projects = new Dictionary<Guid, Guid>();
            var folders = new BusinessObjectList<DocumentFolder>();

            // get existing project folders (since 8.3 old projectfolder was replaced by document management)
            foreach (Guid? projectId in projectsToCreateProjectFolder)
            {
                // Documents with a null or empty ProjectId get no root folder; the distinct list
                // can contain both.
                if (projectId != null && projectId != Guid.Empty)
                {
                    // Each id appears once in the distinct list, so projects.Add below never meets
                    // a duplicate key.
                    var projectResult = resultProject.FirstOrDefault(p => (Guid)p[0] == projectId.Value);
                    // it is possible that part of data is corrupt while no project exists anymore but Documents point to it
                    // in this case no ProjectFolder will be created because there is no place (project) where it may be created
                    if (projectResult != null)
                    {
                        // initialize new document folders for project disposition (project will be create in case of sps later on)
                        var newDocumentFolder = new DocumentFolder();
                        newDocumentFolder.FolderName = "ProjectFolder";
                        newDocumentFolder.ProjectId = projectId;
                        // The root's FolderPath is the project's DocumentFolder value, or a single
                        // space when that value is null.
                        if (projectResult[1] != null)
                        {
                            newDocumentFolder.FolderPath = (string)projectResult[1];
                        }
                        else
                        {
                            newDocumentFolder.FolderPath = " ";
                        }

                        projects.Add(projectId.Value, newDocumentFolder.DocumentFolderId);
                        folders.Add(newDocumentFolder);
                    }

                }

            }

            // loop through all documents includeing project
            foreach (object[] docItem in result)
            {
                try
                {
                    // Bulk mode queues update and delete entities for the document; the model path
                    // edits and deletes tracked Document objects.
                    if (DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                    {
                        CreateDocumentFolderEntryForBulkInsert(docItem, resultProject, projects, folders);
                    }
                    else
                    {
                        CreateDocumentFolderEntryForModelInsert(docItem, requiredDocumentColumns, resultProject, projects, folders);
                    }
                }
                catch (System.StackOverflowException ex)
                {
                    FileLogger.Write("Stackoverflow with DocumentId: " + docItem[0].ToString());

                    // rethrow exception to stop migration process
                    throw ex;
                }
            }

            // create all missing document folders for normal documents
            // not for SPS and not for OneDrive
            // SPS is not migrated and OneDrive will be added later in FolderView
            Dictionary<Guid, BusinessObjectBase> existingDocumentFolders = null;
            // The model path skips folders the data model already tracks, so none of them is added
            // twice.
            if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
            {
                // Allow late-bound casting o type for model list check because
                // existing folders may already be in model through function "CreateDocumentFolderEntryOnFileLinkDocuments"
                existingDocumentFolders = GenericBusinessObjectUtils.ToDictionaryByType(typeof(DocumentFolder), this.DataModel);
            }

            foreach (DocumentFolder newDocumentFolder in folders)
            {
                if (DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                {
                    // Each collected folder becomes one insert row. The audit columns get
                    // Guid.Empty and the current UTC time, the same values
                    // SetCreatedAndChangedInformationForDocumentFolder sets on the model path.
                    DbInsertEntity insertEntity = new DbInsertEntity("DocumentFolder", this.Configuration.DbType);
                    insertEntity.AddColumn("DocumentFolderId", newDocumentFolder.DocumentFolderId);
                    insertEntity.AddColumn("ProjectId", newDocumentFolder.ProjectId);
                    insertEntity.AddColumn("ParentDocumentFolderId", newDocumentFolder.ParentDocumentFolderId);
                    insertEntity.AddColumn("FolderName", newDocumentFolder.FolderName);
                    insertEntity.AddColumn("CreatedByContactId", Guid.Empty);
                    insertEntity.AddColumn("CreatedDate", DateTime.Now.ToUniversalTime());
                    insertEntity.AddColumn("ChangedByContactId", Guid.Empty);
                    insertEntity.AddColumn("ChangedDate", DateTime.Now.ToUniversalTime());
                    insertEntity.AddColumn("FolderPath", newDocumentFolder.FolderPath);

                    EntitiesToInsert.Add(insertEntity);
                }
                else if (!existingDocumentFolders.ContainsKey(newDocumentFolder.DocumentFolderId))
                {
                    // add missing properties

                    this.SetCreatedAndChangedInformationForDocumentFolder(newDocumentFolder);
                    // Folders are only added to the model here; they are written when the data
                    // model saves.
                    this.DataModel.Add(newDocumentFolder);
                }

            }

            // all changes will saved when IDataModel.SaveChanges() is called at the end of migration
        }

        /// <summary>
        /// This function migrates effectiv all Documents directly into DataModel
        /// </summary>
        private void CreateDocumentFolderEntryForModelInsert(object[] docItem, List<MemberMetaData> documentColumns, IEnumerable<object[]> allProjects, Dictionary<Guid, Guid> projects, BusinessObjectList<DocumentFolder> existingDocumentFolders)
        {
            // build document object
            Document doc = this.BuildDocumentFromObject(docItem, documentColumns);

            // A document without a project is left unchanged.
            if (doc.ProjectId != null && doc.ProjectId != Guid.Empty)
            {
                var projectResult = allProjects.FirstOrDefault(p => (Guid)p[0] == doc.ProjectId.Value);
                // The project no longer exists, so the document is deleted and nothing else is
                // set.
                if (projectResult == null)
                {
                    // marked for delete for no further using
                    this.DataModel.Delete(doc);
                    return;
                }

                // only non-DocumentFolders will be migrated
                if (doc.FileType != "Folder")
                {
                    // A document becomes a file link in the project root when the project has no
                    // document root and the document isn't an internet link, or when its path
                    // contains the marker text checked here.
                    if ((projectResult[1] == null && (doc.IsInternetLink == null || doc.IsInternetLink == false))
                        || doc.Path.ToLower().Contains("projectdocumentusercontrol.tvdocumenttree.alldocuments"))
                    {
                        // no document root for a file, or a Windows OneDrive server sync object in Windows OneDrive server sync folder
                        // registered as file link in the project folder
                        doc.IsFileLink = true;
                        // projectResult was found, so projects holds this id and the lookup
                        // returns the project's root folder id. A missing key would yield
                        // Guid.Empty.
                        doc.DocumentFolderId = projects.FirstOrDefault(f => f.Key == doc.ProjectId.Value).Value;
                        doc.FileName = GetFileNameFromDocument(doc);
                        doc.SourceFolder = FileUtils.GetParent(doc.Path);
                    }
                    else
                    {
                        // document is no Windows OneDrive server sync object, so handle it normally
                        bool? df = (bool?)projectResult[2];
                        // Non-link documents are placed by comparing their path with the project's
                        // document root.
                        if (projectResult != null && (doc.IsInternetLink == null || doc.IsInternetLink == false))
                        {
                            var documentProjectRoot = (string)projectResult[1];
                            // The comparison ignores case by lowercasing both sides. For example,
                            // root C:\Docs\P1 matches path c:\docs\p1\Plans\a.pdf, so the document
                            // is filed in a folder derived from its path; a path outside the root
                            // makes it a file link instead.
                            if (documentProjectRoot != null && doc.Path != null && doc.Path.ToLower().StartsWith(documentProjectRoot.ToLower()))
                            {
                                // document is inside the documentsroot of project
                                doc.IsFileLink = false;

                                // The flag passed here is true only when the project's
                                // IsSPSDocumentStore is true; a null value counts as false.
                                DocumentFolder newFolder = DocumentFolder.SearchAndCreateParentDocumentFolder(
                                    doc.Path, doc.ProjectId, existingDocumentFolders, documentProjectRoot, df == true, false, 0);
                                doc.DocumentFolderId = newFolder.DocumentFolderId;
                            }
                            else
                            {
                                // document is not inside the documentsroot of project
                                doc.IsFileLink = true;
                                doc.SourceFolder = FileUtils.GetParent(doc.Path);
                                doc.FileName = GetFileNameFromDocument(doc);
                                doc.DocumentFolderId = projects.FirstOrDefault(f => f.Key == doc.ProjectId.Value).Value;
                            }
                        }
                        else
                        {
                            doc.IsFileLink = false;
                            // An internet link goes into a folder derived from its
                            // InternetLinkPath when that path starts with the project root,
                            // compared ignoring case; otherwise it goes into the project root
                            // folder.
                            if (projectResult[1] != null && doc.InternetLinkPath != null && doc.InternetLinkPath.ToLower().StartsWith(((string)projectResult[1]).ToLower()))
                            {
                                DocumentFolder newFolder = DocumentFolder.SearchAndCreateParentDocumentFolder(
                                    doc.InternetLinkPath, doc.ProjectId, existingDocumentFolders, (string)projectResult[1], false, true, 0);
                                doc.DocumentFolderId = newFolder.DocumentFolderId;
                            }
                            else
                            {
                                doc.DocumentFolderId = projects.FirstOrDefault(f => f.Key == doc.ProjectId.Value).Value;
                            }
                        }

                        // FileName is set for every non-folder document that reaches this point,
                        // including those handled above.
                        doc.FileName = GetFileNameFromDocument(doc);
                    }
                }
                else
                {
                    // migration is done for a documentfolder migration, documents of this kind must be collected but not Migrated to
                    // a document management which does not supported browsing documents (useful collection, but not required)

                    // requirement: First create any document folders (parent folder) which are not referenced by an other document BEFORE deleting the document
                    if (projectResult[1] != null)
                    {
                        // Parent folders along the folder document's path are created before it is
                        // deleted, so its location survives as a DocumentFolder. The returned
                        // folder itself isn't used.
                        DocumentFolder returnDocumentFolder = DocumentFolder.SearchAndCreateParentDocumentFolder(
                            doc.Path, doc.ProjectId, existingDocumentFolders, (string)projectResult[1], false ,true, 0);
                    }

                    // mark document for deleting if projectschema was a documentfolder
                    this.DataModel.Delete(doc);
                }
            }
        }

        /// <summary>
        /// Migrates all documents for direct db bulk access performance
        /// </summary>
        private void CreateDocumentFolderEntryForBulkInsert(object[] docItem, IEnumerable<object[]> allProjects, Dictionary<Guid, Guid> projects, BusinessObjectList<DocumentFolder> existingDocumentFolders)
        {
            // The row positions follow the column order in MigrateDocumentFolders; file_link holds
            // the FileType value.
            Guid primaryKeyValue = (Guid)docItem[0];
            Guid? docProjectId = (Guid?)docItem[1];
            string docPath = (string)docItem[4];
            bool? isInternetLink = (bool?)docItem[3];
            string file_link = (string)docItem[2];
            string docInternetLinkPath = (string)docItem[5];
            bool? isSPSDocument = (bool?)docItem[6];

            // prepare update statement
            DbUpdateEntity updateEntity = null;
            // An entity is registered even for documents that get no columns, such as those
            // without a project. These stay empty and are skipped by ExecuteUpdateStatements.
            if (EntitiesToUpdate.ContainsKey(primaryKeyValue))
            {
                updateEntity = EntitiesToUpdate[primaryKeyValue];
            }
            else
            {
                updateEntity = new DbUpdateEntity("Document", "DocumentId", (Guid)docItem[0], this.Configuration.DbType);
                EntitiesToUpdate.Add(updateEntity._primaryKeyValue, updateEntity);
            }

            if (docProjectId != null && docProjectId != Guid.Empty)
            {
                var projectResult = allProjects.FirstOrDefault(p => (Guid)p[0] == docProjectId.Value);
                if (projectResult == null)
                {
                    // The project no longer exists, so the document row is queued for deletion.
                    EntitiesToDelete.Add(new DbDeleteEntity("Document", "DocumentId", (Guid)docItem[0], this.Configuration.DbType));
                    return;
                }

                // only non-DocumentFolders will be migrated
                if (file_link != "Folder")
                {
                    // This uses the same file-link rule as the model path: no project root for a
                    // non-link document, or the marker text in its path.
                    if ((projectResult[1] == null && (isInternetLink == null || isInternetLink == false))
                        || docPath.ToLower().Contains("projectdocumentusercontrol.tvdocumenttree.alldocuments"))
                    {
                        // migration to file_link -> root path contains windows folder for documentmanagement
                        updateEntity.AddColumn("IsFileLink", true);
                        updateEntity.AddColumn("DocumentFolderId", projects.FirstOrDefault(f => f.Key == docProjectId.Value).Value);
                        updateEntity.AddColumn("FileName", GetFileName(docPath, isInternetLink, isSPSDocument));
                        updateEntity.AddColumn("SourceFolder", FileUtils.GetParent(docPath));
                    }
                    else
                    {
                        bool? df = (bool?)projectResult[2];
                        if (projectResult != null && (isInternetLink == null || isInternetLink == false))
                        {
                            var documentProjectRoot = (string)projectResult[1];
                            // Unlike the model path, a root that is empty or only whitespace is
                            // treated as missing, and the prefix test uses OrdinalIgnoreCase
                            // instead of lowercasing.
                            if (!String.IsNullOrWhiteSpace(documentProjectRoot) && docPath != null && docPath.StartsWith(documentProjectRoot, StringComparison.OrdinalIgnoreCase))
                            {
                                // The new version also supports pathes which are NOT ALWAYS case sensitive as it was in 8.3!
                                // It starts with the root
                                updateEntity.AddColumn("IsFileLink", false);

                                var documentfolder = DocumentFolder.SearchAndCreateParentDocumentFolder(
                                        docPath, docProjectId, existingDocumentFolders, documentProjectRoot, df == true, false, 0);

                                updateEntity.AddColumn("DocumentFolderId", documentfolder.DocumentFolderId);
                            }
                            else
                            {
                                updateEntity.AddColumn("IsFileLink", true);
                                updateEntity.AddColumn("SourceFolder", FileUtils.GetParent(docPath));
                                updateEntity.AddColumn("DocumentFolderId", projects.FirstOrDefault(f => f.Key == docProjectId.Value).Value);
                            }
                        }
                        else
                        {
                            // Now we handle Internetlinks
                            updateEntity.AddColumn("IsFileLink", false);
                            if (projectResult[1] != null && docInternetLinkPath != null && docInternetLinkPath.ToLower().StartsWith(((string)projectResult[1]).ToLower()))
                            {
                                
                                var documentfolder = DocumentFolder.SearchAndCreateParentDocumentFolder(
                                    docInternetLinkPath, docProjectId, existingDocumentFolders, (string)projectResult[1], false, true, 0);
                                updateEntity.AddColumn("DocumentFolderId", documentfolder.DocumentFolderId);
                            }
                            else
                            {
                                updateEntity.AddColumn("DocumentFolderId", projects.FirstOrDefault(f => f.Key == docProjectId.Value).Value);
                            }
                        }
                        // FileName is set for every document in this branch, using the same rules
                        // as GetFileName on the model path.
                        updateEntity.AddColumn("FileName", GetFileName(docPath, isInternetLink, isSPSDocument));
                    }
                }
                else
                {
                    // migration is done for a documentfolder migration, documents of this kind must be collected but not Migrated to
                    // a document management which does not supported browsing documents (useful collection, but not required)

                    // requirement: First create any document folders (parent folder) which are not referenced by an other document BEFORE deleting the document
                    if (projectResult[1] != null)
                    {
                        // Parent folders are created and added to the known folder list before the
                        // folder document is queued for deletion.
                        DocumentFolder returnDocumentFolder = DocumentFolder.SearchAndCreateParentDocumentFolder(
                            docPath, docProjectId, existingDocumentFolders, (string)projectResult[1], false, true, 0);
                    }

                    // mark document for deleting if projectschema was a documentfolder
                    EntitiesToDelete.Add(new DbDeleteEntity("Document", "DocumentId", (Guid)docItem[0], this.Configuration.DbType));
                }
            }
        }

        #endregion

        #region Migrate BudgetPosition/PresetPosition PlanningReservation

        /// <summary>
        /// Updates all PlanningReservations to the HasCustomCostPerHour-Status
        /// </summary>
        private void MigratePlanningReservationCostPerHour()
        {
            // Two queued UPDATE statements, in order. The first flags reservations that have both
            // costs as custom. The second copies the group's PurchasePrice and DispositionPrice
            // into reservations whose flag is 0. Running them in this order keeps the group prices
            // from overwriting reservations that already hold both costs.
            FileLogger.Write("Start MigratePlanningReservationCostPerHour");
            string sqlCommand;
            string escapeCharacter = SQLCommandExtensions.ToSQLQuery("$");

            var planningReservationTable = "$PlanningReservation$";
            var groupTable = "$Group$";

            // Postgre compatible query for 'CostPerHour' and 'SecondaryCostPerHour' setup
            if (this.DataModel.DataConfiguration.DbType == DbType.PostgreSQL || this.DataModel.DataConfiguration.DbType == DbType.MySQL || this.DataModel.DataConfiguration.DbType == DbType.Oracle)
            {
                // Only PostgreSQL lowercases the table name for the first statement; MySQL and
                // Oracle keep its case.
                if (this.DataModel.DataConfiguration.DbType == DbType.PostgreSQL)
                {
                    planningReservationTable = planningReservationTable.ToLower();
                }

                // A reservation whose CostPerHour and SecondaryCostPerHour are both set is flagged
                // with IsCustomCostPerHour = 1. A reservation with only one of them set is not
                // flagged.
                sqlCommand = "UPDATE " + planningReservationTable + " ";
                sqlCommand += "SET ";
                sqlCommand += planningReservationTable + ".$IsCustomCostPerHour$ = 1 ";
                sqlCommand += "WHERE " + planningReservationTable + ".$CostPerHour$ IS NOT NULL ";
                sqlCommand += "AND " + planningReservationTable + ".$SecondaryCostPerHour$ IS NOT NULL";
            }
            // default Microsoft sql server compatible query for 'CostPerHour' and 'SecondaryCostPerHour' setup
            else
            {
                // The remaining database types use the UPDATE … FROM form, which is otherwise the
                // same as above.
                sqlCommand = "UPDATE " + planningReservationTable + " ";
                sqlCommand += "SET ";
                sqlCommand += planningReservationTable + ".$IsCustomCostPerHour$ = 1 ";
                sqlCommand += "FROM " + planningReservationTable + " ";
                sqlCommand += "WHERE " + planningReservationTable + ".$CostPerHour$ IS NOT NULL ";
                sqlCommand += "AND " + planningReservationTable + ".$SecondaryCostPerHour$ IS NOT NULL";
            }

            sqlCommand = sqlCommand.Replace("$", escapeCharacter);
            var operation = new SqlOperation(sqlCommand);

            // The flagging statement is queued before the price copy that depends on its result.
            this.DataOperations.Add(operation);

            // Postgre compatible query for 'IsCustomCostPerHour = 1' setup
            if (this.DataModel.DataConfiguration.DbType == DbType.PostgreSQL || this.DataModel.DataConfiguration.DbType == DbType.MySQL)
            {
                // add to lower to rule table names
                planningReservationTable = planningReservationTable.ToLower();
                // PostgreSQL and MySQL lowercase both names here; the reservation name was already
                // lowercase for PostgreSQL.
                groupTable = groupTable.ToLower();

                sqlCommand = "UPDATE " + planningReservationTable + ", " + groupTable;
                sqlCommand += " SET ";
                sqlCommand += planningReservationTable + ".$CostPerHour$ = " + groupTable + ".$PurchasePrice$, ";
                sqlCommand += planningReservationTable + ".$SecondaryCostPerHour$ = " + groupTable + ".$DispositionPrice$ ";
                sqlCommand += "WHERE " + groupTable + ".$GroupId$ = " + planningReservationTable + ".$GroupId$ ";
                sqlCommand += "AND " + planningReservationTable + ".$IsCustomCostPerHour$ = 0";
            }
            else if (this.DataModel.DataConfiguration.DbType == DbType.Oracle)
            {
                // Oracle sets both costs from a correlated subquery on the group table, and the
                // EXISTS clause limits the update to flag-0 reservations whose group exists.
                sqlCommand = "UPDATE " + planningReservationTable;
                sqlCommand += " SET (";
                sqlCommand += planningReservationTable + ".$CostPerHour$, ";
                sqlCommand += planningReservationTable + ".$SecondaryCostPerHour$) = ";
                sqlCommand += "(SELECT " + groupTable + ".$PurchasePrice$, ";
                sqlCommand += groupTable + ".$DispositionPrice$ ";
                sqlCommand += "FROM " + groupTable;
                sqlCommand += " WHERE " + groupTable + ".$GroupId$ = " + planningReservationTable + ".$GroupId$ ";
                sqlCommand += "AND " + planningReservationTable + ".$IsCustomCostPerHour$ = 0)";
                sqlCommand += " WHERE EXISTS ";
                sqlCommand += "(SELECT " + groupTable + ".$PurchasePrice$, ";
                sqlCommand += groupTable + ".$DispositionPrice$ ";
                sqlCommand += "FROM " + groupTable;
                sqlCommand += " WHERE " + groupTable + ".$GroupId$ = " + planningReservationTable + ".$GroupId$ ";
                sqlCommand += "AND " + planningReservationTable + ".$IsCustomCostPerHour$ = 0)";
            }
            // default Microsoft sql server compatible query for 'IsCustomCostPerHour = 1' setup
            else
            {
                // The remaining database types join the group and reservation tables in UPDATE …
                // FROM.
                sqlCommand = "UPDATE " + planningReservationTable;
                sqlCommand += " SET ";
                sqlCommand += planningReservationTable + ".$CostPerHour$ = " + groupTable + ".$PurchasePrice$, ";
                sqlCommand += planningReservationTable + ".$SecondaryCostPerHour$ = " + groupTable + ".$DispositionPrice$ ";
                sqlCommand += "FROM " + groupTable + ", " + planningReservationTable;
                sqlCommand += " WHERE " + groupTable + ".$GroupId$ = " + planningReservationTable + ".$GroupId$ ";
                sqlCommand += "AND " + planningReservationTable + ".$IsCustomCostPerHour$ = 0";
            }

            sqlCommand = sqlCommand.Replace("$", escapeCharacter);
            operation = new SqlOperation(sqlCommand);


            // Both statements run later with the other DataOperations.
            this.DataOperations.Add(operation);
        }

        #endregion

        #region Migrate contacts

        /// <summary>
        /// Migrates all contacts with the same Sid to one new "master" contact.
        /// </summary>
        private void MigrateContactsWithSameSid()
        {
            // Contacts that share a non-null Sid are merged: within each group, the contact with
            // the latest ChangedDate is kept as the target, and every older one is passed with it
            // to SetupContactMigrator. The migrator's changed rows are then queued in
            // EntitiesToUpdate.
            FileLogger.Write("Start MigrateContactsWithSameSid");
            // get currently existing columns database

            var columnsInDatabase = this.DatabaseTablesAndColumns;

            // get Table information of Contact

            var contactTable = GarraToPMModel.MetaData.TableMetaData.FirstOrDefault<BusinessObjectMetaData>(t => t.TableName == "Contact");

            // define requested columns

            var requiredContactColumns = new List<MemberMetaData>()
            {
                contactTable.ColumnMetaData.FirstOrDefault(c => c.IsPrimaryKey),
                contactTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "Sid"),
                contactTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "ChangedDate"),
            };

            // create selection for parameters of query

            var requiredContactColumnsCriteriaPropertyNames = requiredContactColumns
                                                              .Select(c => new OperandProperty(c.ColumnName))
                                                              .ToArray<CriteriaOperator>();

            // create selection of query to load contact


            IQueryable<Contact> groupedContactsQuery = this.DataModel.GetQueryable<Contact>().Where(c => c.Sid != null);

            // The grouping runs as a query on the data model and keeps only Sids held by more than
            // one contact.
            var groupedContactsBySid =
                groupedContactsQuery.GroupBy(c => c.Sid, c => new
                {
                    sid = c.Sid
                }).Where(c => c.Count() > 1).ToList();

            foreach (var groupedContacts in groupedContactsBySid)
            {
                // Get Data

                var query = this.DataModel.GetQueryable(typeof(Contact)).AppendWhere(new CriteriaToExpressionConverter(), new BinaryOperator(new OperandProperty("Sid"), new ConstantValue(groupedContacts.Key), BinaryOperatorType.Equal));
                // For each duplicated Sid, the key, Sid and ChangedDate of every contact with that
                // Sid are fetched, in that order.
                var sqlResult = ((IQueryable)query).DoSelectSeveral(new CriteriaToExpressionConverter(), requiredContactColumnsCriteriaPropertyNames);
                // Do migrating

                var setupContactMigrator = new SetupContactMigrator(this.DataModel, columnsInDatabase);

                // Migrate grouped contacts with indentical sid

                var orderedContactsDataModel = sqlResult.OrderBy(c => c[2]);
                // Rows are sorted ascending by ChangedDate, and the last one is the target. For
                // example, dates of day 1, day 5 and day 3 sort to 1, 3, 5, so the day-5 contact
                // is kept and the other two are migrated into it. A null ChangedDate sorts first
                // and is therefore treated as oldest.
                var oldContactsDataModel = orderedContactsDataModel.Take(orderedContactsDataModel.Count() - 1);
                var latestContactDataModel = this.BuildContactFromObject(orderedContactsDataModel.Last(), requiredContactColumns);

                foreach (var oldContactData in oldContactsDataModel)
                {
                    Contact oldContactDataModel = this.BuildContactFromObject(oldContactData, requiredContactColumns);
                    // A new migrator is created per Sid group, so ChangedEntities holds only the
                    // changes from this group.
                    setupContactMigrator.Migrate(oldContactDataModel, latestContactDataModel);
                }

                // take over all updates of the migrator which are not yet registered
                foreach (KeyValuePair<Guid, DbUpdateEntity> kvp in setupContactMigrator.ChangedEntities)
                {
                    // If the key is already in EntitiesToUpdate, the existing entity is kept and
                    // the migrator's entity for that key is not added.
                    if (!EntitiesToUpdate.ContainsKey(kvp.Key))
                    {
                        EntitiesToUpdate.Add(kvp.Key, kvp.Value);
                    }
                }
            }
        }

        #endregion

        #region Creating contact pictures

        /// <summary>
        /// Creates the pictures and image files for all contacts
        /// </summary>
        private void CreateContactPictures()
        {
            // Every contact is visited. A contact with no stored image gets one built from its
            // display name, and a contact with an image gets a new ImageId. The model path works
            // on tracked or freshly built Contact objects; bulk mode queues Image and ImageId
            // columns.
            FileLogger.Write("Start CreateContactPictures");
            IQueryable query = this.DataModel.GetQueryable(typeof(Contact));
            var contactTable = GarraToPMModel.MetaData.TableMetaData.FirstOrDefault(t => t.TableName == "Contact");

            //--> image property is required to checking if empty

            List<MemberMetaData> requiredContactColumns = new List<MemberMetaData>
                {
                    contactTable.ColumnMetaData.FirstOrDefault(c => c.IsPrimaryKey),
                    contactTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "Image"),
                    contactTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "DisplayName")
                };

            //--> create simple retrieval request and query object array

            var requiredContactColumnsCriteriaPropertyNames = requiredContactColumns.Select(c => new OperandProperty(c.ColumnName)).ToArray();
            // Rows hold key, Image and DisplayName, in that order.
            var sqlResult = query.DoSelectSeveral(new CriteriaToExpressionConverter(), requiredContactColumnsCriteriaPropertyNames);
            Dictionary<Guid, Contact> existingEntries = null;
            if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
            {
                // Only contacts the data model already tracks are in this dictionary; other rows
                // are built from the row values.
                existingEntries = this.DataModel.Set<Contact>().Local.ToDictionary(a => a.PrimaryKeyValue, a => a);
            }
            foreach (object[] rowResult in sqlResult)
            {

                if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                {
                    //--> contact of model or built out of the table row
                    Contact contact;
                    if (existingEntries.ContainsKey((Guid)rowResult[0]))
                    {
                        contact = existingEntries[(Guid)rowResult[0]];
                    }
                    else
                    {
                        contact = BuildContactFromObject(rowResult, requiredContactColumns);
                    }


                    //--> create image and display name

                    if (rowResult[1] == null)
                    {
                        // Without an image, the display name is set and UpdateImage is called on
                        // the contact. With no display name either, the contact is left unchanged.
                        if (rowResult[2] != null)
                        {
                            contact.DisplayName = (string)rowResult[2];
                            contact.UpdateImage();
                        }
                    }
                    else
                    {
                        // we have to create an imageId here because, save() is not performanted yet
                        contact.ImageId = Guid.NewGuid();
                    }
                }
                else // BulkInsert
                {
                    // The row's existing update entity is reused or a new one is registered.
                    Guid primaryKeyOfTable = (Guid)rowResult[0];
                    DbUpdateEntity updateEntity = null;

                    if (EntitiesToUpdate.ContainsKey(primaryKeyOfTable))
                    {
                        updateEntity = EntitiesToUpdate[primaryKeyOfTable];
                    }
                    else
                    {
                        updateEntity = new DbUpdateEntity("Contact", "ContactId", primaryKeyOfTable, this.Configuration.DbType);
                        EntitiesToUpdate.Add(updateEntity._primaryKeyValue, updateEntity);
                    }

                    //--> create image and display name

                    if (rowResult[2] != null)
                    {
                        // Bulk mode handles only rows with a non-null display name. A contact with
                        // an image but a null display name gets no new ImageId here.
                        string displayname = (string)rowResult[2];
                        if (rowResult[1] == null)
                        {
                            if (!string.IsNullOrEmpty(displayname))
                            {
                                // The display name is drawn into a 150×150 image, stored as PNG
                                // bytes in Image, and paired with a new ImageId. An empty name
                                // produces no image.
                                using (System.Drawing.Image displayNameImage = ImageUtils.GetImageFromString(displayname, 150, 150))
                                {
                                    updateEntity.AddColumn("Image", BinaryUtils.SerializeImage(displayNameImage, System.Drawing.Imaging.ImageFormat.Png));
                                    updateEntity.AddColumn("ImageId", Guid.NewGuid());
                                }
                            }
                        }
                        else
                        {
                            // An existing image is kept and only gets a new ImageId.
                            updateEntity.AddColumn("ImageId", Guid.NewGuid());
                        }
                    }
                }
            }
        }

        #endregion

        #region Create ImageIds for Projects

        /// <summary>
        /// Updateds Project.ImageId to commit change with hashd images to clients
        /// </summary>
        private void UpdateProjectImageId()
        {
            // Every project with a stored image gets a new ImageId. The model path requires the
            // project to be tracked by the data model already.
            FileLogger.Write("Start UpdateProjectImageId");
            IQueryable query = this.DataModel.GetQueryable(typeof(Project));


            // Load required projectImage

            var projectTable = GarraToPMModel.MetaData.TableMetaData.FirstOrDefault(t => t.TableName == "Project");

            // Rows hold key and Image, in that order.
            var requiredProjectColumns = new[]
                    {
                        projectTable.ColumnMetaData.FirstOrDefault(c => c.IsPrimaryKey),
                        projectTable.ColumnMetaData.FirstOrDefault(c => c.ColumnName == "Image"),
                    };

            var projectImageMetaDataColumnsForSelectAsCriteriaOperatorArray = requiredProjectColumns
                .Select(columnInfo => new OperandProperty(columnInfo.ColumnName)).ToArray<CriteriaOperator>();

            var sqlResult = query.DoSelectSeveral(new CriteriaToExpressionConverter(), projectImageMetaDataColumnsForSelectAsCriteriaOperatorArray);

            Dictionary<Guid, Project> entriesDictionary = null;
            if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
            {
                // Only projects the data model already tracks are in this dictionary.
                entriesDictionary = this.DataModel.Set<Project>().Local.ToDictionary(a => a.PrimaryKeyValue, a => a);
            }

            foreach (object[] rowResult in sqlResult)
            {

                // A project without an image is left unchanged.
                if (rowResult[1] != null) // image is available
                {
                    if (!DbTypesWithBulkSupport.ContainsKey(this.Configuration.DbType))
                    {
                        //--> existing Imange/Project
                        Project project;
                        if (entriesDictionary.ContainsKey((Guid)rowResult[0]))
                        {
                            project = entriesDictionary[(Guid)rowResult[0]];
                        }
                        else
                        {
                            // The model path doesn't build untracked projects; an untracked
                            // project with an image stops the migration here.
                            throw new Exception("Project must already be in model");
                        }

                        if (rowResult[1] != null)
                        {
                            //--> we have to create an imageId here because, save() is not performanted yet
                            project.ImageId = Guid.NewGuid();
                        }
                    }
                    else // BulkInsert
                    {
                        Guid primaryKeyOfTable = (Guid)rowResult[0];
                        DbUpdateEntity updateEntity = null;

                        if (EntitiesToUpdate.ContainsKey(primaryKeyOfTable))
                        {
                            updateEntity = EntitiesToUpdate[primaryKeyOfTable];
                        }
                        else
                        {
                            updateEntity = new DbUpdateEntity("Project", "ProjectId", primaryKeyOfTable, this.Configuration.DbType);
                            EntitiesToUpdate.Add(updateEntity._primaryKeyValue, updateEntity);
                        }
                        // The new ImageId is added to the row's update entity, which may already
                        // hold columns from earlier steps.
                        updateEntity.AddColumn("ImageId", Guid.NewGuid());
                    }
                }

            }
        }
        #endregion

        #region Helper FUNCTIONS

        /// <summary>
        /// Reads item positions 1 and 2 as Sid and ChangedDate. A contact the data model already
        /// knows is reused via Find; otherwise the new instance, which carries the key, is
        /// attached.
        /// </summary>
        private Contact BuildContactFromObject(object[] item, List<MemberMetaData> contactColumns)
        {
            var contact = new Contact();
            contact.SetPrimaryKeyValue((Guid)item[0]);
            contact.Attach(this.DataModel, BusinessObjectState.Deleted);
            // The key-only instance is attached first, and Any is then asked whether the data
            // model knows that ContactId.
            if (contact.ContactId.Any<Contact>(this.DataModel))
            {
                contact = (Contact)contact.ContactId.Find<Contact>(this.DataModel);
            }
            else
            {
                contact.Attach(this.DataModel);
            }

            // Sid and ChangedDate are overwritten on whichever instance was chosen.
            contact.Sid = (string)item[1];
            contact.ChangedDate = (DateTime?)item[2];

            return contact;
        }


        /// <summary>
        /// Folders created by this migration get Guid.Empty for both contact ids and the current
        /// UTC time for both dates.
        /// </summary>
        private void SetCreatedAndChangedInformationForDocumentFolder(DocumentFolder documentFolder)
        {
            documentFolder.CreatedByContactId = Guid.Empty;
            documentFolder.ChangedByContactId = Guid.Empty;
            documentFolder.CreatedDate = DateTime.Now.ToUniversalTime();
            documentFolder.ChangedDate = DateTime.Now.ToUniversalTime();
        }

        /// <summary>
        /// Builds a Document from a row in the column order of MigrateDocumentFolders. A tracked
        /// document is reused through Find; otherwise the key-only instance is attached.
        /// </summary>
        private Document BuildDocumentFromObject(object[] item, List<MemberMetaData> documentColumns)
        {
            var document = new Document();
            document.SetPrimaryKeyValue((Guid)item[0]);
            document.Attach(this.DataModel, BusinessObjectState.Deleted);

            // If the document is found, the tracked instance replaces the one built above, and the
            // row values are copied onto it.
            if (document.DocumentId.Any<Document>(this.DataModel))
            {
                document = (Document)document.DocumentId.Find<Document>(this.DataModel);
            }
            else
            {
                document.Attach(this.DataModel);
            }

            document.ProjectId = (Guid?)item[1];
            document.FileType = (string)item[2];
            document.IsInternetLink = (bool?)item[3];
            document.Path = (string)item[4];
            document.InternetLinkPath = (string)item[5];
            document.IsSPSDocument = (bool?)item[6];
            // mark current value as original to reset modified flag

            DbEntityEntry entry = this.DataModel.Entry(document);
            // Each loaded column is marked unchanged by making its current value the original, so
            // a save writes only the properties changed later, such as DocumentFolderId or
            // FileName.
            foreach (MemberMetaData memberMetadata in documentColumns)
            {
                var dbMemberEntry = entry.Property(memberMetadata.Property.Name);
                dbMemberEntry.OriginalValue = dbMemberEntry.CurrentValue;
                dbMemberEntry.IsModified = false;
            }

            return document;
        }

        /// <summary>
        /// Derives the file name from the document's Path, link flag and SPS flag through
        /// GetFileName.
        /// </summary>
        private string GetFileNameFromDocument(Document doc)
        {
            return this.GetFileName(doc.Path, doc.IsInternetLink, doc.IsSPSDocument);
        }

        private string GetFileName(string path, bool? isInternetLink, bool? isSPSDocument)
        {
            string returnFilename = string.Empty;

            // A null or empty path gives an empty string.
            if (!string.IsNullOrEmpty(path))
            {
                if (isSPSDocument != true)
                {
                    // An internet link that isn't an SPS document keeps its whole path; every
                    // other case keeps only the last path segment, so C:\Docs\a.pdf becomes a.pdf.
                    returnFilename = isInternetLink == true ? path : Path.GetFileName(path);
                }
                else
                {
                    returnFilename = Path.GetFileName(path);
                }
            }

            return returnFilename;
        }

        /// <summary>
        /// Sends queued inserts in batches whose parameter total stays near the
        /// DbTypesWithBulkSupport value for the database type. Each entity counts as its parameter
        /// count plus one. A batch is sent as soon as its total passes the limit, including the
        /// entity that pushed it over. For example, with a limit of 10 and 3 parameters each, the
        /// third entity makes 12 &gt; 10, so a batch of three is sent.
        /// </summary>
        internal void ExecuteInsertStatements(GarraToPMModel dataModel, DbContextTransaction transaction)
        {
            // Now bulk insertion will be done

            List<DbInsertEntity> listParameters = new List<DbInsertEntity>();

            foreach (DbInsertEntity entry in EntitiesToInsert)
            {
                listParameters.Add(entry);
                // Sum function will automaticaly add "+ 1"
                if (listParameters.Sum(e => e.GetParameters().Count + 1) > DbTypesWithBulkSupport[this.Configuration.DbType])
                {
                    // Execution uses the connection of the migration's underlying transaction, so
                    // the batch belongs to that transaction.
                    GarraToPMModelMigrator.Execute<DbInsertEntity>(transaction, listParameters, transaction.UnderlyingTransaction.Connection, this.Configuration);
                    listParameters.Clear();
                }
            }
            // execute remaining parameters, which are not yet executed
            GarraToPMModelMigrator.Execute(transaction, listParameters, transaction.UnderlyingTransaction.Connection, this.Configuration);
            // Whatever is left after the loop, possibly nothing, is sent in a final batch, and
            // then the queue is emptied.
            listParameters.Clear();
            EntitiesToInsert.Clear();

        }



        /// <summary>
        /// Works like ExecuteInsertStatements over the update dictionary, except that entities
        /// without parameters are never added to a batch.
        /// </summary>
        internal void ExecuteUpdateStatements(GarraToPMModel dataModel, DbContextTransaction transaction)
        {
            // Now bulk update will be done

            List<DbUpdateEntity> listParameters = new List<DbUpdateEntity>();

            foreach (KeyValuePair<Guid, DbUpdateEntity> entry in EntitiesToUpdate)
            {
                // Rows registered by a step that added no column would produce an empty update, so
                // they are left out.
                if (entry.Value.GetParameters().Count > 0)
                {
                    listParameters.Add(entry.Value);
                }

                // Sum function will automaticaly add "+ 1"
                if (listParameters.Sum(e => e.GetParameters().Count + 1) > DbTypesWithBulkSupport[this.Configuration.DbType])
                {
                    GarraToPMModelMigrator.Execute(transaction, listParameters, transaction.UnderlyingTransaction.Connection, this.Configuration);
                    listParameters.Clear();
                }
            }
            // execute remaining parameters, which are not yet executed
            GarraToPMModelMigrator.Execute(transaction, listParameters, transaction.UnderlyingTransaction.Connection, this.Configuration);
            listParameters.Clear();
            EntitiesToUpdate.Clear();
        }

        /// <summary>
        /// Works like ExecuteInsertStatements over the queued deletions, using the same batching
        /// rule and final flush.
        /// </summary>
        internal void ExecuteDeleteStatements(GarraToPMModel dataModel, DbContextTransaction transaction)
        {
            // Now bulk deletion will be done

            List<DbDeleteEntity> listParameters = new List<DbDeleteEntity>();

            foreach (var entry in EntitiesToDelete)
            {
                listParameters.Add(entry);
                // Sum function will automaticaly add "+ 1"
                if (listParameters.Sum(e => e.GetParameters().Count + 1) > DbTypesWithBulkSupport[this.Configuration.DbType])
                {
                    GarraToPMModelMigrator.Execute(transaction, listParameters, transaction.UnderlyingTransaction.Connection, this.Configuration);
                    listParameters.Clear();
                }
            }
            // execute remaining parameters, which are not yet executed
            GarraToPMModelMigrator.Execute(transaction, listParameters, transaction.UnderlyingTransaction.Connection, this.Configuration);
            listParameters.Clear();
            EntitiesToDelete.Clear();

        }


        /// <summary>
        /// Maps each table whose long text moves into Description to its text column; the RTF
        /// column is that name plus "RTF". A new dictionary is built on every call, and both
        /// MigrateDescription and UpdateCleanUp use it.
        /// </summary>
        private Dictionary<string, string> GetDescriptionColumnDict()
        {
            var newDictionay = new Dictionary<string, string>()
            {
                {"Action", "Description"},
                {"BudgetPosition", "LongDescription"},
                {"Contact", "Notes"},
                {"Document", "Note"},
                {"MindMapNode", "LongDescription"},
                {"Planning", "Description"},
                {"PlanningReservation", "Description"},
                {"PresetPosition", "LongDescription"}
            };

            return newDictionay;

        }

        #endregion

    }
}
