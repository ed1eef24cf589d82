namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DocumentGroup : Group {
        
        private User authorField;
        
        private Company companyField;
        
        private Category categoryField;
        
        private Keywords keywordsField;
        
        private Description descriptionField;
        
        private DateTimeStamps dateTimeStampsField;
        
        private Version versionField;
        
        private Statistics statisticsField;
        
        private ModifiedProtected modifiedProtectedField;
        
        private DocumentPath documentPathField;
        
        private Language languageField;
        
        private AccessGroup accessGroupField;
        
        private PrintingOptions printingOptionsField;
        
        private PdfExportOptions pdfExportOptionsField;
        
        private CrossPlatformOptions crossPlatformOptionsField;
        
        private DocumentSpellingOptions documentSpellingOptionsField;
        
        private CommentsOptions commentsOptionsField;
        
        private HyperlinkOptions hyperlinkOptionsField;
        
        private PreviewOptions previewOptionsField;
        
        private PreviewImageData previewImageDataField;
        
        public User Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
                this.RaisePropertyChanged("Author");
            }
        }
        
        public Company Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
                this.RaisePropertyChanged("Company");
            }
        }
        
        public Category Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
                this.RaisePropertyChanged("Category");
            }
        }
        
        public Keywords Keywords {
            get {
                return this.keywordsField;
            }
            set {
                this.keywordsField = value;
                this.RaisePropertyChanged("Keywords");
            }
        }
        
        public Description Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        public DateTimeStamps DateTimeStamps {
            get {
                return this.dateTimeStampsField;
            }
            set {
                this.dateTimeStampsField = value;
                this.RaisePropertyChanged("DateTimeStamps");
            }
        }
        
        public Version Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("Version");
            }
        }
        
        public Statistics Statistics {
            get {
                return this.statisticsField;
            }
            set {
                this.statisticsField = value;
                this.RaisePropertyChanged("Statistics");
            }
        }
        
        public ModifiedProtected ModifiedProtected {
            get {
                return this.modifiedProtectedField;
            }
            set {
                this.modifiedProtectedField = value;
                this.RaisePropertyChanged("ModifiedProtected");
            }
        }
        
        public DocumentPath DocumentPath {
            get {
                return this.documentPathField;
            }
            set {
                this.documentPathField = value;
                this.RaisePropertyChanged("DocumentPath");
            }
        }
        
        public Language Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
                this.RaisePropertyChanged("Language");
            }
        }
        
        public AccessGroup AccessGroup {
            get {
                return this.accessGroupField;
            }
            set {
                this.accessGroupField = value;
                this.RaisePropertyChanged("AccessGroup");
            }
        }
        
        public PrintingOptions PrintingOptions {
            get {
                return this.printingOptionsField;
            }
            set {
                this.printingOptionsField = value;
                this.RaisePropertyChanged("PrintingOptions");
            }
        }
        
        public PdfExportOptions PdfExportOptions {
            get {
                return this.pdfExportOptionsField;
            }
            set {
                this.pdfExportOptionsField = value;
                this.RaisePropertyChanged("PdfExportOptions");
            }
        }
        
        public CrossPlatformOptions CrossPlatformOptions {
            get {
                return this.crossPlatformOptionsField;
            }
            set {
                this.crossPlatformOptionsField = value;
                this.RaisePropertyChanged("CrossPlatformOptions");
            }
        }
        
        public DocumentSpellingOptions DocumentSpellingOptions {
            get {
                return this.documentSpellingOptionsField;
            }
            set {
                this.documentSpellingOptionsField = value;
                this.RaisePropertyChanged("DocumentSpellingOptions");
            }
        }
        
        public CommentsOptions CommentsOptions {
            get {
                return this.commentsOptionsField;
            }
            set {
                this.commentsOptionsField = value;
                this.RaisePropertyChanged("CommentsOptions");
            }
        }
        
        public HyperlinkOptions HyperlinkOptions {
            get {
                return this.hyperlinkOptionsField;
            }
            set {
                this.hyperlinkOptionsField = value;
                this.RaisePropertyChanged("HyperlinkOptions");
            }
        }
        
        public PreviewOptions PreviewOptions {
            get {
                return this.previewOptionsField;
            }
            set {
                this.previewOptionsField = value;
                this.RaisePropertyChanged("PreviewOptions");
            }
        }
        
        public PreviewImageData PreviewImageData {
            get {
                return this.previewImageDataField;
            }
            set {
                this.previewImageDataField = value;
                this.RaisePropertyChanged("PreviewImageData");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConnectionGroup : Group {
        
        private Connection connectionField;
        
        private ConnectionStyle connectionStyleField;
        
        private uint indexField;
        
        public Connection Connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
                this.RaisePropertyChanged("Connection");
            }
        }
        
        public ConnectionStyle ConnectionStyle {
            get {
                return this.connectionStyleField;
            }
            set {
                this.connectionStyleField = value;
                this.RaisePropertyChanged("ConnectionStyle");
            }
        }
        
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MapViewGroup : ViewGroup {
        
        private ZoomFactor zoomFactorField;
        
        private ScrollPosition scrollPositionField;
        
        private Selection selectionField;
        
        public ZoomFactor ZoomFactor {
            get {
                return this.zoomFactorField;
            }
            set {
                this.zoomFactorField = value;
                this.RaisePropertyChanged("ZoomFactor");
            }
        }
        
        public ScrollPosition ScrollPosition {
            get {
                return this.scrollPositionField;
            }
            set {
                this.scrollPositionField = value;
                this.RaisePropertyChanged("ScrollPosition");
            }
        }
        
        public Selection Selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
                this.RaisePropertyChanged("Selection");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TopicViewGroup : ViewGroup {
        
        private Collapsed collapsedField;
        
        private Visibility visibilityField;
        
        public Collapsed Collapsed {
            get {
                return this.collapsedField;
            }
            set {
                this.collapsedField = value;
                this.RaisePropertyChanged("Collapsed");
            }
        }
        
        public Visibility Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
                this.RaisePropertyChanged("Visibility");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RelationshipViewGroup : ViewGroup {
        
        private Visibility visibilityField;
        
        public Visibility Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
                this.RaisePropertyChanged("Visibility");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ImageViewGroup : ViewGroup {
        
        private Visibility visibilityField;
        
        public Visibility Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
                this.RaisePropertyChanged("Visibility");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BoundaryViewGroup : ViewGroup {
        
        private Visibility visibilityField;
        
        public Visibility Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
                this.RaisePropertyChanged("Visibility");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAtLevelDefaultsGroup))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract class DefaultsGroup : Group {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAtLevelDefaultsGroup))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TopicDefaultsGroup : DefaultsGroup {
        
        private Text defaultTextField;
        
        private Color defaultColorField;
        
        private SubTopicShape defaultSubTopicShapeField;
        
        private CalloutFloatingTopicShape defaultCalloutFloatingTopicShapeField;
        
        private LabelFloatingTopicShape defaultLabelFloatingTopicShapeField;
        
        private TopicLayout defaultTopicLayoutField;
        
        private SubTopicsShape defaultSubTopicsShapeField;
        
        public Text DefaultText {
            get {
                return this.defaultTextField;
            }
            set {
                this.defaultTextField = value;
                this.RaisePropertyChanged("DefaultText");
            }
        }
        
        public Color DefaultColor {
            get {
                return this.defaultColorField;
            }
            set {
                this.defaultColorField = value;
                this.RaisePropertyChanged("DefaultColor");
            }
        }
        
        public SubTopicShape DefaultSubTopicShape {
            get {
                return this.defaultSubTopicShapeField;
            }
            set {
                this.defaultSubTopicShapeField = value;
                this.RaisePropertyChanged("DefaultSubTopicShape");
            }
        }
        
        public CalloutFloatingTopicShape DefaultCalloutFloatingTopicShape {
            get {
                return this.defaultCalloutFloatingTopicShapeField;
            }
            set {
                this.defaultCalloutFloatingTopicShapeField = value;
                this.RaisePropertyChanged("DefaultCalloutFloatingTopicShape");
            }
        }
        
        public LabelFloatingTopicShape DefaultLabelFloatingTopicShape {
            get {
                return this.defaultLabelFloatingTopicShapeField;
            }
            set {
                this.defaultLabelFloatingTopicShapeField = value;
                this.RaisePropertyChanged("DefaultLabelFloatingTopicShape");
            }
        }
        
        public TopicLayout DefaultTopicLayout {
            get {
                return this.defaultTopicLayoutField;
            }
            set {
                this.defaultTopicLayoutField = value;
                this.RaisePropertyChanged("DefaultTopicLayout");
            }
        }
        
        public SubTopicsShape DefaultSubTopicsShape {
            get {
                return this.defaultSubTopicsShapeField;
            }
            set {
                this.defaultSubTopicsShapeField = value;
                this.RaisePropertyChanged("DefaultSubTopicsShape");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TopicAtLevelDefaultsGroup : TopicDefaultsGroup {
        
        private uint levelField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
                this.RaisePropertyChanged("Level");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RelationshipDefaultsGroup : DefaultsGroup {
        
        private Color defaultColorField;
        
        private LineStyle defaultLineStyleField;
        
        private AutoRoute defaultAutoRouteField;
        
        private RelationshipLineShape defaultRelationshipLineShapeField;
        
        public Color DefaultColor {
            get {
                return this.defaultColorField;
            }
            set {
                this.defaultColorField = value;
                this.RaisePropertyChanged("DefaultColor");
            }
        }
        
        public LineStyle DefaultLineStyle {
            get {
                return this.defaultLineStyleField;
            }
            set {
                this.defaultLineStyleField = value;
                this.RaisePropertyChanged("DefaultLineStyle");
            }
        }
        
        public AutoRoute DefaultAutoRoute {
            get {
                return this.defaultAutoRouteField;
            }
            set {
                this.defaultAutoRouteField = value;
                this.RaisePropertyChanged("DefaultAutoRoute");
            }
        }
        
        public RelationshipLineShape DefaultRelationshipLineShape {
            get {
                return this.defaultRelationshipLineShapeField;
            }
            set {
                this.defaultRelationshipLineShapeField = value;
                this.RaisePropertyChanged("DefaultRelationshipLineShape");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BoundaryDefaultsGroup : DefaultsGroup {
        
        private Color defaultColorField;
        
        private BoundaryShape defaultBoundaryShapeField;
        
        private LineStyle defaultLineStyleField;
        
        public Color DefaultColor {
            get {
                return this.defaultColorField;
            }
            set {
                this.defaultColorField = value;
                this.RaisePropertyChanged("DefaultColor");
            }
        }
        
        public BoundaryShape DefaultBoundaryShape {
            get {
                return this.defaultBoundaryShapeField;
            }
            set {
                this.defaultBoundaryShapeField = value;
                this.RaisePropertyChanged("DefaultBoundaryShape");
            }
        }
        
        public LineStyle DefaultLineStyle {
            get {
                return this.defaultLineStyleField;
            }
            set {
                this.defaultLineStyleField = value;
                this.RaisePropertyChanged("DefaultLineStyle");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ImageDefaultsGroup : DefaultsGroup {
        
        private ImageSize defaultImageSizeField;
        
        public ImageSize DefaultImageSize {
            get {
                return this.defaultImageSizeField;
            }
            set {
                this.defaultImageSizeField = value;
                this.RaisePropertyChanged("DefaultImageSize");
            }
        }
    }
}
