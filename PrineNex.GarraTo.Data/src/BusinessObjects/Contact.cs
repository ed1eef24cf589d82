using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Principal;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Resources;
using PrineNex.Common.Security;
using PrineNex.Common.Threading;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Licensing;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Security;
using PrineNex.GarraTo.Data.Web.Clients.Azure;
using PrineNex.GarraTo.Data.Web.Models;
using PrineNex.GarraTo.Data.Web.Models.Azure;
using System.Data.Entity.Infrastructure;
using System.Reflection;
using PrineNex.Common.Telemetry;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using System.Net.Sockets;
using System.Data.Entity;
using PrineNex.Common.Web.Azure;
using System.Web;
using SchedulingResource = PrineNex.GarraTo.Data.Gantt.SchedulingResource;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(Contact), true)]
	[MemberVisibility( Section.Mandatory, new string[]{"Image", "Type"})]
	[UniqueIndexInfo("Sid")]
	[IndexInfo1("ContactId", new string[] {"DisplayName"})]
	[IndexInfo2("ContactId", new string[] { "Name", "Address", "FirstName", "LastName", "DisplayName" })]
	public class Contact : BusinessObjectBase, IOutlookContact, IComparable<Contact>, IResource, IRecipient, ILicenseUser
	{
		#region PrineNex Business object code
		#region Constructors
		/// <summary>
		/// Create new Contact object
		/// </summary>
		public Contact() : base()
		{
			// Every new contact starts with a random primary key. The serialization constructor
			// instead marks the object as already saved.
			_contactId = Guid.NewGuid();
		}

		/// <summary>
		/// Creates new Contact object containted in the specified collection
		/// </summary>
		/// <param name="parent">parent collection</param>
		public Contact(BusinessObject parent) : this()
		{
			SetParentBusinessObject(parent);
		}

		/// <summary>
		/// Serialization constructor creates a Contact based on serialized information
		/// </summary>
		/// <param name="info">serialization info</param>
		/// <param name="context">serialization context</param>
		public Contact(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
			ObjectState = BusinessObjectState.Saved;
		}

		public static BusinessObjectDataLoader<Contact> GetLoader()
		{
			return new GarraToPMModel().GetLoader<Contact>();
		}
		#endregion

		#region Fields
		/// <summary>
		/// PropertyName of property 'ContactId' representing entity field in database [Contact]
		/// </summary>
		public const string CONTACTID_PROPERTYNAME = "ContactId";
		/// <summary>
		/// Internal field representing entity field [Contact].[ContactId]
		/// </summary>
		[PropertyName(CONTACTID_PROPERTYNAME)]
		[ColumnInfo(isPrimaryKey: true)]
		private Guid _contactId;
		/// <summary>
		/// PropertyName of property 'Name' representing entity field in database [Contact]
		/// </summary>
		public const string NAME_PROPERTYNAME = "Name";
		/// <summary>
		/// Internal field representing entity field [Contact].[Name]
		/// </summary>
		[PropertyName(NAME_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _name;
		/// <summary>
		/// PropertyName of property 'EntryId' representing entity field in database [Contact]
		/// </summary>
		public const string ENTRYID_PROPERTYNAME = "EntryId";
		/// <summary>
		/// Internal field representing entity field [Contact].[EntryId]
		/// </summary>
		[PropertyName(ENTRYID_PROPERTYNAME)]
		[ColumnInfo(allowNull: false)]
		private String _entryId;
		/// <summary>
		/// PropertyName of property 'Address' representing entity field in database [Contact]
		/// </summary>
		public const string ADDRESS_PROPERTYNAME = "Address";
		/// <summary>
		/// Internal field representing entity field [Contact].[Address]
		/// </summary>
		[PropertyName(ADDRESS_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _address;
		/// <summary>
		/// PropertyName of property 'Sid' representing entity field in database [Contact]
		/// </summary>
		public const string SID_PROPERTYNAME = "Sid";
		/// <summary>
		/// Internal field representing entity field [Contact].[Sid]
		/// </summary>
		[PropertyName(SID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _sid;
		/// <summary>
		/// PropertyName of property 'Type' representing entity field in database [Contact]
		/// </summary>
		public const string TYPE_PROPERTYNAME = "Type";
		/// <summary>
		/// Internal field representing entity field [Contact].[Type]
		/// </summary>
		[PropertyName(TYPE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _type;
		/// <summary>
		/// PropertyName of property 'Title' representing entity field in database [Contact]
		/// </summary>
		public const string TITLE_PROPERTYNAME = "Title";
		/// <summary>
		/// Internal field representing entity field [Contact].[Title]
		/// </summary>
		[PropertyName(TITLE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _title;
		/// <summary>
		/// PropertyName of property 'FirstName' representing entity field in database [Contact]
		/// </summary>
		public const string FIRSTNAME_PROPERTYNAME = "FirstName";
		/// <summary>
		/// Internal field representing entity field [Contact].[FirstName]
		/// </summary>
		[PropertyName(FIRSTNAME_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _firstName;
		/// <summary>
		/// PropertyName of property 'LastName' representing entity field in database [Contact]
		/// </summary>
		public const string LASTNAME_PROPERTYNAME = "LastName";
		/// <summary>
		/// Internal field representing entity field [Contact].[LastName]
		/// </summary>
		[PropertyName(LASTNAME_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _lastName;
		/// <summary>
		/// PropertyName of property 'CompanyName' representing entity field in database [Contact]
		/// </summary>
		public const string COMPANYNAME_PROPERTYNAME = "CompanyName";
		/// <summary>
		/// Internal field representing entity field [Contact].[CompanyName]
		/// </summary>
		[PropertyName(COMPANYNAME_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _companyName;
		/// <summary>
		/// PropertyName of property 'Street' representing entity field in database [Contact]
		/// </summary>
		public const string STREET_PROPERTYNAME = "Street";
		/// <summary>
		/// Internal field representing entity field [Contact].[Street]
		/// </summary>
		[PropertyName(STREET_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _street;
		/// <summary>
		/// PropertyName of property 'Zip' representing entity field in database [Contact]
		/// </summary>
		public const string ZIP_PROPERTYNAME = "Zip";
		/// <summary>
		/// Internal field representing entity field [Contact].[Zip]
		/// </summary>
		[PropertyName(ZIP_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _zip;
		/// <summary>
		/// PropertyName of property 'Location' representing entity field in database [Contact]
		/// </summary>
		public const string LOCATION_PROPERTYNAME = "Location";
		/// <summary>
		/// Internal field representing entity field [Contact].[Location]
		/// </summary>
		[PropertyName(LOCATION_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _location;
		/// <summary>
		/// PropertyName of property 'Country' representing entity field in database [Contact]
		/// </summary>
		public const string COUNTRY_PROPERTYNAME = "Country";
		/// <summary>
		/// Internal field representing entity field [Contact].[Country]
		/// </summary>
		[PropertyName(COUNTRY_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _country;
		/// <summary>
		/// PropertyName of property 'DisplayName' representing entity field in database [Contact]
		/// </summary>
		public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
		/// <summary>
		/// Internal field representing entity field [Contact].[DisplayName]
		/// </summary>
		[PropertyName(DISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _displayName;
		/// <summary>
		/// PropertyName of property 'Supervisor' representing entity field in database [Contact]
		/// </summary>
		public const string SUPERVISOR_PROPERTYNAME = "Supervisor";
		/// <summary>
		/// Internal field representing entity field [Contact].[Supervisor]
		/// </summary>
		[PropertyName(SUPERVISOR_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _supervisor;
		/// <summary>
		/// PropertyName of property 'Position' representing entity field in database [Contact]
		/// </summary>
		public const string POSITION_PROPERTYNAME = "Position";
		/// <summary>
		/// Internal field representing entity field [Contact].[Position]
		/// </summary>
		[PropertyName(POSITION_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _position;
		/// <summary>
		/// PropertyName of property 'Website' representing entity field in database [Contact]
		/// </summary>
		public const string WEBSITE_PROPERTYNAME = "Website";
		/// <summary>
		/// Internal field representing entity field [Contact].[Website]
		/// </summary>
		[PropertyName(WEBSITE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _website;
		/// <summary>
		/// PropertyName of property 'Initials' representing entity field in database [Contact]
		/// </summary>
		public const string INITIALS_PROPERTYNAME = "Initials";
		/// <summary>
		/// Internal field representing entity field [Contact].[Initials]
		/// </summary>
		[PropertyName(INITIALS_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _initials;
		/// <summary>
		/// PropertyName of property 'Department' representing entity field in database [Contact]
		/// </summary>
		public const string DEPARTMENT_PROPERTYNAME = "Department";
		/// <summary>
		/// Internal field representing entity field [Contact].[Department]
		/// </summary>
		[PropertyName(DEPARTMENT_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _department;
		/// <summary>
		/// PropertyName of property 'Assistenz' representing entity field in database [Contact]
		/// </summary>
		public const string ASSISTENZ_PROPERTYNAME = "Assistenz";
		/// <summary>
		/// Internal field representing entity field [Contact].[Assistenz]
		/// </summary>
		[PropertyName(ASSISTENZ_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _assistenz;
		/// <summary>
		/// PropertyName of property 'Phone' representing entity field in database [Contact]
		/// </summary>
		public const string PHONE_PROPERTYNAME = "Phone";
		/// <summary>
		/// Internal field representing entity field [Contact].[Phone]
		/// </summary>
		[PropertyName(PHONE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _phone;
		/// <summary>
		/// PropertyName of property 'Phone2' representing entity field in database [Contact]
		/// </summary>
		public const string PHONE2_PROPERTYNAME = "Phone2";
		/// <summary>
		/// Internal field representing entity field [Contact].[Phone2]
		/// </summary>
		[PropertyName(PHONE2_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _phone2;
		/// <summary>
		/// PropertyName of property 'Fax' representing entity field in database [Contact]
		/// </summary>
		public const string FAX_PROPERTYNAME = "Fax";
		/// <summary>
		/// Internal field representing entity field [Contact].[Fax]
		/// </summary>
		[PropertyName(FAX_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _fax;
		/// <summary>
		/// PropertyName of property 'Mobile' representing entity field in database [Contact]
		/// </summary>
		public const string MOBILE_PROPERTYNAME = "Mobile";
		/// <summary>
		/// Internal field representing entity field [Contact].[Mobile]
		/// </summary>
		[PropertyName(MOBILE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _mobile;
		/// <summary>
		/// PropertyName of property 'Pager' representing entity field in database [Contact]
		/// </summary>
		public const string PAGER_PROPERTYNAME = "Pager";
		/// <summary>
		/// Internal field representing entity field [Contact].[Pager]
		/// </summary>
		[PropertyName(PAGER_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _pager;
		/// <summary>
		/// PropertyName of property 'Email' representing entity field in database [Contact]
		/// </summary>
		public const string EMAIL_PROPERTYNAME = "Email";
		/// <summary>
		/// Internal field representing entity field [Contact].[Email]
		/// </summary>
		[PropertyName(EMAIL_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _email;
		/// <summary>
		/// PropertyName of property 'Birthday' representing entity field in database [Contact]
		/// </summary>
		public const string BIRTHDAY_PROPERTYNAME = "Birthday";
		/// <summary>
		/// Internal field representing entity field [Contact].[Birthday]
		/// </summary>
		[PropertyName(BIRTHDAY_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private DateTime? _birthday;
		/// <summary>
		/// PropertyName of property 'AddressBookId' representing entity field in database [Contact]
		/// </summary>
		public const string ADDRESSBOOKID_PROPERTYNAME = "AddressBookId";
		/// <summary>
		/// Internal field representing entity field [Contact].[AddressBookId]
		/// </summary>
		[PropertyName(ADDRESSBOOKID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private Guid? _addressBookId;
		/// <summary>
		/// PropertyName of property 'CreatedByContactId' representing entity field in database [Contact]
		/// </summary>
		public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
		/// <summary>
		/// Internal field representing entity field [Contact].[CreatedByContactId]
		/// </summary>
		[PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private Guid? _createdByContactId;
		/// <summary>
		/// PropertyName of property 'ChangedByContactId' representing entity field in database [Contact]
		/// </summary>
		public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
		/// <summary>
		/// Internal field representing entity field [Contact].[ChangedByContactId]
		/// </summary>
		[PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private Guid? _changedByContactId;
		/// <summary>
		/// PropertyName of property 'CreatedDate' representing entity field in database [Contact]
		/// </summary>
		public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
		/// <summary>
		/// Internal field representing entity field [Contact].[CreatedDate]
		/// </summary>
		[PropertyName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private DateTime? _createdDate;
		/// <summary>
		/// PropertyName of property 'ChangedDate' representing entity field in database [Contact]
		/// </summary>
		public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
		/// <summary>
		/// Internal field representing entity field [Contact].[ChangedDate]
		/// </summary>
		[PropertyName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private DateTime? _changedDate;
		/// <summary>
		/// PropertyName of property 'LockedBySid' representing entity field in database [Contact]
		/// </summary>
		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
		/// <summary>
		/// Internal field representing entity field [Contact].[LockedBySid]
		/// </summary>
		[PropertyName(LOCKEDBYSID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _lockedBySid;
		/// <summary>
		/// PropertyName of property 'Image' representing entity field in database [Contact]
		/// </summary>
		public const string IMAGE_PROPERTYNAME = "Image";
		/// <summary>
		/// Internal field representing entity field [Contact].[Image]
		/// </summary>
		[PropertyName(IMAGE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private byte[] _image;
		/// <summary>
		/// PropertyName of property 'OriginalSid' representing entity field in database [Contact]
		/// </summary>
		public const string ORIGINALSID_PROPERTYNAME = "OriginalSid";
		/// <summary>
		/// Internal field representing entity field [Contact].[OriginalSid]
		/// </summary>
		[PropertyName(ORIGINALSID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _originalSid;
		/// <summary>
		/// PropertyName of property 'ImageId' representing entity field in database [Contact]
		/// </summary>
		public const string IMAGEID_PROPERTYNAME = "ImageId";
		/// <summary>
		/// Internal field representing entity field [Contact].[ImageId]
		/// </summary>
		[PropertyName(IMAGEID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private Guid? _imageId;
		/// <summary>
		/// PropertyName of property 'DescriptionId' representing entity field in database [Contact]
		/// </summary>
		public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";
		/// <summary>
		/// Internal field representing entity field [Contact].[DescriptionId]
		/// </summary>
		[PropertyName(DESCRIPTIONID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private Guid? _descriptionId;
		/// <summary>
		/// PropertyName of property 'NotifiedDateTime' representing entity field in database [Contact]
		/// </summary>
		public const string NOTIFIEDDATETIME_PROPERTYNAME = "NotifiedDateTime";
		/// <summary>
		/// Internal field representing entity field [Contact].[NotifiedDateTime]
		/// </summary>
		[PropertyName(NOTIFIEDDATETIME_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private DateTime? _notifiedDateTime;
		/// <summary>
		/// PropertyName of property 'NotifyFrequency' representing entity field in database [Contact]
		/// </summary>
		public const string NOTIFYFREQUENCY_PROPERTYNAME = "NotifyFrequency";
		/// <summary>
		/// Internal field representing entity field [Contact].[NotifyFrequency]
		/// </summary>
		[PropertyName(NOTIFYFREQUENCY_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private Int32? _notifyFrequency;
		/// <summary>
		/// PropertyName of property 'SessionId' representing entity field in database [Contact]
		/// </summary>
		public const string SESSIONID_PROPERTYNAME = "SessionId";
		/// <summary>
		/// Internal field representing entity field [Contact].[SessionId]
		/// </summary>
		[PropertyName(SESSIONID_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private Guid? _sessionId;
		/// <summary>
		/// PropertyName of property 'State' representing entity field in database [Contact]
		/// </summary>
		public const string STATE_PROPERTYNAME = "State";
		/// <summary>
		/// Internal field representing entity field [Contact].[State]
		/// </summary>
		[PropertyName(STATE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _state;
		/// <summary>
		/// PropertyName of property 'UILanguage' representing entity field in database [Contact]
		/// </summary>
		public const string UILANGUAGE_PROPERTYNAME = "UILanguage";
		/// <summary>
		/// Internal field representing entity field [Contact].[UILanguage]
		/// </summary>
		[PropertyName(UILANGUAGE_PROPERTYNAME)]
		[ColumnInfo(allowNull: true)]
		private String _uILanguage;
		/// <summary>
		/// PropertyName of navigational property 'ProjectContactRelation'
		/// </summary>
		public const string PROJECTCONTACTRELATION_PROPERTYNAME = "ProjectContactRelation";
		/// <summary>
		/// Internal field that holds child objects of type ProjectContactRelation
		/// </summary>
		[PropertyName(PROJECTCONTACTRELATION_PROPERTYNAME)]
		private BusinessObjectList<ProjectContactRelation> _projectContactRelation;
		#endregion

		#region Properties
		#region Primary key
		/// <summary>
		/// Gets or sets the value of field ContactId that forms the primary key of this class<para/>
		/// Label of field: ContactId<para/>
		/// Maximal field length: any<para/>
		/// Field type: Guid
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_contactId")]
		[PromptName("ContactId", null, false)]
		[ColumnInfo(isPrimaryKey: true)]
		public virtual Guid ContactId
		{
			get
			{
				return _contactId;
			}
			private set
			{
				Guid oldValue = _contactId;
				// Change events are raised only while the object is attached and the value
				// actually differs. A cancelled change leaves the field untouched.
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_contactId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}
		#endregion

		#region Other properties
		/// <summary>
		/// Gets or sets the value of field Name in the database<para/>
		/// Label of field: Name<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_name")]
		[PromptName("Name", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Name
		{
			get
			{
				return _name;
			}
			set
			{
				String oldValue = _name;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_name = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field EntryId in the database<para/>
		/// Label of field: EntryId<para/>
		/// Maximal field length: 1000<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_entryId")]
		[PromptName("EntryId", null, false)]
		[ColumnInfo(allowNull: false, length: 1000)]
		public virtual String EntryId
		{
			get
			{
				return _entryId;
			}
			set
			{
				String oldValue = _entryId;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ENTRYID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_entryId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ENTRYID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Address in the database<para/>
		/// Label of field: Address<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_address")]
		[PromptName("Address", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Address
		{
			get
			{
				return _address;
			}
			set
			{
				String oldValue = _address;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ADDRESS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_address = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ADDRESS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Sid in the database<para/>
		/// Label of field: Sid<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_sid")]
		[PromptName("Sid", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Sid
		{
			get
			{
				return _sid;
			}
			set
			{
				String oldValue = _sid;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(SID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_sid = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(SID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Type in the database<para/>
		/// Label of field: Type<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_type")]
		[PromptName("Type", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Type
		{
			get
			{
				return _type;
			}
			set
			{
				String oldValue = _type;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(TYPE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_type = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(TYPE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Title in the database<para/>
		/// Label of field: Title<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_title")]
		[PromptName("Title", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Title
		{
			get
			{
				return _title;
			}
			set
			{
				String oldValue = _title;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(TITLE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_title = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(TITLE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field FirstName in the database<para/>
		/// Label of field: FirstName<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_firstName")]
		[PromptName("FirstName", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String FirstName
		{
			get
			{
				return _firstName;
			}
			set
			{
				String oldValue = _firstName;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(FIRSTNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_firstName = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(FIRSTNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field LastName in the database<para/>
		/// Label of field: LastName<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_lastName")]
		[PromptName("LastName", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String LastName
		{
			get
			{
				return _lastName;
			}
			set
			{
				String oldValue = _lastName;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(LASTNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_lastName = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(LASTNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field CompanyName in the database<para/>
		/// Label of field: CompanyName<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_companyName")]
		[PromptName("CompanyName", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String CompanyName
		{
			get
			{
				return _companyName;
			}
			set
			{
				String oldValue = _companyName;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(COMPANYNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_companyName = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(COMPANYNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Street in the database<para/>
		/// Label of field: Street<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_street")]
		[PromptName("Street", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Street
		{
			get
			{
				return _street;
			}
			set
			{
				String oldValue = _street;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(STREET_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_street = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(STREET_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Zip in the database<para/>
		/// Label of field: Zip<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_zip")]
		[PromptName("Zip", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Zip
		{
			get
			{
				return _zip;
			}
			set
			{
				String oldValue = _zip;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ZIP_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_zip = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ZIP_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Location in the database<para/>
		/// Label of field: Location<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_location")]
		[PromptName("Location", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Location
		{
			get
			{
				return _location;
			}
			set
			{
				String oldValue = _location;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(LOCATION_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_location = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(LOCATION_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Country in the database<para/>
		/// Label of field: Country<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_country")]
		[PromptName("Country", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Country
		{
			get
			{
				return _country;
			}
			set
			{
				String oldValue = _country;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(COUNTRY_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_country = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(COUNTRY_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field DisplayName in the database<para/>
		/// Label of field: DisplayName<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_displayName")]
		[PromptName("DisplayName", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				String oldValue = _displayName;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_displayName = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Supervisor in the database<para/>
		/// Label of field: Supervisor<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_supervisor")]
		[PromptName("Supervisor", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Supervisor
		{
			get
			{
				return _supervisor;
			}
			set
			{
				String oldValue = _supervisor;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(SUPERVISOR_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_supervisor = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(SUPERVISOR_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Position in the database<para/>
		/// Label of field: Position<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_position")]
		[PromptName("Position", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Position
		{
			get
			{
				return _position;
			}
			set
			{
				String oldValue = _position;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(POSITION_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_position = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(POSITION_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Website in the database<para/>
		/// Label of field: Website<para/>
		/// Maximal field length: 1000<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_website")]
		[PromptName("Website", null, false)]
		[ColumnInfo(allowNull: true, length: 1000)]
		public virtual String Website
		{
			get
			{
				return _website;
			}
			set
			{
				String oldValue = _website;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(WEBSITE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_website = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(WEBSITE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Initials in the database<para/>
		/// Label of field: Initials<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_initials")]
		[PromptName("Initials", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Initials
		{
			get
			{
				return _initials;
			}
			set
			{
				String oldValue = _initials;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(INITIALS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_initials = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(INITIALS_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Department in the database<para/>
		/// Label of field: Department<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_department")]
		[PromptName("Department", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Department
		{
			get
			{
				return _department;
			}
			set
			{
				String oldValue = _department;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DEPARTMENT_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_department = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DEPARTMENT_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Assistenz in the database<para/>
		/// Label of field: Assistenz<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_assistenz")]
		[PromptName("Assistenz", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Assistenz
		{
			get
			{
				return _assistenz;
			}
			set
			{
				String oldValue = _assistenz;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ASSISTENZ_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_assistenz = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ASSISTENZ_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Phone in the database<para/>
		/// Label of field: Phone<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_phone")]
		[PromptName("Phone", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Phone
		{
			get
			{
				return _phone;
			}
			set
			{
				String oldValue = _phone;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PHONE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_phone = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PHONE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Phone2 in the database<para/>
		/// Label of field: Phone2<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_phone2")]
		[PromptName("Phone2", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Phone2
		{
			get
			{
				return _phone2;
			}
			set
			{
				String oldValue = _phone2;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PHONE2_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_phone2 = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PHONE2_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Fax in the database<para/>
		/// Label of field: Fax<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_fax")]
		[PromptName("Fax", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Fax
		{
			get
			{
				return _fax;
			}
			set
			{
				String oldValue = _fax;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(FAX_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_fax = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(FAX_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Mobile in the database<para/>
		/// Label of field: Mobile<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_mobile")]
		[PromptName("Mobile", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Mobile
		{
			get
			{
				return _mobile;
			}
			set
			{
				String oldValue = _mobile;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(MOBILE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_mobile = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(MOBILE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Pager in the database<para/>
		/// Label of field: Pager<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_pager")]
		[PromptName("Pager", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Pager
		{
			get
			{
				return _pager;
			}
			set
			{
				String oldValue = _pager;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PAGER_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_pager = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PAGER_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Email in the database<para/>
		/// Label of field: Email<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_email")]
		[PromptName("Email", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String Email
		{
			get
			{
				return _email;
			}
			set
			{
				String oldValue = _email;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(EMAIL_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_email = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(EMAIL_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field Birthday in the database<para/>
		/// Label of field: Birthday<para/>
		/// Maximal field length: any<para/>
		/// Field type: DateTime?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_birthday")]
		[PromptName("Birthday", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual DateTime? Birthday
		{
			get
			{
				return _birthday;
			}
			set
			{
				DateTime? oldValue = _birthday;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(BIRTHDAY_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_birthday = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(BIRTHDAY_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field AddressBookId in the database<para/>
		/// Label of field: AddressBookId<para/>
		/// Maximal field length: any<para/>
		/// Field type: Guid?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_addressBookId")]
		[PromptName("AddressBookId", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual Guid? AddressBookId
		{
			get
			{
				return _addressBookId;
			}
			set
			{
				Guid? oldValue = _addressBookId;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ADDRESSBOOKID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_addressBookId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ADDRESSBOOKID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field CreatedByContactId in the database<para/>
		/// Label of field: CreatedByContactId<para/>
		/// Maximal field length: any<para/>
		/// Field type: Guid?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_createdByContactId")]
		[PromptName("CreatedByContactId", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual Guid? CreatedByContactId
		{
			get
			{
				return _createdByContactId;
			}
			set
			{
				Guid? oldValue = _createdByContactId;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_createdByContactId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field ChangedByContactId in the database<para/>
		/// Label of field: ChangedByContactId<para/>
		/// Maximal field length: any<para/>
		/// Field type: Guid?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_changedByContactId")]
		[PromptName("ChangedByContactId", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual Guid? ChangedByContactId
		{
			get
			{
				return _changedByContactId;
			}
			set
			{
				Guid? oldValue = _changedByContactId;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_changedByContactId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field CreatedDate in the database<para/>
		/// Label of field: CreatedDate<para/>
		/// Maximal field length: any<para/>
		/// Field type: DateTime?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_createdDate")]
		[PromptName("CreatedDate", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual DateTime? CreatedDate
		{
			get
			{
				return _createdDate;
			}
			set
			{
				DateTime? oldValue = _createdDate;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_createdDate = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field ChangedDate in the database<para/>
		/// Label of field: ChangedDate<para/>
		/// Maximal field length: any<para/>
		/// Field type: DateTime?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_changedDate")]
		[PromptName("ChangedDate", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual DateTime? ChangedDate
		{
			get
			{
				return _changedDate;
			}
			set
			{
				DateTime? oldValue = _changedDate;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_changedDate = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field LockedBySid in the database<para/>
		/// Label of field: LockedBySid<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		[FieldName("_lockedBySid")]
		[PromptName("LockedBySid", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public override String LockedBySid
		{
			get
			{
				return _lockedBySid;
			}
			set 
			{
				// Unlike the other setters, this raises no change events.
				_lockedBySid = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of field Image in the database<para/>
		/// Label of field: Image<para/>
		/// Maximal field length: any<para/>
		/// Field type: Byte[]
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_image")]
		[PromptName("Image", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual byte[] Image
		{
			get
			{
				return _image;
			}
			set
			{
				byte[] oldValue = _image;
				if (IsAttached) 
				{
					// Arrays are compared by reference, so assigning an equal copy still raises
					// the change events and produces a new ImageId.
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(IMAGE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_image = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(IMAGE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field OriginalSid in the database<para/>
		/// Label of field: OriginalSid<para/>
		/// Maximal field length: 255<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_originalSid")]
		[PromptName("OriginalSid", null, false)]
		[ColumnInfo(allowNull: true, length: 255)]
		public virtual String OriginalSid
		{
			get
			{
				return _originalSid;
			}
			set
			{
				String oldValue = _originalSid;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ORIGINALSID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_originalSid = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ORIGINALSID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field ImageId in the database<para/>
		/// Label of field: ImageId<para/>
		/// Maximal field length: any<para/>
		/// Field type: Guid?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_imageId")]
		[PromptName("ImageId", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual Guid? ImageId
		{
			get
			{
				return _imageId;
			}
			set
			{
				Guid? oldValue = _imageId;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(IMAGEID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_imageId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(IMAGEID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field DescriptionId in the database<para/>
		/// Label of field: DescriptionId<para/>
		/// Maximal field length: any<para/>
		/// Field type: Guid?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_descriptionId")]
		[PromptName("DescriptionId", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual Guid? DescriptionId
		{
			get
			{
				return _descriptionId;
			}
			set
			{
				Guid? oldValue = _descriptionId;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_descriptionId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field NotifiedDateTime in the database<para/>
		/// Label of field: NotifiedDateTime<para/>
		/// Maximal field length: any<para/>
		/// Field type: DateTime?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_notifiedDateTime")]
		[PromptName("NotifiedDateTime", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual DateTime? NotifiedDateTime
		{
			get
			{
				return _notifiedDateTime;
			}
			set
			{
				DateTime? oldValue = _notifiedDateTime;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(NOTIFIEDDATETIME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_notifiedDateTime = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(NOTIFIEDDATETIME_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field NotifyFrequency in the database<para/>
		/// Label of field: NotifyFrequency<para/>
		/// Maximal field length: any<para/>
		/// Field type: Int32?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_notifyFrequency")]
		[PromptName("NotifyFrequency", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual Int32? NotifyFrequency
		{
			get
			{
				return _notifyFrequency;
			}
			set
			{
				Int32? oldValue = _notifyFrequency;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(NOTIFYFREQUENCY_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_notifyFrequency = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(NOTIFYFREQUENCY_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field SessionId in the database<para/>
		/// Label of field: SessionId<para/>
		/// Maximal field length: any<para/>
		/// Field type: Guid?
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_sessionId")]
		[PromptName("SessionId", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual Guid? SessionId
		{
			get
			{
				return _sessionId;
			}
			set
			{
				Guid? oldValue = _sessionId;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(SESSIONID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_sessionId = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(SESSIONID_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field State in the database<para/>
		/// Label of field: State<para/>
		/// Maximal field length: any<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_state")]
		[PromptName("State", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual String State
		{
			get
			{
				return _state;
			}
			set
			{
				String oldValue = _state;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(STATE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_state = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(STATE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of field UILanguage in the database<para/>
		/// Label of field: UILanguage<para/>
		/// Maximal field length: any<para/>
		/// Field type: String
		/// </summary>
		/// <remarks>
		/// Access to this property raises a PropertyValueBeforeChange - event, at the end of 
		/// the operation the PropertyValueChanged-event is raised. Use the PropertyValueChangeInfo 
		/// parameter to retrieve detailed informtion about the current operation or use PropertyValueChanging to cancel
		/// the operation if this is required.
		/// </remarks>
		[FieldName("_uILanguage")]
		[PromptName("UILanguage", null, false)]
		[ColumnInfo(allowNull: true)]
		public virtual String UILanguage
		{
			get
			{
				return _uILanguage;
			}
			set
			{
				String oldValue = _uILanguage;
				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(UILANGUAGE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanging(args);

						if (args.Cancel)
							return;
					}
				}

				_uILanguage = value;

				if (IsAttached) 
				{
					if (oldValue != value)
					{
						BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(UILANGUAGE_PROPERTYNAME, oldValue, value);
						OnPropertyValueChanged(args);
					}
				}
			}
		}

		/// <summary>
		/// Gets Child relation ProjectContactRelation for column [ProjectContactRelation].[ContactId]<para/>
		/// </summary>
		/// <remarks>
		/// Access to this property does not raise a <see cref="BusinessObject.NavigationPropertyBeforeAccess"/>-event
		/// </remarks>
		[NavigationInfo(PROJECTCONTACTRELATION_PROPERTYNAME)]
		public virtual BusinessObjectList<ProjectContactRelation> ProjectContactRelation
		{
			get
			{
				BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(PROJECTCONTACTRELATION_PROPERTYNAME);
				OnNavigationPropertyBeforeAccess(args);
				// When access is denied, a new empty list is returned that is not cached and has
				// no handlers, so additions to it are lost.
				if (!args.AllowAccess)
					return new BusinessObjectList<ProjectContactRelation>();

				if (_projectContactRelation == null) 
				{
					_projectContactRelation = new BusinessObjectList<ProjectContactRelation>();
					_projectContactRelation.Inserted += new EventHandler<ObserverListInsertEventArgs<ProjectContactRelation>>(ProjectContactRelation_Inserted);
					_projectContactRelation.Removed += new EventHandler<ObserverListRemoveEventArgs<ProjectContactRelation>>(ProjectContactRelation_Removed);
				}

				return _projectContactRelation;
			}
			private set
			{
				_projectContactRelation = value;
			}
		}

		private void ProjectContactRelation_Inserted(object sender, ObserverListInsertEventArgs<ProjectContactRelation> e)
		{
		}

		private void ProjectContactRelation_Removed(object sender, ObserverListRemoveEventArgs<ProjectContactRelation> e)
		{
		}
		#endregion

		#endregion
		#endregion

		#region Custom Code

		public static Contact NewDefault(string email, Guid addressBookId)
		{
			var user = new Contact();
            // The initializer already sets Type to GARRATO and requires a current contact.
            user.InitGarraToContact(addressBookId);
		    user.DisplayName = email;
		    user.Email = email;
		    user.FirstName = "";
		    user.LastName = "";
		    user.Type = "GARRATO";

			return user;
		}


        #region Authentication Code

        public EncryptTypes PasswordEncryptType
        {
            get
            {
                // Passwords are stored encrypted only for non-Windows, non-Exchange users on a
                // database other than SQL Server Compact 4.0. In every other case a hash is used.
                if (this.Type != "WINDOWS" && this.Type != "EX" && GarraToPMModelConnection.Current.DbType != DBMSType.SQLServerCompact40)
                {
                    return EncryptTypes.Encrypt;
                }

                return EncryptTypes.Hash;
            }
        }


		/// <summary>
		/// Authenticates the user using the provided credentials, and tries to get a domain based user
		/// </summary>
		/// <param name="nameOrUserName">user name or email address</param>
		/// <param name="password">user password</param>
        /// <param name="tryDomainAuthentication">same as IQIdentity</param>
        /// <returns></returns>
        public static Contact Authenticate(string nameOrUserName, string password, bool tryDomainAuthentication)
        {
			// The credential is built in hash mode, so the lookup below compares against the
			// hashed password.
			return Authenticate(new SecureCredential(nameOrUserName, password, EncryptTypes.Hash), tryDomainAuthentication);
		}

		/// <summary>
		/// Authenticates the user using the provided credentials, and tries to get a domain based user
		/// </summary>
		/// <param name="credentials">user credential containing name or email and password</param>
        /// <param name="tryDomainAuthentication">same as IQIdentity</param>
        /// <returns></returns>
        public static Contact Authenticate(SecureCredential credentials, bool tryDomainAuthentication)
        {
            GarraToPMModel model = new GarraToPMModel();

            string password = credentials.GetPasswordHash();

            Contact contact = model.Query.List.GetAuthenticatedContact(credentials.UserName, password);

            // Directory authentication is tried only when the local lookup failed and the caller
            // allows it. The identity is resolved to a contact only if it produced a user Sid.
            if (contact == null && tryDomainAuthentication)
            {
                //prüfen ob es sich um einen registrierten Exchange Benutzer oder Windows Domain handelt
                IQOutlookIdentity outlookIdentity = new IQOutlookIdentity(credentials.ToNetworkCredentials());
                if (outlookIdentity.UserSid != null)
                {
                    contact = GetContactByOutlookIdentity(outlookIdentity);
                }
            }

            // The contact is not put in the shared cache in the web application. The inline note
            // gives the reason: session IDs there are not unique in time, and caching could return
            // a different user.
            if (contact != null && AppConfig.Application != AppKeys.Web) //Im Webclient wird fälschlicherweise ein falscher Benutzer angemeldet, da in der SessionID die Zeit nicht eindeutig ist, und ein anderer Benutzer als der bereits angemeldete geholt wird.
				BusinessObjectCache.AddContact(contact);

            return contact;
        }

        #endregion

        #region CurrentContact
        [NonSerialized]
        private static Contact _currentContact;
        [NonSerialized]
        private static IAzureAccount _currentAccount;

        public static event EventHandler<EventArgs> CurrentContactChanged;	//Vererbt durch Objektvaerbindung jedes GarraTo-Contact. Sollte nun global sein.
        protected override bool IsLockable
        {
            get
            {
                // Without a signed-in user nothing can be locked, which matches LockObject
                // skipping the base lock when CurrentContact is null.
                if (CurrentContact == null)
                    return false;

                return base.IsLockable;
            }
        }

        public static IAzureAccount CurrentAccount
        {
            get
            {
                // In the web application the account is loaded per call from the account ID claim,
                // and only when the role environment is available. The static field is used only
                // outside the web, which mirrors the way SetCurrentAccount ignores web calls.
                if (AppConfig.Application == AppKeys.Web)
                {
                    if (RoleEnvironment.IsAvailable)
                    {
                        System.Security.Principal.IPrincipal currentPrinciple = HttpContext.Current != null ? HttpContext.Current.User : null;
                        System.Security.Claims.ClaimsIdentity currentIdentity = currentPrinciple != null ? currentPrinciple.Identity as System.Security.Claims.ClaimsIdentity : null;
                        // Without a claims identity, Guid.Empty is passed to LoadAccount.
                        Guid accountId = currentIdentity != null ? currentIdentity.GetAccountId() : Guid.Empty;

                        IAzureAccount account = AzureAccount.Service.LoadAccount(accountId);

                        return account;
                    }
                    return null;
                }
                else
                {
                    return _currentAccount;
                }
            }
        }

        private static Contact GetFromRequestCache()
        {
            if (HttpContext.Current == null)
            {
                return null;
            }
            return HttpContext.Current.Items[CURRENTCONTACTKEY] as Contact;
        }

        private static void SetRequestCache(Contact contact)
        {
            // This requires a current HttpContext. It is only called after a claims identity was
            // obtained from that context.
            HttpContext.Current.Items[CURRENTCONTACTKEY] = contact;
        }

        public readonly static string CURRENTCONTACTKEY = "currentcontact";

        public static Contact CurrentContact
        {
            get
            {
                // In the web application the current contact is resolved once per HTTP request
                // from the claims identity and stored in HttpContext.Items. Outside the web, a
                // process-wide static is used.
                if (AppConfig.Application == AppKeys.Web)
                {
                    Contact contact = GetFromRequestCache();
                    if (contact != null)
                    {
                        return contact;
                    }

                    System.Security.Principal.IPrincipal currentPrinciple = HttpContext.Current != null ? HttpContext.Current.User : null;
                    System.Security.Claims.ClaimsIdentity currentIdentity = currentPrinciple != null ? currentPrinciple.Identity as System.Security.Claims.ClaimsIdentity : null;
                    if (currentIdentity != null)
                    {
                        contact = currentIdentity.GetContact<Contact>();
                        // A null result is also written to the request cache. Because a null entry
                        // reads back as a miss, later calls repeat the claims lookup.
                        SetRequestCache(contact);
                        return contact;
                    }
                    return null;

                }
                else
                {
                    return _currentContact;
                }
            }
        }

        public static void SetCurrentAccount(IAzureAccount account)
        {
            if (AppConfig.Application != AppKeys.Web)
            {
                _currentAccount = account;
            }
        }

		/// <summary>
		/// <b>ACHTUNG BENUTZE DIE METHODE NICHT WENN DU NICHT GENAU WEIÃŸT WAS DU TUST!</b> 
		/// 
		/// Diese Methode soll immer nur im GarraToDLCResolver verwendet werden
		/// 
		/// Benutze die <code>SetCurrentContact()</code> Methode um den Benutzer zu Ã¤ndern!
		/// </summary>
		/// <param name="contact"></param>
        public static void SetCurrentContact(Contact contact)
        {
            // In the web application this has no effect, because the current contact there comes
            // from the request.
            if (AppConfig.Application != AppKeys.Web)
            {
                // The old value is read through CurrentContact before the field is replaced, so
                // the change comparison sees the previous user.
                Contact oldContact = CurrentContact;
                _currentContact = contact;

                // The event fires only on an actual change. The new contact is the sender, and it
                // may be null.
                if (CurrentContactChanged != null && oldContact != contact)
                    CurrentContactChanged(contact, EventArgs.Empty);
            }
        }
        #endregion

        #endregion

        #region image properties
        public const string DECRYPTEDIMAGE_PROPERTYNAME = "DecryptedImage";
        public const string DECRYPTEDSMALLIMAGE_PROPERTYNAME = "DecryptedSmallImage";

        [NonSerialized]
        private Image _decryptedImage;

        // The result is true only when no image bytes are stored, even though DecryptedImage then
        // returns a default picture.
        public bool IsDefaultImage { get { return Image == null; } }

        [PromptName("DecryptedSmallImage", "Image")]
        public Image DecryptedSmallImage
        {
            get
            {
                // The flag lets list views skip building a new 16x16 bitmap on every read. The
                // small image is not cached and is recreated on each access.
                if (SuppressDecryptedSmallImage) return null;
                if (DecryptedImage != null)
                    return new Bitmap(DecryptedImage, new Size(16, 16));
                return null;
            }
        }

        [PromptName("DecryptedImage", "Image"), MemberVisibility(Section.Placeholder)]
        public Image DecryptedImage
        {
            get
            {
                // The decoded image is cached and not serialized. If no image bytes exist, the
                // shared default contact image is returned, so callers must not dispose the
                // result.
                if (_decryptedImage == null)
                {
                    if (Image != null)
                        _decryptedImage = BinaryUtils.DeserializeImage(Image);
                    else
                        _decryptedImage = BusinessObjectIcons.defaultContactImage;
                }
                return _decryptedImage;
            }
            set
            {
                _decryptedImage = value;
                // Setting the image re-encodes it as PNG into Image. Through the Image setter and
                // OnPropertyValueChanged, this also assigns a new ImageId when the object is
                // attached.
                if (value != null)
                    Image = BinaryUtils.SerializeImage(value, ImageFormat.Png);
                else
                    Image = null;
            }
        }
        #endregion

        #region MigrateContact
        public const string MIGRATECONTACTNAME_PROPERTYNAME = "MigrateContactName";

        [PromptName("MigrateContactName")]
        public string MigrateContactName
        {
            get { return MigrateContact != null ? MigrateContact.DisplayName : String.Empty; }
        }
        public Contact MigrateContact { get; set; }
        #endregion
        public const string DISPLAYADDRESS_PROPERTYNAME = "DisplayAddress";

        [PromptName("DisplayAddress")]
        public string DisplayAddress
        {
            get
            {
                // Empty parts still leave their separators, for example "\r\n " when Street, Zip
                // and Location are all null. The country follows after a blank line only when it
                // is set.
                var result = Street + "\r\n" + Zip + " " + Location;
                if (!string.IsNullOrEmpty(Country))
                    result = result + "\r\n\r\n" + Country;
                return result;
            }
        }

        public int? Language
        {
            get
            {
                if (!string.IsNullOrEmpty(UILanguage))
                {
                    // The result is 1 when UILanguage is "de-DE" or "de" in any letter case, 0 for
                    // any other non-empty value, and null when unset.
                    return new int?(((UILanguage == "de-DE") || (UILanguage.ToLower() == new string("de-DE".Take(2).ToArray()).ToLower())) ? 1 : 0);
                }
                return null;
            }
        }

        #region skills and divisions
        public const string SKILLSTRING_PROPERTYNAME = "SkillString";
        public const string DIVISIONSTRING_PROPERTYNAME = "DivisionString";

        [NonSerialized]
        private BusinessObjectList<Skill> _skills;
        [NonSerialized]
        private BusinessObjectList<Division> _divisions;

        /// <summary>
        /// Returns a list of skills that are granted to a contact
        /// </summary>
        public BusinessObjectList<Skill> Skills
        {
            get
            {
                if (_skills == null)
                {
                    // The lists are built under a lock on the data model so that concurrent first
                    // reads do not build the query against a model in use. The list is created
                    // once and cached afterwards.
                    lock (DataModel)
                    {
                        var sQueryableSkills = DataModel.GetQueryable<Skill>();
                        var sQueryableSkillContactRelations = DataModel.GetQueryable<SkillContactRelation>();
                        sQueryableSkills =
                            from skill in sQueryableSkills
                            join relation in sQueryableSkillContactRelations on skill.SkillId equals relation.SkillId
                            where relation.ContactId == ContactId
                            select skill;
                        _skills = new BusinessObjectList<Skill>(sQueryableSkills, this);
                    }
                    // Adding to or removing from Skills writes or deletes SkillContactRelation
                    // rows. Divisions has no such handlers, so changing that list does not touch
                    // relations.
                    _skills.Removed += _skills_Removed;
                    _skills.Inserted += _skills_Inserted;
                }
                return _skills;
            }
        }

        /// <summary>
        /// Returns a list of all divisions this contact is a team member of
        /// </summary>
        public BusinessObjectList<Division> Divisions
        {
            get
            {
                if (_divisions == null)
                {
                    lock (DataModel)
                    {
                        var sQueryableDivisions = DataModel.GetQueryable<Division>();
                        var sQueryableDivisionContactRelations = DataModel.GetQueryable<DivisionContactRelation>();
                        sQueryableDivisions =
                            from division in sQueryableDivisions
                            join relation in sQueryableDivisionContactRelations on division.DivisionId equals relation.DivisionId
                            where relation.ContactId == ContactId
                            select division;
                        _divisions = new BusinessObjectList<Division>(sQueryableDivisions, this);
                    }
                }
                return _divisions;
            }
        }

        void _skills_Inserted(object sender, ObserverListInsertEventArgs<Skill> e)
        {
            SkillContactRelation newRelation = new SkillContactRelation();
            newRelation.SkillId = e.Item.PrimaryKeyValue;
            newRelation.ContactId = this.ContactId;
            DataModel.Add(newRelation);
        }

        void _skills_Removed(object sender, ObserverListRemoveEventArgs<Skill> e)
        {
            // Every relation row between this contact and the removed skill is deleted, including
            // duplicates.
            BusinessObjectList<SkillContactRelation> objectsToDelete = DataModel.GetLoader<SkillContactRelation>().Where(relation => (relation.SkillId == e.Item.PrimaryKeyValue) && (relation.ContactId == ContactId));
            DataModel.Delete(objectsToDelete);
        }

        /// <summary>
        /// Returns a concatenated string of the name of the member's skills
        /// </summary>
        [MemberVisibility(Section.Placeholder), PromptName("SkillString")]
        public string SkillString
        {
            get
            {
                var orderdList = Skills.OrderBy(s => s.Name);
                return String.Join("; ", orderdList.Select(s => s.Name));
            }
        }

        /// <summary>
        /// Returns a concatenated string of the division name this member has been assigned to
        /// </summary>
        [MemberVisibility(Section.Placeholder), PromptName("DivisionString")]
        public string DivisionString
        {
            get
            {
                var orderdList = Divisions.OrderBy(d => d.DisplayName);
                return String.Join("; ", orderdList.Select(d => d.DisplayName));
            }
        }

        #endregion

        #region Locking code
        /// <summary>
        /// Indicates that this type offers type-specific locking behaviour by overwriting the method <code>this.LockObject()</code>
        /// </summary>
        public bool IsSecureType
        {
            get { return Type == "EX" || Type == "WINDOWS" || Type == "GARRATO"; }
        }       

        #endregion

        #region Custom Properties

        #region OrdinalPosition
        [MemberVisibility(Section.AdditionalAttributes)]
        public virtual int OrdinalPosition
        {
            get
            {
                return _ordinalPosition;
            }
            set
            {
                object oldValue = _ordinalPosition;
                _ordinalPosition = value;
                // The changed event is raised only when the value actually differs. It is raised
                // after the field has been assigned and cannot be cancelled.
                if ((oldValue != null) && (!oldValue.Equals(DBNull.Value)) && (!oldValue.Equals(value)))
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs("OrdinalPosition", oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        private int _ordinalPosition;
        #endregion

        [NonSerialized]
        private Authentication _userAuthentication;
        [MemberVisibility(Section.Mandatory)]   //only needed for legacy, where authentication was no nav. property!
        public Authentication UserAuthentication
        {
            get
            {
                if (_userAuthentication == null && Sid != null)
                {
                    // The authentication record is loaded lazily by Sid and only when a Sid
                    // exists. A null result is not cached, so the query repeats on each read.
                    _userAuthentication = DataModel.GetQueryable<Authentication>().FirstOrDefault(authentication => authentication.UserSid == Sid);
                }
                return _userAuthentication;
            }
            set
            {
                _userAuthentication = value;
                if (_userAuthentication != null)
                {
                    // The assigned record is bound to the current Sid, so Sid must be set before
                    // this property. CreateUser sets Sid first for this reason.
                    _userAuthentication.UserSid = Sid;
                }
            }
        }

		[NonSerialized]
		private UserPermission _userPermission;
        [MemberVisibility(Section.Mandatory)]   //only needed for legacy, where permission as no nav. property!
        public UserPermission UserPermission
        {
            get
            {
                // In maintenance mode a fresh permission object with all permissions enabled is
                // returned on every read and is never cached.
                if (InMaintenanceMode)
                {
                    UserPermission p = new UserPermission();
                    p.EnableAllPermissions();
                    return p;
                }

                if (_userPermission == null)
				{
					// The permission is looked up by Sid in the shared cache once and then kept.
					// Later Sid changes are not reflected until the property is set again.
					_userPermission = BusinessObjectCache.GetUserPermissionBySid(Sid);
				}

                return _userPermission;
            }
            set
            {
                _userPermission = value;
                if (_userPermission != null)
                {
                    // The assigned permission is bound to the current Sid, so Sid must be set
                    // first.
                    _userPermission.UserSid = Sid;
                }
            }

        }

        public string TitleName
        {
            // The title and a trailing space are added only when Title is set. Null first or last
            // names become empty strings, so "Dr." "Ann" null gives "Dr. Ann ".
            get { return (string.IsNullOrEmpty(Title) ? string.Empty : Title + " ") + FirstName + " " + LastName; }
        }

        /// <summary>
        /// Suppresses the decrypted small image when getting the object (performance)
        /// </summary>
        public bool SuppressDecryptedSmallImage { get; set; }

        public bool SuppressDeleteButton { get; set; }
        public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";
        private Image _deleteButtonImage;
        [PromptName("DeleteButtonImage")]
        public virtual Image DeleteButtonImage
        {
            get
            {
                if (_deleteButtonImage == null)
                {
                    _deleteButtonImage = new Bitmap(PrineNex.Common.Resources.IQResourceManager.ImagesResources.GetImage("DELETE")); // must be cloned as ToImage returns a TransparentBitmap which is not a copy as expected
                }
                // The Tag carries the visibility flag (true when the button is shown) and is
                // refreshed on every read.
                if (_deleteButtonImage != null)
                    _deleteButtonImage.Tag = !SuppressDeleteButton;     //will be converted to bool with ImageResourceToImageConverter for XAML
                return _deleteButtonImage;
            }
        }

        public const string USERSIDSTRING_PROPERTYNAME = "UserSidString";

        [PromptName("UserSidString")]
        public string UserSidString
        {
            get { return this.Sid; }
        }
        #region Description Related Properties

        public override Description InnerDescription
        {

            get
            {
                // Only a contact that already exists in storage is looked up by DescriptionId. A
                // new contact, or one whose description is missing, gets a new Description that is
                // added to the model and linked through DescriptionId.
                if (_innerDescription == null)
                {
                    //if the contact is not yet saved we are forced to create a new description object
                    if (!IsCreated)
                    {
                        _innerDescription = DataModel.GetQueryable<Description>().FirstOrDefault(d => d.DescriptionId == DescriptionId);
                    }

                    //no description found for here, so just create a new one
                    if (_innerDescription == null)
                    {
                        _innerDescription = new Description();
                        DescriptionId = _innerDescription.DescriptionId;
                        DataModel.Add(_innerDescription);
                    }
                }
                return _innerDescription;
            }
        }
        [MemberVisibility(Section.Notes)]
        public string NotesHTML
        {
            get
            {
                return InnerDescription.TextHTML;
            }
            set
            {
                InnerDescription.TextHTML = value;
            }
        }

        [MemberVisibility(Section.NotesRTF)]
        public string NotesRTF
        {
            get
            {
                return InnerDescription.TextRTF;
            }
            set
            {
                InnerDescription.TextRTF = value;
            }
        }

        [MemberVisibility(Section.NotesPlain)]
        public string Notes
        {
            get
            {
                return InnerDescription.Text;
            }
            set
            {
                InnerDescription.Text = value;
            }
        }

        #endregion
        #endregion

        #region Logon with token

        public string GetLoginToken(IAzureAccount account)
        {
            // A session ID is created and saved only when none exists. Tokens issued later reuse
            // it, so repeated token requests do not invalidate the running session.
            if (this.SessionId == null)
            {
                //refresh session id only in case if there is no session yet. There is a another mechanism that allows to control the session invalidation.
                //Refreshing the session everytime the user requires a token for different services, leads to user requests issues when the GarraTo session is expired.

                this.SessionId = Guid.NewGuid();
                // SaveChanges runs before the token is built, so the new session ID is persisted
                // before any token carrying it is handed out.
                SaveChanges();
            }

            // The token is "accountId#ticks #sessionId". Note the space before the second '#'; any
            // parser must accept it. The token is then encrypted, Base64-encoded and URL-encoded,
            // in that order.
            string clearToken = account.AccountId.ToString() + "#" + DateTime.UtcNow.Ticks + " #" + this.SessionId;
            string encryptToken = Convert.ToBase64String(IQSecurity.Instance.EncryptToBytes(clearToken));
            string encodedToken = System.Web.HttpUtility.UrlEncode(encryptToken);

            return encodedToken;
        }

        #endregion


        #region Authentication logic

        protected override BusinessObject GetAuthenticatedContact()
        {
            return this;
        }

        #endregion

        #region Contact creation code

        public static Contact CreateUser(string email, string password)
        {
            using (var model = new GarraToPMModel())
            {
                return CreateUser(model, email, password);
            }
        }

        /// <summary>
        /// Ermittelt den Benutzer bei vorhandener Email-Adresse.
        /// Wird der Benutzer nicht gefunden, wird ein Neuer angelegt.
        /// </summary>
        /// <param name="email">Email-Adresse des Benutzers.</param>
        /// <returns>Kontakt-Objekt des neu angelegten bzw. gefundenen Benutzers.</returns>
        public static Contact CreateUser(GarraToPMModel model, string email, string password)
        {
            // An existing user is found through the authentication record's user name, not through
            // the contact's Email.
            var user = model.GetLoader<Contact>().Join<Authentication, string>(a => a.UserSid, c => c.Sid, a => a.UserName == email).FirstOrDefault();

            if (user == null)
            {
                var gal = model.GetLoader<AddressBook>().LoadSingle(AddressBook.GLOBALADDRESSBOOKID);

                user = new Contact();
                user.Email = email;
                user.Name = email;
                user.DisplayName = email;
                // If the global address book is missing, the user is created without an address
                // book.
                user.AddressBookId = gal == null ? (Guid?)null : gal.AddressBookId;
                user.Sid = IQIdentity.GenerateSecurityIdentifier().ToString();
                user.EntryId = Guid.NewGuid().ToString();
                // Sid is assigned before UserAuthentication, because the setter copies Sid into
                // the authentication record.
                user.UserAuthentication = new Authentication(email, password);
                user.Type = "GARRATO";
                user.UpdateImage();

                model.Add(user);
                // The authentication record is added separately. Adding the user alone does not
                // include it.
                model.Add(user.UserAuthentication);

                model.SaveChanges();
            }

            return user;
        }

        public void UpdateImage()
        {
            // No image is created for an empty display name, so the existing Image and ImageId are
            // left unchanged.
            if (!string.IsNullOrEmpty(DisplayName))
            {
                // The generated image is 150x150 and is disposed after it has been encoded as PNG.
                using (Image img = ImageUtils.GetImageFromString(DisplayName, 150, 150))
                {
                    Image = BinaryUtils.SerializeImage(img, ImageFormat.Png);
                    ImageId = Guid.NewGuid();
                }
            }
        }

        #endregion

        #region Copy code

        // CopyDescription dereferences the source as a Contact, so copying from any other type
        // throws.
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook<T>(sourceObject);

            CopyDescription(sourceObject as Contact);
        }

        private void CopyDescription(Contact sourceContact)
        {
            // The source description is copied, added to the model and linked to this contact, so
            // the copy does not share notes with the source. This reads InnerDescription, which
            // may create a description on the source.
            _innerDescription = sourceContact.InnerDescription.Copy();
            DataModel.Add(_innerDescription);
            DescriptionId = _innerDescription.DescriptionId;
        }

        #endregion

        #region State change code

        // On deletion the base handler is not called. Only the deletion log and the relation
        // cleanup run.
        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            if (e.CurrentState == BusinessObjectState.ForDeletion)
            {
                LogContactDelete();
                DeleteBusinessObjectRelations();
            }
            else
            {
                base.OnStateChanged(e);
            }
        }

	    private void LogContactDelete()
	    {
            // An exception object is used only to carry the message and the current stack trace
            // into the log; it is never thrown. Failures of the cloud log write are swallowed so
            // that deletion proceeds.
            Exception ex = new Exception("Contact state changed to deleted " + DisplayName + "\r\n" + Environment.StackTrace);

	        if (RoleEnvironment.IsAvailable)
	        {
	            try
	            {
	                AzureAccount.Service.WriteLog(ex);
	            }
	            catch
	            {
	            }
	        }
	        else
	        {
                EventLogger.WriteEntry(ex);
	        }
	    }

	    /// <summary>
	    /// Löscht alle Verbindungen für das zu löschende Contact Objekt
	    /// </summary>
	    private void DeleteBusinessObjectRelations()
	    {
	        if (DataModel != null)
	        {
	            BusinessObjectList<DivisionContactRelation> divisionRelations = DataModel.GetLoader<DivisionContactRelation>().Where(rel => rel.ContactId == ContactId);
	            BusinessObjectList<TeamContactRelation> teamRelations = DataModel.GetLoader<TeamContactRelation>().Where(rel => rel.ContactId == ContactId);
	            BusinessObjectList<ProjectContactRelation> projectRelations = DataModel.GetLoader<ProjectContactRelation>().Where(projectRel => projectRel.ContactId == this.ContactId);
	            BusinessObjectList<SkillContactRelation> skillRelations = DataModel.GetLoader<SkillContactRelation>().Where(skillRel => skillRel.ContactId == ContactId);

	            // Each list is walked from the end, so deleting an entry while iterating does not
	            // skip items if Delete removes it from the list.
	            for (int iDivisionRelations = divisionRelations.Count - 1; iDivisionRelations >= 0; iDivisionRelations--)
	            {
	                DataModel.Delete(divisionRelations[iDivisionRelations]);
	            }

	            for (int iTeamRelations = teamRelations.Count - 1; iTeamRelations >= 0; iTeamRelations--)
	            {
	                DataModel.Delete(teamRelations[iTeamRelations]);
	            }

	            for (int iProjectRelations = projectRelations.Count - 1; iProjectRelations >= 0; iProjectRelations--)
	            {
	                DataModel.Delete(projectRelations[iProjectRelations]);
	            }

	            for (int iSkillRelations = skillRelations.Count - 1; iSkillRelations >= 0; iSkillRelations--)
	            {
	                DataModel.Delete(skillRelations[iSkillRelations]);
	            }
	        }
	    }
	    
		public bool IsExcludeEmail()
		{
			// The contact is excluded when any cached exclusion matches its email.
			var exclusion = BusinessObjectCache.EmailExclusions.FirstOrDefaultObj(exc => exc.Match(this.Email));
			return (exclusion != null);
        }

        internal void InitSkills()
        {
            // An empty list is installed without relation handlers, so later inserts and removals
            // on it do not change stored relations.
            _skills = new BusinessObjectList<Skill>();
        }
	    #endregion

        public override Image GetMemberIcon(Size size)
        {
            return ImageUtils.ResizeImage(BusinessObjectIcons.User_Purple, size, true);
        }

        public override string ToString()
        {
            // The display name is used, with Email as the fallback only when the display name is
            // null; an empty display name is returned as it is.
            return this.DisplayName ?? this.Email;
        }

        #region Lock override


        protected override void LockObject()
        {
            // Locking is skipped entirely while no current contact is set.
            if (CurrentContact != null)
                base.LockObject();

        }
        #endregion


        #region GetEditorBySid
        public static Contact GetEditorBySid(string sid)
        {
            // The tag suffix is removed before the lookup, but only when it ends the string. An
            // unknown or empty Sid yields an unsaved placeholder contact named with the "UNKNOWN"
            // resource string, never null.
            if (sid != null && sid.EndsWith(IWATAG))
                sid = sid.Replace(IWATAG, String.Empty);

			Contact user = string.IsNullOrEmpty(sid) ? null : BusinessObjectCache.GetContactBySid(sid);
            if (user == null)
            {
                user = new Contact();
                user.DisplayName = IQResourceManager.StringResources.GetString("UNKNOWN");
            }
            return user;
        }
        #endregion
        #region OnSaving
        public override void OnSaving()
        {
            base.OnSaving();

            // On deletion the linked authentication and permission records are deleted as well,
            // and the creation defaults below are skipped.
            if (ObjectState == BusinessObjectState.ForDeletion)
            {
                if (UserAuthentication != null)
                {
                    DataModel.Delete(UserAuthentication);
                }
                if (UserPermission != null)
                {
                    DataModel.Delete(UserPermission);
                }
                return;
            }

            if (IsCreated)
            {
                //bilden die Initialen
                if (Type == "GARRATO" && Image == null)
                {
                    UpdateImage();
                }

                //Berechnet die Notificationthreshold befor das Object gespeichert wird. 1440 Minuten entsprechen 24 Stunden
                if (!NotifyFrequency.HasValue)
                {
                    NotifyFrequency = 1440;
                }
            }
        }
        #endregion
        #region GetContactByOutlookIdentity
        public static Contact GetContactByOutlookIdentity(IQOutlookIdentity identity)
        {

            //first check for exchange user connected with the address sid
            GarraToPMModel model = new GarraToPMModel();
			// Without a user Sid, the lookup is by address, limited to EX and WINDOWS contacts.
			// With a Sid, the lookup is by Sid alone.
			Contact contact = identity.UserSid == null ? model.GetQueryable<Contact>().FirstOrDefault(c => c.Address == identity.Address && (c.Type == "EX" || c.Type == "WINDOWS")) : model.GetQueryable<Contact>().FirstOrDefault(c => c.Sid == identity.UserSid.Value);
            
			if (contact == null)
            {
				// An EX identity without a Sid returns null instead of creating a contact.
				if (identity.UserSid == null && identity.Type == "EX")
                {
                    //possibly a contact profile sid! (eg. on sharepoint calendars)
                    return null;
                }

                //no exchange user found when the sid was populated??? create from this context
                contact = identity.CurrentOutlookContact != null ? GetContactByOutlookContact(identity.CurrentOutlookContact, false, false) : new Contact();
                // This line is reached whenever no contact was found and the early return did not
                // apply. The Sid is taken from the identity only when it has one.
                if (identity.UserSid != null)
                    contact.Sid = identity.UserSid.Value;
				model.Add(contact);
            }

            // Name, DisplayName and Address are always overwritten from the identity, even for a
            // contact that already exists.
            contact.Name = identity.UserName;
            contact.DisplayName = identity.UserName;
            contact.Address = identity.Address;

            if(identity.EntryId != null)
                contact.EntryId = identity.EntryId;

            // A new ImageId is assigned whenever an image exists, so image caches keyed on ImageId
            // refetch after every identity lookup.
            if(contact.Image != null)
                contact.ImageId = Guid.NewGuid();

            if(contact.EntryId == null)
                contact.EntryId = Guid.NewGuid().ToString();

            model.SaveChanges();

            return contact;
        }


        #endregion
        #region GetContactByOutlookContact
        /// <summary>
        /// Reurns a Contact object that represents the outlook contact specified by the outlook contact structure
        /// </summary>
        /// <param name="outlookContact"></param>
        /// <returns></returns>
        public static Contact GetContactByOutlookContact(IOutlookContact outlookContact)
        {
            return GetContactByOutlookContact(outlookContact, true, true);
        }


        public void UpdateWebContact()
        {
            // An EntryId is ensured first so that a contact created from this one does not receive
            // a different generated EntryId. The changes are not saved, because
            // forceDatabaseUpdate is false.
            if(string.IsNullOrEmpty(this.EntryId))
                this.EntryId = Guid.NewGuid().ToString();

            GetContactByOutlookContact(this, true, false);
        }

        /// <summary>
        /// converts a list of IOutlookContact objects to Contact objects
        /// </summary>
        /// <param name="outlookContacts"></param>
        /// <returns></returns>
        public static BusinessObjectList<Contact> GetContactListByOutlookContactList(List<IOutlookContact> outlookContacts, bool forceDatabaseUpdate, bool updateOutlookValues)
        {
            BusinessObjectList<Contact> returnList = new BusinessObjectList<Contact>();

            foreach (IOutlookContact outlookContact in outlookContacts)
            {
                //ignore invalid contacts => get sales update from exchange server!
                if ((!outlookContact.Email.StartsWith(@"DiscoverySearchMailbox")) && outlookContact.Address != null)
                {
                    Contact contact = GetContactByOutlookContact(outlookContact, forceDatabaseUpdate, updateOutlookValues);
                    returnList.Add(contact);
                }
            }
            return returnList;
        }

		/// <summary>
		/// Reurns a Contact object that represents the outlook contact specified by the outlook contact structure
		/// </summary>
		/// <param name="outlookContact">outlook contact</param>
		/// <param name="forceDatabaseUpdate">if true forces to update the database according to the changes. Not needed for single operations</param>
		/// <param name="updateOutlookValues">when true, update the outlook strings from the outlook contact. Needed for display names of outlook addresses.</param>
		/// <returns>instance of type Contact</returns>
		public static Contact GetContactByOutlookContact(IOutlookContact outlookContact, bool forceDatabaseUpdate, bool updateOutlookValues)
        {
            if (outlookContact == null)
                throw new ArgumentNullException("outlookContact");

            try
            {
                using (GarraToPMModel model = new GarraToPMModel())
                {
                    BusinessObjectList<Contact> efcontacts = LoadContacts(outlookContact, model);
                    try
                    {
                        if (efcontacts.Count == 0)
                        {
                            Contact efcontact = new Contact();
                            if (outlookContact is Contact)
                            {
                                //hack: all the stored contacts are not ef contacts => reload the loaded contact from the ef datamodel.
                                efcontact = model.GetLoader<Contact>().LoadSingle(((Contact)outlookContact).ContactId) ?? new Contact();
                            }
                            efcontact.UpdateContact(outlookContact); //wird gebraucht, falls ein Kontakt aus einem EAS Account eine Outlook Kontakt hat(Blackberry)

                            if (efcontact.EntryId == null)
                                efcontact.EntryId = Guid.NewGuid().ToString();
                            model.Add(efcontact);
                            //detach the generated contact object from the data model 
                            efcontact.SetDataModel(null);
                            return efcontact;
                        }
                        else
                        {
                            foreach (Contact efcontact in efcontacts)
                            {
                                // UpdateContact copies every non-null interface property,
                                // including Sid and EntryId. The old values are therefore restored
                                // straight afterwards, and are replaced only when
                                // updateOutlookValues asks for it.
                                string oldSID = efcontact.Sid;
                                string oldEntryID = efcontact.EntryId;
                                efcontact.UpdateContact(outlookContact);
                                efcontact.Sid = oldSID;
                                efcontact.EntryId = oldEntryID;
                                efcontact.SetDataModel(model);
                                if (updateOutlookValues)
                                {
                                    if (outlookContact.EntryId != null)
                                        efcontact.EntryId = outlookContact.EntryId;

                                    if (outlookContact.Sid != null)
                                        efcontact.Sid = outlookContact.Sid;
                                }
                                model.Add(efcontact);
                            }
                            // When several stored contacts match, all of them are updated, but
                            // only the first one is put in the cache and returned.
                            BusinessObjectCache.UpdateContact(efcontacts[0]);
                            return efcontacts[0];
                        }
                    }
                    finally
                    {
                        if (forceDatabaseUpdate)
                        {
                            model.SaveChanges();
                        }
                    }
                }
            }
            catch (DbUpdateException ex)
            {
                // A unique-index violation on Sid is rethrown with the type and Sid of the
                // incoming contact, so a duplicate is identifiable. Any other update failure is
                // rethrown as it is.
                if (ex.Message.ToLower().Contains("ix_0_contact_sid"))
                {
                    throw new DbUpdateException(String.Format("Double User-SID Type: {0}, SID: {1}", outlookContact.Type, outlookContact.Sid), ex);
                }
                else
                    throw ex;
            }
        }

		static BusinessObjectList<Contact> LoadContacts(IOutlookContact outlookContact, IDataModel model)
		{
			BusinessObjectList<Contact> efcontacts = new BusinessObjectList<Contact>();

			// Directory-backed types (EX, WINDOWS, GARRATO) are matched by Sid when one is
			// present, and otherwise by address among contacts that carry a Sid. Other types are
			// matched by address only among contacts without a Sid. An empty address for such a
			// type yields an empty list, which leads the caller to create a new contact.
			if (outlookContact.Type == "EX" || outlookContact.Type == "WINDOWS" || outlookContact.Type == "GARRATO")
			{
				if (outlookContact.Sid != null)
					efcontacts = model.GetLoader<Contact>().Where(contact => (contact.Sid == outlookContact.Sid));
				else
					efcontacts = model.GetLoader<Contact>().Where(contact => ((contact.Address == outlookContact.Address) && (contact.Sid != null)));
			}
			else if (!string.IsNullOrEmpty(outlookContact.Address))
			{
				efcontacts = model.GetLoader<Contact>().Where(contact => ((contact.Address == outlookContact.Address) && (contact.Sid == null)));
			}

			return efcontacts;
		}

		public static BusinessObjectList<Contact> LoadOriginalContacts(OutlookContact outlookContact, IDataModel model)
		{

			BusinessObjectList<Contact> contacts = new BusinessObjectList<Contact>();

			if (outlookContact.Type == "EX" || outlookContact.Type == "WINDOWS" || outlookContact.Type == "GARRATO")
			{
				// Unlike LoadContacts, this matches OriginalSid rather than Sid. Without a Sid it
				// matches by address regardless of whether the stored contact has a Sid.
				if (outlookContact.Sid != null)
					contacts = model.GetLoader<Contact>().Where(contact => (contact.OriginalSid == outlookContact.Sid));
				else
					contacts = model.GetLoader<Contact>().Where(contact => ((contact.Address == outlookContact.Address)));
			}
			else if (!string.IsNullOrEmpty(outlookContact.Address))
			{
				contacts = model.GetLoader<Contact>().Where(contact => ((contact.Address == outlookContact.Address) && (contact.Type == "GARRATO")));
			}

			return contacts;
		}

		public void UpdateContact(IOutlookContact outlookContact)
        {
            //Über reflection wird die Übereinstimmung in den Eigenschaften des Contactes geprüft.
            //Bei einer Übereinstimmung von Eigenschaftsnamen werden die Werte übernommen.
            System.Reflection.PropertyInfo[] interfaceProperties = typeof(IOutlookContact).GetProperties();
            Type type = this.GetType();

            foreach (System.Reflection.PropertyInfo iProp in interfaceProperties)
            {
                System.Reflection.PropertyInfo instanceProp = type.GetProperty(iProp.Name);
                if ((instanceProp != null) && (instanceProp.CanWrite))
                {
                    object value = iProp.GetValue(outlookContact, null);
                    if (value != null)
                    {
                        instanceProp.SetValue(this, value, null);
                    }
                }
            }
            // The cached image is dropped because the copy may have replaced Image. The next
            // DecryptedImage read then rebuilds it from the new bytes.
            _decryptedImage = null;
        }



        #endregion

        #region Initialisation code

        protected override void Init()
        {
            base.Init();
            this.StateChanged += new EventHandler<BusinessObjectStateChangedEventArgs>(Contact_StateChanged);
        }

        public override void OnPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            base.OnPropertyValueChanged(args);

            //Benutzerimagefähig gemacht
            if (args.PropertyName == IMAGE_PROPERTYNAME)
            {
                ImageId = Guid.NewGuid();
                return;
            }
            if (args.PropertyName == EMAIL_PROPERTYNAME)
            {
                // An email change triggers an asynchronous update of the global logon catalog. It
                // is queued, not awaited.
                this.UpdateGlobalLogonCatalog();
            }
        }

        private void UpdateGlobalLogonCatalog()
        {
            // A local client against an Azure data source calls the account service client. Inside
            // the cloud role the update goes to the account service with the current account's ID,
            // which is captured before queuing so the background call does not depend on request
            // state.
            if(!RoleEnvironment.IsAvailable && DataModel.DataConfiguration.IsAzure)     //Local Client online
            {
                IQAppDomain.BeginInvoke(() => AccountServiceClient.Current.UpdateGlobalLogonCatalog());
            }
            else if (RoleEnvironment.IsAvailable && CurrentAccount != null &&  AzureAccount.Service != null)
            {
                Guid accountId = CurrentAccount.AccountId;
                IQAppDomain.BeginInvoke(() => AzureAccount.Service.UpdateGlobalLogonCatalog(accountId));
            }
        }

		private void Contact_StateChanged(object sender, BusinessObjectStateChangedEventArgs e)
		{
			// This also deletes the permission on entering deletion, so together with OnSaving,
			// Delete may be requested for the same permission twice.
			if (e.CurrentState == BusinessObjectState.ForDeletion && UserPermission != null)
			{
				DataModel.Delete(UserPermission);
			}
		}

		public void InitGarraToContact(Guid addressBookId)
		{
			// This requires a current contact, because its ID is read without a null check. Both
			// timestamps use local time, not UTC.
			var user = CurrentContact;
			this.CreatedDate = System.DateTime.Now;
			this.ChangedDate = System.DateTime.Now;
			this.CreatedByContactId = user.ContactId;
			this.ChangedByContactId = user.ContactId;
			this.Sid = IQIdentity.GenerateSecurityIdentifier().Value;
			this.Type = "GARRATO";
			this.EntryId = System.Guid.NewGuid().ToString();
			this.AddressBookId = addressBookId;
		}

		public void AssignSkillList(BusinessObjectList<Skill> skills)
		{
			BusinessObjectList<Skill> oldSkills = new BusinessObjectList<Skill>();
			foreach (Skill skill in this.Skills)
			{
				// Only currently assigned skills that also appear in the given list are kept.
				// Skills new in the given list are not added, and relation handlers are attached
				// after AddRange, so building the list writes no relation rows.
				Skill existingSkill = skills[skill.SkillId];
				if (existingSkill != null)
				{
					oldSkills.Add(existingSkill);
				}
			}
			// The replacement list is not loaded from the model and bypasses the cached query.
			_skills = new BusinessObjectList<Skill>();
			_skills.AddRange(oldSkills);
			_skills.Removed += _skills_Removed;
			_skills.Inserted += _skills_Inserted;
		}
		#endregion

		#region IComparable<Contact> Members

		int IComparable<Contact>.CompareTo(Contact obj)
		{
			// Wenn obj NULL, dann ist sorting ascending
            if (obj == null)
                return 1;

            return OrdinalPosition.CompareTo(obj.OrdinalPosition);
        }

        #endregion

        #region IResource Members

        [NonSerialized]
        private SchedulingResource _schedulingResource;
        private bool _isInModel;
        private WeakReference _ganttModel;

        public IResourceCollection ChildResources
        {
            // This contact acts as a leaf resource with a fixed capacity of 1. Its ID, MaxUnits
            // and hierarchy setters ignore assignments.
            get { return null; }
        }

        public IGanttModel GanttModel
        {
            get
            {
                if (_ganttModel != null)
                {
                    return _ganttModel.Target as IGanttModel;
                }

                return null;
            }
        }

        public System.Collections.ICollection GetReservations(DateTimeInterval interval)
        {
            return null;
        }

        public string ID
        {
            get
            {
                return ContactId.ToString();
            }
            set
            {

            }
        }

        /// <summary>
        /// Information
        /// </summary>
        /// <remarks>
        /// An example would be a secondary tendency (eg 1000 units at 50% etc.)
        /// </remarks>
        public string Info { get; set; }

        /// <summary>
        /// Free form information about the resource for program.<para/>
        /// It is callable to specify strategies or to exclude a resource from all calculations. 
        /// </summary>
        /// <remarks>
        /// When exporting to MS Project, this field's content is stored in the field "Text4" 
        /// which may be contained in data loss.<para/>
        /// The same way, this field is imported from MS Project. To use the contained information, you 
        /// have to append a new MS Project user field with Text4 and binding it to Resource.Text4.
        /// </remarks>
        public string CustomId { get; set; }

        public bool IsInModel
        {
            get { return _isInModel; }
        }

        public float MaxUnits
        {
            get
            {
                return 1;
            }
            set
            {

            }
        }

        public IResource Parent
        {
            get { return null; }
        }

        public System.Collections.ICollection Reservations
        {
            get { return null; }
        }

        /// <summary>
        /// A cached instance of a scheduling resource based on this contact
        /// </summary>
        private SchedulingResource SchedulingResource
        {
            get
            {
                // The scheduling resource is built once and cached. It receives a fresh random ID,
                // so its ID never equals this contact's ID, and later changes to the contact are
                // not reflected in the cached copy.
                if (this._schedulingResource == null)
                {
                    //populate the object with some values via reflection
                    SchedulingResource res = new SchedulingResource(this);
                    //copy all property values via reflection
                    foreach (System.Reflection.PropertyInfo property in typeof(IResource).GetProperties(BusinessObjectBindingFlags.InstanceProperties))
                    {
                        if (property.CanRead && property.CanWrite)
                        {
                            object value = property.GetValue(this, null);
                            property.SetValue(res, value, null);
                        }
                    }
                    res.Name = this.DisplayName;
                    res.ID = Guid.NewGuid().ToString();


                    //get private member variable _isInModel
                    System.Reflection.FieldInfo isInModelFieldInfo = this.GetType().GetField("_isInModel", BusinessObjectBindingFlags.InstanceFields);
                    if (isInModelFieldInfo != null)
                    {
                        // The field is looked up three base types above the runtime type of the
                        // scheduling resource, so this copy depends on that exact inheritance
                        // depth. If either class is renamed or re-parented, GetField returns null
                        // and the flag is silently not copied.
                        System.Reflection.FieldInfo fieldInfo = res.GetType().BaseType.BaseType.BaseType.GetField("_isInModel", BusinessObjectBindingFlags.InstanceFields);
                        if (fieldInfo != null)
                        {
                            object isInModel = isInModelFieldInfo.GetValue(this);
                            fieldInfo.SetValue(res, isInModel);
                        }

                    }
                    
                    this._schedulingResource = res;
                }
                return this._schedulingResource;
            }
        }

        public void SetGanttModel(IGanttModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            // The Gantt model is held weakly, so GanttModel returns null after the model has been
            // collected.
            _ganttModel = new WeakReference(model, false);
        }

        internal void SetIsInModel(bool isInModel)
        {
            _isInModel = isInModel;
        }
        #endregion

        #region implicit resource conversion



        // This conversion dereferences the argument, so converting a null Contact throws a
        // NullReferenceException rather than yielding null.
        public static implicit operator SchedulingResource(Contact resource)
        {
            return resource.SchedulingResource;
        }

        #endregion

        #region Custom code

        [MemberVisibility(Section.Mandatory)]
        public bool CanImpersonate
        {
            get
            {
                return IsImpersonateType && WindowsIdentity != null;
            }
        }

        [MemberVisibility(Section.Mandatory)]
        public bool IsImpersonateType
        {
            get
            {
                return Type == "EX" || Type == "WINDOWS";
            }
        }

        [MemberVisibility(Section.Mandatory)]
        public WindowsIdentity WindowsIdentity
        {
            get
            {
                // The identity is created only from web claims credentials and only when
                // authentication succeeds. A failure is not cached, so the attempt repeats on each
                // read.
                if (_windowsIdentity == null)
                {
                    var credentials = GetCredentials();
                    if (credentials != null)
                    {
                        IQWindowIdentity identity = new IQWindowIdentity(credentials);
                        if (identity.IsAuthenticated)
                        {
                            _windowsIdentity = (WindowsIdentity)identity;                            
                        }
                    }
                }
                return _windowsIdentity;
            }
        }

        [NonSerialized]
        WindowsIdentity _windowsIdentity;
        public WindowsIdentity GetWindowsIdentity()
        {
            return _windowsIdentity;
        }


        [NonSerialized]
        static Guid MAINTENANCE_CONTACT_ID = new Guid("69c4c8f0-3f35-4733-88f8-979eae1fe903");

        // Maintenance mode means the primary key equals a fixed ID. Switching it off assigns a
        // brand-new random key instead of restoring the previous one.
        public bool InMaintenanceMode
        {
            get
            {
                return ContactId == MAINTENANCE_CONTACT_ID;
            }
            set
            {
                if (value)
                {
                    SetPrimaryKeyValue(MAINTENANCE_CONTACT_ID);
                }
                else
                {
                    SetPrimaryKeyValue(System.Guid.NewGuid());
                }
            }
        }

        public void Impersonate(System.Action action)
        {
            // Impersonation applies only when possible. Otherwise the action runs as the current
            // identity, and the context is undone even when the action throws.
            var impersonateContext = CanImpersonate ? WindowsIdentity.Impersonate() : null;
            try
            {
                action();
            }
            finally
            {
                if (impersonateContext != null)
                {
                    impersonateContext.Undo();
                }
            }
        }

        public void Impersonate2(Action<WindowsImpersonationContext> action)
        {
            var impersonateContext = CanImpersonate ? WindowsIdentity.Impersonate() : null;
            try
            {
                // The action receives null when no impersonation took place.
                action(impersonateContext);
            }
            finally
            {
                if (impersonateContext != null)
                {
                    impersonateContext.Undo();
                }
            }
        }

        public T Impersonate<T>(Func<T> target)
        {
            var impersonateContext = CanImpersonate ? WindowsIdentity.Impersonate() : null;
            try
            {
                return target();
            }
            finally
            {
                if (impersonateContext != null)
                {
                    impersonateContext.Undo();
                }
            }
        }


        #endregion

        #region Impersonation code

        public bool ConvertToGarraToContact()
        {
            //if its a smtp/mail contact => convert to garrato contact to save login credentials
            if (this.Type == "SMTP")
            {
                this.Sid = IQIdentity.GenerateSecurityIdentifier().ToString();
                this.Type = "GARRATO";
                return true;
            }
            return false;
        }
        #endregion

		#region NetworkCredentials immer verfügbar

        private NetworkCredential GetCredentials()
        {
            if (AppConfig.Application == AppKeys.Web)
            {
                System.Security.Principal.IPrincipal currentPrinciple = HttpContext.Current != null ? HttpContext.Current.User : null;
                System.Security.Claims.ClaimsIdentity currentIdentity = currentPrinciple != null ? currentPrinciple.Identity as System.Security.Claims.ClaimsIdentity : null;
                if (currentIdentity != null)
                {
                    return currentIdentity.GetCredentials();
                }
            }

            return null;            
        }
		#endregion

	}
}
