namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskPercentage : Value {
        
        private byte taskPercentage1Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute("TaskPercentage")]
        public byte TaskPercentage1 {
            get {
                return this.taskPercentage1Field;
            }
            set {
                this.taskPercentage1Field = value;
                this.RaisePropertyChanged("TaskPercentage1");
            }
        }
    }
}
