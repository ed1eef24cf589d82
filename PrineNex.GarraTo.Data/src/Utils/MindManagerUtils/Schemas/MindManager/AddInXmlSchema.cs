namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class PrintingFont : System.ComponentModel.INotifyPropertyChanged {
        
        private bool boldField;
        
        private bool italicField;
        
        private bool underlineField;
        
        private string nameField;
        
        private float sizeField;
        
        private byte[] colorField;
        
        private bool strikethroughField;
        
        public PrintingFont() {
            this.boldField = false;
            this.italicField = false;
            this.underlineField = false;
            this.nameField = "Arial";
            this.sizeField = 8F;
            this.strikethroughField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Bold {
            get {
                return this.boldField;
            }
            set {
                this.boldField = value;
                this.RaisePropertyChanged("Bold");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Italic {
            get {
                return this.italicField;
            }
            set {
                this.italicField = value;
                this.RaisePropertyChanged("Italic");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Underline {
            get {
                return this.underlineField;
            }
            set {
                this.underlineField = value;
                this.RaisePropertyChanged("Underline");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("Arial")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "8")]
        public float Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
                this.RaisePropertyChanged("Size");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
                this.RaisePropertyChanged("Color");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Strikethrough {
            get {
                return this.strikethroughField;
            }
            set {
                this.strikethroughField = value;
                this.RaisePropertyChanged("Strikethrough");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public partial class ObjectReference : System.ComponentModel.INotifyPropertyChanged {
        
        private byte[] oIdRefField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] OIdRef {
            get {
                return this.oIdRefField;
            }
            set {
                this.oIdRefField = value;
                this.RaisePropertyChanged("OIdRef");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class TextLabel : System.ComponentModel.INotifyPropertyChanged {
        
        private string textLabelNameField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextLabelName {
            get {
                return this.textLabelNameField;
            }
            set {
                this.textLabelNameField = value;
                this.RaisePropertyChanged("TextLabelName");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIcon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StockIcon))]
    public abstract partial class Icon : System.ComponentModel.INotifyPropertyChanged {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CustomIcon : Icon {
        
        private byte[] iconSignatureField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] IconSignature {
            get {
                return this.iconSignatureField;
            }
            set {
                this.iconSignatureField = value;
                this.RaisePropertyChanged("IconSignature");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class StockIcon : Icon {
        
        private IconType iconTypeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IconType IconType {
            get {
                return this.iconTypeField;
            }
            set {
                this.iconTypeField = value;
                this.RaisePropertyChanged("IconType");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class IgnoreSpellingRange : System.ComponentModel.INotifyPropertyChanged {
        
        private uint fromField;
        
        private uint toField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
                this.RaisePropertyChanged("From");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint To {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
                this.RaisePropertyChanged("To");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FontRange))]
    public partial class Font : System.ComponentModel.INotifyPropertyChanged {
        
        private bool boldField;
        
        private bool boldFieldSpecified;
        
        private bool italicField;
        
        private bool italicFieldSpecified;
        
        private bool underlineField;
        
        private bool underlineFieldSpecified;
        
        private string nameField;
        
        private float sizeField;
        
        private bool sizeFieldSpecified;
        
        private byte[] colorField;
        
        private bool strikethroughField;
        
        private bool strikethroughFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Bold {
            get {
                return this.boldField;
            }
            set {
                this.boldField = value;
                this.RaisePropertyChanged("Bold");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BoldSpecified {
            get {
                return this.boldFieldSpecified;
            }
            set {
                this.boldFieldSpecified = value;
                this.RaisePropertyChanged("BoldSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Italic {
            get {
                return this.italicField;
            }
            set {
                this.italicField = value;
                this.RaisePropertyChanged("Italic");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItalicSpecified {
            get {
                return this.italicFieldSpecified;
            }
            set {
                this.italicFieldSpecified = value;
                this.RaisePropertyChanged("ItalicSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Underline {
            get {
                return this.underlineField;
            }
            set {
                this.underlineField = value;
                this.RaisePropertyChanged("Underline");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnderlineSpecified {
            get {
                return this.underlineFieldSpecified;
            }
            set {
                this.underlineFieldSpecified = value;
                this.RaisePropertyChanged("UnderlineSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
                this.RaisePropertyChanged("Size");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SizeSpecified {
            get {
                return this.sizeFieldSpecified;
            }
            set {
                this.sizeFieldSpecified = value;
                this.RaisePropertyChanged("SizeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
                this.RaisePropertyChanged("Color");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Strikethrough {
            get {
                return this.strikethroughField;
            }
            set {
                this.strikethroughField = value;
                this.RaisePropertyChanged("Strikethrough");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StrikethroughSpecified {
            get {
                return this.strikethroughFieldSpecified;
            }
            set {
                this.strikethroughFieldSpecified = value;
                this.RaisePropertyChanged("StrikethroughSpecified");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class FontRange : Font {
        
        private uint fromField;
        
        private uint toField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
                this.RaisePropertyChanged("From");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint To {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
                this.RaisePropertyChanged("To");
            }
        }
    }
}
