namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class InkSketch : Object
    {
        private InkSketchViewGroup[] inkSketchViewGroupField;
        private InkData inkDataField;
        private InkScaleFactors inkScaleFactorsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InkSketchViewGroup")]
        public InkSketchViewGroup[] InkSketchViewGroup
        {
            get
            {
                return this.inkSketchViewGroupField;
            }
            set
            {
                this.inkSketchViewGroupField = value;
                this.RaisePropertyChanged("InkSketchViewGroup");
            }
        }

        /// <remarks/>
        public InkData InkData
        {
            get
            {
                return this.inkDataField;
            }
            set
            {
                this.inkDataField = value;
                this.RaisePropertyChanged("InkData");
            }
        }

        /// <remarks/>
        public InkScaleFactors InkScaleFactors
        {
            get
            {
                return this.inkScaleFactorsField;
            }
            set
            {
                this.inkScaleFactorsField = value;
                this.RaisePropertyChanged("InkScaleFactors");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class InkSketchViewGroup : ViewGroup
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkSketchViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MapViewGroup))]
    public abstract partial class ViewGroup : Group
    {
        private uint viewIndexField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ViewIndex
        {
            get
            {
                return this.viewIndexField;
            }
            set
            {
                this.viewIndexField = value;
                this.RaisePropertyChanged("ViewIndex");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PresenceGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessDataGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartBusinessDataGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableBusinessDataGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BusinessDataGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MarkersSetGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerSettingsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StyleGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConnectionGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkSketchViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MapViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAtLevelDefaultsGroup))]
    public abstract partial class Group : Property
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class AccessGroup : Group
    {
        private Access[] accessField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Access")]
        public Access[] Access
        {
            get
            {
                return this.accessField;
            }
            set
            {
                this.accessField = value;
                this.RaisePropertyChanged("Access");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class PresenceGroup : Group
    {
        private Presence[] presenceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Presence")]
        public Presence[] Presence
        {
            get
            {
                return this.presenceField;
            }
            set
            {
                this.presenceField = value;
                this.RaisePropertyChanged("Presence");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CustomBusinessDataGroup : Group
    {
        private CustomBusinessData customBusinessDataField;
        private CustomBusinessDataImage customBusinessDataImageField;

        /// <remarks/>
        public CustomBusinessData CustomBusinessData
        {
            get
            {
                return this.customBusinessDataField;
            }
            set
            {
                this.customBusinessDataField = value;
                this.RaisePropertyChanged("CustomBusinessData");
            }
        }

        /// <remarks/>
        public CustomBusinessDataImage CustomBusinessDataImage
        {
            get
            {
                return this.customBusinessDataImageField;
            }
            set
            {
                this.customBusinessDataImageField = value;
                this.RaisePropertyChanged("CustomBusinessDataImage");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class ChartBusinessDataGroup : Group
    {
        private GeneralChartOptions generalChartOptionsField;
        private ChartAxesOptions chartXAxesOptionsField;
        private ChartAxesOptions chartYAxesOptionsField;
        private ChartSeriesShapesOptions chartSeriesShapesOptionsField;
        private ChartPreviewImage chartPreviewImageField;

        /// <remarks/>
        public GeneralChartOptions GeneralChartOptions
        {
            get
            {
                return this.generalChartOptionsField;
            }
            set
            {
                this.generalChartOptionsField = value;
                this.RaisePropertyChanged("GeneralChartOptions");
            }
        }

        /// <remarks/>
        public ChartAxesOptions ChartXAxesOptions
        {
            get
            {
                return this.chartXAxesOptionsField;
            }
            set
            {
                this.chartXAxesOptionsField = value;
                this.RaisePropertyChanged("ChartXAxesOptions");
            }
        }

        /// <remarks/>
        public ChartAxesOptions ChartYAxesOptions
        {
            get
            {
                return this.chartYAxesOptionsField;
            }
            set
            {
                this.chartYAxesOptionsField = value;
                this.RaisePropertyChanged("ChartYAxesOptions");
            }
        }

        /// <remarks/>
        public ChartSeriesShapesOptions ChartSeriesShapesOptions
        {
            get
            {
                return this.chartSeriesShapesOptionsField;
            }
            set
            {
                this.chartSeriesShapesOptionsField = value;
                this.RaisePropertyChanged("ChartSeriesShapesOptions");
            }
        }

        /// <remarks/>
        public ChartPreviewImage ChartPreviewImage
        {
            get
            {
                return this.chartPreviewImageField;
            }
            set
            {
                this.chartPreviewImageField = value;
                this.RaisePropertyChanged("ChartPreviewImage");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class TableBusinessDataGroup : Group
    {
        private TableBusinessData tableBusinessDataField;
        private TableBusinessViewData tableBusinessViewDataField;
        private ChartBusinessDataGroup chartBusinessDataGroupField;

        /// <remarks/>
        public TableBusinessData TableBusinessData
        {
            get
            {
                return this.tableBusinessDataField;
            }
            set
            {
                this.tableBusinessDataField = value;
                this.RaisePropertyChanged("TableBusinessData");
            }
        }

        /// <remarks/>
        public TableBusinessViewData TableBusinessViewData
        {
            get
            {
                return this.tableBusinessViewDataField;
            }
            set
            {
                this.tableBusinessViewDataField = value;
                this.RaisePropertyChanged("TableBusinessViewData");
            }
        }

        /// <remarks/>
        public ChartBusinessDataGroup ChartBusinessDataGroup
        {
            get
            {
                return this.chartBusinessDataGroupField;
            }
            set
            {
                this.chartBusinessDataGroupField = value;
                this.RaisePropertyChanged("ChartBusinessDataGroup");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class TableBusinessData : Value
    {
        private CellRange chartXAxisLabelsRangeField;
        private CellRange chartDataRangeField;
        private Column[] columnField;
        private Row[] rowField;
        private CellFontRange[] cellFontRangeField;
        private CellDataFormatRange[] cellDataFormatRangeField;
        private CellTextAlignmentRange[] cellTextAlignmentRangeField;
        private CellFillColorRange[] cellFillColorRangeField;
        private CellBorderRange[] cellBorderRangeField;
        private uint numberOfRowsField;
        private bool numberOfRowsFieldSpecified;
        private uint numberOfColumnsField;
        private bool numberOfColumnsFieldSpecified;
        private bool sortRowField;
        private bool sortRowFieldSpecified;
        private bool sortColumnField;
        private bool sortColumnFieldSpecified;
        private bool enableRowHeaderField;
        private bool enableRowHeaderFieldSpecified;
        private bool enableColumnHeaderField;
        private bool enableColumnHeaderFieldSpecified;
        private byte[] alternateRowColorField;
        private bool isTableChartViewField;
        private bool isTableChartViewFieldSpecified;
        private float rowHeadersWidthField;
        private bool rowHeadersWidthFieldSpecified;
        private bool chartXAxisLabelsRangeAutoGenerateField;
        private bool chartXAxisLabelsRangeAutoGenerateFieldSpecified;

        /// <remarks/>
        public CellRange ChartXAxisLabelsRange
        {
            get
            {
                return this.chartXAxisLabelsRangeField;
            }
            set
            {
                this.chartXAxisLabelsRangeField = value;
                this.RaisePropertyChanged("ChartXAxisLabelsRange");
            }
        }

        /// <remarks/>
        public CellRange ChartDataRange
        {
            get
            {
                return this.chartDataRangeField;
            }
            set
            {
                this.chartDataRangeField = value;
                this.RaisePropertyChanged("ChartDataRange");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Column")]
        public Column[] Column
        {
            get
            {
                return this.columnField;
            }
            set
            {
                this.columnField = value;
                this.RaisePropertyChanged("Column");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Row")]
        public Row[] Row
        {
            get
            {
                return this.rowField;
            }
            set
            {
                this.rowField = value;
                this.RaisePropertyChanged("Row");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CellFontRange")]
        public CellFontRange[] CellFontRange
        {
            get
            {
                return this.cellFontRangeField;
            }
            set
            {
                this.cellFontRangeField = value;
                this.RaisePropertyChanged("CellFontRange");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CellDataFormatRange")]
        public CellDataFormatRange[] CellDataFormatRange
        {
            get
            {
                return this.cellDataFormatRangeField;
            }
            set
            {
                this.cellDataFormatRangeField = value;
                this.RaisePropertyChanged("CellDataFormatRange");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CellTextAlignmentRange")]
        public CellTextAlignmentRange[] CellTextAlignmentRange
        {
            get
            {
                return this.cellTextAlignmentRangeField;
            }
            set
            {
                this.cellTextAlignmentRangeField = value;
                this.RaisePropertyChanged("CellTextAlignmentRange");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CellFillColorRange")]
        public CellFillColorRange[] CellFillColorRange
        {
            get
            {
                return this.cellFillColorRangeField;
            }
            set
            {
                this.cellFillColorRangeField = value;
                this.RaisePropertyChanged("CellFillColorRange");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CellBorderRange")]
        public CellBorderRange[] CellBorderRange
        {
            get
            {
                return this.cellBorderRangeField;
            }
            set
            {
                this.cellBorderRangeField = value;
                this.RaisePropertyChanged("CellBorderRange");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfRows
        {
            get
            {
                return this.numberOfRowsField;
            }
            set
            {
                this.numberOfRowsField = value;
                this.RaisePropertyChanged("NumberOfRows");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfRowsSpecified
        {
            get
            {
                return this.numberOfRowsFieldSpecified;
            }
            set
            {
                this.numberOfRowsFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfRowsSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfColumns
        {
            get
            {
                return this.numberOfColumnsField;
            }
            set
            {
                this.numberOfColumnsField = value;
                this.RaisePropertyChanged("NumberOfColumns");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfColumnsSpecified
        {
            get
            {
                return this.numberOfColumnsFieldSpecified;
            }
            set
            {
                this.numberOfColumnsFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfColumnsSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SortRow
        {
            get
            {
                return this.sortRowField;
            }
            set
            {
                this.sortRowField = value;
                this.RaisePropertyChanged("SortRow");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortRowSpecified
        {
            get
            {
                return this.sortRowFieldSpecified;
            }
            set
            {
                this.sortRowFieldSpecified = value;
                this.RaisePropertyChanged("SortRowSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SortColumn
        {
            get
            {
                return this.sortColumnField;
            }
            set
            {
                this.sortColumnField = value;
                this.RaisePropertyChanged("SortColumn");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortColumnSpecified
        {
            get
            {
                return this.sortColumnFieldSpecified;
            }
            set
            {
                this.sortColumnFieldSpecified = value;
                this.RaisePropertyChanged("SortColumnSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableRowHeader
        {
            get
            {
                return this.enableRowHeaderField;
            }
            set
            {
                this.enableRowHeaderField = value;
                this.RaisePropertyChanged("EnableRowHeader");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableRowHeaderSpecified
        {
            get
            {
                return this.enableRowHeaderFieldSpecified;
            }
            set
            {
                this.enableRowHeaderFieldSpecified = value;
                this.RaisePropertyChanged("EnableRowHeaderSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableColumnHeader
        {
            get
            {
                return this.enableColumnHeaderField;
            }
            set
            {
                this.enableColumnHeaderField = value;
                this.RaisePropertyChanged("EnableColumnHeader");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableColumnHeaderSpecified
        {
            get
            {
                return this.enableColumnHeaderFieldSpecified;
            }
            set
            {
                this.enableColumnHeaderFieldSpecified = value;
                this.RaisePropertyChanged("EnableColumnHeaderSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] AlternateRowColor
        {
            get
            {
                return this.alternateRowColorField;
            }
            set
            {
                this.alternateRowColorField = value;
                this.RaisePropertyChanged("AlternateRowColor");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsTableChartView
        {
            get
            {
                return this.isTableChartViewField;
            }
            set
            {
                this.isTableChartViewField = value;
                this.RaisePropertyChanged("IsTableChartView");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsTableChartViewSpecified
        {
            get
            {
                return this.isTableChartViewFieldSpecified;
            }
            set
            {
                this.isTableChartViewFieldSpecified = value;
                this.RaisePropertyChanged("IsTableChartViewSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float RowHeadersWidth
        {
            get
            {
                return this.rowHeadersWidthField;
            }
            set
            {
                this.rowHeadersWidthField = value;
                this.RaisePropertyChanged("RowHeadersWidth");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RowHeadersWidthSpecified
        {
            get
            {
                return this.rowHeadersWidthFieldSpecified;
            }
            set
            {
                this.rowHeadersWidthFieldSpecified = value;
                this.RaisePropertyChanged("RowHeadersWidthSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChartXAxisLabelsRangeAutoGenerate
        {
            get
            {
                return this.chartXAxisLabelsRangeAutoGenerateField;
            }
            set
            {
                this.chartXAxisLabelsRangeAutoGenerateField = value;
                this.RaisePropertyChanged("ChartXAxisLabelsRangeAutoGenerate");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChartXAxisLabelsRangeAutoGenerateSpecified
        {
            get
            {
                return this.chartXAxisLabelsRangeAutoGenerateFieldSpecified;
            }
            set
            {
                this.chartXAxisLabelsRangeAutoGenerateFieldSpecified = value;
                this.RaisePropertyChanged("ChartXAxisLabelsRangeAutoGenerateSpecified");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class BusinessDataGroup : Group
    {
        private BusinessData businessDataField;
        private TableBusinessDataGroup tableBusinessDataGroupField;
        private CustomPropertiesBusinessData customPropertiesBusinessDataField;
        private CustomBusinessDataGroup customBusinessDataGroupField;

        /// <remarks/>
        public BusinessData BusinessData
        {
            get
            {
                return this.businessDataField;
            }
            set
            {
                this.businessDataField = value;
                this.RaisePropertyChanged("BusinessData");
            }
        }

        /// <remarks/>
        public TableBusinessDataGroup TableBusinessDataGroup
        {
            get
            {
                return this.tableBusinessDataGroupField;
            }
            set
            {
                this.tableBusinessDataGroupField = value;
                this.RaisePropertyChanged("TableBusinessDataGroup");
            }
        }

        /// <remarks/>
        public CustomPropertiesBusinessData CustomPropertiesBusinessData
        {
            get
            {
                return this.customPropertiesBusinessDataField;
            }
            set
            {
                this.customPropertiesBusinessDataField = value;
                this.RaisePropertyChanged("CustomPropertiesBusinessData");
            }
        }

        /// <remarks/>
        public CustomBusinessDataGroup CustomBusinessDataGroup
        {
            get
            {
                return this.customBusinessDataGroupField;
            }
            set
            {
                this.customBusinessDataGroupField = value;
                this.RaisePropertyChanged("CustomBusinessDataGroup");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class CustomPropertiesBusinessData : Value
    {
        private CustomPropertyGroup customPropertyGroupField;
        private float customPropertyNameWidthField;
        private bool customPropertyNameWidthFieldSpecified;
        private bool shortFormField;
        private bool shortFormFieldSpecified;

        /// <remarks/>
        public CustomPropertyGroup CustomPropertyGroup
        {
            get
            {
                return this.customPropertyGroupField;
            }
            set
            {
                this.customPropertyGroupField = value;
                this.RaisePropertyChanged("CustomPropertyGroup");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CustomPropertyNameWidth
        {
            get
            {
                return this.customPropertyNameWidthField;
            }
            set
            {
                this.customPropertyNameWidthField = value;
                this.RaisePropertyChanged("CustomPropertyNameWidth");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomPropertyNameWidthSpecified
        {
            get
            {
                return this.customPropertyNameWidthFieldSpecified;
            }
            set
            {
                this.customPropertyNameWidthFieldSpecified = value;
                this.RaisePropertyChanged("CustomPropertyNameWidthSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShortForm
        {
            get
            {
                return this.shortFormField;
            }
            set
            {
                this.shortFormField = value;
                this.RaisePropertyChanged("ShortForm");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShortFormSpecified
        {
            get
            {
                return this.shortFormFieldSpecified;
            }
            set
            {
                this.shortFormFieldSpecified = value;
                this.RaisePropertyChanged("ShortFormSpecified");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class AttachmentGroup : Group
    {
        private AttachmentData[] attachmentDataField;
        private AttachmentsPermissions attachmentsPermissionsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AttachmentData")]
        public AttachmentData[] AttachmentData
        {
            get
            {
                return this.attachmentDataField;
            }
            set
            {
                this.attachmentDataField = value;
                this.RaisePropertyChanged("AttachmentData");
            }
        }

        /// <remarks/>
        public AttachmentsPermissions AttachmentsPermissions
        {
            get
            {
                return this.attachmentsPermissionsField;
            }
            set
            {
                this.attachmentsPermissionsField = value;
                this.RaisePropertyChanged("AttachmentsPermissions");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class InkGroup : Group
    {
        private InkData inkDataField;
        private InkRecognitionResult inkRecognitionResultField;

        /// <remarks/>
        public InkData InkData
        {
            get
            {
                return this.inkDataField;
            }
            set
            {
                this.inkDataField = value;
                this.RaisePropertyChanged("InkData");
            }
        }

        /// <remarks/>
        public InkRecognitionResult InkRecognitionResult
        {
            get
            {
                return this.inkRecognitionResultField;
            }
            set
            {
                this.inkRecognitionResultField = value;
                this.RaisePropertyChanged("InkRecognitionResult");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class IconsGroup : Group
    {
        private Icons iconsField;
        private CustomIconImageData[] customIconImageDataField;

        /// <remarks/>
        public Icons Icons
        {
            get
            {
                return this.iconsField;
            }
            set
            {
                this.iconsField = value;
                this.RaisePropertyChanged("Icons");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CustomIconImageData")]
        public CustomIconImageData[] CustomIconImageData
        {
            get
            {
                return this.customIconImageDataField;
            }
            set
            {
                this.customIconImageDataField = value;
                this.RaisePropertyChanged("CustomIconImageData");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class NotesGroup : Group
    {
        private NotesXhtmlData notesXhtmlDataField;
        private NotesData[] notesDataField;
        private NotesInkData notesInkDataField;
        private NotesPermissions notesPermissionsField;

        /// <remarks/>
        public NotesXhtmlData NotesXhtmlData
        {
            get
            {
                return this.notesXhtmlDataField;
            }
            set
            {
                this.notesXhtmlDataField = value;
                this.RaisePropertyChanged("NotesXhtmlData");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NotesData")]
        public NotesData[] NotesData
        {
            get
            {
                return this.notesDataField;
            }
            set
            {
                this.notesDataField = value;
                this.RaisePropertyChanged("NotesData");
            }
        }

        /// <remarks/>
        public NotesInkData NotesInkData
        {
            get
            {
                return this.notesInkDataField;
            }
            set
            {
                this.notesInkDataField = value;
                this.RaisePropertyChanged("NotesInkData");
            }
        }

        /// <remarks/>
        public NotesPermissions NotesPermissions
        {
            get
            {
                return this.notesPermissionsField;
            }
            set
            {
                this.notesPermissionsField = value;
                this.RaisePropertyChanged("NotesPermissions");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class ReviewerSettingsGroup : Group
    {
        private User reviewerField;
        private ReviewerFormatting reviewerFormattingField;
        private ReviewerIconData reviewerIconDataField;

        /// <remarks/>
        public User Reviewer
        {
            get
            {
                return this.reviewerField;
            }
            set
            {
                this.reviewerField = value;
                this.RaisePropertyChanged("Reviewer");
            }
        }

        /// <remarks/>
        public ReviewerFormatting ReviewerFormatting
        {
            get
            {
                return this.reviewerFormattingField;
            }
            set
            {
                this.reviewerFormattingField = value;
                this.RaisePropertyChanged("ReviewerFormatting");
            }
        }

        /// <remarks/>
        public ReviewerIconData ReviewerIconData
        {
            get
            {
                return this.reviewerIconDataField;
            }
            set
            {
                this.reviewerIconDataField = value;
                this.RaisePropertyChanged("ReviewerIconData");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class ReviewGroup : Group
    {
        private ReviewerSettingsGroup[] reviewerSettingsGroupField;
        private ReviewStatus reviewStatusField;
        private ReviewOptions reviewOptionsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReviewerSettingsGroup")]
        public ReviewerSettingsGroup[] ReviewerSettingsGroup
        {
            get
            {
                return this.reviewerSettingsGroupField;
            }
            set
            {
                this.reviewerSettingsGroupField = value;
                this.RaisePropertyChanged("ReviewerSettingsGroup");
            }
        }

        /// <remarks/>
        public ReviewStatus ReviewStatus
        {
            get
            {
                return this.reviewStatusField;
            }
            set
            {
                this.reviewStatusField = value;
                this.RaisePropertyChanged("ReviewStatus");
            }
        }

        /// <remarks/>
        public ReviewOptions ReviewOptions
        {
            get
            {
                return this.reviewOptionsField;
            }
            set
            {
                this.reviewOptionsField = value;
                this.RaisePropertyChanged("ReviewOptions");
            }
        }
    }
}
