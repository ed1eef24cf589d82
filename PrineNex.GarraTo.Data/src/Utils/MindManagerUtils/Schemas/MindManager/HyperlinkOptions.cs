namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class HyperlinkOptions : Value {
        
        private string baseUrlField;
        
        private bool defaultToAbsoluteField;
        
        public HyperlinkOptions() {
            this.defaultToAbsoluteField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string BaseUrl {
            get {
                return this.baseUrlField;
            }
            set {
                this.baseUrlField = value;
                this.RaisePropertyChanged("BaseUrl");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool DefaultToAbsolute {
            get {
                return this.defaultToAbsoluteField;
            }
            set {
                this.defaultToAbsoluteField = value;
                this.RaisePropertyChanged("DefaultToAbsolute");
            }
        }
    }
}
