namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class ListFormat : Value {
        
        private ListOption[] listOptionField;
        
        private bool enableEditField;
        
        private bool enableEditFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("ListOption")]
        public ListOption[] ListOption {
            get {
                return this.listOptionField;
            }
            set {
                this.listOptionField = value;
                this.RaisePropertyChanged("ListOption");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableEdit {
            get {
                return this.enableEditField;
            }
            set {
                this.enableEditField = value;
                this.RaisePropertyChanged("EnableEdit");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableEditSpecified {
            get {
                return this.enableEditFieldSpecified;
            }
            set {
                this.enableEditFieldSpecified = value;
                this.RaisePropertyChanged("EnableEditSpecified");
            }
        }
    }
}
