namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class ChartSeriesShapesOptions : Value {
        
        private float gapWidthField;
        
        private BarStyle barStyleField;
        
        private bool barStyleFieldSpecified;
        
        private PointShape pointShapeField;
        
        private bool pointShapeFieldSpecified;
        
        private SeriesStyle seriesStyleField;
        
        private bool seriesStyleFieldSpecified;
        
        private bool showPointLabelsField;
        
        private GroupBy groupByField;
        
        private bool groupByFieldSpecified;
        
        public ChartSeriesShapesOptions() {
            this.gapWidthField = ((float)(25));
            this.showPointLabelsField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "25")]
        public float GapWidth {
            get {
                return this.gapWidthField;
            }
            set {
                this.gapWidthField = value;
                this.RaisePropertyChanged("GapWidth");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BarStyle BarStyle {
            get {
                return this.barStyleField;
            }
            set {
                this.barStyleField = value;
                this.RaisePropertyChanged("BarStyle");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BarStyleSpecified {
            get {
                return this.barStyleFieldSpecified;
            }
            set {
                this.barStyleFieldSpecified = value;
                this.RaisePropertyChanged("BarStyleSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PointShape PointShape {
            get {
                return this.pointShapeField;
            }
            set {
                this.pointShapeField = value;
                this.RaisePropertyChanged("PointShape");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PointShapeSpecified {
            get {
                return this.pointShapeFieldSpecified;
            }
            set {
                this.pointShapeFieldSpecified = value;
                this.RaisePropertyChanged("PointShapeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SeriesStyle SeriesStyle {
            get {
                return this.seriesStyleField;
            }
            set {
                this.seriesStyleField = value;
                this.RaisePropertyChanged("SeriesStyle");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SeriesStyleSpecified {
            get {
                return this.seriesStyleFieldSpecified;
            }
            set {
                this.seriesStyleFieldSpecified = value;
                this.RaisePropertyChanged("SeriesStyleSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ShowPointLabels {
            get {
                return this.showPointLabelsField;
            }
            set {
                this.showPointLabelsField = value;
                this.RaisePropertyChanged("ShowPointLabels");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GroupBy GroupBy {
            get {
                return this.groupByField;
            }
            set {
                this.groupByField = value;
                this.RaisePropertyChanged("GroupBy");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GroupBySpecified {
            get {
                return this.groupByFieldSpecified;
            }
            set {
                this.groupByFieldSpecified = value;
                this.RaisePropertyChanged("GroupBySpecified");
            }
        }
    }
}
