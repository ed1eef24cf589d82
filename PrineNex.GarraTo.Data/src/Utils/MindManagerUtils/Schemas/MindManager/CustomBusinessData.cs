namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CustomBusinessData : Value {
        
        private bool zoomContentField;
        
        public CustomBusinessData() {
            this.zoomContentField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ZoomContent {
            get {
                return this.zoomContentField;
            }
            set {
                this.zoomContentField = value;
                this.RaisePropertyChanged("ZoomContent");
            }
        }
    }
}
