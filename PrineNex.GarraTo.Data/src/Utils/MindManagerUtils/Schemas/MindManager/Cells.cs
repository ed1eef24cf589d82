namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BusinessData : Value {
        
        private BusinessDataType businessDataTypeField;
        
        private bool businessDataTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BusinessDataType BusinessDataType {
            get {
                return this.businessDataTypeField;
            }
            set {
                this.businessDataTypeField = value;
                this.RaisePropertyChanged("BusinessDataType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BusinessDataTypeSpecified {
            get {
                return this.businessDataTypeFieldSpecified;
            }
            set {
                this.businessDataTypeFieldSpecified = value;
                this.RaisePropertyChanged("BusinessDataTypeSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomProperty : Value {
        
        private CustomPropertyValue customPropertyValueField;
        
        private string nameField;
        
        private string propertyIdField;
        
        public CustomPropertyValue CustomPropertyValue {
            get {
                return this.customPropertyValueField;
            }
            set {
                this.customPropertyValueField = value;
                this.RaisePropertyChanged("CustomPropertyValue");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PropertyId {
            get {
                return this.propertyIdField;
            }
            set {
                this.propertyIdField = value;
                this.RaisePropertyChanged("PropertyId");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomPropertyGroup : Value {
        
        private CustomProperty[] customPropertyField;
        
        [System.Xml.Serialization.XmlElementAttribute("CustomProperty")]
        public CustomProperty[] CustomProperty {
            get {
                return this.customPropertyField;
            }
            set {
                this.customPropertyField = value;
                this.RaisePropertyChanged("CustomProperty");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TableBusinessViewData : Value {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Column : Value {
        
        private float widthField;
        
        private bool widthFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
                this.RaisePropertyChanged("Width");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
                this.RaisePropertyChanged("WidthSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Row : Value {
        
        private Cell[] cellField;
        
        private float heightField;
        
        private bool heightFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Cell")]
        public Cell[] Cell {
            get {
                return this.cellField;
            }
            set {
                this.cellField = value;
                this.RaisePropertyChanged("Cell");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
                this.RaisePropertyChanged("Height");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
                this.RaisePropertyChanged("HeightSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Cell : Value {
        
        private CellValue cellValueField;
        
        private CellFormula cellFormulaField;
        
        public CellValue CellValue {
            get {
                return this.cellValueField;
            }
            set {
                this.cellValueField = value;
                this.RaisePropertyChanged("CellValue");
            }
        }
        
        public CellFormula CellFormula {
            get {
                return this.cellFormulaField;
            }
            set {
                this.cellFormulaField = value;
                this.RaisePropertyChanged("CellFormula");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CellValue : Value {
        
        private TableDataValueType typeField;
        
        private bool typeFieldSpecified;
        
        private string textField;
        
        private double numberField;
        
        private bool numberFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TableDataValueType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
                this.RaisePropertyChanged("TypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.RaisePropertyChanged("Number");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberSpecified {
            get {
                return this.numberFieldSpecified;
            }
            set {
                this.numberFieldSpecified = value;
                this.RaisePropertyChanged("NumberSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CellFormula : Value {
        
        private string formulaField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Formula {
            get {
                return this.formulaField;
            }
            set {
                this.formulaField = value;
                this.RaisePropertyChanged("Formula");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class NumberFormat : Value {
        
        private uint decimalPlacesField;
        
        private bool decimalPlacesFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint DecimalPlaces {
            get {
                return this.decimalPlacesField;
            }
            set {
                this.decimalPlacesField = value;
                this.RaisePropertyChanged("DecimalPlaces");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DecimalPlacesSpecified {
            get {
                return this.decimalPlacesFieldSpecified;
            }
            set {
                this.decimalPlacesFieldSpecified = value;
                this.RaisePropertyChanged("DecimalPlacesSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CellRange : Value {
        
        private uint fromRowField;
        
        private bool fromRowFieldSpecified;
        
        private uint fromColumnField;
        
        private bool fromColumnFieldSpecified;
        
        private uint toRowField;
        
        private bool toRowFieldSpecified;
        
        private uint toColumnField;
        
        private bool toColumnFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint FromRow {
            get {
                return this.fromRowField;
            }
            set {
                this.fromRowField = value;
                this.RaisePropertyChanged("FromRow");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FromRowSpecified {
            get {
                return this.fromRowFieldSpecified;
            }
            set {
                this.fromRowFieldSpecified = value;
                this.RaisePropertyChanged("FromRowSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint FromColumn {
            get {
                return this.fromColumnField;
            }
            set {
                this.fromColumnField = value;
                this.RaisePropertyChanged("FromColumn");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FromColumnSpecified {
            get {
                return this.fromColumnFieldSpecified;
            }
            set {
                this.fromColumnFieldSpecified = value;
                this.RaisePropertyChanged("FromColumnSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ToRow {
            get {
                return this.toRowField;
            }
            set {
                this.toRowField = value;
                this.RaisePropertyChanged("ToRow");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToRowSpecified {
            get {
                return this.toRowFieldSpecified;
            }
            set {
                this.toRowFieldSpecified = value;
                this.RaisePropertyChanged("ToRowSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ToColumn {
            get {
                return this.toColumnField;
            }
            set {
                this.toColumnField = value;
                this.RaisePropertyChanged("ToColumn");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToColumnSpecified {
            get {
                return this.toColumnFieldSpecified;
            }
            set {
                this.toColumnFieldSpecified = value;
                this.RaisePropertyChanged("ToColumnSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellBorderRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellDataFormatRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellTextAlignmentRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellFillColorRange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CellFontRange))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract class CellFormatRangeBase : Value {
        
        private CellRange cellRangeField;
        
        public CellRange CellRange {
            get {
                return this.cellRangeField;
            }
            set {
                this.cellRangeField = value;
                this.RaisePropertyChanged("CellRange");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CellBorderRange : CellFormatRangeBase {
        
        private CellBorderType cellBorderTypeField;
        
        private bool cellBorderTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CellBorderType CellBorderType {
            get {
                return this.cellBorderTypeField;
            }
            set {
                this.cellBorderTypeField = value;
                this.RaisePropertyChanged("CellBorderType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CellBorderTypeSpecified {
            get {
                return this.cellBorderTypeFieldSpecified;
            }
            set {
                this.cellBorderTypeFieldSpecified = value;
                this.RaisePropertyChanged("CellBorderTypeSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CellDataFormatRange : CellFormatRangeBase {
        
        private NumberFormat numberFormatField;
        
        private CurrencyFormat currencyFormatField;
        
        private PercentageFormat percentageFormatField;
        
        private TableDataValueFormat formatField;
        
        private bool formatFieldSpecified;
        
        public NumberFormat NumberFormat {
            get {
                return this.numberFormatField;
            }
            set {
                this.numberFormatField = value;
                this.RaisePropertyChanged("NumberFormat");
            }
        }
        
        public CurrencyFormat CurrencyFormat {
            get {
                return this.currencyFormatField;
            }
            set {
                this.currencyFormatField = value;
                this.RaisePropertyChanged("CurrencyFormat");
            }
        }
        
        public PercentageFormat PercentageFormat {
            get {
                return this.percentageFormatField;
            }
            set {
                this.percentageFormatField = value;
                this.RaisePropertyChanged("PercentageFormat");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TableDataValueFormat Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
                this.RaisePropertyChanged("Format");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FormatSpecified {
            get {
                return this.formatFieldSpecified;
            }
            set {
                this.formatFieldSpecified = value;
                this.RaisePropertyChanged("FormatSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CellTextAlignmentRange : CellFormatRangeBase {
        
        private TextAlignment textAlignmentField;
        
        private bool textAlignmentFieldSpecified;
        
        private VerticalTextAlignment verticalTextAlignmentField;
        
        private bool verticalTextAlignmentFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAlignment TextAlignment {
            get {
                return this.textAlignmentField;
            }
            set {
                this.textAlignmentField = value;
                this.RaisePropertyChanged("TextAlignment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextAlignmentSpecified {
            get {
                return this.textAlignmentFieldSpecified;
            }
            set {
                this.textAlignmentFieldSpecified = value;
                this.RaisePropertyChanged("TextAlignmentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public VerticalTextAlignment VerticalTextAlignment {
            get {
                return this.verticalTextAlignmentField;
            }
            set {
                this.verticalTextAlignmentField = value;
                this.RaisePropertyChanged("VerticalTextAlignment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalTextAlignmentSpecified {
            get {
                return this.verticalTextAlignmentFieldSpecified;
            }
            set {
                this.verticalTextAlignmentFieldSpecified = value;
                this.RaisePropertyChanged("VerticalTextAlignmentSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CellFillColorRange : CellFormatRangeBase {
        
        private byte[] fillColorField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] FillColor {
            get {
                return this.fillColorField;
            }
            set {
                this.fillColorField = value;
                this.RaisePropertyChanged("FillColor");
            }
        }
    }
}
