using System.Runtime.Serialization;
using System.ComponentModel;
using System;
using System.Linq.Expressions;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Represents description. Class is auto generated.
	/// </summary>
	[Serializable, DoNotObfuscateType, TableInfo(typeof(Description))]
	public class Description : BusinessObjectBase, IDescription
	{
		#region Public Constants

		/// <summary>
		///The name of the DescriptionId property.
		/// </summary>
		public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";

		/// <summary>
		///The name of the Text property.
		/// </summary>
		public const string TEXT_PROPERTYNAME = "Text";

		/// <summary>
		///The name of the TextRTF property.
		/// </summary>
		public const string TEXTRTF_PROPERTYNAME = "TextRTF";

		#endregion // Public Constants

		#region Private Fields

		/// <summary>
		///Holds the value of the DescriptionId property.
		/// </summary>
		[PropertyName(DESCRIPTIONID_PROPERTYNAME), ColumnInfo(true, false)]
		private Guid _descriptionId;

		/// <summary>
		///Holds the value of the Text property.
		/// </summary>
		[PropertyName(TEXT_PROPERTYNAME), ColumnInfo(false, true)]
		private string _text;

		/// <summary>
		///Holds the value of the TextRTF property.
		/// </summary>
		[PropertyName(TEXTRTF_PROPERTYNAME), ColumnInfo(false, true)]
		private string _textRTF;

        /// <summary>
        /// Subscribes to this object's own change events so every edit reaches the parent. Runs on
        /// each Init, so the handler is added once per initialisation.
        /// </summary>
        protected override void Init()
	    { 
            base.Init();
            PropertyValueChanged += Description_PropertyValueChanged;
	    }

        private void Description_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Only a parent already in the MODIFIED state gets its change information refreshed; a
            // parent in any other state, or no parent, is left alone.
            if (Parent != null && Parent.ObjectState == BusinessObjectState.MODIFIED)
                Parent.SetChangeInformation();
        }
        #endregion

        #region Public Properties

	    /// <summary>
	    /// HTML view derived from TextRTF, not stored. Text is not read here, so the getter shows
	    /// only the rich text.
	    /// </summary>
	    public string TextHTML
	    {
	        get
	        {
	            return TextConverter.RTFToHTML(TextRTF);
	        }
            set
            {
                // Setting HTML writes both stored forms, plain text first and then RTF, each
                // through its own setter, so each may raise its own changing and changed events
                // and either can be cancelled on its own.
                Text = TextConverter.HTMLToPlainText(value);
                TextRTF = TextConverter.HTMLToRTF(value);
            }
	    }

	    #endregion

		#region Constructors

		/// <summary>
		///Constructs a Description object.
		/// </summary>
		public Description()
		{
            // Every new instance gets a fresh key at once, so it has a usable id before it is ever
            // saved.
            _descriptionId = Guid.NewGuid();
		}

        /// <summary>
        /// Constructs a Description object.
        /// </summary>
        public Description(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
		///Deserialization constructor.
		/// </summary>
		public Description(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// An object rebuilt from serialized data is marked PERSISTED, so it is not treated as
			// a new record.
			ObjectState=BusinessObjectState.PERSISTED;
		}

		#endregion

		#region Public Methods

		/// <summary>
		///Gets the type-safe loader for this object.
		/// </summary>
		/// <returns>The generic data loader.</returns>
		public static BusinessObjectDataLoader<Description> GetLoader()
		{
			// A new model instance is created on each call.
			return new GarraToPMModel().GetLoader<Description>();
		}

		#endregion

		#region Public Properties

		/// <summary>
		///The value of the DescriptionId property.
		/// </summary>
		/// <remarks>Gets the Pkey for this object.</remarks>
		[FieldName("_descriptionId"), PromptName(DESCRIPTIONID_PROPERTYNAME), ColumnInfo(true, false)]
		public virtual Guid DescriptionId
		{
			get
			{	
				return _descriptionId;
			}
			private set
			{
				var oldValue=_descriptionId;
				// Events fire only when the object is attached and the value really changes;
				// assigning an equal value is silent.
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						// A cancelled change leaves the field untouched and raises no changed
						// event.
						return;
					}
				}
				_descriptionId=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

		/// <summary>
		///The value of the Text property.
		/// </summary>
		[FieldName("_text"), PromptName(TEXT_PROPERTYNAME), ColumnInfo(false, true)]
		public virtual string Text
		{
			get
			{	
				return _text;
			}
			set
			{
				var oldValue=_text;
				// String comparison here is by value, so assigning equal text raises no events.
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(TEXT_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						return;
					}
				}
				_text=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(TEXT_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

		/// <summary>
		///The value of the TextRTF property.
		/// </summary>
		[FieldName("_textRTF"), PromptName(TEXTRTF_PROPERTYNAME), ColumnInfo(false, true)]
		public virtual string TextRTF
		{
			get
			{	
				return _textRTF;
			}
			set
			{
				var oldValue=_textRTF;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangingEventArgs(TEXTRTF_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanging(args);
					if ( args.Cancel )
					{
						return;
					}
				}
				_textRTF=value;
				if ( IsAttached && ( oldValue != value ) )
				{
					var args=new BusinessObjectPropertyValueChangedEventArgs(TEXTRTF_PROPERTYNAME,oldValue,value);
					OnPropertyValueChanged(args);
				}
			}
		}

		#endregion
	}
}
