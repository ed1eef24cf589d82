namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CustomPropertyValue : Value {
        
        private TextFormat textFormatField;
        
        private MaskedFieldFormat maskedFieldFormatField;
        
        private IntegerFormat integerFormatField;
        
        private ListFormat listFormatField;
        
        private CurrencyFormat currencyFormatField;
        
        private PercentageFormat percentageFormatField;
        
        private FileLinkFormat fileLinkFormatField;
        
        private CustomFormat customFormatField;
        
        private CustomPropertyDataValueFormat formatField;
        
        private bool formatFieldSpecified;
        
        private CustomPropertyDataValueType typeField;
        
        private bool typeFieldSpecified;
        
        private string textField;
        
        private double numberField;
        
        private bool numberFieldSpecified;
        
        private byte[] colorField;
        
        private System.DateTime dateTimeField;
        
        private bool dateTimeFieldSpecified;
        
        private uint integerField;
        
        private bool integerFieldSpecified;
        
        public TextFormat TextFormat {
            get {
                return this.textFormatField;
            }
            set {
                this.textFormatField = value;
                this.RaisePropertyChanged("TextFormat");
            }
        }
        
        public MaskedFieldFormat MaskedFieldFormat {
            get {
                return this.maskedFieldFormatField;
            }
            set {
                this.maskedFieldFormatField = value;
                this.RaisePropertyChanged("MaskedFieldFormat");
            }
        }
        
        public IntegerFormat IntegerFormat {
            get {
                return this.integerFormatField;
            }
            set {
                this.integerFormatField = value;
                this.RaisePropertyChanged("IntegerFormat");
            }
        }
        
        public ListFormat ListFormat {
            get {
                return this.listFormatField;
            }
            set {
                this.listFormatField = value;
                this.RaisePropertyChanged("ListFormat");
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
        
        public FileLinkFormat FileLinkFormat {
            get {
                return this.fileLinkFormatField;
            }
            set {
                this.fileLinkFormatField = value;
                this.RaisePropertyChanged("FileLinkFormat");
            }
        }
        
        public CustomFormat CustomFormat {
            get {
                return this.customFormatField;
            }
            set {
                this.customFormatField = value;
                this.RaisePropertyChanged("CustomFormat");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CustomPropertyDataValueFormat Format {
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CustomPropertyDataValueType Type {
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
                this.RaisePropertyChanged("Color");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
                this.RaisePropertyChanged("DateTime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateTimeSpecified {
            get {
                return this.dateTimeFieldSpecified;
            }
            set {
                this.dateTimeFieldSpecified = value;
                this.RaisePropertyChanged("DateTimeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Integer {
            get {
                return this.integerField;
            }
            set {
                this.integerField = value;
                this.RaisePropertyChanged("Integer");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IntegerSpecified {
            get {
                return this.integerFieldSpecified;
            }
            set {
                this.integerFieldSpecified = value;
                this.RaisePropertyChanged("IntegerSpecified");
            }
        }
    }
}
