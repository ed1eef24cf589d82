namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.Schemas.MindManager {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum CustomFormatOption {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inline")]
        urnmindjetInline,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Dropdown")]
        urnmindjetDropdown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PopupDialog")]
        urnmindjetPopupDialog,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum CustomPropertyDataValueFormat {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Currency")]
        urnmindjetCurrency,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Percentage")]
        urnmindjetPercentage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        urnmindjetText,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Color")]
        urnmindjetColor,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Date")]
        urnmindjetDate,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Time")]
        urnmindjetTime,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DateAndTime")]
        urnmindjetDateAndTime,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MaskedField")]
        urnmindjetMaskedField,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MultiLineText")]
        urnmindjetMultiLineText,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Boolean")]
        urnmindjetBoolean,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Integer")]
        urnmindjetInteger,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FileLink")]
        urnmindjetFileLink,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:List")]
        urnmindjetList,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Real")]
        urnmindjetReal,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Custom")]
        urnmindjetCustom,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum CustomPropertyDataValueType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        urnmindjetText,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        urnmindjetNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Color")]
        urnmindjetColor,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DateTime")]
        urnmindjetDateTime,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Integer")]
        urnmindjetInteger,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum DurationUnit {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hour")]
        urnmindjetHour,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Day")]
        urnmindjetDay,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Week")]
        urnmindjetWeek,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Month")]
        urnmindjetMonth,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum GroupBy {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rows")]
        urnmindjetRows,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Columns")]
        urnmindjetColumns,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum HyperlinkSourceHandling {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CopySource")]
        urnmindjetCopySource,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LinkToSource")]
        urnmindjetLinkToSource,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:KeepLink")]
        urnmindjetKeepLink,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum HyperlinkType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Unknown")]
        urnmindjetUnknown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DocumentHyperlink")]
        urnmindjetDocumentHyperlink,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:WebHyperlink")]
        urnmindjetWebHyperlink,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum IconType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Unknown")]
        urnmindjetUnknown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyHappy")]
        urnmindjetSmileyHappy,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyNeutral")]
        urnmindjetSmileyNeutral,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileySad")]
        urnmindjetSmileySad,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyAngry")]
        urnmindjetSmileyAngry,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyScreaming")]
        urnmindjetSmileyScreaming,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Clock")]
        urnmindjetClock,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Calendar")]
        urnmindjetCalendar,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Letter")]
        urnmindjetLetter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Email")]
        urnmindjetEmail,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Mailbox")]
        urnmindjetMailbox,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Megaphone")]
        urnmindjetMegaphone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:House")]
        urnmindjetHouse,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rolodex")]
        urnmindjetRolodex,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Dollar")]
        urnmindjetDollar,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Euro")]
        urnmindjetEuro,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagRed")]
        urnmindjetFlagRed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagBlue")]
        urnmindjetFlagBlue,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagGreen")]
        urnmindjetFlagGreen,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagBlack")]
        urnmindjetFlagBlack,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagOrange")]
        urnmindjetFlagOrange,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagYellow")]
        urnmindjetFlagYellow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagPurple")]
        urnmindjetFlagPurple,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TrafficLightsRed")]
        urnmindjetTrafficLightsRed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker1")]
        urnmindjetMarker1,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker2")]
        urnmindjetMarker2,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker3")]
        urnmindjetMarker3,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker4")]
        urnmindjetMarker4,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker5")]
        urnmindjetMarker5,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker6")]
        urnmindjetMarker6,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker7")]
        urnmindjetMarker7,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Resource1")]
        urnmindjetResource1,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Resource2")]
        urnmindjetResource2,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PadlockLocked")]
        urnmindjetPadlockLocked,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PadlockUnlocked")]
        urnmindjetPadlockUnlocked,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowUp")]
        urnmindjetArrowUp,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowRight")]
        urnmindjetArrowRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TwoEndArrow")]
        urnmindjetTwoEndArrow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Phone")]
        urnmindjetPhone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cellphone")]
        urnmindjetCellphone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Camera")]
        urnmindjetCamera,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Fax")]
        urnmindjetFax,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Stop")]
        urnmindjetStop,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ExclamationMark")]
        urnmindjetExclamationMark,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:QuestionMark")]
        urnmindjetQuestionMark,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThumbsUp")]
        urnmindjetThumbsUp,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OnHold")]
        urnmindjetOnHold,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hourglass")]
        urnmindjetHourglass,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Emergency")]
        urnmindjetEmergency,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NoEntry")]
        urnmindjetNoEntry,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bomb")]
        urnmindjetBomb,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Key")]
        urnmindjetKey,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Glasses")]
        urnmindjetGlasses,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:JudgeHammer")]
        urnmindjetJudgeHammer,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rocket")]
        urnmindjetRocket,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scales")]
        urnmindjetScales,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Redo")]
        urnmindjetRedo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Lightbulb")]
        urnmindjetLightbulb,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CoffeeCup")]
        urnmindjetCoffeeCup,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TwoFeet")]
        urnmindjetTwoFeet,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Meeting")]
        urnmindjetMeeting,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Check")]
        urnmindjetCheck,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Note")]
        urnmindjetNote,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThumbsDown")]
        urnmindjetThumbsDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowLeft")]
        urnmindjetArrowLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowDown")]
        urnmindjetArrowDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Book")]
        urnmindjetBook,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MagnifyingGlass")]
        urnmindjetMagnifyingGlass,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:BrokenConnection")]
        urnmindjetBrokenConnection,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Information")]
        urnmindjetInformation,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Folder")]
        urnmindjetFolder,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ImageTileOption {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:StretchFit")]
        urnmindjetStretchFit,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NoFlip")]
        urnmindjetNoFlip,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlipX")]
        urnmindjetFlipX,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlipY")]
        urnmindjetFlipY,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlipXY")]
        urnmindjetFlipXY,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ImageType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PngImage")]
        urnmindjetPngImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MetafileImage")]
        urnmindjetMetafileImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:IconImage")]
        urnmindjetIconImage,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="LabelFloatingTopicShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LabelFloatingTopicShape1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
        urnmindjetRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedRectangle")]
        urnmindjetRoundedRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Oval")]
        urnmindjetOval,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Highlight")]
        urnmindjetHighlight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Image")]
        urnmindjetImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hexagon")]
        urnmindjetHexagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Octagon")]
        urnmindjetOctagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Circle")]
        urnmindjetCircle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        urnmindjetLine,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LineDashStyle {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Solid")]
        urnmindjetSolid,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundDot")]
        urnmindjetRoundDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SquareDot")]
        urnmindjetSquareDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Dash")]
        urnmindjetDash,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DashDot")]
        urnmindjetDashDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDash")]
        urnmindjetLongDash,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDashDot")]
        urnmindjetLongDashDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDashDotDot")]
        urnmindjetLongDashDotDot,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LineShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bezier")]
        urnmindjetBezier,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Straight")]
        urnmindjetStraight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Angled")]
        urnmindjetAngled,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Curved")]
        urnmindjetCurved,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NegativeCurrencyRepresentation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisSymbolNumber")]
        urnmindjetParenthesisSymbolNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignSymbolNumber")]
        urnmindjetSignSymbolNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSignNumber")]
        urnmindjetSymbolSignNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolNumberSign")]
        urnmindjetSymbolNumberSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisNumberSymbol")]
        urnmindjetParenthesisNumberSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignNumberSymbol")]
        urnmindjetSignNumberSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSignSymbol")]
        urnmindjetNumberSignSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSymbolSign")]
        urnmindjetNumberSymbolSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignNumberSpaceSymbol")]
        urnmindjetSignNumberSpaceSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignSymbolSpaceNumber")]
        urnmindjetSignSymbolSpaceNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSpaceSymbolSign")]
        urnmindjetNumberSpaceSymbolSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSpaceNumberSign")]
        urnmindjetSymbolSpaceNumberSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSpaceSignNumber")]
        urnmindjetSymbolSpaceSignNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSignSpaceSymbol")]
        urnmindjetNumberSignSpaceSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisSymbolSpaceNumber")]
        urnmindjetParenthesisSymbolSpaceNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisNumberSpaceSymbol")]
        urnmindjetParenthesisNumberSpaceSymbol,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NegativeNumberRepresentation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AlwaysNegative")]
        urnmindjetAlwaysNegative,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RedNoNegative")]
        urnmindjetRedNoNegative,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:BlackParenthesis")]
        urnmindjetBlackParenthesis,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RedParenthesis")]
        urnmindjetRedParenthesis,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PageOrientation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Automatic")]
        urnmindjetAutomatic,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Portrait")]
        urnmindjetPortrait,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Landscape")]
        urnmindjetLandscape,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PaletteType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PaletteDefault")]
        urnmindjetPaletteDefault,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Aquamarine")]
        urnmindjetAquamarine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DarkPastels")]
        urnmindjetDarkPastels,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ElectricFire")]
        urnmindjetElectricFire,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Excel")]
        urnmindjetExcel,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Fall")]
        urnmindjetFall,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:GrayScale")]
        urnmindjetGrayScale,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LightPastels")]
        urnmindjetLightPastels,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Nature")]
        urnmindjetNature,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Sephia")]
        urnmindjetSephia,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Spring")]
        urnmindjetSpring,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Sunset")]
        urnmindjetSunset,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Windows")]
        urnmindjetWindows,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Sky")]
        urnmindjetSky,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:EarthTones")]
        urnmindjetEarthTones,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ModernBusiness")]
        urnmindjetModernBusiness,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Mesa")]
        urnmindjetMesa,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Adventure")]
        urnmindjetAdventure,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:HighContrast")]
        urnmindjetHighContrast,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Vivid")]
        urnmindjetVivid,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfChangesAllowed {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OnlyDocumentAssembly")]
        urnmindjetOnlyDocumentAssembly,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OnlyFormField")]
        urnmindjetOnlyFormField,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CommentAuthoring")]
        urnmindjetCommentAuthoring,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:GeneralEditing")]
        urnmindjetGeneralEditing,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfEncryptionLevel {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfEncryptionLevel40Bit")]
        urnmindjetPdfEncryptionLevel40Bit,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfEncryptionLevel128Bit")]
        urnmindjetPdfEncryptionLevel128Bit,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfPageOrder {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPageOrderNone")]
        urnmindjetPdfPageOrderNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPageOrderLeftToRight")]
        urnmindjetPdfPageOrderLeftToRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPageOrderRightToLeft")]
        urnmindjetPdfPageOrderRightToLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPageOrderAcrossFromLeft")]
        urnmindjetPdfPageOrderAcrossFromLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPageOrderDownFromLeft")]
        urnmindjetPdfPageOrderDownFromLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPageOrderAcrossFromRight")]
        urnmindjetPdfPageOrderAcrossFromRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfPageOrderDownFromRight")]
        urnmindjetPdfPageOrderDownFromRight,
    }
}
