/*
 * Packages an event message and its field changes into a serializable recap item, flattening
 * sender details, avatar images and link URLs into plain values at construction. The constructor
 * stores the event message and the merged change list as DataContract byte arrays; the live
 * objects sit in non-serialized fields and are rebuilt from those bytes on first access after
 * deserialization. While merging the changes it also records the before and after values of start
 * date, end date, work amount and name. Most read-only properties forward to the wrapped event
 * message, so one must be supplied or those getters throw NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Telemetry;
using PrineNex.Common.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    public class RecapEventMessage
    {
        public string _fromContactDisplayName;
        private string _fromContactEmail;
        /// <summary>
        /// Holds a Base64 PNG string from GetBase64Image, or an empty string when no image bytes
        /// were given or rendering ran out of memory; the project image field below is built the
        /// same way.
        /// </summary>
        private string _fromContactImage;
        private string _fromContactMobile;
        private Guid _fromContactId;
        private string _projectImage;
        /// <summary>
        /// DataContract bytes of the event message; this is the form that survives serialization,
        /// since the object field below is marked NonSerialized.
        /// </summary>
        private byte[] _eventMessageData;
        private byte[] _changedFieldsData;
        /// <summary>
        /// Copied from AppConfig when the object is built, so a serialized recap keeps the URL of
        /// the process that created it.
        /// </summary>
        private string _serviceUrl;

        /// <summary>
        /// Set only by GetFilteredChangedFields when a "workamount" change has differing new and
        /// old values; otherwise left null.
        /// </summary>
        private double? _newWorkAmount;
        private double? _oldWorkAmount;

        private DateTime? _newStartDateTime;
        private DateTime? _oldStartDateTime;

        private DateTime? _newEndDateTime;
        private DateTime? _oldEndDateTime;

        private string _oldObjectName;
        private string _newObjectName;

        /// <summary>
        /// Cache rebuilt from the byte array on demand, because after deserialization this field is
        /// null.
        /// </summary>
        [NonSerialized]
        private EventMessage _eventMessage;

        [NonSerialized]
        private BusinessObjectList<EventMessageChangeItem> _changedFields;

        public EventMessage EventMessage
        {
            get
            {
                // Deserializes at most once per instance; if no bytes were ever stored the getter
                // returns null.
                if (_eventMessage == null && _eventMessageData != null)
                {
                    _eventMessage = _eventMessageData.DeserializeObject<EventMessage>(Serializer.DataContract);
                }

                return _eventMessage;
            }
            private set
            {
                _eventMessage = value;
                if (value != null)
                {
                    // Serializes right away so the byte array always matches the object the
                    // constructor set.
                    _eventMessageData = value.SerializeObject(Serializer.DataContract);
                }
            }
        }

        public BusinessObjectList<EventMessageChangeItem> ChangedFields
        {
            get
            {
                // Same lazy rebuild as EventMessage, from the merged change list stored in the
                // constructor.
                if (_changedFields == null && _changedFieldsData != null)
                {
                    _changedFields = _changedFieldsData.DeserializeObject<BusinessObjectList<EventMessageChangeItem>>(Serializer.DataContract);
                }

                return _changedFields;
            }
            private set
            {
                _changedFields = value;
                if (value != null)
                {
                    _changedFieldsData = value.SerializeObject(Serializer.DataContract);
                }
            }
        }

        /// <summary>
        /// This and the following forwarding properties dereference EventMessage, so they throw if
        /// the constructor received a null event message.
        /// </summary>
        public MessageEventType MessageEventType
        {
            get { return EventMessage.MessageEventType; }
        }

        public string ObjectName
        {
            get { return EventMessage.ObjectName; }
        }

        public string OldObjectName
        {
            get { return _oldObjectName; }
            private set { _oldObjectName = value; }
        }

        public string NewObjectName
        {
            get { return _newObjectName; }
            private set { _newObjectName = value; }
        }

        public Guid? ObjectId
        {
            get { return EventMessage.ObjectId; }
        }

        public string ProjectName
        {
            get { return EventMessage.ProjectName; }
        }

        public string Message
        {
            get { return EventMessage.Message; }
        }

        public DateTime CreatedDateTime
        {
            get { return EventMessage.CreatedDateTime; }
        }

        public string FromContactDisplayName
        {
            get { return _fromContactDisplayName; }
        }

        public string FromContactEmail
        {
            get { return _fromContactEmail; }
        }

        public string FromContactImage
        {
            get { return _fromContactImage; }
        }

        public string FromContactMobile
        {
            get { return _fromContactMobile; }
        }

        public string ObjectLinkUrl
        {
            get
            {
                // Every link starts at the service URL followed by the client-side route prefix
                // "/#/".
                var url = _serviceUrl + "/#/";

                // Picks the page by event kind; for example, an ActivityDone event for project P
                // yields serviceUrl + "/#/" + P + "/planning". Any type not listed falls to the
                // workplace link.
                switch (MessageEventType)
                {
                        //Planning messages
                    case MessageEventType.ActivityAdded:
                    case MessageEventType.ActivityModified:
                    case MessageEventType.ActivityDeleted:
                    case MessageEventType.ActivityResourceAdded:
                    case MessageEventType.ActivityResourceRemoved:
                    case MessageEventType.ActivityPredecessorDone:
                    case MessageEventType.ActivityDone:
                    case MessageEventType.ActivityPublished:
                    case MessageEventType.MileStoneAdded:
                    case MessageEventType.MileStoneModified:
                    case MessageEventType.MileStoneDeleted:
                    case MessageEventType.MileStoneResourceAdded:
                    case MessageEventType.MileStoneResourceRemoved:
                    case MessageEventType.MileStonePredecessorDone:
                    case MessageEventType.MileStoneDone:
                    case MessageEventType.MileStonePublished:
                    case MessageEventType.SummaryAdded:
                    case MessageEventType.SummaryModified:
                    case MessageEventType.SummaryDeleted:
                    case MessageEventType.SummaryResourceAdded:
                    case MessageEventType.SummaryResourceRemoved:
                    case MessageEventType.SummaryPredecessorDone:
                    case MessageEventType.SummaryDone:
                    case MessageEventType.SummaryPublished:
                        url += EventMessage.ProjectId + "/planning";
                        break;

                        //Task messages
                    case MessageEventType.WorkPackageAdded:
                    case MessageEventType.WorkPackageModified:
                    case MessageEventType.WorkPackageDeleted:
                    case MessageEventType.WorkPackageResourceAdded:
                    case MessageEventType.WorkPackageResourceRemoved:
                    case MessageEventType.WorkPackagePredecessorDone:
                    case MessageEventType.WorkPackageDone:
                    case MessageEventType.WorkPackagePublished:
                    case MessageEventType.WorkPackageDelegated:
                    case MessageEventType.WorkPackageNoteAdded:
                    case MessageEventType.WorkPackageNoteDeleted:
                        url += EventMessage.ProjectId + "/tasks";
                        break;

                        //Document messages
                    case MessageEventType.DocumentNoteAdded:
                    case MessageEventType.DocumentNoteModified:
                    case MessageEventType.DocumentNoteDeleted:
                        url += EventMessage.ProjectId + "/documents";
                        break;

                        //Project notes
                    case MessageEventType.ProjectNoteAdded:
                    case MessageEventType.ProjectNoteDeleted:
                        url += EventMessage.ProjectId + "/management";
                        break;

                        //Workplace
                    default:
                        // Uses the sender id stored in the event message, not the id passed to the
                        // constructor that ChatReplyUrl uses.
                        url += "workplace?cid=" + EventMessage.FromContactId;
                        break;
                }

                return url;
            }
        }

        public double? NewWorkAmount
        {
            get { return _newWorkAmount; }
            private set { _newWorkAmount = value; }
        }

        public double? OldWorkAmount
        {
            get { return _oldWorkAmount; }
            private set { _oldWorkAmount = value; }
        }

        public DateTime? NewStartDateTime
        {
            get { return _newStartDateTime; }
            private set { _newStartDateTime = value; }
        }

        public DateTime? OldStartDateTime
        {
            get { return _oldStartDateTime; }
            private set { _oldStartDateTime = value; }
        }

        public DateTime? NewEndDateTime
        {
            get { return _newEndDateTime; }
            private set { _newEndDateTime = value; }
        }

        public DateTime? OldEndDateTime
        {
            get { return _oldEndDateTime; }
            private set { _oldEndDateTime = value; }
        }

        public string ChatReplyUrl
        {
            // Always points at the workplace chat for the contact id given to the constructor,
            // whatever the event type.
            get { return string.Format("{0}/#/workplace?cid={1}", _serviceUrl, _fromContactId.ToString()); }
        }

        internal int Priority
        {
            get
            {
                return EventMessage.Priority;
            }
        }

        public RecapEventMessage(EventMessage eventMessage, IEnumerable<EventMessageChangeItem> changeFields, string fromContactDisplayName, string fromContactEmail, string fromContactMobile, byte[] fromContactImage, Guid FromContactId, byte[] projectImage)
        {
            EventMessage = eventMessage;
            // Besides building the merged list, this call fills the old and new start, end, work
            // amount and name values as a side effect.
            ChangedFields = GetFilteredChangedFields(changeFields);
            _fromContactDisplayName = fromContactDisplayName;
            _fromContactEmail = fromContactEmail;
            _fromContactMobile = fromContactMobile;
            // Both images are rendered to small Base64 PNG strings here, so the recap carries no
            // raw image bytes.
            _fromContactImage = GetBase64Image(fromContactImage);
            _fromContactId = FromContactId;
            _projectImage = GetBase64Image(projectImage);
            _serviceUrl = AppConfig.WebServiceUrl;

        }

        private string GetBase64Image(byte[] imageData)
        {
            // Null input yields an empty string rather than an exception.
            if (imageData == null)
            {
                return string.Empty;
            }

            try
            {
                // Passed to FillRoundedRectangle as the size of each corner arc; at 33 on a 32 by
                // 32 image the four arcs nearly meet, so the clip is almost a circle.
                var cornerRadius = 33;
                // Every avatar is scaled to 32 by 32 before clipping, so the rounding is the same
                // for every picture.
                using (Image image = imageData.DeserializeImage().ResizeImage(new Size(32, 32), true))
                {
                    using (var bmp = new Bitmap(image.Width, image.Height))
                    {
                        using (Graphics gfx = Graphics.FromImage(bmp))
                        {
                            // The area outside the rounded shape stays white in the PNG instead of
                            // transparent.
                            gfx.Clear(Color.White);
                            gfx.SmoothingMode = SmoothingMode.AntiAlias;
                            // The texture brush tiles from the origin; because the bitmap has the
                            // same size as the image, each pixel maps one to one.
                            Brush brush = new TextureBrush(image);
                            FillRoundedRectangle(gfx, new Rectangle(0, 0, image.Width, image.Height), cornerRadius, brush);

                            // The PNG is encoded before the using blocks dispose the bitmap and
                            // graphics, so the returned string is complete.
                            return Convert.ToBase64String(bmp.SerializeImage(ImageFormat.Png));
                        }
                    }
                }
            }
            catch (OutOfMemoryException ex)
            {
                // Only out-of-memory failures are logged and turned into an empty string; any
                // other exception propagates to the constructor.
                EventLogger.WriteEntry(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a closed outline of four quarter arcs of size d in the corners of r and fills it
        /// with the brush; d acts as the arc diameter.
        /// </summary>
        public void FillRoundedRectangle(Graphics g, Rectangle r, int d, Brush b)
        {
            GraphicsPath gp = new GraphicsPath();

            // Arcs run clockwise: top-left from 180 degrees, top-right from 270, bottom-right from
            // 0, bottom-left from 90, each sweeping 90; GraphicsPath joins consecutive arcs with
            // straight edges.
            gp.AddArc(r.X, r.Y, d, d, 180, 90);
            gp.AddArc(r.X + r.Width - d, r.Y, d, d, 270, 90);
            gp.AddArc(r.X + r.Width - d, r.Y + r.Height - d, d, d, 0, 90);
            gp.AddArc(r.X, r.Y + r.Height - d, d, d, 90, 90);

            // FillPath treats the open figure as closed, joining the last arc back to the first.
            g.FillPath(b, gp);
        }

        private BusinessObjectList<EventMessageChangeItem> GetFilteredChangedFields(IEnumerable<EventMessageChangeItem> changeFields)
        {
            // Clears the tracked start, end and name values; the work amount pair is not reset
            // here and keeps whatever value it already holds.
            _newStartDateTime = null;
            _oldStartDateTime = null;
            _newEndDateTime = null;
            _oldEndDateTime = null;
            _oldObjectName = null;
            NewObjectName = null;

            var tempChangedFields = new BusinessObjectList<EventMessageChangeItem>();

            // Sorting newest first before grouping makes each group list its changes from newest
            // to oldest, since GroupBy keeps source order within a group; a null sequence throws
            // ArgumentNullException here.
            foreach (var changeFieldGroup in changeFields.OrderByDescending(c => c.FieldChangedDate).GroupBy(c => c.FieldName))
            {
                // A field changed once is kept as is; repeated changes to one field are folded
                // into a single item.
                if (changeFieldGroup.Count() == 1)
                {
                    tempChangedFields.Add(changeFieldGroup.First());
                }
                else
                {
                    // For example, "Alpha" to "Beta" at t1 then "Beta" to "Gamma" at t2 orders as
                    // t2, t1, so the merged item reads old "Alpha", new "Gamma", dated t2.
                    var firstChange = changeFieldGroup.First();
                    var LastChange = changeFieldGroup.Last();

                    var newFieldChangeItem = new EventMessageChangeItem();
                    newFieldChangeItem.FieldName = changeFieldGroup.Key;
                    // Date and ids come from the newest change so the merged item sorts and
                    // attributes like the latest edit.
                    newFieldChangeItem.FieldChangedDate = firstChange.FieldChangedDate;
                    newFieldChangeItem.EventMessageId = firstChange.EventMessageId;
                    newFieldChangeItem.CreatedByContactId = firstChange.CreatedByContactId;
                    newFieldChangeItem.NewBoolValue = firstChange.NewBoolValue;
                    newFieldChangeItem.NewByteValue = firstChange.NewByteValue;
                    newFieldChangeItem.NewDateTimeValue = firstChange.NewDateTimeValue;
                    newFieldChangeItem.NewDecimalValue = firstChange.NewDecimalValue;
                    newFieldChangeItem.NewGuidValue = firstChange.NewGuidValue;
                    newFieldChangeItem.NewIntValue = firstChange.NewIntValue;
                    newFieldChangeItem.NewStringValue = firstChange.NewStringValue;
                    // Old values come from the oldest change, giving the value before the first
                    // edit in the batch.
                    newFieldChangeItem.OldBoolValue = LastChange.OldBoolValue;
                    newFieldChangeItem.OldByteValue = LastChange.OldByteValue;
                    newFieldChangeItem.OldDateTimeValue = LastChange.OldDateTimeValue;
                    newFieldChangeItem.OldDecimalValue = LastChange.OldDecimalValue;
                    newFieldChangeItem.OldGuidValue = LastChange.OldGuidValue;
                    newFieldChangeItem.OldIntValue = LastChange.OldIntValue;
                    newFieldChangeItem.OldStringValue = LastChange.OldStringValue;

                    tempChangedFields.Add(newFieldChangeItem);
                }

                // These values are read from the newest original change of the group, not from the
                // merged item, so for repeated changes the old value compared below is that
                // change's own old value.
                var fieldName = changeFieldGroup.First().FieldName;
                var newDateTimeValue = changeFieldGroup.First().NewDateTimeValue;
                var oldDateTimeValue = changeFieldGroup.First().OldDateTimeValue;
                var newDoubleValue = changeFieldGroup.First().NewDecimalValue;
                var oldDoubleValue = changeFieldGroup.First().OldDecimalValue;
                var oldStringValue = changeFieldGroup.First().OldStringValue;
                var newStringValue = changeFieldGroup.First().NewStringValue;

                // Field names match without regard to case; nullable comparison treats two nulls
                // as equal, so a null-to-null change is not recorded.
                if (fieldName.ToLower().Equals("startdatetime") && newDateTimeValue != oldDateTimeValue)
                {
                    NewStartDateTime = newDateTimeValue;
                    OldStartDateTime = oldDateTimeValue;
                }

                if (fieldName.ToLower().Equals("enddatetime") && newDateTimeValue != oldDateTimeValue)
                {
                    NewEndDateTime = newDateTimeValue;
                    OldEndDateTime = oldDateTimeValue;
                }

                if (fieldName.ToLower().Equals("workamount") && newDoubleValue != oldDoubleValue)
                {
                    NewWorkAmount = newDoubleValue;
                    OldWorkAmount = oldDoubleValue;
                }

                // Records a rename so the old and new object names can be shown alongside the
                // current ObjectName.
                if (fieldName.ToLower().Equals("name") && newStringValue != oldStringValue)
                {
                    NewObjectName = newStringValue;
                    OldObjectName = oldStringValue;
                }
            }

            // Contains one item per distinct field name, grouped in the order of each field's
            // newest change.
            return tempChangedFields;
        }
    }
}
