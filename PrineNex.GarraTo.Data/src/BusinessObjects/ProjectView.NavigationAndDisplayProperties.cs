/*
 * Holds the column properties, navigation lists and computed display values of a project view
 * record. Each setter compares the old and new value and, only on an attached object, raises a
 * changing event that can veto the assignment, then a changed event after the field is written.
 * Each navigation getter first asks OnNavigationPropertyBeforeAccess for permission and creates
 * its backing list on first allowed read. Several display getters store their first result in a
 * field, and nothing in these getters refreshes that field afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Security;
using System.Drawing;
using System.Linq;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	public partial class ProjectView : BusinessObjectBase, IPermissionObject, IDisposable
    {

        #region *** Properties ***

        //--- ProjectClusterId ------------------
        [FieldName("_projectClusterId")]
		[PromptName("ProjectClusterId")]
		[ColumnInfo(IsNullable = true)]
		public virtual Guid? ProjectClusterId
		{
			get { return _projectClusterId; }
			set
			{
				// The previous value is captured before the write so that both events can report
				// the old and new value.
				Guid? oldValue = _projectClusterId;
				// Events fire only when the object is attached and the value really changes; on a
				// detached object the field is written silently, and assigning the same value does
				// nothing visible. For Guid? the lifted comparison treats null to null as
				// unchanged and null to a value as a change.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCLUSTERID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					// A handler that sets Cancel stops the assignment, so the field keeps its old
					// value and no changed event is raised.
					if (changingArgs.Cancel) return;
				}
				_projectClusterId = value;
				// The changed event is raised after the write, so handlers that read
				// ProjectClusterId already see the new value.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTCLUSTERID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			}
		}

		//--- ClusterName ------------------
		[FieldName("_clusterName")]
		[PromptName("ClusterName")]
		[ColumnInfo(IsNullable = true, MaxLength = 255)]
		public virtual string ClusterName
		{
			get { return _clusterName; }
			set
			{
				string oldValue = _clusterName;
				// String comparison here is by value, so assigning an equal string held in a
				// different instance raises no events.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CLUSTERNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel) return;
				}
				_clusterName = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CLUSTERNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			}
		}

		//--- IsRequest ------------------
		[FieldName("_isRequest")]
		[PromptName("IsRequest")]
		[ColumnInfo(IsNullable = false)]
		public virtual bool IsRequest
		{
			get { return _isRequest; }
			set
			{
				bool oldValue = _isRequest;
				// Events follow the same attached and changed rule; setting true on a field that
				// is already true raises nothing.
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel) return;
				}
				_isRequest = value;
				if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			}
		}

        //--- CreatedByContactId ------------------
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
        [ColumnInfo(IsNullable = false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                // Guid is non-nullable here, so only a different Guid counts as a change.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel) return;
                }
                _createdByContactId = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }

        //--- ChangedByContactId ------------------
        [FieldName("_changedByContactId")]
        [PromptName("ChangedByContactId")]
        [ColumnInfo(IsNullable = false)]
        public virtual Guid ChangedByContactId
        {
            get { return _changedByContactId; }
            set
            {
                Guid oldValue = _changedByContactId;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel) return;
                }
                _changedByContactId = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }

        //--- ImageId ------------------
        [FieldName("_imageId")]
        [PromptName("ImageId")]
        [ColumnInfo(IsNullable = true)]
        public virtual Guid? ImageId
        {
            get { return _imageId; }
            set
            {
                Guid? oldValue = _imageId;
                // Null to null is no change; clearing a set image id to null is a change and
                // raises both events.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(IMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel) return;
                }
                _imageId = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(IMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }

        //--- CreatedByContactImageId
        [FieldName("_createdByContactImageId")]
        [PromptName("CreatedByContactImageId")]
        [ColumnInfo(IsNullable = true)]
        public virtual Guid? CreatedByContactImageId
        {
            get { return _createdByContactImageId; }
            set
            {
                Guid? oldValue = _createdByContactImageId;
                // Same guard as the other setters; IsAttached without this refers to the same
                // member.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel) return;
                }
                _createdByContactImageId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }

        //--- ChangedByContactImageId
        [FieldName("_changedByContactImageId")]
        [PromptName("ChangedByContactImageId")]
        [ColumnInfo(IsNullable = true)]
        public virtual Guid? ChangedByContactImageId
        {
            get { return _changedByContactImageId; }
            set
            {
                Guid? oldValue = _changedByContactImageId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel) return;
                }
                _changedByContactImageId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


		#endregion *** Properties ***

        #region *** Navigation ***

		[NavigationInfo("CustomExpand")]
		public virtual BusinessObjectList<CustomExpand> CustomExpand
		{
			get
			{
				// Request the access to this navigation property

				BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(CUSTOMEXPAND_PROPERTYNAME);

				// The access request must come first; a handler can set AllowAccess to false to
				// deny the list.
				OnNavigationPropertyBeforeAccess(args);

				// If access is denied then we return the empty list.

				if (args.AllowAccess == false) return new BusinessObjectList<CustomExpand>();

				// A denied caller received a new empty list that is not linked to _customExpand,
				// so anything added to it is not stored on this object. Otherwise the list is
				// built on the first allowed read, and its handlers are attached at that point.
				if (_customExpand == null)
				{
					_customExpand = new BusinessObjectList<CustomExpand>();
					_customExpand.Inserted += CustomExpand_Inserted;
					_customExpand.Removed += CustomExpand_Removed;
				}

				return _customExpand;
			}
			private set { _customExpand = value; }
		}
		/// <summary>
		/// The Inserted and Removed handlers have empty bodies, so inserts and removals cause no
		/// extra work on this object.
		/// </summary>
		private void CustomExpand_Inserted(object sender, ObserverListInsertEventArgs<CustomExpand> e) { }
		private void CustomExpand_Removed(object sender, ObserverListRemoveEventArgs<CustomExpand> e) { }

		#endregion *** Navigation ***

        #region *** Calculated Properties ***

        [NavigationInfo("ProjectContactRelation")]
		public virtual BusinessObjectList<ProjectContactRelation> ProjectContactRelation
		{
			get
			{
				// Request the access to this navigation property

				BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(PROJECTCONTACTRELATION_PROPERTYNAME);

				// Permission is requested before the backing list is touched, exactly as for
				// CustomExpand.
				OnNavigationPropertyBeforeAccess(args);

				// If access is denied then we return the empty list.

				if (args.AllowAccess == false) return new BusinessObjectList<ProjectContactRelation>();

				// Lazy creation means the handlers are attached once, when the first allowed read
				// builds the list.
				if (_projectContactRelation == null)
				{
					_projectContactRelation = new BusinessObjectList<ProjectContactRelation>();
					_projectContactRelation.Inserted += ProjectContactRelation_Inserted;
					_projectContactRelation.Removed += ProjectContactRelation_Removed;
				}

				return _projectContactRelation;
			}
			private set { _projectContactRelation = value; }
		}
		/// <summary>
		/// Empty handlers: relation inserts and removals have no side effect here.
		/// </summary>
		private void ProjectContactRelation_Inserted(object sender, ObserverListInsertEventArgs<ProjectContactRelation> e) { }
		private void ProjectContactRelation_Removed(object sender, ObserverListRemoveEventArgs<ProjectContactRelation> e) { }

		[NavigationInfo("Favorites")]
		public virtual BusinessObjectList<Favorite> Favorites
		{
			get
			{
				// Request the access to this navigation property

				BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(FAVORITES_PROPERTYNAME);

				// Same access gate; a denied read yields a detached empty list of favorites.
				OnNavigationPropertyBeforeAccess(args);

				// If access is denied then we return the empty list.

				if (args.AllowAccess == false) return new BusinessObjectList<Favorite>();

				if (_favorites == null)
				{
					_favorites = new BusinessObjectList<Favorite>();
					_favorites.Inserted += Favorites_Inserted;
					_favorites.Removed += Favorites_Removed;
				}

				return _favorites;
			}
			private set { _favorites = value; }
		}
		/// <summary>
		/// Empty handlers: favorite inserts and removals have no side effect here.
		/// </summary>
		private void Favorites_Inserted(object sender, ObserverListInsertEventArgs<Favorite> e) {}
		private void Favorites_Removed(object sender, ObserverListRemoveEventArgs<Favorite> e) {}

        public virtual DateTime DueDate
        {
            // EndDate plus one day at the same time of day, so an EndDate at midnight of day N
            // gives midnight of day N+1. AddDays throws ArgumentOutOfRangeException if EndDate is
            // within a day of DateTime.MaxValue.
            get { return EndDate.AddDays(1); }
        }

        /// <summary>
        /// Images for multi image card,  contains: isFavorite, priority and progressIndicator
        /// </summary>
        [PromptName("CardMergeImages")]
        public Image CardMergeImages
        {
            get
            {
                // Each read builds new Bitmap copies and a new merged image; nothing is cached.
                List<Image> images = new List<Image>();
                if (IsFavoriteImage != null)
                    images.Add(new Bitmap(IsFavoriteImage));
                if (PriorityImage != null)
                    images.Add(new Bitmap(PriorityImage));
                if (ProgressIndicatorImage != null)
                    images.Add(new Bitmap(ProgressIndicatorImage));
                // Blank 16x16 bitmaps are inserted at the front until three images exist, so the
                // icons that are present come last. Example: only a priority icon gives [blank,
                // blank, priority]; all three present gives no padding.
                while (images.Count < 3)
					images.Insert(0, new Bitmap(16, 16));
                return ImageUtils.MergeImages(images);
            }
        }


        public Favorite Favorite
        {
            get
            {
                // Each read runs a new lookup in Cache.Favorites for the current contact; the
                // result is not cached.
                Contact authenticatedContact = Contact.CurrentContact;
                // A match needs both this project's id and the current contact as creator, so each
                // contact sees only the favorite they made. FirstOrDefault gives null when none
                // matches and the first entry when several do.
                return Cache.Favorites.Where(relation => relation.BusinessObjectId == ProjectId && relation.CreatedByContactId == authenticatedContact.ContactId).FirstOrDefault();
            }
        }

        [PromptName("IsFavorite")]
        public bool IsFavorite
        {
            get
            {
                // Runs the full Favorite lookup on every read.
                return this.Favorite != null;
            }
        }

        [PromptName("IsFavoriteImage", "IsFavorite")]
        public Image IsFavoriteImage
        {
            get
            {
                // Returns the shared favorites icon when a favorite exists, otherwise null, which
                // CardMergeImages then replaces with a blank.
                if (IsFavorite == true)
                    return BusinessObjectIcons.Favorites;
                return null;
            }
        }

        [PromptName("AddImage")]
        public Image AddImage
        {
            get
            {
                // The resource image is copied into a new Bitmap on the first read and that copy
                // is reused afterwards.
                if (_addImage == null)
                    _addImage = new Bitmap(PrineNex.Common.Resources.IQResourceManager.ImagesResources.GetImage("ADD"));
                return _addImage;
            }
        }

        [PromptName("PreviewImage", "Image")]
        [MemberVisibility(BusinessObjectSection.DetailView)]
        public Image PreviewImage
        {
            get
            {
                // The stored Image data is turned into a 16x16 preview on the first read where
                // Image is non-null. While Image is null the getter returns null and tries again
                // on the next read.
                if (_previewImage == null && Image != null)
                {
                    // The deserialized full image is then replaced by its resized version, so only
                    // the small preview is kept.
                    _previewImage = BinaryUtils.DeserializeImage(Image);
                    _previewImage = ImageUtils.ResizeImage(_previewImage, new Size(16, 16), true);
                }

                return _previewImage;
            }
        }

        [PromptName("ProjectNumberAndName", "ProjectNumberAndName")]
        public string ProjectNumberAndName
        {
            get
            {
                // Built once and kept, so later changes to Number or Name do not reach this value.
                // A null part concatenates as empty: Number "A1" with a null Name gives "A1 - ".
                if (_projectNumberAndName == null)
                {
                    _projectNumberAndName = Number + " - " + Name;
                }
                return _projectNumberAndName;
            }
        }

        [PromptName("DecryptedImage")]
        public Image DecryptedImage
        {
            get
            {
                // Cached on first read; because GetDecryptedImage falls back to a default icon
                // when Image is null, that icon stays cached even if Image is set later.
                if (_decyptedImage == null)
                {
                    _decyptedImage = GetDecryptedImage();
                }
                return _decyptedImage;
            }
        }

        private Image GetDecryptedImage()
        {
            // When Image data is present it is deserialized into an image; otherwise the shared
            // default clear image is returned.
            if (Image != null)
            {
                return BinaryUtils.DeserializeImage(Image);
            }
            return BusinessObjectIcons.Default_Image_Clear;
        }
        #endregion *** Calculated Properties ***


        #region *** Device Properties ***

        //--- Editor ----------------------------
        [PromptName("Editor")]
        public string Editor
        {
            get
            {
                // An editor name is looked up only when the record is locked by someone else,
                // using the SID stored in LockedBySid.
                if (IsForeignLocked)
                {
                    Contact editor = Contact.GetEditorBySid(LockedBySid);
                    // Returns null both when there is no foreign lock and when no contact matches
                    // the SID.
                    if (editor != null) return editor.DisplayName;
                }
                return null;
            }
        }

        //--- Priority ----------------------------
        [PromptName("PriorityImage", "Priority")]
        public Image PriorityImage
        {
            get
            {
                // Priority 2 maps to the high icon and 0 to the low icon; any other value, such as
                // 1, gives null and so no icon.
                if (Priority == 2) return BusinessObjectIcons.Importance_High;
                else if (Priority == 0) return BusinessObjectIcons.Importance_Low;
                return null;
            }
        }

        //--- LockMode ----------------------------
        [PromptName("LockModeImage", "LockMode")]
        public Image LockModeImage
        {
            get
            {
                // Built once on first read and kept, so a later change to LockMode does not alter
                // the cached image.
                if (_lockModeImage == null)
                {
                    List<Image> lockImages = new List<Image>(2);

                    // LockMode is read once into a local so that both flag tests see the same
                    // value.
                    int lockMode = LockMode;

                    // Each test requires every bit of the flag to be set. With both Locked and
                    // Silent set, the lock icon comes first and the mail pause icon second; with
                    // neither set, MergeImages receives an empty list.
                    if ((lockMode & (int)ProjectModes.Locked) == (int)ProjectModes.Locked) lockImages.Add(BusinessObjectIcons.Lock);
                    if ((lockMode & (int)ProjectModes.Silent) == (int)ProjectModes.Silent) lockImages.Add(BusinessObjectIcons.Mail_Pause);

                    _lockModeImage = ImageUtils.MergeImages(lockImages);
                }
                return _lockModeImage;
            }
        }

        //--- IsProjectLocked
        [PromptName("IsProjectLockedImage", "IsProjectLocked")]
        public Image IsProjectLockedImage
        {
            get
            {
                // Shows the manager lock icon when IsProjectLocked is true, otherwise null.
                if (IsProjectLocked)
                    return BusinessObjectIcons.Manager_Lock;
                return null;
            }
        }

        public bool IsProjectLocked
        {
            get
            {
                // Reports the same value as IsForeignLocked, so it is true only when another party
                // holds the lock.
                return IsForeignLocked;
            }
        }

        //--- Complete
        [PromptName("Complete")]
        [MemberVisibility(Min = BusinessObjectListSection.Column)]
        public bool Complete
        {
            get
            {
                // No progress value counts as not complete; otherwise 100 or above is complete, so
                // 99 gives false and 100 gives true.
                if (StatusProgress.HasValue) return StatusProgress.Value >= 100;
                return false;
            }
        }

        //--- NumberAndName -----------------------------------
        [PromptName("NumberAndName")]
        [MemberVisibility(BusinessObjectListSection.Column)]
        public string NumberAndName
        {
            // Joined with a single space and rebuilt on every read, unlike the cached
            // ProjectNumberAndName which uses " - ".
            get { return Number + " " + Name; }
        }


        //--- LastNote -----------------------------------
        [PromptName("LastNote")]
        [MemberVisibility(BusinessObjectListSection.Column)]
        public string LastNote
        {
            get
            {
                // The note is returned only when NoteAccessAllowed is true; in every other case
                // the result is an empty string, never null.
                if (Permission.NoteAccessAllowed == true)
                    return Note;

                return string.Empty;
            }
        }
        #endregion *** Device Properties ***
    }
}
