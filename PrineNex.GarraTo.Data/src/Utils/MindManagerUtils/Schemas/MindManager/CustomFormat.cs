namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CustomFormat : Value {
        
        private CustomFormatOption customFormatOptionField;
        
        private bool customFormatOptionFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CustomFormatOption CustomFormatOption {
            get {
                return this.customFormatOptionField;
            }
            set {
                this.customFormatOptionField = value;
                this.RaisePropertyChanged("CustomFormatOption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomFormatOptionSpecified {
            get {
                return this.customFormatOptionFieldSpecified;
            }
            set {
                this.customFormatOptionFieldSpecified = value;
                this.RaisePropertyChanged("CustomFormatOptionSpecified");
            }
        }
    }
}
