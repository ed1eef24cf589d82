namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("TaskPriority", Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskPriority1 : Value {
        
        private TaskPriority taskPriorityField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TaskPriority TaskPriority {
            get {
                return this.taskPriorityField;
            }
            set {
                this.taskPriorityField = value;
                this.RaisePropertyChanged("TaskPriority");
            }
        }
    }
}
