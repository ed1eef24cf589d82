/*
 * Represents one queued email as a stored business object and builds its HTML body. The
 * constructor that takes a recipient, language and template sets the localized subject from string
 * resources. It also marks the message as waiting for processing and records the current contact.
 * Rendering runs GetHtmlBody, then GetTemplate, then GetTemplatePath: the template type and
 * language pick an embedded Razor resource, and the deserialized BodyData is passed to it as the
 * model. Inline base64 images in the output are moved into LinkedResource objects that the caller
 * supplies. The mapped properties share one setter pattern that raises cancellable changing events
 * and changed events only while the object is attached.
 */
using PrineNex.Common.Data.BusinessObjects;
using System;
using System.Collections.Generic;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using static PrineNex.Common.Resources.IQResourceManager;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.Utils.Converter;
using System.Net.Mail;
using System.Text.RegularExpressions;
using PrineNex.Common.Web.Azure;
using PrineNex.Common.Windows.Outlook;
using System.IO;
using System.Globalization;
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Serializable goes with the deserialization constructor further down, which passes
    /// SerializationInfo to the base class and then marks the object unchanged.
    /// </summary>
    [Serializable()]
    [DoNotObfuscateType]
    [TableInfo(typeof(EmailMessage))]
    public class EmailMessage : BusinessObjectBase, IMessage
    {
        #region Contructor

        /// <summary>
        /// Creates an instance of type EmailMessage.
        /// </summary>    
        public EmailMessage(String recipient, int language, MailTemplateTypes template) : this()
        {
            // Runs after this(), so EmailMessageId already holds a fresh Guid. The subject is
            // computed from the template and language arguments rather than from the properties,
            // so the order of the assignments doesn't matter.
            this.Recipient = recipient;
            this.Language = language;
            BodyTemplateType = template;

            // The subject is stored once here. Changing Language or BodyTemplate later leaves it
            // as it was unless Subject is set again.
            this.Subject = GetSubject(template, language);
            // The enum is stored as its int value, because the mapped ProccessStatus column is an
            // int.
            this.ProccessStatus = (int)MessageStatusTypes.WaitingForProccess;
            // Left null when no contact is current, so messages created outside a user context
            // carry no creator.
            this.CreatedByContactId = Contact.CurrentContact == null ? (Guid?)null : Contact.CurrentContact.ContactId;

        }

        #region extended Properties

        /// <summary>
        /// Gets or sets the body template as MailTemplateTypes.
        /// </summary>
        public MailTemplateTypes BodyTemplateType
        {
            // Casting an int that matches no MailTemplateTypes member does not throw. ToString
            // then returns the digits, and those digits end up in the resource name and the
            // subject key.
            get { return (MailTemplateTypes)this.BodyTemplate; }
            set { this.BodyTemplate = (int)value; }
        }

        /// <summary>
        /// Gets or sets the deserialized body data.
        /// </summary>
        public object DeserializedBodyData
        {
            // Deserializes BodyData again on every read and returns null when BodyData is null.
            // Changes made to the returned object reach BodyData only if the object is assigned
            // back through the setter.
            get { return this.BodyData != null ? BinaryUtils.DeserializeObject(this.BodyData) : null; }
            // Assigning null clears BodyData. Any other value is serialized to bytes and goes
            // through the BodyData setter, so attached objects raise change events.
            set { this.BodyData = (value != null) ? BinaryUtils.SerializeObject(value) : null; }
        }

        /// <summary>
        /// Renders the HTML body and embeds inline images as linked resources.
        /// </summary>
        /// <param name="linkedResources"></param>
        /// <returns></returns>
        public string GetHtmlBody(List<LinkedResource> linkedResources)
        {
            // The model passed to the template is whatever DeserializedBodyData yields, which is
            // null when no BodyData was stored.
            return GetHtmlBody(this.DeserializedBodyData, linkedResources);
        }

        private string GetHtmlBody(object data, List<LinkedResource> linkedResources)
        {
            // Either the rendered template or the fallback text from GetTemplate. The fallback has
            // no src attributes, so it passes through the loop unchanged.
            var html = GetTemplate(data);

            // Captures each src attribute that has a double-quoted value. The matches are taken
            // from the html as first rendered, so the replacements made inside the loop do not
            // change which matches are visited.
            var regex = new Regex("src=\"([^\"]*)\"");
          foreach(var match in regex.Matches(html))
            {
                // For src="data:image/png;base64,AQID" this gives data:image/png;base64,AQID,
                // which is also the exact text replaced later.
                var imagestring = match.ToString().Replace("src=", string.Empty).Replace("\"", string.Empty);
                var imagesplit = imagestring.Split(',');

                // Only values with exactly one comma are treated as inline images. An ordinary URL
                // without a comma gives one part and is left untouched in the html.
                if (imagesplit.Length == 2)
                {
                    var regexToMime = new Regex(":([^\"]*);");
                    // On data:image/png;base64 the pattern matches :image/png; because it needs a
                    // colon, then non-quote characters, then a semicolon. A value without both of
                    // these is skipped.
                    var matchToMime = regexToMime.Match(imagesplit[0]);
                    if (matchToMime.Success)
                    {
                        // AQID decodes to the three bytes 1, 2 and 3. Text that isn't valid base64
                        // makes Convert.FromBase64String throw a FormatException, which ends the
                        // whole call.
                        var imageBytes = Convert.FromBase64String(imagesplit[1]);
                        // The stream becomes the LinkedResource's content, so it has to remain
                        // readable until the mail is built from the resources.
                        MemoryStream imageStream = new MemoryStream(imageBytes, 0, imageBytes.Length);

                        // Strips the colon and semicolon from the match, so :image/png; becomes
                        // image/png, the content type given to the resource.
                        var mimeType = matchToMime.Value.Replace(":", string.Empty).Replace(";", string.Empty);
                        var linkedResource = new LinkedResource(imageStream, mimeType);
                        // The caller's list is only touched when an inline image is found, but it
                        // must not be null then. The caller attaches these resources to the view
                        // that carries the returned html.
                        linkedResources.Add(linkedResource);

                        // Points the img tag at the resource's generated Content-ID with the cid:
                        // scheme. String.Replace swaps every occurrence of the same data URI in
                        // the current html.
                        html = html.Replace(imagestring, "cid:" + linkedResource.ContentId);                       
                    }
                }
            }

            // The returned html no longer holds the converted data URIs, so it depends on the
            // resources added to linkedResources.
            return html;
        }

        /// <summary>
        /// Renders the email template with the given data.
        /// </summary>
        private string GetTemplate(object data)
        {
            // The path depends on BodyTemplateType, Language, the target environment and
            // RoleEnvironment.IsAvailable, all read at call time.
            var path = GetTemplatePath();
            // The template is looked up as an embedded resource next to this type, and data is
            // handed in as the template model.
            var result = RazorConverter.FromEmbeddedResource(path, this.GetType(), data);
            // Null and empty output are both treated as a failed load.
            if (string.IsNullOrEmpty(result))
            {
                // A missing or empty template produces readable text instead of an exception. The
                // message is still sent, and its body names the resource path that was tried.
                return "Could not load template at " + path;
            }
            else
            {
                return result;
            }

        }

        private string GetTemplatePath()
        {
            // The enum member name is the base of the resource name. Renaming a MailTemplateTypes
            // member therefore changes which .cshtml file is looked up.
            var templateName = BodyTemplateType.ToString();

            // The _Beta suffix is added only in the Beta environment and only for the two
            // templates below. In other environments, or for other templates, the plain name is
            // used. For example, InviteUser in English inside Azure on Beta resolves to the
            // System.Azure.en folder with InviteUser_Beta.cshtml.
            if (PrineNex.Common.AppConfig.AzureTargetEnvironment == AzureTargetEnvironments.Beta)
            {
                if (BodyTemplateType == MailTemplateTypes.CreateAccount || BodyTemplateType == MailTemplateTypes.InviteUser)
                {
                    templateName += "_Beta";
                }
            }

            // The resource name is built as folder, then an optional .Azure segment, then the
            // language, then the template. For example, German CreateAccount on Beta outside Azure
            // gives
            // PrineNex.GarraTo.Data.Resources.Templates.System.de.CreateAccount_Beta.cshtml. Any
            // language other than German falls back to .en.
            string rootFolder = ("PrineNex.GarraTo.Data.Resources.Templates.System" + (RoleEnvironment.IsAvailable ? ".Azure" : string.Empty) + (Language == (int)Languages.German ? ".de" : ".en"))+"." + templateName + ".cshtml";
            return rootFolder;
        }
        
        /// <summary>
        /// Gets the localized email subject for the template.
        /// </summary>
        public string GetSubject(MailTemplateTypes type, int language)
        {
            // Inside an Azure role the key gets an _AZURE suffix, so Azure and non-Azure hosts
            // read separate subject strings, just as they use separate template folders.
            var isAzure = RoleEnvironment.IsAvailable ? "_AZURE" : string.Empty;
            // Only German is handled separately. Every other language value reads the en-US
            // strings, matching the .en fallback in GetTemplatePath.
            var culture = language == (int)Languages.German ? new CultureInfo("de-DE") : new CultureInfo("en-US");
            // Builds the key from the upper-cased enum name. For example, InviteUser outside Azure
            // gives MAILTEMPLATE_SUBJECT_INVITEUSER, looked up in the chosen culture. This method
            // is public and takes its own arguments, so it can produce subjects for templates
            // other than this message's.
            return StringResources.GetString("MAILTEMPLATE_SUBJECT_" + type.ToString().ToUpper() + isAzure, culture);
        }
        #endregion
        #endregion
        #region Static Utils

        /// <summary>
        /// Gets a data loader for EmailMessages.
        /// </summary>            
        public static BusinessObjectDataLoader<EmailMessage> GetLoader()
        {
            // Each call creates a new GarraToPMModel to obtain the loader, so loaders from
            // separate calls do not share a model instance.
            return new GarraToPMModel().GetLoader<EmailMessage>();
        }



        #endregion

        #region "Constructors"

        /// <summary>
        /// Creates an instance of type EmailMessage.
        /// </summary>
        public EmailMessage()
        {
            // Every construction path except deserialization chains here, so each new message gets
            // its own id. The field is written directly, which raises no change events.
            this._emailMessageId = Guid.NewGuid();
        }

        /// <summary>
        /// Creates an instance of type EmailMessage.
        /// </summary>
        /// <param name="parent">Reference to the parent object.</param>
        public EmailMessage(BusinessObject parent)
            : this()
        {
            // The id is assigned by this() before the parent link is set.
            this.SetParentBusinessObject(parent);
        }


        #region Serialization constructor.
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        public EmailMessage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Objects rebuilt from serialized data start as unchanged, so a freshly loaded message
            // is not treated as a pending edit.
            this.ObjectState = BusinessObjectState.UnChanged;
        }
        #endregion

        #endregion


        #region Table Definition

        /// <summary>
        ///  FieldName: EmailMessageId
        /// </summary>
        public const string EMAILMESSAGEID_PROPERTYNAME = "EmailMessageId";

        /// <summary>
        /// Backing field of the key property. Among the fields here, it is the only one whose
        /// ColumnInfo has true as the first argument.
        /// </summary>
        [PropertyName("EmailMessageId")]
        [ColumnInfo(true, false)]
        private Guid _emailMessageId;

        /// <summary>
        /// The datatype for EmailMessageId is Guid.
        /// </summary>
        [FieldName("_emailMessageId")]
        [PromptName("EmailMessageId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid EmailMessageId
        {
            get
            {
                return this._emailMessageId;
            }
            // The setter is private, so outside code can only read the id. Only the constructor
            // writes it, and it does so through the field.
            private set
            {

                // Shared setter pattern. On an attached object a real change first raises a
                // changing event that a handler can cancel. On a detached object the value is
                // assigned silently.
                if (this.IsAttached && this._emailMessageId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(EMAILMESSAGEID_PROPERTYNAME, this._emailMessageId, value);
                    OnPropertyValueChanging(e);
                    // A cancel returns before the assignment, which leaves the old value in place
                    // and raises no changed event.
                    if (e.Cancel) return;
                }
                Guid oldValue = this._emailMessageId;
                this._emailMessageId = value;
                // The old value captured before assignment goes into the changed event, so
                // handlers get both old and new values.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(EMAILMESSAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: Recipient
        /// </summary>
        public const string RECIPIENT_PROPERTYNAME = "Recipient";

        [PropertyName("Recipient")]
        [ColumnInfo(false, false)]
        private String _recipient;

        /// <summary>
        /// The datatype for Recipient is string.
        /// </summary>
        [FieldName("_recipient")]
        [PromptName("Recipient", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual String Recipient
        {
            get
            {
                return this._recipient;
            }
            set
            {

                // For strings, != compares content, so assigning an equal string raises neither
                // event, even on an attached object.
                if (this.IsAttached && this._recipient != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(RECIPIENT_PROPERTYNAME, this._recipient, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                String oldValue = this._recipient;
                this._recipient = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(RECIPIENT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: RecipientCC
        /// </summary>
        public const string RECIPIENTCC_PROPERTYNAME = "RecipientCC";

        [PropertyName("RecipientCC")]
        [ColumnInfo(false, true)]
        private String _recipientCC;

        /// <summary>
        /// The datatype for RecipientCC is string.
        /// </summary>
        [FieldName("_recipientCC")]
        [PromptName("RecipientCC", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual String RecipientCC
        {
            get
            {
                return this._recipientCC;
            }
            set
            {

                // Assigning null to an unset CC field counts as no change and raises nothing.
                if (this.IsAttached && this._recipientCC != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(RECIPIENTCC_PROPERTYNAME, this._recipientCC, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                String oldValue = this._recipientCC;
                this._recipientCC = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(RECIPIENTCC_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: RecipientBCC
        /// </summary>
        public const string RECIPIENTBCC_PROPERTYNAME = "RecipientBCC";

        [PropertyName("RecipientBCC")]
        [ColumnInfo(false, true)]
        private String _recipientBCC;

        /// <summary>
        /// The datatype for RecipientBCC is string.
        /// </summary>
        [FieldName("_recipientBCC")]
        [PromptName("RecipientBCC", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual String RecipientBCC
        {
            get
            {
                return this._recipientBCC;
            }
            set
            {

                // Same pattern as RecipientCC. An equal string, or null replacing null, raises no
                // events.
                if (this.IsAttached && this._recipientBCC != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(RECIPIENTBCC_PROPERTYNAME, this._recipientBCC, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                String oldValue = this._recipientBCC;
                this._recipientBCC = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(RECIPIENTBCC_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: BodyTemplate
        /// </summary>
        public const string BODYTEMPLATE_PROPERTYNAME = "BodyTemplate";

        [PropertyName("BodyTemplate")]
        [ColumnInfo(false, false)]
        private int _bodyTemplate;

        /// <summary>
        /// The datatype for BodyTemplate is int.
        /// </summary>
        [FieldName("_bodyTemplate")]
        [PromptName("BodyTemplate", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int BodyTemplate
        {
            get
            {
                return this._bodyTemplate;
            }
            set
            {

                // BodyTemplateType writes through this setter, so setting the enum property raises
                // the same events under the BodyTemplate name.
                if (this.IsAttached && this._bodyTemplate != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BODYTEMPLATE_PROPERTYNAME, this._bodyTemplate, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                int oldValue = this._bodyTemplate;
                this._bodyTemplate = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BODYTEMPLATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: Language
        /// </summary>
        public const string LANGUAGE_PROPERTYNAME = "Language";

        [PropertyName("Language")]
        [ColumnInfo(false, false)]
        private int _language;

        /// <summary>
        /// The datatype for Language is int.
        /// </summary>
        [FieldName("_language")]
        [PromptName("Language", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int Language
        {
            get
            {
                return this._language;
            }
            set
            {

                // Changing the language here affects the template path and later subject lookups,
                // but it does not recompute the stored Subject.
                if (this.IsAttached && this._language != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(LANGUAGE_PROPERTYNAME, this._language, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                int oldValue = this._language;
                this._language = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(LANGUAGE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: BodyData
        /// </summary>
        public const string BODYDATA_PROPERTYNAME = "BodyData";

        [PropertyName("BodyData")]
        [ColumnInfo(false, true)]
        private Byte[] _bodyData;

        /// <summary>
        /// The datatype for BodyData is Binary.
        /// </summary>
        [FieldName("_bodyData")]
        [PromptName("BodyData", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Byte[] BodyData
        {
            get
            {
                return this._bodyData;
            }
            set
            {

                // For arrays, != compares references. Assigning a new array with identical bytes
                // counts as a change, while editing the current array in place raises no events.
                // The DeserializedBodyData setter always assigns a new array or null.
                if (this.IsAttached && this._bodyData != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BODYDATA_PROPERTYNAME, this._bodyData, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                Byte[] oldValue = this._bodyData;
                this._bodyData = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BODYDATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: ProccessStatus
        /// </summary>
        public const string PROCCESSSTATUS_PROPERTYNAME = "ProccessStatus";

        [PropertyName("ProccessStatus")]
        [ColumnInfo(false, false)]
        private int _proccessStatus;

        /// <summary>
        /// The datatype for ProccessStatus is int.
        /// </summary>
        [FieldName("_proccessStatus")]
        [PromptName("ProccessStatus", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int ProccessStatus
        {
            get
            {
                return this._proccessStatus;
            }
            set
            {

                // The constructor that takes a template sets WaitingForProccess through this
                // setter. Later status changes on an attached object raise the usual events.
                if (this.IsAttached && this._proccessStatus != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROCCESSSTATUS_PROPERTYNAME, this._proccessStatus, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                int oldValue = this._proccessStatus;
                this._proccessStatus = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PROCCESSSTATUS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: ProccessDateTime
        /// </summary>
        public const string PROCCESSDATETIME_PROPERTYNAME = "ProccessDateTime";

        [PropertyName("ProccessDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _proccessDateTime;

        /// <summary>
        /// The datatype for ProccessDateTime is DateTime.
        /// </summary>
        [FieldName("_proccessDateTime")]
        [PromptName("ProccessDateTime", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual DateTime? ProccessDateTime
        {
            get
            {
                return this._proccessDateTime;
            }
            set
            {

                // Nullable comparison treats null and a value as different and null and null as
                // equal. Clearing an already empty time raises nothing.
                if (this.IsAttached && this._proccessDateTime != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROCCESSDATETIME_PROPERTYNAME, this._proccessDateTime, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                DateTime? oldValue = this._proccessDateTime;
                this._proccessDateTime = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(PROCCESSDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: CreatedByContactId
        /// </summary>
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        [PropertyName("CreatedByContactId")]
        [ColumnInfo(false, true)]
        private Guid? _createdByContactId;

        /// <summary>
        /// The datatype for CreatedByContactId is Guid.
        /// </summary>
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? CreatedByContactId
        {
            get
            {
                return this._createdByContactId;
            }
            set
            {

                // Same nullable rule as ProccessDateTime. The constructor writes null here when no
                // contact is current.
                if (this.IsAttached && this._createdByContactId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, this._createdByContactId, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                Guid? oldValue = this._createdByContactId;
                this._createdByContactId = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: SmptMessageId
        /// </summary>
        public const string SMPTMESSAGEID_PROPERTYNAME = "SmptMessageId";

        [PropertyName("SmptMessageId")]
        [ColumnInfo(false, true)]
        private String _smptMessageId;

        /// <summary>
        /// The datatype for SmptMessageId is string.
        /// </summary>
        [FieldName("_smptMessageId")]
        [PromptName("SmptMessageId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual String SmptMessageId
        {
            get
            {
                return this._smptMessageId;
            }
            set
            {

                // Ordinary string setter. Nothing here sets it, so it stays null until other code
                // assigns it.
                if (this.IsAttached && this._smptMessageId != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SMPTMESSAGEID_PROPERTYNAME, this._smptMessageId, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                String oldValue = this._smptMessageId;
                this._smptMessageId = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(SMPTMESSAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        ///  FieldName: Subject
        /// </summary>
        public const string SUBJECT_PROPERTYNAME = "Subject";

        [PropertyName("Subject")]
        [ColumnInfo(false, true)]
        private String _subject;

        /// <summary>
        /// The datatype for Subject is string.
        /// </summary>
        [FieldName("_subject")]
        [PromptName("Subject", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual String Subject
        {
            get
            {
                return this._subject;
            }
            set
            {

                // Holds the subject set by the template constructor. Assigning a new value
                // overrides it, and the template is not consulted again.
                if (this.IsAttached && this._subject != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SUBJECT_PROPERTYNAME, this._subject, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                String oldValue = this._subject;
                this._subject = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(SUBJECT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #endregion
    }
}
