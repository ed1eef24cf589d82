namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class GeneralChartOptions : Value {
        
        private PaletteType paletteTypeField;
        
        private bool paletteTypeFieldSpecified;
        
        private bool threeDimensionalField;
        
        private bool clusterField;
        
        private ChartStackedType chartStackedTypeField;
        
        private bool chartStackedTypeFieldSpecified;
        
        private AxesStyleType axesStyleTypeField;
        
        private bool axesStyleTypeFieldSpecified;
        
        private string titleField;
        
        private byte[] backgroundColorField;
        
        private byte[] chartBoxColorField;
        
        public GeneralChartOptions() {
            this.threeDimensionalField = true;
            this.clusterField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaletteType PaletteType {
            get {
                return this.paletteTypeField;
            }
            set {
                this.paletteTypeField = value;
                this.RaisePropertyChanged("PaletteType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaletteTypeSpecified {
            get {
                return this.paletteTypeFieldSpecified;
            }
            set {
                this.paletteTypeFieldSpecified = value;
                this.RaisePropertyChanged("PaletteTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ThreeDimensional {
            get {
                return this.threeDimensionalField;
            }
            set {
                this.threeDimensionalField = value;
                this.RaisePropertyChanged("ThreeDimensional");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Cluster {
            get {
                return this.clusterField;
            }
            set {
                this.clusterField = value;
                this.RaisePropertyChanged("Cluster");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ChartStackedType ChartStackedType {
            get {
                return this.chartStackedTypeField;
            }
            set {
                this.chartStackedTypeField = value;
                this.RaisePropertyChanged("ChartStackedType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChartStackedTypeSpecified {
            get {
                return this.chartStackedTypeFieldSpecified;
            }
            set {
                this.chartStackedTypeFieldSpecified = value;
                this.RaisePropertyChanged("ChartStackedTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AxesStyleType AxesStyleType {
            get {
                return this.axesStyleTypeField;
            }
            set {
                this.axesStyleTypeField = value;
                this.RaisePropertyChanged("AxesStyleType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AxesStyleTypeSpecified {
            get {
                return this.axesStyleTypeFieldSpecified;
            }
            set {
                this.axesStyleTypeFieldSpecified = value;
                this.RaisePropertyChanged("AxesStyleTypeSpecified");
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] BackgroundColor {
            get {
                return this.backgroundColorField;
            }
            set {
                this.backgroundColorField = value;
                this.RaisePropertyChanged("BackgroundColor");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] ChartBoxColor {
            get {
                return this.chartBoxColorField;
            }
            set {
                this.chartBoxColorField = value;
                this.RaisePropertyChanged("ChartBoxColor");
            }
        }
    }
}
