namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InkData : BinaryData {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class NotesInkData : BinaryData {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ChartPreviewImage : ImageData {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReviewerIconData : ImageData {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomBusinessDataImage : ImageData {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CustomIconImageData : ImageData {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PreviewImageData : ImageData {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BackgroundImageData : ImageData {
        
        private ImageTileOption imageTileOptionField;
        
        private bool imageTileOptionFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ImageTileOption ImageTileOption {
            get {
                return this.imageTileOptionField;
            }
            set {
                this.imageTileOptionField = value;
                this.RaisePropertyChanged("ImageTileOption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageTileOptionSpecified {
            get {
                return this.imageTileOptionFieldSpecified;
            }
            set {
                this.imageTileOptionFieldSpecified = value;
                this.RaisePropertyChanged("ImageTileOptionSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicShape))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract class TopicShape : ImageData {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SubTopicShape : TopicShape {
        
        private SubTopicShape1 subTopicShape1Field;
        
        private bool subTopicShape1FieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute("SubTopicShape")]
        public SubTopicShape1 SubTopicShape1 {
            get {
                return this.subTopicShape1Field;
            }
            set {
                this.subTopicShape1Field = value;
                this.RaisePropertyChanged("SubTopicShape1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicShape1Specified {
            get {
                return this.subTopicShape1FieldSpecified;
            }
            set {
                this.subTopicShape1FieldSpecified = value;
                this.RaisePropertyChanged("SubTopicShape1Specified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CalloutFloatingTopicShape : TopicShape {
        
        private CalloutFloatingTopicShape1 calloutFloatingTopicShape1Field;
        
        private bool calloutFloatingTopicShape1FieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute("CalloutFloatingTopicShape")]
        public CalloutFloatingTopicShape1 CalloutFloatingTopicShape1 {
            get {
                return this.calloutFloatingTopicShape1Field;
            }
            set {
                this.calloutFloatingTopicShape1Field = value;
                this.RaisePropertyChanged("CalloutFloatingTopicShape1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CalloutFloatingTopicShape1Specified {
            get {
                return this.calloutFloatingTopicShape1FieldSpecified;
            }
            set {
                this.calloutFloatingTopicShape1FieldSpecified = value;
                this.RaisePropertyChanged("CalloutFloatingTopicShape1Specified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LabelFloatingTopicShape : TopicShape {
        
        private LabelFloatingTopicShape1 labelFloatingTopicShape1Field;
        
        private bool labelFloatingTopicShape1FieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute("LabelFloatingTopicShape")]
        public LabelFloatingTopicShape1 LabelFloatingTopicShape1 {
            get {
                return this.labelFloatingTopicShape1Field;
            }
            set {
                this.labelFloatingTopicShape1Field = value;
                this.RaisePropertyChanged("LabelFloatingTopicShape1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LabelFloatingTopicShape1Specified {
            get {
                return this.labelFloatingTopicShape1FieldSpecified;
            }
            set {
                this.labelFloatingTopicShape1FieldSpecified = value;
                this.RaisePropertyChanged("LabelFloatingTopicShape1Specified");
            }
        }
    }
}
