namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneInkSketch))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneSummaryTopic))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneBoundary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneTopic))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract class OneObject : Property {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OneTopic : OneObject {
        
        private Topic topicField;
        
        public Topic Topic {
            get {
                return this.topicField;
            }
            set {
                this.topicField = value;
                this.RaisePropertyChanged("Topic");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OneSummaryTopic : OneObject {
        
        private Topic topicField;
        
        public Topic Topic {
            get {
                return this.topicField;
            }
            set {
                this.topicField = value;
                this.RaisePropertyChanged("Topic");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OneBoundary : OneObject {
        
        private Boundary boundaryField;
        
        public Boundary Boundary {
            get {
                return this.boundaryField;
            }
            set {
                this.boundaryField = value;
                this.RaisePropertyChanged("Boundary");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OneImage : OneObject {
        
        private Image imageField;
        
        public Image Image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
                this.RaisePropertyChanged("Image");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OneInkSketch : OneObject {
        
        private InkSketch inkSketchField;
        
        public InkSketch InkSketch {
            get {
                return this.inkSketchField;
            }
            set {
                this.inkSketchField = value;
                this.RaisePropertyChanged("InkSketch");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Baselines : Property {
        
        private Baseline[] baselineField;
        
        [System.Xml.Serialization.XmlElementAttribute("Baseline")]
        public Baseline[] Baseline {
            get {
                return this.baselineField;
            }
            set {
                this.baselineField = value;
                this.RaisePropertyChanged("Baseline");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Relationships : Objects {
        
        private Relationship[] relationshipField;
        
        [System.Xml.Serialization.XmlElementAttribute("Relationship")]
        public Relationship[] Relationship {
            get {
                return this.relationshipField;
            }
            set {
                this.relationshipField = value;
                this.RaisePropertyChanged("Relationship");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Image : Object {
        
        private ImageViewGroup[] imageViewGroupField;
        
        private ImageData imageDataField;
        
        private ImageSize imageSizeField;
        
        [System.Xml.Serialization.XmlElementAttribute("ImageViewGroup")]
        public ImageViewGroup[] ImageViewGroup {
            get {
                return this.imageViewGroupField;
            }
            set {
                this.imageViewGroupField = value;
                this.RaisePropertyChanged("ImageViewGroup");
            }
        }
        
        public ImageData ImageData {
            get {
                return this.imageDataField;
            }
            set {
                this.imageDataField = value;
                this.RaisePropertyChanged("ImageData");
            }
        }
        
        public ImageSize ImageSize {
            get {
                return this.imageSizeField;
            }
            set {
                this.imageSizeField = value;
                this.RaisePropertyChanged("ImageSize");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AlternateImageData : Object {
        
        private ImageData imageDataField;
        
        public ImageData ImageData {
            get {
                return this.imageDataField;
            }
            set {
                this.imageDataField = value;
                this.RaisePropertyChanged("ImageData");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Boundary : Object {
        
        private BoundaryViewGroup[] boundaryViewGroupField;
        
        private OneSummaryTopic oneSummaryTopicField;
        
        private BoundaryShape boundaryShapeField;
        
        private Color colorField;
        
        private LineStyle lineStyleField;
        
        [System.Xml.Serialization.XmlElementAttribute("BoundaryViewGroup")]
        public BoundaryViewGroup[] BoundaryViewGroup {
            get {
                return this.boundaryViewGroupField;
            }
            set {
                this.boundaryViewGroupField = value;
                this.RaisePropertyChanged("BoundaryViewGroup");
            }
        }
        
        public OneSummaryTopic OneSummaryTopic {
            get {
                return this.oneSummaryTopicField;
            }
            set {
                this.oneSummaryTopicField = value;
                this.RaisePropertyChanged("OneSummaryTopic");
            }
        }
        
        public BoundaryShape BoundaryShape {
            get {
                return this.boundaryShapeField;
            }
            set {
                this.boundaryShapeField = value;
                this.RaisePropertyChanged("BoundaryShape");
            }
        }
        
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
                this.RaisePropertyChanged("Color");
            }
        }
        
        public LineStyle LineStyle {
            get {
                return this.lineStyleField;
            }
            set {
                this.lineStyleField = value;
                this.RaisePropertyChanged("LineStyle");
            }
        }
    }
}
