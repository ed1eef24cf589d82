namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SubTopicShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicShape1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        urnmindjetLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
        urnmindjetRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedRectangle")]
        urnmindjetRoundedRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hexagon")]
        urnmindjetHexagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Octagon")]
        urnmindjetOctagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Circle")]
        urnmindjetCircle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Oval")]
        urnmindjetOval,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Image")]
        urnmindjetImage,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        urnmindjetTop,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        urnmindjetBottom,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsConnectionPoint {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Outside")]
        urnmindjetOutside,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Spread")]
        urnmindjetSpread,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inside")]
        urnmindjetInside,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsConnectionStyle {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Straight")]
        urnmindjetStraight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Arc")]
        urnmindjetArc,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Curve")]
        urnmindjetCurve,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Elbow")]
        urnmindjetElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedElbow")]
        urnmindjetRoundedElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ShearedElbow")]
        urnmindjetShearedElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Angle")]
        urnmindjetAngle,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsGrowth {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Horizontal")]
        urnmindjetHorizontal,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Vertical")]
        urnmindjetVertical,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsGrowthDirection {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AutomaticHorizontal")]
        urnmindjetAutomaticHorizontal,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LeftAndRight")]
        urnmindjetLeftAndRight,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SubTopicsShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsShape1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Vertical")]
        urnmindjetVertical,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConvexEllipse")]
        urnmindjetConvexEllipse,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConcaveEllipse")]
        urnmindjetConcaveEllipse,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConvexCorner")]
        urnmindjetConvexCorner,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConcaveCorner")]
        urnmindjetConcaveCorner,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inclined")]
        urnmindjetInclined,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Declined")]
        urnmindjetDeclined,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsVerticalAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Middle")]
        urnmindjetMiddle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SubTopicsVerticalGrowthDirection {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AutomaticVertical")]
        urnmindjetAutomaticVertical,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Up")]
        urnmindjetUp,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Down")]
        urnmindjetDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:UpAndDown")]
        urnmindjetUpAndDown,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TableDataValueFormat {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:General")]
        urnmindjetGeneral,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        urnmindjetNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Currency")]
        urnmindjetCurrency,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Percentage")]
        urnmindjetPercentage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        urnmindjetText,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TableDataValueType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        urnmindjetText,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        urnmindjetNumber,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TaskPriority {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio1")]
        urnmindjetPrio1,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio2")]
        urnmindjetPrio2,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio3")]
        urnmindjetPrio3,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio4")]
        urnmindjetPrio4,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio5")]
        urnmindjetPrio5,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio6")]
        urnmindjetPrio6,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio7")]
        urnmindjetPrio7,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio8")]
        urnmindjetPrio8,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio9")]
        urnmindjetPrio9,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TextAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TextCapitalization {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SentenceStyle")]
        urnmindjetSentenceStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:BookTitleStyle")]
        urnmindjetBookTitleStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AllUpperCase")]
        urnmindjetAllUpperCase,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AllLowerCase")]
        urnmindjetAllLowerCase,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TickMarkType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Outside")]
        urnmindjetOutside,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inside")]
        urnmindjetInside,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cross")]
        urnmindjetCross,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TopicLayoutHorizontalAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TopicLayoutVerticalAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        urnmindjetTop,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        urnmindjetBottom,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TopicTextAndImagePosition {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TextLeftImageRight")]
        urnmindjetTextLeftImageRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TextRightImageLeft")]
        urnmindjetTextRightImageLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TextTopImageBottom")]
        urnmindjetTextTopImageBottom,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TextBottomImageTop")]
        urnmindjetTextBottomImageTop,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TopicWidthControl {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FixedWidth")]
        urnmindjetFixedWidth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AutoWidth")]
        urnmindjetAutoWidth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NoWrap")]
        urnmindjetNoWrap,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum VerticalTextAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        urnmindjetTop,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        urnmindjetBottom,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfPrintingDocument {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NotAllowed")]
        urnmindjetNotAllowed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LowResolution")]
        urnmindjetLowResolution,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FullyAllowed")]
        urnmindjetFullyAllowed,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfVersion {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfVersion1_3")]
        urnmindjetPdfVersion1_3,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfVersion1_4")]
        urnmindjetPdfVersion1_4,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfVersion1_5")]
        urnmindjetPdfVersion1_5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfPagePerSheet {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPagePerSheet1")]
        urnmindjetPdfPagePerSheet1,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPagePerSheet2")]
        urnmindjetPdfPagePerSheet2,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPagePerSheet4")]
        urnmindjetPdfPagePerSheet4,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPagePerSheet6")]
        urnmindjetPdfPagePerSheet6,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPagePerSheet8")]
        urnmindjetPdfPagePerSheet8,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPagePerSheet9")]
        urnmindjetPdfPagePerSheet9,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPagePerSheet16")]
        urnmindjetPdfPagePerSheet16,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfResolution {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution72")]
        urnmindjetPdfResolution72,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution96")]
        urnmindjetPdfResolution96,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution100")]
        urnmindjetPdfResolution100,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution150")]
        urnmindjetPdfResolution150,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution200")]
        urnmindjetPdfResolution200,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution300")]
        urnmindjetPdfResolution300,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution400")]
        urnmindjetPdfResolution400,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution600")]
        urnmindjetPdfResolution600,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution1200")]
        urnmindjetPdfResolution1200,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfResolution2400")]
        urnmindjetPdfResolution2400,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfUnits {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfUnitsInches")]
        urnmindjetPdfUnitsInches,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfUnitsMilimeter")]
        urnmindjetPdfUnitsMilimeter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfUnitsPoints")]
        urnmindjetPdfUnitsPoints,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PointShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Square")]
        urnmindjetSquare,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CircleOne")]
        urnmindjetCircleOne,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Triangle")]
        urnmindjetTriangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Diamond")]
        urnmindjetDiamond,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CircleTwo")]
        urnmindjetCircleTwo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:HorizontalLine")]
        urnmindjetHorizontalLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:VerticalLine")]
        urnmindjetVerticalLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cross")]
        urnmindjetCross,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TriangleDown")]
        urnmindjetTriangleDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cascade")]
        urnmindjetCascade,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThreeShapes")]
        urnmindjetThreeShapes,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PositiveCurrencyRepresentation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolNumber")]
        urnmindjetSymbolNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSymbol")]
        urnmindjetNumberSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSpaceNumber")]
        urnmindjetSymbolSpaceNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSpaceSymbol")]
        urnmindjetNumberSpaceSymbol,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SeriesStyle {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        urnmindjetLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Area")]
        urnmindjetArea,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Curve")]
        urnmindjetCurve,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Area-Curve")]
        urnmindjetAreaCurve,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scatter")]
        urnmindjetScatter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bar")]
        urnmindjetBar,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Gantt")]
        urnmindjetGantt,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cube")]
        urnmindjetCube,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Pie")]
        urnmindjetPie,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Doughnut")]
        urnmindjetDoughnut,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Pyramid")]
        urnmindjetPyramid,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum StructureGrowthDirection {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LeftAndRight")]
        urnmindjetLeftAndRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Automatic")]
        urnmindjetAutomatic,
    }
}
