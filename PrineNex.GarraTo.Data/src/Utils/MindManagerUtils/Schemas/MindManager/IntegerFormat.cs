namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class IntegerFormat : Value {
        
        private uint maxIntField;
        
        private bool maxIntFieldSpecified;
        
        private uint minIntField;
        
        private bool minIntFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint MaxInt {
            get {
                return this.maxIntField;
            }
            set {
                this.maxIntField = value;
                this.RaisePropertyChanged("MaxInt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxIntSpecified {
            get {
                return this.maxIntFieldSpecified;
            }
            set {
                this.maxIntFieldSpecified = value;
                this.RaisePropertyChanged("MaxIntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint MinInt {
            get {
                return this.minIntField;
            }
            set {
                this.minIntField = value;
                this.RaisePropertyChanged("MinInt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinIntSpecified {
            get {
                return this.minIntFieldSpecified;
            }
            set {
                this.minIntFieldSpecified = value;
                this.RaisePropertyChanged("MinIntSpecified");
            }
        }
    }
}
