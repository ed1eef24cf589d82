using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using System.Runtime.Serialization;

using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.Reporting;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(Report), true)]
    public class Report : BusinessObjectBase, IComparable
    {
        #region Member Variables

        #region ReportId
		public const string REPORTID_PROPERTYNAME = "ReportId";
        [PropertyName(REPORTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private System.Guid _reportId;
        #endregion

        #region Name
		public const string NAME_PROPERTYNAME = "Name";
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private System.String _name;
        #endregion

        #region Data
		public const string DATA_PROPERTYNAME = "Data";
        [PropertyName(DATA_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private System.Byte[] _data;
        #endregion

        #region ShowInActions
		public const string SHOWINACTIONS_PROPERTYNAME = "ShowInActions";
        [PropertyName(SHOWINACTIONS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInActions;
        #endregion

        #region ShowInMindMap
		public const string SHOWINMINDMAP_PROPERTYNAME = "ShowInMindMap";
        [PropertyName(SHOWINMINDMAP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInMindMap;
        #endregion

        #region ShowInPlanning
		public const string SHOWINPLANNING_PROPERTYNAME = "ShowInPlanning";
        [PropertyName(SHOWINPLANNING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInPlanning;
        #endregion

        #region ShowInDocuments
		public const string SHOWINDOCUMENTS_PROPERTYNAME = "ShowInDocuments";
        [PropertyName(SHOWINDOCUMENTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInDocuments;
        #endregion

        #region ShowInBudgets
		public const string SHOWINBUDGETS_PROPERTYNAME = "ShowInBudgets";
        [PropertyName(SHOWINBUDGETS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInBudgets;
        #endregion

        #region LockedBySid
		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private System.String _lockedBySid;
        #endregion

        #region ShowInWorkPackages
		public const string SHOWINWORKPACKAGES_PROPERTYNAME = "ShowInWorkPackages";
        [PropertyName(SHOWINWORKPACKAGES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInWorkPackages;
        #endregion

        #region ShowInManage
		public const string SHOWINMANAGE_PROPERTYNAME = "ShowInManage";
        [PropertyName(SHOWINMANAGE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInManage;
        #endregion

        #region ShowInCheckList
		public const string SHOWINCHECKLIST_PROPERTYNAME = "ShowInCheckList";
        [PropertyName(SHOWINCHECKLIST_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _showInCheckList;
        #endregion

        #region ReportEngine
		public const string REPORTENGINE_PROPERTYNAME = "ReportEngine";
        [PropertyName(REPORTENGINE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _reportEngine;
        #endregion

        #region Version
		public const string VERSION_PROPERTYNAME = "Version";
        private string _version;
        #endregion
        #endregion

        #region Constructors
		public Report()
		{
			this._reportId = Guid.NewGuid();
		}

		public Report(BusinessObject parent) : this()
        {
			this.SetParentBusinessObject(parent);
        }

        public Report(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.ObjectState = BusinessObjectState.Modified;
        }

		public static BusinessObjectDataLoader<Report> GetLoader()
		{
			var businessObjectModel = new GarraToPMModel();

			return businessObjectModel.GetLoader<Report>();
		}
        #endregion

        #region Public Properties

        #region ReportId
		/// <summary>
        /// Gets or sets the ReportId.
        /// </summary>
        /// <value>The ReportId.</value>		
		[FieldName("_reportId")]
        [PromptName(REPORTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual System.Guid ReportId
		{
			get
			{
                return _reportId;
			}
			private set
			{
				System.Guid oldValue = this._reportId;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTID_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_reportId = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(REPORTID_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region Name
		/// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>		
		[FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false, 255)]
        public virtual System.String Name
		{
			get
			{
                return _name;
			}
			set
			{
				System.String oldValue = this._name;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_name = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region Data
		/// <summary>
        /// Gets or sets the Data.
        /// </summary>
        /// <value>The Data.</value>		
		[FieldName("_data")]
        [PromptName(DATA_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual System.Byte[] Data
		{
			get
			{
                return _data;
			}
			set
			{
				System.Byte[] oldValue = this._data;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(DATA_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_data = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(DATA_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ShowInActions
		/// <summary>
        /// Gets or sets the ShowInActions.
        /// </summary>
        /// <value>The ShowInActions.</value>		
		[FieldName("_showInActions")]
        [PromptName(SHOWINACTIONS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInActions
		{
			get
			{
                return _showInActions;
			}
			set
			{
				bool oldValue = this._showInActions;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINACTIONS_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInActions = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINACTIONS_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ShowInMindMap
		/// <summary>
        /// Gets or sets the ShowInMindMap.
        /// </summary>
        /// <value>The ShowInMindMap.</value>		
		[FieldName("_showInMindMap")]
        [PromptName(SHOWINMINDMAP_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInMindMap
		{
			get
			{
                return _showInMindMap;
			}
			set
			{
				bool oldValue = this._showInMindMap;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINMINDMAP_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInMindMap = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINMINDMAP_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ShowInPlanning
		/// <summary>
        /// Gets or sets the ShowInPlanning.
        /// </summary>
        /// <value>The ShowInPlanning.</value>		
		[FieldName("_showInPlanning")]
        [PromptName(SHOWINPLANNING_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInPlanning
		{
			get
			{
                return _showInPlanning;
			}
			set
			{
				bool oldValue = this._showInPlanning;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINPLANNING_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInPlanning = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINPLANNING_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ShowInDocuments
		/// <summary>
        /// Gets or sets the ShowInDocuments.
        /// </summary>
        /// <value>The ShowInDocuments.</value>		
		[FieldName("_showInDocuments")]
        [PromptName(SHOWINDOCUMENTS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInDocuments
		{
			get
			{
                return _showInDocuments;
			}
			set
			{
				bool oldValue = this._showInDocuments;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINDOCUMENTS_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInDocuments = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINDOCUMENTS_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ShowInBudgets
		/// <summary>
        /// Gets or sets the ShowInBudgets.
        /// </summary>
        /// <value>The ShowInBudgets.</value>		
		[FieldName("_showInBudgets")]
        [PromptName(SHOWINBUDGETS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInBudgets
		{
			get
			{
                return _showInBudgets;
			}
			set
			{
				bool oldValue = this._showInBudgets;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINBUDGETS_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInBudgets = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINBUDGETS_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region LockedBySid
		/// <summary>
        /// Gets or sets the LockedBySid.
        /// </summary>
        /// <value>The LockedBySid.</value>		
		[FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public override System.String LockedBySid
		{
			get
			{
                return _lockedBySid;
			}
			set
			{
			    _lockedBySid = value;
			}
		}
		#endregion

		#region ShowInWorkPackages
		/// <summary>
        /// Gets or sets the ShowInWorkPackages.
        /// </summary>
        /// <value>The ShowInWorkPackages.</value>		
		[FieldName("_showInWorkPackages")]
        [PromptName(SHOWINWORKPACKAGES_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInWorkPackages
		{
			get
			{
                return _showInWorkPackages;
			}
			set
			{
				bool oldValue = this._showInWorkPackages;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINWORKPACKAGES_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInWorkPackages = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINWORKPACKAGES_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ShowInManage
		/// <summary>
        /// Gets or sets the ShowInManage.
        /// </summary>
        /// <value>The ShowInManage.</value>		
		[FieldName("_showInManage")]
        [PromptName(SHOWINMANAGE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInManage
		{
			get
			{
                return _showInManage;
			}
			set
			{
				bool oldValue = this._showInManage;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINMANAGE_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInManage = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINMANAGE_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ShowInCheckList
		/// <summary>
        /// Gets or sets the ShowInCheckList.
        /// </summary>
        /// <value>The ShowInCheckList.</value>		
		[FieldName("_showInCheckList")]
        [PromptName(SHOWINCHECKLIST_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool ShowInCheckList
		{
			get
			{
                return _showInCheckList;
			}
			set
			{
				bool oldValue = this._showInCheckList;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(SHOWINCHECKLIST_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_showInCheckList = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(SHOWINCHECKLIST_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion

		#region ReportEngine
		/// <summary>
        /// Gets or sets the ReportEngine.
        /// </summary>
        /// <value>The ReportEngine.</value>		
		[FieldName("_reportEngine")]
        [PromptName(REPORTENGINE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual System.Int32? ReportEngine
		{
			get
			{
                return _reportEngine;
			}
			set
			{
				System.Int32? oldValue = this._reportEngine;
			
                if (IsAttached  && oldValue != value)
                {
	                var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTENGINE_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanging(e);
	                if (e.Cancel)
	                {
		                return;
	                }
                }
			
				_reportEngine = value;
				
				if (IsAttached  && oldValue != value)
				{
	                var e = new BusinessObjectPropertyValueChangedEventArgs(REPORTENGINE_PROPERTYNAME, oldValue, value);
	                OnPropertyValueChanged(e);
				}
			}
		}
		#endregion
		#endregion

		#region Public Methods

		public static Report NewDefault(byte[] data)
		{
			return new Report
			{
				Name = "New Report",
				ReportEngine = (int)ReportEngines.DevExpress,
				Data = data
			};
		}

		#endregion

		#region Public Properties (not mapped to the db)

		[PromptName("Version")]
		public string Version
		{
			get
			{
				if (_version == null)
				{
					if (ReportEngine != null && ReportEngine == (int) ReportEngines.DevExpress)
					{
						_version = IQResourceManager.StringResources.GetString("ReportDesigner.DevExpress_Text");
					}
					else
					{
						_version = IQResourceManager.StringResources.GetString("ReportDesigner.ListAndLabel_Text");
					}
				}

				return _version;
			}
		}

		public ReportEngines Engine
		{
			get { return ReportEngine.HasValue ? (ReportEngines) ReportEngine.Value : ReportEngines.ListAndLabel; }
		}
		#endregion

		#region Public Methods (not mapped to the db)

		/// <summary>
		/// Saves the current report to file
		/// </summary>
		public void SaveToFile(string reportFileName)
		{
			FileInfo reportfile = new FileInfo(reportFileName);
			if(reportfile.Exists)
			{
				try
				{
					File.Delete(reportFileName);
				}
				catch (Exception ex) 
				{
					throw ex;
				}
			}

			using (FileStream fs = new FileStream(reportFileName, FileMode.CreateNew))
			{
				using (BinaryWriter writer = new BinaryWriter(fs))
				{
					writer.Write(UncompressedData);
					writer.Close();
					fs.Close();
				}
			}
		}

		public void LoadFromFile(string fileName)
		{
			// set report engine to unknown
			ReportEngine = 0;

			FileInfo reportfile = new FileInfo(fileName);
			if (reportfile.Exists)
			{
				using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					long FileSize = reportfile.Length;
					using (BinaryReader reader = new BinaryReader(fs))
					{
						// read report
						UncompressedData = reader.ReadBytes((int)FileSize);

						// detect report engine
						if (UncompressedData != null)
						{
							var decoded = Encoding.Default.GetString(UncompressedData);
							if (decoded != null && decoded.Contains("XtraReport"))
							{
								// devexpress
								ReportEngine = (int) ReportEngines.DevExpress;
							}
						}

						reader.Close();
					}
					fs.Close();
				}
			}
		}

		public MemoryStream GetMemoryStream()
		{
			var outputStream = new MemoryStream();

			var writer = new BinaryWriter(outputStream);
			writer.Write(UncompressedData);

			outputStream.Position = 0;

			return outputStream;
		}

		public byte[] UncompressedData
		{
			get
			{
				try
				{
					return BinaryUtils.DecompressArray(Data);
				}
				catch (Exception)
				{
					return Data;
				}
			}
			set { Data = BinaryUtils.CompressArray(value); }
		}

		public DevExpress.XtraReports.UI.XtraReport GetXtraReport()
		{
			if (UncompressedData == null || UncompressedData.Length == 0)
			{
				return new DevExpress.XtraReports.UI.XtraReport();
			}

			var report = DevExpress.XtraReports.UI.XtraReport.FromStream(new MemoryStream(UncompressedData), true);
			return report;
		}
		#endregion

		int IComparable.CompareTo(object obj)
		{
			if (obj == null || obj.GetType() != this.GetType())
			{
				return 1;
			}

			var report = (Report) obj;
			return Name.CompareTo(report.Name);
		}
    }
}
