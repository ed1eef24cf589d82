namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class Topic : Object {
        private SubTopics subTopicsField;
        
        private FloatingTopics floatingTopicsField;
        
        private OneBoundary oneBoundaryField;
        
        private OneImage oneImageField;
        
        private TopicViewGroup[] topicViewGroupField;
        
        private Text textField;
        
        private Color colorField;
        
        private NotesGroup notesGroupField;
        
        private Offset offsetField;
        
        private IconsGroup iconsGroupField;
        
        private SubTopicShape subTopicShapeField;
        
        private LabelFloatingTopicShape labelFloatingTopicShapeField;
        
        private CalloutFloatingTopicShape calloutFloatingTopicShapeField;
        
        private TopicLayout topicLayoutField;
        
        private SubTopicsShape subTopicsShapeField;
        
        private SubTopicsVisibility subTopicsVisibilityField;
        
        private Hyperlink hyperlinkField;
        
        private Task taskField;
        
        private Bookmark bookmarkField;
        
        private Comments commentsField;
        
        private SpellingOptions spellingOptionsField;
        
        private InkGroup inkGroupField;
        
        private OneInkSketch oneInkSketchField;
        
        private AttachmentGroup attachmentGroupField;
        
        private TextLabels textLabelsField;
        
        private BusinessDataGroup businessDataGroupField;
        
        private CustomControlStripData customControlStripDataField;
        
        private TopicReview topicReviewField;
        
        private TopicBookmark topicBookmarkField;
        
        /// <remarks/>
        public SubTopics SubTopics {
            get {
                return this.subTopicsField;
            }
            set {
                this.subTopicsField = value;
                this.RaisePropertyChanged("SubTopics");
            }
        }
        
        /// <remarks/>
        public FloatingTopics FloatingTopics {
            get {
                return this.floatingTopicsField;
            }
            set {
                this.floatingTopicsField = value;
                this.RaisePropertyChanged("FloatingTopics");
            }
        }
        
        /// <remarks/>
        public OneBoundary OneBoundary {
            get {
                return this.oneBoundaryField;
            }
            set {
                this.oneBoundaryField = value;
                this.RaisePropertyChanged("OneBoundary");
            }
        }
        
        /// <remarks/>
        public OneImage OneImage {
            get {
                return this.oneImageField;
            }
            set {
                this.oneImageField = value;
                this.RaisePropertyChanged("OneImage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TopicViewGroup")]
        public TopicViewGroup[] TopicViewGroup {
            get {
                return this.topicViewGroupField;
            }
            set {
                this.topicViewGroupField = value;
                this.RaisePropertyChanged("TopicViewGroup");
            }
        }
        
        /// <remarks/>
        public Text Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }
        
        /// <remarks/>
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
                this.RaisePropertyChanged("Color");
            }
        }
        
        /// <remarks/>
        public NotesGroup NotesGroup {
            get {
                return this.notesGroupField;
            }
            set {
                this.notesGroupField = value;
                this.RaisePropertyChanged("NotesGroup");
            }
        }
        
        /// <remarks/>
        public Offset Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
                this.RaisePropertyChanged("Offset");
            }
        }
        
        /// <remarks/>
        public IconsGroup IconsGroup {
            get {
                return this.iconsGroupField;
            }
            set {
                this.iconsGroupField = value;
                this.RaisePropertyChanged("IconsGroup");
            }
        }
        
        /// <remarks/>
        public SubTopicShape SubTopicShape {
            get {
                return this.subTopicShapeField;
            }
            set {
                this.subTopicShapeField = value;
                this.RaisePropertyChanged("SubTopicShape");
            }
        }
        
        /// <remarks/>
        public LabelFloatingTopicShape LabelFloatingTopicShape {
            get {
                return this.labelFloatingTopicShapeField;
            }
            set {
                this.labelFloatingTopicShapeField = value;
                this.RaisePropertyChanged("LabelFloatingTopicShape");
            }
        }
        
        /// <remarks/>
        public CalloutFloatingTopicShape CalloutFloatingTopicShape {
            get {
                return this.calloutFloatingTopicShapeField;
            }
            set {
                this.calloutFloatingTopicShapeField = value;
                this.RaisePropertyChanged("CalloutFloatingTopicShape");
            }
        }
        
        /// <remarks/>
        public TopicLayout TopicLayout {
            get {
                return this.topicLayoutField;
            }
            set {
                this.topicLayoutField = value;
                this.RaisePropertyChanged("TopicLayout");
            }
        }
        
        /// <remarks/>
        public SubTopicsShape SubTopicsShape {
            get {
                return this.subTopicsShapeField;
            }
            set {
                this.subTopicsShapeField = value;
                this.RaisePropertyChanged("SubTopicsShape");
            }
        }
        
        /// <remarks/>
        public SubTopicsVisibility SubTopicsVisibility {
            get {
                return this.subTopicsVisibilityField;
            }
            set {
                this.subTopicsVisibilityField = value;
                this.RaisePropertyChanged("SubTopicsVisibility");
            }
        }
        
        /// <remarks/>
        public Hyperlink Hyperlink {
            get {
                return this.hyperlinkField;
            }
            set {
                this.hyperlinkField = value;
                this.RaisePropertyChanged("Hyperlink");
            }
        }
        
        /// <remarks/>
        public Task Task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
                this.RaisePropertyChanged("Task");
            }
        }
        
        /// <remarks/>
        public Bookmark Bookmark {
            get {
                return this.bookmarkField;
            }
            set {
                this.bookmarkField = value;
                this.RaisePropertyChanged("Bookmark");
            }
        }
        
        /// <remarks/>
        public Comments Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
                this.RaisePropertyChanged("Comments");
            }
        }
        
        /// <remarks/>
        public SpellingOptions SpellingOptions {
            get {
                return this.spellingOptionsField;
            }
            set {
                this.spellingOptionsField = value;
                this.RaisePropertyChanged("SpellingOptions");
            }
        }
        
        /// <remarks/>
        public InkGroup InkGroup {
            get {
                return this.inkGroupField;
            }
            set {
                this.inkGroupField = value;
                this.RaisePropertyChanged("InkGroup");
            }
        }
        
        /// <remarks/>
        public OneInkSketch OneInkSketch {
            get {
                return this.oneInkSketchField;
            }
            set {
                this.oneInkSketchField = value;
                this.RaisePropertyChanged("OneInkSketch");
            }
        }
        
        /// <remarks/>
        public AttachmentGroup AttachmentGroup {
            get {
                return this.attachmentGroupField;
            }
            set {
                this.attachmentGroupField = value;
                this.RaisePropertyChanged("AttachmentGroup");
            }
        }
        
        /// <remarks/>
        public TextLabels TextLabels {
            get {
                return this.textLabelsField;
            }
            set {
                this.textLabelsField = value;
                this.RaisePropertyChanged("TextLabels");
            }
        }
        
        /// <remarks/>
        public BusinessDataGroup BusinessDataGroup {
            get {
                return this.businessDataGroupField;
            }
            set {
                this.businessDataGroupField = value;
                this.RaisePropertyChanged("BusinessDataGroup");
            }
        }
        
        /// <remarks/>
        public CustomControlStripData CustomControlStripData {
            get {
                return this.customControlStripDataField;
            }
            set {
                this.customControlStripDataField = value;
                this.RaisePropertyChanged("CustomControlStripData");
            }
        }
        
        /// <remarks/>
        public TopicReview TopicReview {
            get {
                return this.topicReviewField;
            }
            set {
                this.topicReviewField = value;
                this.RaisePropertyChanged("TopicReview");
            }
        }
        
        /// <remarks/>
        public TopicBookmark TopicBookmark {
            get {
                return this.topicBookmarkField;
            }
            set {
                this.topicBookmarkField = value;
                this.RaisePropertyChanged("TopicBookmark");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class SubTopics : Topics {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopics))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class Topics : Objects {
        private Topic[] topicField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Topic")]
        public Topic[] Topic {
            get {
                return this.topicField;
            }
            set {
                this.topicField = value;
                this.RaisePropertyChanged("Topic");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FillColorMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextColorMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskResourceMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskCategoryMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPriorityMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPercentageMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelMarkersSets))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarkers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarkersSets))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Relationships))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Topics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopics))]
    public abstract partial class Objects : Property {
    }
}
