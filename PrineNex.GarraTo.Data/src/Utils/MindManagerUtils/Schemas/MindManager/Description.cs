namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Description : Value {
        
        private string subjectField;
        
        private string commentsField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
                this.RaisePropertyChanged("Subject");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
                this.RaisePropertyChanged("Comments");
            }
        }
    }
}
