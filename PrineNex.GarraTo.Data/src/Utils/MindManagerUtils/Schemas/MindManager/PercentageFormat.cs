namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class PercentageFormat : Value {
        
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
}
