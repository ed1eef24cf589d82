namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class Comment : INotifyPropertyChanged {
        
        private string textField;
        
        private System.DateTime dateTimeField;
        
        private string authorNameField;
        
        private string authorEmailField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
                this.RaisePropertyChanged("DateTime");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AuthorName {
            get {
                return this.authorNameField;
            }
            set {
                this.authorNameField = value;
                this.RaisePropertyChanged("AuthorName");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AuthorEmail {
            get {
                return this.authorEmailField;
            }
            set {
                this.authorEmailField = value;
                this.RaisePropertyChanged("AuthorEmail");
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
