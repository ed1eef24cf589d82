/*
 * Merges one contact into another. The source's granted boolean permissions are copied onto the
 * target's permission record, then every Guid column whose name ends in "contactid" is rewritten
 * in the model's tables from the source id to the target id, and finally the source contact is
 * removed. Migrate fixes that order, and the permission list loaded by the constructor is shared
 * across calls. Matching rows are fetched as a projection of key and contact columns and turned
 * into attached objects. Virtual hooks let subclasses skip tables, narrow columns and change how
 * each reference is rewritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Collections.Generics;
using PrineNex.GarraTo.Data.Security;
using PrineNex.GarraTo.Data.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects.Migration
{
	public class ContactMigrator
	{
		#region Fields

		protected readonly GarraToPMModel _dataModel;
		protected readonly BusinessObjectList<UserPermission> _userPermissions;

		#endregion

		#region Constructor

		public ContactMigrator(GarraToPMModel dataModel)
		{
			_dataModel = dataModel;
			// Loaded once per instance; permission records created during a migration are added to
			// this list, so later calls on the same instance find them.
			_userPermissions = _dataModel.GetLoader<UserPermission>().LoadAll();
		}

		#endregion

		#region Methods

		public void Migrate(Contact sourceContact, Contact targetContact)
		{
			// Permissions are handled before references are rewritten, and the source contact is
			// removed last.
			SetUserPermission(sourceContact, targetContact);

			ReplaceContactIds(sourceContact, targetContact);

			_dataModel.GetQueryable(typeof(Contact)).Remove(sourceContact);
		}

		protected virtual void SetUserPermission(Contact sourceContact, Contact targetContact)
		{
			// Nothing is copied when security is off or the source contact has no Sid.
			if (GlobalPermission.IsSecurityEnabled && !string.IsNullOrEmpty(sourceContact.Sid))
			{
				UserPermission sourcePermission = _userPermissions.FirstOrDefault(p => p.UserSid == sourceContact.Sid);
				if (sourcePermission != null)
				{
					targetContact.SetDataModel(new GarraToPMModel());

					UserPermission targetPermission = _userPermissions.FirstOrDefault(p => p.UserSid == targetContact.Sid);
					if (targetPermission == null)
					{
						targetPermission = new UserPermission();

						targetPermission.UserSid = targetContact.Sid;

						_userPermissions.Add(targetPermission);
					}

					// Bool columns are merged as a logical OR. If the source grants a right and
					// the target lacks it, the target gains it. A target right the source lacks is
					// kept. Non-bool columns are skipped.
					foreach (MemberMetaData column in new BusinessObjectMetaData(sourcePermission.GetType()).ColumnMetaData)
					{
						if (column.Property.PropertyType != typeof(bool))
							continue;

						bool sourcePermissionValue = (bool)column.Property.GetValue(sourcePermission, null);

						if (sourcePermissionValue)
							column.Property.SetValue(targetPermission, sourcePermissionValue, null);
					}

					_dataModel.Add(targetPermission);

					// When both contacts share a Sid, both lookups return the same record, so it
					// is kept rather than deleted.
					if (targetPermission != sourcePermission)
						_dataModel.Delete(sourcePermission);
				}
			}
		}

		private void ReplaceContactIds(Contact sourceContact, Contact targetContact)
		{
			List<string> ignoreColumns = new List<string> { "MindMapNodeContactId" };

			//Ersetze alle ContactIds eines gelöschten Users
			foreach (BusinessObjectMetaData table in GarraToPMModel.MetaData.TableMetaData)
			{
				if(IsExcludeTable(table))
					continue;

				// The suffix match ignores case, so "OwnerContactId" qualifies but
				// "ContactIdentifier" does not. The ignore list is matched by exact name.
				List<MemberMetaData> columns = table.ColumnMetaData.Where(name => name.ColumnName.ToLower().EndsWith("contactid") && !ignoreColumns.Contains(name.ColumnName)).ToList();
				columns = FilterColumns(table.TableName, columns);
				if (columns.Count() == 0)
					continue;

				List<BusinessObjectBase> items = FindBusinessObjects(table.Type, table.PrimaryKeyMetaData, columns, sourceContact.ContactId);
				if(items == null)
					continue;

				foreach (BusinessObjectBase item in items)
				{
					item.IsRefreshing = true;

					foreach (MemberMetaData member in columns)
					{
						PropertyInfo property = member.Property;
						if (property == null || !property.CanWrite)
							continue;

						object propertyValue = property.GetValue(item);
						// A row may match through one column while its other contact columns hold
						// different ids; only columns equal to the source id are rewritten.
						if(!(propertyValue is Guid) || (Guid)propertyValue != sourceContact.ContactId)
							continue;

						AddEntitySet(targetContact, item, property, table);
					}
				}
			}

		}

		protected virtual void AddEntitySet(Contact targetContact, BusinessObjectBase item, PropertyInfo columnInfo, BusinessObjectMetaData table)
		{
			columnInfo.SetValue(item, targetContact.ContactId, null);
			// Flags just this column as modified in the model's change tracking for the row.
			_dataModel.Entry(item).Property(columnInfo.Name).IsModified = true;
		}

		/// <summary>
		/// By default every candidate column is kept.
		/// </summary>
		protected virtual List<MemberMetaData> FilterColumns(string tableName, List<MemberMetaData> contactColumns)
		{
			return contactColumns;
		}

		/// <summary>
		/// Contact, UserPermission, Authentication and all views are never rewritten.
		/// </summary>
		protected virtual bool IsExcludeTable(BusinessObjectMetaData table)
		{
			if (table.TableName == "Contact" || table.TableName == "UserPermission" || table.TableName == "Authentication"
			    || table.IsView)
				return true;
			return false;
		}

		private List<BusinessObjectBase> FindBusinessObjects(Type tableType, MemberMetaData primaryKeyColumn, List<MemberMetaData> columns, Guid filter)
		{
			// Builds an OR of equality tests, one per column. For columns A and B this gives A =
			// id OR B = id.
			CriteriaOperator criteria = null;
			foreach (MemberMetaData column in columns)
			{
				if(ReferenceEquals(criteria, null))
					criteria = new BinaryOperator(new OperandProperty(column.ColumnName), new ConstantValue(filter), BinaryOperatorType.Equal);
				else
					criteria |= new BinaryOperator(new OperandProperty(column.ColumnName), new ConstantValue(filter), BinaryOperatorType.Equal);
			}

			IQueryable empQueryable = _dataModel.GetQueryable(tableType).AppendWhere(new CriteriaToExpressionConverter(), criteria);
			List<OperandProperty> operands = columns.Select(c => new OperandProperty(c.ColumnName)).ToList();
			// The primary key sits at index 0, so value[i + 1] lines up with columns[i] below.
			operands.Insert(0, new OperandProperty(primaryKeyColumn.ColumnName));
			IEnumerable<object[]> values = empQueryable.DoSelectSeveral(new CriteriaToExpressionConverter(), operands.ToArray());

			List<BusinessObjectBase> items = new List<BusinessObjectBase>();
			foreach (object[] value in values)
			{
				BusinessObjectBase item = (BusinessObjectBase)Activator.CreateInstance(tableType);

				item.SetPrimaryKeyValue((Guid) value[0]);

				item.Attach(_dataModel, BusinessObjectState.Unchanged);
				// If AnyByType reports a match, the instance from FindByType replaces the new
				// stub. Otherwise the stub is attached with AttachByType.
				if(GenericBusinessObjectUtils.AnyByType(item, _dataModel))
					item = GenericBusinessObjectUtils.FindByType(item, _dataModel);
				else
					GenericBusinessObjectUtils.AttachByType(item, _dataModel);

				item.IsRefreshing = true;

				for (int i = 0; i < columns.Count; i++)
				{
					// Only the projected contact columns are filled; other properties of a fresh
					// stub keep their defaults.
					columns[i].Property.SetValue(item, value[i + 1]);
				}

				items.Add(item);
			}

			return items;
		}

		#endregion
	}
}
