namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class Relationship : Object {
        
        private ConnectionGroup[] connectionGroupField;
        
        private FloatingTopics floatingTopicsField;
        
        private RelationshipViewGroup[] relationshipViewGroupField;
        
        private Color colorField;
        
        private LineStyle lineStyleField;
        
        private AutoRoute autoRouteField;
        
        private RelationshipLineShape relationshipLineShapeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ConnectionGroup")]
        public ConnectionGroup[] ConnectionGroup {
            get {
                return this.connectionGroupField;
            }
            set {
                this.connectionGroupField = value;
                this.RaisePropertyChanged("ConnectionGroup");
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
        [System.Xml.Serialization.XmlElementAttribute("RelationshipViewGroup")]
        public RelationshipViewGroup[] RelationshipViewGroup {
            get {
                return this.relationshipViewGroupField;
            }
            set {
                this.relationshipViewGroupField = value;
                this.RaisePropertyChanged("RelationshipViewGroup");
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
        public LineStyle LineStyle {
            get {
                return this.lineStyleField;
            }
            set {
                this.lineStyleField = value;
                this.RaisePropertyChanged("LineStyle");
            }
        }
        
        /// <remarks/>
        public AutoRoute AutoRoute {
            get {
                return this.autoRouteField;
            }
            set {
                this.autoRouteField = value;
                this.RaisePropertyChanged("AutoRoute");
            }
        }
        
        /// <remarks/>
        public RelationshipLineShape RelationshipLineShape {
            get {
                return this.relationshipLineShapeField;
            }
            set {
                this.relationshipLineShapeField = value;
                this.RaisePropertyChanged("RelationshipLineShape");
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
    public partial class FloatingTopics : Topics {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class StyleGroup : Group {
        
        private TopicDefaultsGroup rootTopicDefaultsGroupField;
        
        private TopicAtLevelDefaultsGroup[] rootSubTopicDefaultsGroupField;
        
        private TopicDefaultsGroup calloutTopicDefaultsGroupField;
        
        private TopicAtLevelDefaultsGroup[] calloutSubTopicDefaultsGroupField;
        
        private TopicDefaultsGroup labelTopicDefaultsGroupField;
        
        private TopicAtLevelDefaultsGroup[] labelSubTopicDefaultsGroupField;
        
        private TopicDefaultsGroup orgChartTopicDefaultsGroupField;
        
        private TopicAtLevelDefaultsGroup[] orgChartSubTopicDefaultsGroupField;
        
        private RelationshipDefaultsGroup relationshipDefaultsGroupField;
        
        private BoundaryDefaultsGroup boundaryDefaultsGroupField;
        
        private ImageDefaultsGroup imageDefaultsGroupField;
        
        private Structure structureField;
        
        private BackgroundFill backgroundFillField;
        
        private BackgroundImageData backgroundImageDataField;
        
        private ThreeDLook threeDLookField;
        
        private VisibilityStyle visibilityStyleField;
        
        private SpacingStretchFactors spacingStretchFactorsField;
        
        private NotesDefaultFont notesDefaultFontField;
        
        private BackgroundImageData notesInkBackgroundImageDataField;
        
        /// <remarks/>
        public TopicDefaultsGroup RootTopicDefaultsGroup {
            get {
                return this.rootTopicDefaultsGroupField;
            }
            set {
                this.rootTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("RootTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RootSubTopicDefaultsGroup")]
        public TopicAtLevelDefaultsGroup[] RootSubTopicDefaultsGroup {
            get {
                return this.rootSubTopicDefaultsGroupField;
            }
            set {
                this.rootSubTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("RootSubTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        public TopicDefaultsGroup CalloutTopicDefaultsGroup {
            get {
                return this.calloutTopicDefaultsGroupField;
            }
            set {
                this.calloutTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("CalloutTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CalloutSubTopicDefaultsGroup")]
        public TopicAtLevelDefaultsGroup[] CalloutSubTopicDefaultsGroup {
            get {
                return this.calloutSubTopicDefaultsGroupField;
            }
            set {
                this.calloutSubTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("CalloutSubTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        public TopicDefaultsGroup LabelTopicDefaultsGroup {
            get {
                return this.labelTopicDefaultsGroupField;
            }
            set {
                this.labelTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("LabelTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LabelSubTopicDefaultsGroup")]
        public TopicAtLevelDefaultsGroup[] LabelSubTopicDefaultsGroup {
            get {
                return this.labelSubTopicDefaultsGroupField;
            }
            set {
                this.labelSubTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("LabelSubTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        public TopicDefaultsGroup OrgChartTopicDefaultsGroup {
            get {
                return this.orgChartTopicDefaultsGroupField;
            }
            set {
                this.orgChartTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("OrgChartTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OrgChartSubTopicDefaultsGroup")]
        public TopicAtLevelDefaultsGroup[] OrgChartSubTopicDefaultsGroup {
            get {
                return this.orgChartSubTopicDefaultsGroupField;
            }
            set {
                this.orgChartSubTopicDefaultsGroupField = value;
                this.RaisePropertyChanged("OrgChartSubTopicDefaultsGroup");
            }
        }
        
        /// <remarks/>
        public RelationshipDefaultsGroup RelationshipDefaultsGroup {
            get {
                return this.relationshipDefaultsGroupField;
            }
            set {
                this.relationshipDefaultsGroupField = value;
                this.RaisePropertyChanged("RelationshipDefaultsGroup");
            }
        }
        
        /// <remarks/>
        public BoundaryDefaultsGroup BoundaryDefaultsGroup {
            get {
                return this.boundaryDefaultsGroupField;
            }
            set {
                this.boundaryDefaultsGroupField = value;
                this.RaisePropertyChanged("BoundaryDefaultsGroup");
            }
        }
        
        /// <remarks/>
        public ImageDefaultsGroup ImageDefaultsGroup {
            get {
                return this.imageDefaultsGroupField;
            }
            set {
                this.imageDefaultsGroupField = value;
                this.RaisePropertyChanged("ImageDefaultsGroup");
            }
        }
        
        /// <remarks/>
        public Structure Structure {
            get {
                return this.structureField;
            }
            set {
                this.structureField = value;
                this.RaisePropertyChanged("Structure");
            }
        }
        
        /// <remarks/>
        public BackgroundFill BackgroundFill {
            get {
                return this.backgroundFillField;
            }
            set {
                this.backgroundFillField = value;
                this.RaisePropertyChanged("BackgroundFill");
            }
        }
        
        /// <remarks/>
        public BackgroundImageData BackgroundImageData {
            get {
                return this.backgroundImageDataField;
            }
            set {
                this.backgroundImageDataField = value;
                this.RaisePropertyChanged("BackgroundImageData");
            }
        }
        
        /// <remarks/>
        public ThreeDLook ThreeDLook {
            get {
                return this.threeDLookField;
            }
            set {
                this.threeDLookField = value;
                this.RaisePropertyChanged("ThreeDLook");
            }
        }
        
        /// <remarks/>
        public VisibilityStyle VisibilityStyle {
            get {
                return this.visibilityStyleField;
            }
            set {
                this.visibilityStyleField = value;
                this.RaisePropertyChanged("VisibilityStyle");
            }
        }
        
        /// <remarks/>
        public SpacingStretchFactors SpacingStretchFactors {
            get {
                return this.spacingStretchFactorsField;
            }
            set {
                this.spacingStretchFactorsField = value;
                this.RaisePropertyChanged("SpacingStretchFactors");
            }
        }
        
        /// <remarks/>
        public NotesDefaultFont NotesDefaultFont {
            get {
                return this.notesDefaultFontField;
            }
            set {
                this.notesDefaultFontField = value;
                this.RaisePropertyChanged("NotesDefaultFont");
            }
        }
        
        /// <remarks/>
        public BackgroundImageData NotesInkBackgroundImageData {
            get {
                return this.notesInkBackgroundImageDataField;
            }
            set {
                this.notesInkBackgroundImageDataField = value;
                this.RaisePropertyChanged("NotesInkBackgroundImageData");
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
    public partial class MarkersSetGroup : Group {
        
        private IconMarkersSets iconMarkersSetsField;
        
        private Name iconMarkersNameField;
        
        private IconMarkers iconMarkersField;
        
        private Name fillColorMarkersNameField;
        
        private FillColorMarkers fillColorMarkersField;
        
        private Name textColorMarkersNameField;
        
        private TextColorMarkers textColorMarkersField;
        
        private Name taskPercentageMarkersNameField;
        
        private TaskPercentageMarkers taskPercentageMarkersField;
        
        private Name taskPriorityMarkersNameField;
        
        private TaskPriorityMarkers taskPriorityMarkersField;
        
        private Name taskCategoryMarkersNameField;
        
        private TaskCategoryMarkers taskCategoryMarkersField;
        
        private Name taskResourceMarkersNameField;
        
        private TaskResourceMarkers taskResourceMarkersField;
        
        private TextLabelMarkersSets textLabelMarkersSetsField;
        
        /// <remarks/>
        public IconMarkersSets IconMarkersSets {
            get {
                return this.iconMarkersSetsField;
            }
            set {
                this.iconMarkersSetsField = value;
                this.RaisePropertyChanged("IconMarkersSets");
            }
        }
        
        /// <remarks/>
        public Name IconMarkersName {
            get {
                return this.iconMarkersNameField;
            }
            set {
                this.iconMarkersNameField = value;
                this.RaisePropertyChanged("IconMarkersName");
            }
        }
        
        /// <remarks/>
        public IconMarkers IconMarkers {
            get {
                return this.iconMarkersField;
            }
            set {
                this.iconMarkersField = value;
                this.RaisePropertyChanged("IconMarkers");
            }
        }
        
        /// <remarks/>
        public Name FillColorMarkersName {
            get {
                return this.fillColorMarkersNameField;
            }
            set {
                this.fillColorMarkersNameField = value;
                this.RaisePropertyChanged("FillColorMarkersName");
            }
        }
        
        /// <remarks/>
        public FillColorMarkers FillColorMarkers {
            get {
                return this.fillColorMarkersField;
            }
            set {
                this.fillColorMarkersField = value;
                this.RaisePropertyChanged("FillColorMarkers");
            }
        }
        
        /// <remarks/>
        public Name TextColorMarkersName {
            get {
                return this.textColorMarkersNameField;
            }
            set {
                this.textColorMarkersNameField = value;
                this.RaisePropertyChanged("TextColorMarkersName");
            }
        }
        
        /// <remarks/>
        public TextColorMarkers TextColorMarkers {
            get {
                return this.textColorMarkersField;
            }
            set {
                this.textColorMarkersField = value;
                this.RaisePropertyChanged("TextColorMarkers");
            }
        }
        
        /// <remarks/>
        public Name TaskPercentageMarkersName {
            get {
                return this.taskPercentageMarkersNameField;
            }
            set {
                this.taskPercentageMarkersNameField = value;
                this.RaisePropertyChanged("TaskPercentageMarkersName");
            }
        }
        
        /// <remarks/>
        public TaskPercentageMarkers TaskPercentageMarkers {
            get {
                return this.taskPercentageMarkersField;
            }
            set {
                this.taskPercentageMarkersField = value;
                this.RaisePropertyChanged("TaskPercentageMarkers");
            }
        }
        
        /// <remarks/>
        public Name TaskPriorityMarkersName {
            get {
                return this.taskPriorityMarkersNameField;
            }
            set {
                this.taskPriorityMarkersNameField = value;
                this.RaisePropertyChanged("TaskPriorityMarkersName");
            }
        }
        
        /// <remarks/>
        public TaskPriorityMarkers TaskPriorityMarkers {
            get {
                return this.taskPriorityMarkersField;
            }
            set {
                this.taskPriorityMarkersField = value;
                this.RaisePropertyChanged("TaskPriorityMarkers");
            }
        }
        
        /// <remarks/>
        public Name TaskCategoryMarkersName {
            get {
                return this.taskCategoryMarkersNameField;
            }
            set {
                this.taskCategoryMarkersNameField = value;
                this.RaisePropertyChanged("TaskCategoryMarkersName");
            }
        }
        
        /// <remarks/>
        public TaskCategoryMarkers TaskCategoryMarkers {
            get {
                return this.taskCategoryMarkersField;
            }
            set {
                this.taskCategoryMarkersField = value;
                this.RaisePropertyChanged("TaskCategoryMarkers");
            }
        }
        
        /// <remarks/>
        public Name TaskResourceMarkersName {
            get {
                return this.taskResourceMarkersNameField;
            }
            set {
                this.taskResourceMarkersNameField = value;
                this.RaisePropertyChanged("TaskResourceMarkersName");
            }
        }
        
        /// <remarks/>
        public TaskResourceMarkers TaskResourceMarkers {
            get {
                return this.taskResourceMarkersField;
            }
            set {
                this.taskResourceMarkersField = value;
                this.RaisePropertyChanged("TaskResourceMarkers");
            }
        }
        
        /// <remarks/>
        public TextLabelMarkersSets TextLabelMarkersSets {
            get {
                return this.textLabelMarkersSetsField;
            }
            set {
                this.textLabelMarkersSetsField = value;
                this.RaisePropertyChanged("TextLabelMarkersSets");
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
    public partial class Style : Object {
        
        private StyleGroup styleGroupField;
        
        private DocumentGroup documentGroupField;
        
        /// <remarks/>
        public StyleGroup StyleGroup {
            get {
                return this.styleGroupField;
            }
            set {
                this.styleGroupField = value;
                this.RaisePropertyChanged("StyleGroup");
            }
        }
        
        /// <remarks/>
        public DocumentGroup DocumentGroup {
            get {
                return this.documentGroupField;
            }
            set {
                this.documentGroupField = value;
                this.RaisePropertyChanged("DocumentGroup");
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
    public partial class Map : Object {
        
        private OneTopic oneTopicField;
        
        private Relationships relationshipsField;
        
        private StyleGroup styleGroupField;
        
        private MapViewGroup[] mapViewGroupField;
        
        private DocumentGroup documentGroupField;
        
        private MarkersSetGroup markersSetGroupField;
        
        private Baselines baselinesField;
        
        private ReviewGroup reviewGroupField;
        
        private PresenceGroup presenceGroupField;
        
        private Locked lockedField;
        
        private NotesWindow notesWindowField;
        
        /// <remarks/>
        public OneTopic OneTopic {
            get {
                return this.oneTopicField;
            }
            set {
                this.oneTopicField = value;
                this.RaisePropertyChanged("OneTopic");
            }
        }
        
        /// <remarks/>
        public Relationships Relationships {
            get {
                return this.relationshipsField;
            }
            set {
                this.relationshipsField = value;
                this.RaisePropertyChanged("Relationships");
            }
        }
        
        /// <remarks/>
        public StyleGroup StyleGroup {
            get {
                return this.styleGroupField;
            }
            set {
                this.styleGroupField = value;
                this.RaisePropertyChanged("StyleGroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MapViewGroup")]
        public MapViewGroup[] MapViewGroup {
            get {
                return this.mapViewGroupField;
            }
            set {
                this.mapViewGroupField = value;
                this.RaisePropertyChanged("MapViewGroup");
            }
        }
        
        /// <remarks/>
        public DocumentGroup DocumentGroup {
            get {
                return this.documentGroupField;
            }
            set {
                this.documentGroupField = value;
                this.RaisePropertyChanged("DocumentGroup");
            }
        }
        
        /// <remarks/>
        public MarkersSetGroup MarkersSetGroup {
            get {
                return this.markersSetGroupField;
            }
            set {
                this.markersSetGroupField = value;
                this.RaisePropertyChanged("MarkersSetGroup");
            }
        }
        
        /// <remarks/>
        public Baselines Baselines {
            get {
                return this.baselinesField;
            }
            set {
                this.baselinesField = value;
                this.RaisePropertyChanged("Baselines");
            }
        }
        
        /// <remarks/>
        public ReviewGroup ReviewGroup {
            get {
                return this.reviewGroupField;
            }
            set {
                this.reviewGroupField = value;
                this.RaisePropertyChanged("ReviewGroup");
            }
        }
        
        /// <remarks/>
        public PresenceGroup PresenceGroup {
            get {
                return this.presenceGroupField;
            }
            set {
                this.presenceGroupField = value;
                this.RaisePropertyChanged("PresenceGroup");
            }
        }
        
        /// <remarks/>
        public Locked Locked {
            get {
                return this.lockedField;
            }
            set {
                this.lockedField = value;
                this.RaisePropertyChanged("Locked");
            }
        }
        
        /// <remarks/>
        public NotesWindow NotesWindow {
            get {
                return this.notesWindowField;
            }
            set {
                this.notesWindowField = value;
                this.RaisePropertyChanged("NotesWindow");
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
    public partial class MapPart : Object {
        
        private OneTopic oneTopicField;
        
        private Relationships relationshipsField;
        
        private DocumentGroup documentGroupField;
        
        /// <remarks/>
        public OneTopic OneTopic {
            get {
                return this.oneTopicField;
            }
            set {
                this.oneTopicField = value;
                this.RaisePropertyChanged("OneTopic");
            }
        }
        
        /// <remarks/>
        public Relationships Relationships {
            get {
                return this.relationshipsField;
            }
            set {
                this.relationshipsField = value;
                this.RaisePropertyChanged("Relationships");
            }
        }
        
        /// <remarks/>
        public DocumentGroup DocumentGroup {
            get {
                return this.documentGroupField;
            }
            set {
                this.documentGroupField = value;
                this.RaisePropertyChanged("DocumentGroup");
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
    public partial class MarkersSet : Object {
        
        private MarkersSetGroup markersSetGroupField;
        
        private DocumentGroup documentGroupField;
        
        /// <remarks/>
        public MarkersSetGroup MarkersSetGroup {
            get {
                return this.markersSetGroupField;
            }
            set {
                this.markersSetGroupField = value;
                this.RaisePropertyChanged("MarkersSetGroup");
            }
        }
        
        /// <remarks/>
        public DocumentGroup DocumentGroup {
            get {
                return this.documentGroupField;
            }
            set {
                this.documentGroupField = value;
                this.RaisePropertyChanged("DocumentGroup");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003", IsNullable=false)]
    public partial class Clip : System.ComponentModel.INotifyPropertyChanged {
        
        private ClipObject[] clipObjectField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ClipObject")]
        public ClipObject[] ClipObject {
            get {
                return this.clipObjectField;
            }
            set {
                this.clipObjectField = value;
                this.RaisePropertyChanged("ClipObject");
            }
        }
    
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public partial class ClipObject : System.ComponentModel.INotifyPropertyChanged {
        
        private Object objectField;
        
        private ObjectReference parentObjectReferenceField;
        
        private PropertyReference containingPropertyReferenceField;
        
        private uint indexInPropertyField;
        
        private bool indexInPropertyFieldSpecified;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        public Object Object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
                this.RaisePropertyChanged("Object");
            }
        }
        
        /// <remarks/>
        public ObjectReference ParentObjectReference {
            get {
                return this.parentObjectReferenceField;
            }
            set {
                this.parentObjectReferenceField = value;
                this.RaisePropertyChanged("ParentObjectReference");
            }
        }
        
        /// <remarks/>
        public PropertyReference ContainingPropertyReference {
            get {
                return this.containingPropertyReferenceField;
            }
            set {
                this.containingPropertyReferenceField = value;
                this.RaisePropertyChanged("ContainingPropertyReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint IndexInProperty {
            get {
                return this.indexInPropertyField;
            }
            set {
                this.indexInPropertyField = value;
                this.RaisePropertyChanged("IndexInProperty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexInPropertySpecified {
            get {
                return this.indexInPropertyFieldSpecified;
            }
            set {
                this.indexInPropertyFieldSpecified = value;
                this.RaisePropertyChanged("IndexInPropertySpecified");
            }
        }
    
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public partial class PropertyReference : System.ComponentModel.INotifyPropertyChanged {
        
        private PropertyReference containingPropertyReferenceField;
        
        private System.Xml.XmlQualifiedName qualifiedNameField;
        
        private uint[] indexPathField;
        
        public PropertyReference() {
            this.indexPathField = new uint[1];
        }
        
        /// <remarks/>
        public PropertyReference ContainingPropertyReference {
            get {
                return this.containingPropertyReferenceField;
            }
            set {
                this.containingPropertyReferenceField = value;
                this.RaisePropertyChanged("ContainingPropertyReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName QualifiedName {
            get {
                return this.qualifiedNameField;
            }
            set {
                this.qualifiedNameField = value;
                this.RaisePropertyChanged("QualifiedName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint[] IndexPath {
            get {
                return this.indexPathField;
            }
            set {
                this.indexPathField = value;
                this.RaisePropertyChanged("IndexPath");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003", IsNullable=false)]
    public partial class GroupDelta : Delta {
        
        private Delta[] delta1Field;
        
        private string descriptionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Delta")]
        public Delta[] Delta1 {
            get {
                return this.delta1Field;
            }
            set {
                this.delta1Field = value;
                this.RaisePropertyChanged("Delta1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupDelta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangePropertyDelta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoveObjectDelta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddObjectDelta))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    public abstract partial class Delta : System.ComponentModel.INotifyPropertyChanged {
        
        private byte[] deIdField;
        
        private bool foreignField;
        
        public Delta() {
            this.foreignField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] DeId {
            get {
                return this.deIdField;
            }
            set {
                this.deIdField = value;
                this.RaisePropertyChanged("DeId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Foreign {
            get {
                return this.foreignField;
            }
            set {
                this.foreignField = value;
                this.RaisePropertyChanged("Foreign");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    public partial class ChangePropertyDelta : Delta {
        
        private PropertyReference changedPropertyReferenceField;
        
        private ObjectReference changedObjectReferenceField;
        
        private Value beforeChangeValueField;
        
        private Value afterChangeValueField;
        
        /// <remarks/>
        public PropertyReference ChangedPropertyReference {
            get {
                return this.changedPropertyReferenceField;
            }
            set {
                this.changedPropertyReferenceField = value;
                this.RaisePropertyChanged("ChangedPropertyReference");
            }
        }
        
        /// <remarks/>
        public ObjectReference ChangedObjectReference {
            get {
                return this.changedObjectReferenceField;
            }
            set {
                this.changedObjectReferenceField = value;
                this.RaisePropertyChanged("ChangedObjectReference");
            }
        }
        
        /// <remarks/>
        public Value BeforeChangeValue {
            get {
                return this.beforeChangeValueField;
            }
            set {
                this.beforeChangeValueField = value;
                this.RaisePropertyChanged("BeforeChangeValue");
            }
        }
        
        /// <remarks/>
        public Value AfterChangeValue {
            get {
                return this.afterChangeValueField;
            }
            set {
                this.afterChangeValueField = value;
                this.RaisePropertyChanged("AfterChangeValue");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    public partial class RemoveObjectDelta : Delta {
        
        private ObjectReference toRemoveObjectReferenceField;
        
        /// <remarks/>
        public ObjectReference ToRemoveObjectReference {
            get {
                return this.toRemoveObjectReferenceField;
            }
            set {
                this.toRemoveObjectReferenceField = value;
                this.RaisePropertyChanged("ToRemoveObjectReference");
            }
        }
    }
}
