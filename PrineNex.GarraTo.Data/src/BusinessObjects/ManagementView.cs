/*
 * Holds one division's figures: its identifier and name, SollResult and IstResult decimals, an
 * employee count, its groups and a free tag. Each field carries its public name through PromptName
 * and PropertyName, and each property names its backing field through FieldName, so the two can be
 * matched by name. Only DivisionId takes part in change tracking; the other setters just store the
 * value.
 */
using System;
using System.Data.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable()]
	public class ManagementView : BusinessObjectBase
	{
		#region Structs

		public const string DIVISIONID_PROPERTYNAME = "DivisionId";
		[PromptName(DIVISIONID_PROPERTYNAME), PropertyName(DIVISIONID_PROPERTYNAME)]
		private System.Guid _divisionId;

		public const string DIVISIONNAME_PROPERTYNAME = "DivisionName";
		[PromptName(DIVISIONNAME_PROPERTYNAME), PropertyName(DIVISIONNAME_PROPERTYNAME)]
		private string _divisionName;

		public const string SOLLRESULT_PROPERTYNAME = "SollResult";
		[PromptName(SOLLRESULT_PROPERTYNAME), PropertyName(SOLLRESULT_PROPERTYNAME)]
		private decimal _sollResult;

		public const string ISTRESULT_PROPERTYNAME = "IstResult";
		[PromptName(ISTRESULT_PROPERTYNAME), PropertyName(ISTRESULT_PROPERTYNAME)]
		private decimal _istResult;

		/// <summary>
		/// The constant's value is "EmployeesCount", so the attributes carry the property's name,
		/// not the constant's own name.
		/// </summary>
		public const string WORKERCOUNT_PROPERTYNAME = "EmployeesCount";
		[PromptName(WORKERCOUNT_PROPERTYNAME), PropertyName(WORKERCOUNT_PROPERTYNAME)]
		private int _employeesCount;

		public const string GROUPS_PROPERTYNAME = "Groups";
		[PromptName(GROUPS_PROPERTYNAME), PropertyName(GROUPS_PROPERTYNAME)]
		BusinessObjectList<Group> _groups;

		public const string TAG_PROPERTYNAME = "Tag";
		[PromptName(TAG_PROPERTYNAME), PropertyName(TAG_PROPERTYNAME)]
		private string _tag;
		#endregion   Structs

		#region Properties
		#region DivisionId
		[PromptName(DIVISIONID_PROPERTYNAME), FieldName("_divisionId")]
		public virtual System.Guid DivisionId
		{
			get { return _divisionId; }
			set
			{
				// Boxed before assignment so the event can report the previous value; a boxed Guid
				// is never null or DBNull, so the later guard comes down to whether the value
				// differs.
				object oldValue = _divisionId;
				if (_divisionId != value)
				{
					// Only an unchanged object becomes Modified and other states are kept; setting
					// the same Guid changes neither state nor field and raises nothing.
					if (this.IsUnchanged)
					{
						this.ObjectState = BusinessObjectState.Modified;
					}
					_divisionId = value;
				}

				//only invoke if there really was a change
				if ((PropertyValueChanged != null) && (oldValue != null) && (System.DBNull.Value != oldValue) && !oldValue.Equals(value))
				{
					// Raised after the field is updated, so handlers reading DivisionId already
					// see the new value.
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONID_PROPERTYNAME, oldValue, value);
					PropertyValueChanged(this, e);
				}
			}
		}
		#endregion DivisionId

		#region DivisionName
		[PromptName(DIVISIONNAME_PROPERTYNAME), FieldName("_divisionName")]
		public string DivisionName
		{
			get { return _divisionName; }
			// Plain setters like this one neither mark the object Modified nor raise
			// PropertyValueChanged.
			set { _divisionName = value; }
		}
		#endregion DivisionName

		#region SollResult
		[PromptName(SOLLRESULT_PROPERTYNAME), FieldName("_sollResult")]
		public decimal SollResult
		{
			get { return _sollResult; }
			set { _sollResult = value; }
		}
		#endregion SollResult

		#region IstResult
		[PromptName(ISTRESULT_PROPERTYNAME), FieldName("_istResult")]
		public decimal IstResult
		{
			get { return _istResult; }
			set { _istResult = value; }
		}
		#endregion IstResult

		#region EmployeesCount
		[PromptName(WORKERCOUNT_PROPERTYNAME), FieldName("_employeesCount")]
		public int EmployeesCount
		{
			get { return _employeesCount; }
			set { _employeesCount = value; }
		}
		#endregion EmployeesCount

		#region Groups
		[PromptName(GROUPS_PROPERTYNAME), FieldName("_groups")]
		public BusinessObjectList<Data.BusinessObjects.Group> Groups
		{
			get { return _groups; }
			// The list is stored by reference, and null is accepted as is.
			set { _groups = value; }
		}
		#endregion Groups

		#region Tag
		[PromptName(TAG_PROPERTYNAME), FieldName("_tag")]
		public string Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
		#endregion Tag
		#endregion Properties

		#region Delegates
		public delegate void PropertyValueChangedEventHandler(object sender, BusinessObjectPropertyValueChangedEventArgs e);
		#endregion  Delegates

		#region Events
		/// <summary>
		/// Only the DivisionId setter raises this, passing the property name, the old value and the
		/// new value.
		/// </summary>
		public event PropertyValueChangedEventHandler PropertyValueChanged;
		#endregion  Events
	}
}
