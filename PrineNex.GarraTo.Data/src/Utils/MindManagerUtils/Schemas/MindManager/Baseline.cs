namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public partial class Baseline : System.ComponentModel.INotifyPropertyChanged {
        
        private uint indexField;
        
        private byte[] bIdField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
                this.RaisePropertyChanged("Index");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] BId {
            get {
                return this.bIdField;
            }
            set {
                this.bIdField = value;
                this.RaisePropertyChanged("BId");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
}
