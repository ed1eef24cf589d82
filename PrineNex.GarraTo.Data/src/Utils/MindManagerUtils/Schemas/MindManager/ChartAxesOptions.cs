namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class ChartAxesOptions : Value {
        
        private bool showLabelsField;
        
        private bool showGridLinesField;
        
        private bool showMinorUnitField;
        
        private double minorStepField;
        
        private TickMarkType tickMarkTypeField;
        
        private bool tickMarkTypeFieldSpecified;
        
        private bool showAngledLabelsField;
        
        private string titleField;
        
        private float minimumValueField;
        
        private bool minimumValueFieldSpecified;
        
        private float maximumValueField;
        
        private bool maximumValueFieldSpecified;
        
        private float scaleUnitField;
        
        private AxesTitleFormat axesTitleFormatField;
        
        private bool axesTitleFormatFieldSpecified;
        
        private uint decimalPlacesField;
        
        private bool zeroLineField;
        
        public ChartAxesOptions() {
            this.showLabelsField = true;
            this.showGridLinesField = false;
            this.showMinorUnitField = true;
            this.minorStepField = 0;
            this.showAngledLabelsField = false;
            this.scaleUnitField = ((float)(1));
            this.decimalPlacesField = 0;
            this.zeroLineField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowLabels {
            get {
                return this.showLabelsField;
            }
            set {
                this.showLabelsField = value;
                this.RaisePropertyChanged("ShowLabels");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ShowGridLines {
            get {
                return this.showGridLinesField;
            }
            set {
                this.showGridLinesField = value;
                this.RaisePropertyChanged("ShowGridLines");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowMinorUnit {
            get {
                return this.showMinorUnitField;
            }
            set {
                this.showMinorUnitField = value;
                this.RaisePropertyChanged("ShowMinorUnit");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public double MinorStep {
            get {
                return this.minorStepField;
            }
            set {
                this.minorStepField = value;
                this.RaisePropertyChanged("MinorStep");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TickMarkType TickMarkType {
            get {
                return this.tickMarkTypeField;
            }
            set {
                this.tickMarkTypeField = value;
                this.RaisePropertyChanged("TickMarkType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TickMarkTypeSpecified {
            get {
                return this.tickMarkTypeFieldSpecified;
            }
            set {
                this.tickMarkTypeFieldSpecified = value;
                this.RaisePropertyChanged("TickMarkTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ShowAngledLabels {
            get {
                return this.showAngledLabelsField;
            }
            set {
                this.showAngledLabelsField = value;
                this.RaisePropertyChanged("ShowAngledLabels");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
                this.RaisePropertyChanged("Title");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MinimumValue {
            get {
                return this.minimumValueField;
            }
            set {
                this.minimumValueField = value;
                this.RaisePropertyChanged("MinimumValue");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinimumValueSpecified {
            get {
                return this.minimumValueFieldSpecified;
            }
            set {
                this.minimumValueFieldSpecified = value;
                this.RaisePropertyChanged("MinimumValueSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MaximumValue {
            get {
                return this.maximumValueField;
            }
            set {
                this.maximumValueField = value;
                this.RaisePropertyChanged("MaximumValue");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaximumValueSpecified {
            get {
                return this.maximumValueFieldSpecified;
            }
            set {
                this.maximumValueFieldSpecified = value;
                this.RaisePropertyChanged("MaximumValueSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "1")]
        public float ScaleUnit {
            get {
                return this.scaleUnitField;
            }
            set {
                this.scaleUnitField = value;
                this.RaisePropertyChanged("ScaleUnit");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AxesTitleFormat AxesTitleFormat {
            get {
                return this.axesTitleFormatField;
            }
            set {
                this.axesTitleFormatField = value;
                this.RaisePropertyChanged("AxesTitleFormat");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AxesTitleFormatSpecified {
            get {
                return this.axesTitleFormatFieldSpecified;
            }
            set {
                this.axesTitleFormatFieldSpecified = value;
                this.RaisePropertyChanged("AxesTitleFormatSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint DecimalPlaces {
            get {
                return this.decimalPlacesField;
            }
            set {
                this.decimalPlacesField = value;
                this.RaisePropertyChanged("DecimalPlaces");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ZeroLine {
            get {
                return this.zeroLineField;
            }
            set {
                this.zeroLineField = value;
                this.RaisePropertyChanged("ZeroLine");
            }
        }
    }
}
