#pragma warning disable 1591

namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Statistics : Value {
        
        private uint numberOfTopicsField;
        
        private bool numberOfTopicsFieldSpecified;
        
        private uint numberOfWordsField;
        
        private bool numberOfWordsFieldSpecified;
        
        private uint numberOfHyperlinksField;
        
        private bool numberOfHyperlinksFieldSpecified;
        
        private uint numberOfRelationshipsField;
        
        private bool numberOfRelationshipsFieldSpecified;
        
        private uint numberOfPicturesField;
        
        private bool numberOfPicturesFieldSpecified;
        
        private uint numberOfBoundariesField;
        
        private bool numberOfBoundariesFieldSpecified;
        
        private uint numberOfNotesField;
        
        private bool numberOfNotesFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfTopics {
            get {
                return this.numberOfTopicsField;
            }
            set {
                this.numberOfTopicsField = value;
                this.RaisePropertyChanged("NumberOfTopics");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTopicsSpecified {
            get {
                return this.numberOfTopicsFieldSpecified;
            }
            set {
                this.numberOfTopicsFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfTopicsSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfWords {
            get {
                return this.numberOfWordsField;
            }
            set {
                this.numberOfWordsField = value;
                this.RaisePropertyChanged("NumberOfWords");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfWordsSpecified {
            get {
                return this.numberOfWordsFieldSpecified;
            }
            set {
                this.numberOfWordsFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfWordsSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfHyperlinks {
            get {
                return this.numberOfHyperlinksField;
            }
            set {
                this.numberOfHyperlinksField = value;
                this.RaisePropertyChanged("NumberOfHyperlinks");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfHyperlinksSpecified {
            get {
                return this.numberOfHyperlinksFieldSpecified;
            }
            set {
                this.numberOfHyperlinksFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfHyperlinksSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfRelationships {
            get {
                return this.numberOfRelationshipsField;
            }
            set {
                this.numberOfRelationshipsField = value;
                this.RaisePropertyChanged("NumberOfRelationships");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfRelationshipsSpecified {
            get {
                return this.numberOfRelationshipsFieldSpecified;
            }
            set {
                this.numberOfRelationshipsFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfRelationshipsSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfPictures {
            get {
                return this.numberOfPicturesField;
            }
            set {
                this.numberOfPicturesField = value;
                this.RaisePropertyChanged("NumberOfPictures");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfPicturesSpecified {
            get {
                return this.numberOfPicturesFieldSpecified;
            }
            set {
                this.numberOfPicturesFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfPicturesSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfBoundaries {
            get {
                return this.numberOfBoundariesField;
            }
            set {
                this.numberOfBoundariesField = value;
                this.RaisePropertyChanged("NumberOfBoundaries");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBoundariesSpecified {
            get {
                return this.numberOfBoundariesFieldSpecified;
            }
            set {
                this.numberOfBoundariesFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfBoundariesSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfNotes {
            get {
                return this.numberOfNotesField;
            }
            set {
                this.numberOfNotesField = value;
                this.RaisePropertyChanged("NumberOfNotes");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfNotesSpecified {
            get {
                return this.numberOfNotesFieldSpecified;
            }
            set {
                this.numberOfNotesFieldSpecified = value;
                this.RaisePropertyChanged("NumberOfNotesSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Bookmark : Value {
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="NCName")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class TopicLayout : Value {
        
        private TopicWidthControl topicWidthControlField;
        
        private bool topicWidthControlFieldSpecified;
        
        private TopicTextAndImagePosition topicTextAndImagePositionField;
        
        private bool topicTextAndImagePositionFieldSpecified;
        
        private float widthField;
        
        private bool widthFieldSpecified;
        
        private float minimumHeightField;
        
        private bool minimumHeightFieldSpecified;
        
        private TopicLayoutVerticalAlignment topicLayoutVerticalAlignmentField;
        
        private bool topicLayoutVerticalAlignmentFieldSpecified;
        
        private TopicLayoutHorizontalAlignment topicLayoutHorizontalAlignmentField;
        
        private bool topicLayoutHorizontalAlignmentFieldSpecified;

        private float paddingField;

        private bool paddingFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TopicWidthControl TopicWidthControl {
            get {
                return this.topicWidthControlField;
            }
            set {
                this.topicWidthControlField = value;
                this.RaisePropertyChanged("TopicWidthControl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopicWidthControlSpecified {
            get {
                return this.topicWidthControlFieldSpecified;
            }
            set {
                this.topicWidthControlFieldSpecified = value;
                this.RaisePropertyChanged("TopicWidthControlSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TopicTextAndImagePosition TopicTextAndImagePosition {
            get {
                return this.topicTextAndImagePositionField;
            }
            set {
                this.topicTextAndImagePositionField = value;
                this.RaisePropertyChanged("TopicTextAndImagePosition");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopicTextAndImagePositionSpecified {
            get {
                return this.topicTextAndImagePositionFieldSpecified;
            }
            set {
                this.topicTextAndImagePositionFieldSpecified = value;
                this.RaisePropertyChanged("TopicTextAndImagePositionSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
                this.RaisePropertyChanged("Width");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
                this.RaisePropertyChanged("WidthSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MinimumHeight {
            get {
                return this.minimumHeightField;
            }
            set {
                this.minimumHeightField = value;
                this.RaisePropertyChanged("MinimumHeight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinimumHeightSpecified {
            get {
                return this.minimumHeightFieldSpecified;
            }
            set {
                this.minimumHeightFieldSpecified = value;
                this.RaisePropertyChanged("MinimumHeightSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TopicLayoutVerticalAlignment TopicLayoutVerticalAlignment {
            get {
                return this.topicLayoutVerticalAlignmentField;
            }
            set {
                this.topicLayoutVerticalAlignmentField = value;
                this.RaisePropertyChanged("TopicLayoutVerticalAlignment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopicLayoutVerticalAlignmentSpecified {
            get {
                return this.topicLayoutVerticalAlignmentFieldSpecified;
            }
            set {
                this.topicLayoutVerticalAlignmentFieldSpecified = value;
                this.RaisePropertyChanged("TopicLayoutVerticalAlignmentSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TopicLayoutHorizontalAlignment TopicLayoutHorizontalAlignment {
            get {
                return this.topicLayoutHorizontalAlignmentField;
            }
            set {
                this.topicLayoutHorizontalAlignmentField = value;
                this.RaisePropertyChanged("TopicLayoutHorizontalAlignment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopicLayoutHorizontalAlignmentSpecified {
            get {
                return this.topicLayoutHorizontalAlignmentFieldSpecified;
            }
            set {
                this.topicLayoutHorizontalAlignmentFieldSpecified = value;
                this.RaisePropertyChanged("TopicLayoutHorizontalAlignmentSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public float Padding {
            get {
                return this.paddingField;
            }
            set {
                this.paddingField = value;
                this.RaisePropertyChanged("Padding");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool PaddingSpecified {
            get {
                return this.paddingFieldSpecified;
            }
            set {
                this.paddingFieldSpecified = value;
                this.RaisePropertyChanged("PaddingSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ImageSize : Value {
        
        private float widthField;
        
        private bool widthFieldSpecified;
        
        private float heightField;
        
        private bool heightFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
                this.RaisePropertyChanged("Width");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
                this.RaisePropertyChanged("WidthSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
                this.RaisePropertyChanged("Height");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
                this.RaisePropertyChanged("HeightSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class BoundaryShape : Value {
        
        private BoundaryShape1 boundaryShape1Field;
        
        private bool boundaryShape1FieldSpecified;
        
        private float marginField;
        
        private bool marginFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("BoundaryShape")]
        public BoundaryShape1 BoundaryShape1 {
            get {
                return this.boundaryShape1Field;
            }
            set {
                this.boundaryShape1Field = value;
                this.RaisePropertyChanged("BoundaryShape1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BoundaryShape1Specified {
            get {
                return this.boundaryShape1FieldSpecified;
            }
            set {
                this.boundaryShape1FieldSpecified = value;
                this.RaisePropertyChanged("BoundaryShape1Specified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Margin {
            get {
                return this.marginField;
            }
            set {
                this.marginField = value;
                this.RaisePropertyChanged("Margin");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MarginSpecified {
            get {
                return this.marginFieldSpecified;
            }
            set {
                this.marginFieldSpecified = value;
                this.RaisePropertyChanged("MarginSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Version : Value {
        
        private uint majorField;
        
        private uint minorField;
        
        private bool minorFieldSpecified;

        public Version() {
            this.majorField = ((uint)(0));
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint Major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
                this.RaisePropertyChanged("Major");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
                this.RaisePropertyChanged("Minor");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinorSpecified {
            get {
                return this.minorFieldSpecified;
            }
            set {
                this.minorFieldSpecified = value;
                this.RaisePropertyChanged("MinorSpecified");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class VisibilityStyle : Value {
        
        private bool hideRelationshipsField;
        
        private bool hideCodeIconsField;
        
        private bool hideCalloutFloatingTopicsField;
        
        private bool hideLabelFloatingTopicsField;
        
        private bool hideControlStripField;
        
        private bool hideTaskInformationField;
        
        private bool hideTaskInformationYearField;
        
        private bool hideMapVersionNumberField;
        
        private bool hideImagesField;
        
        private bool hideTopicPinsField;
        
        private bool hideBookmarkIconsField;
        
        private bool hideCommentsIconsField;
        
        private bool hideNotesIconsField;
        
        private bool hideHyperlinkIconsField;
        
        private bool hideIconsField;
        
        private bool hideMapMinderIconsField;
        
        private bool hideTopicTagsField;
        
        private bool hideAttachmentIconsField;
        
        private bool hideTextLabelMarkersField;
        
        private bool hideTextLabelGroupNameField;

        private bool hideTopicCommentsField;

        public VisibilityStyle() {
            this.hideRelationshipsField = false;
            this.hideCodeIconsField = false;
            this.hideCalloutFloatingTopicsField = false;
            this.hideLabelFloatingTopicsField = false;
            this.hideControlStripField = false;
            this.hideTaskInformationField = false;
            this.hideTaskInformationYearField = true;
            this.hideMapVersionNumberField = true;
            this.hideImagesField = false;
            this.hideTopicPinsField = false;
            this.hideBookmarkIconsField = false;
            this.hideCommentsIconsField = false;
            this.hideNotesIconsField = false;
            this.hideHyperlinkIconsField = false;
            this.hideIconsField = false;
            this.hideMapMinderIconsField = false;
            this.hideTopicTagsField = false;
            this.hideAttachmentIconsField = false;
            this.hideTextLabelMarkersField = false;
            this.hideTextLabelGroupNameField = false;
            this.hideTopicCommentsField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideRelationships {
            get {
                return this.hideRelationshipsField;
            }
            set {
                this.hideRelationshipsField = value;
                this.RaisePropertyChanged("HideRelationships");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideCodeIcons {
            get {
                return this.hideCodeIconsField;
            }
            set {
                this.hideCodeIconsField = value;
                this.RaisePropertyChanged("HideCodeIcons");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideCalloutFloatingTopics {
            get {
                return this.hideCalloutFloatingTopicsField;
            }
            set {
                this.hideCalloutFloatingTopicsField = value;
                this.RaisePropertyChanged("HideCalloutFloatingTopics");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideLabelFloatingTopics {
            get {
                return this.hideLabelFloatingTopicsField;
            }
            set {
                this.hideLabelFloatingTopicsField = value;
                this.RaisePropertyChanged("HideLabelFloatingTopics");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideControlStrip {
            get {
                return this.hideControlStripField;
            }
            set {
                this.hideControlStripField = value;
                this.RaisePropertyChanged("HideControlStrip");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideTaskInformation {
            get {
                return this.hideTaskInformationField;
            }
            set {
                this.hideTaskInformationField = value;
                this.RaisePropertyChanged("HideTaskInformation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool HideTaskInformationYear {
            get {
                return this.hideTaskInformationYearField;
            }
            set {
                this.hideTaskInformationYearField = value;
                this.RaisePropertyChanged("HideTaskInformationYear");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool HideMapVersionNumber {
            get {
                return this.hideMapVersionNumberField;
            }
            set {
                this.hideMapVersionNumberField = value;
                this.RaisePropertyChanged("HideMapVersionNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideImages {
            get {
                return this.hideImagesField;
            }
            set {
                this.hideImagesField = value;
                this.RaisePropertyChanged("HideImages");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideTopicPins {
            get {
                return this.hideTopicPinsField;
            }
            set {
                this.hideTopicPinsField = value;
                this.RaisePropertyChanged("HideTopicPins");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideBookmarkIcons {
            get {
                return this.hideBookmarkIconsField;
            }
            set {
                this.hideBookmarkIconsField = value;
                this.RaisePropertyChanged("HideBookmarkIcons");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideCommentsIcons {
            get {
                return this.hideCommentsIconsField;
            }
            set {
                this.hideCommentsIconsField = value;
                this.RaisePropertyChanged("HideCommentsIcons");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideNotesIcons {
            get {
                return this.hideNotesIconsField;
            }
            set {
                this.hideNotesIconsField = value;
                this.RaisePropertyChanged("HideNotesIcons");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideHyperlinkIcons {
            get {
                return this.hideHyperlinkIconsField;
            }
            set {
                this.hideHyperlinkIconsField = value;
                this.RaisePropertyChanged("HideHyperlinkIcons");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideIcons {
            get {
                return this.hideIconsField;
            }
            set {
                this.hideIconsField = value;
                this.RaisePropertyChanged("HideIcons");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideMapMinderIcons {
            get {
                return this.hideMapMinderIconsField;
            }
            set {
                this.hideMapMinderIconsField = value;
                this.RaisePropertyChanged("HideMapMinderIcons");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideTopicTags {
            get {
                return this.hideTopicTagsField;
            }
            set {
                this.hideTopicTagsField = value;
                this.RaisePropertyChanged("HideTopicTags");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideAttachmentIcons {
            get {
                return this.hideAttachmentIconsField;
            }
            set {
                this.hideAttachmentIconsField = value;
                this.RaisePropertyChanged("HideAttachmentIcons");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideTextLabelMarkers {
            get {
                return this.hideTextLabelMarkersField;
            }
            set {
                this.hideTextLabelMarkersField = value;
                this.RaisePropertyChanged("HideTextLabelMarkers");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideTextLabelGroupName {
            get {
                return this.hideTextLabelGroupNameField;
            }
            set {
                this.hideTextLabelGroupNameField = value;
                this.RaisePropertyChanged("HideTextLabelGroupName");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideTopicComments {
            get {
                return this.hideTopicCommentsField;
            }
            set {
                this.hideTopicCommentsField = value;
                this.RaisePropertyChanged("HideTopicComments");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ConnectionStyle : Value {
        
        private ConnectionShape connectionShapeField;
        
        private bool connectionShapeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ConnectionShape ConnectionShape {
            get {
                return this.connectionShapeField;
            }
            set {
                this.connectionShapeField = value;
                this.RaisePropertyChanged("ConnectionShape");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConnectionShapeSpecified {
            get {
                return this.connectionShapeFieldSpecified;
            }
            set {
                this.connectionShapeFieldSpecified = value;
                this.RaisePropertyChanged("ConnectionShapeSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class SubTopicsVisibility : Value {
        
        private bool hiddenField;
        
        private bool hiddenFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
                this.RaisePropertyChanged("Hidden");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HiddenSpecified {
            get {
                return this.hiddenFieldSpecified;
            }
            set {
                this.hiddenFieldSpecified = value;
                this.RaisePropertyChanged("HiddenSpecified");
            }
        }
    }
}

#pragma warning restore 1591
