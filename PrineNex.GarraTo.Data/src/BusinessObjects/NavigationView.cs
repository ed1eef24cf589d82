/*
 * Maps a database view over the View table that exposes each view's id, owning contact, name,
 * global flag and numeric type. Properties follow the attached-only changing/changed event
 * pattern, where a changing handler can cancel the assignment. LoadMyViews is the entry point for
 * callers: it reads the current contact and two license feature flags, loads the matching rows
 * through the loader from GetLoader, and sorts them by Name with CompareTo. StoreID is an extra
 * in-memory value outside that mapping.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region - using -
    using System;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    using PrineNex.GarraTo.Data.Licensing;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    #endregion

    #region - NavigationView -
    [Serializable()]
    [DoNotObfuscateType()]
    [TableInfo(typeof(PrineNex.GarraTo.Data.BusinessObjects.NavigationView), false, true)]
    [ViewMetaData(@"
            VIEW $NavigationView$ AS 
            SELECT        $ViewId$, $ContactId$, $Name$, $IsGlobalView$, $Type$
            FROM          $View$")]
    public class NavigationView : BusinessObjectBase, IComparable
    {
        #region - Felder -
        public const string VIEWID_PROPERTYNAME = "ViewId";
        [PropertyName("ViewId")]
        [ColumnInfo(true, false)]
        private Guid _viewId;
  

        /// <summary>
        /// Owning contact; LoadMyViews compares it with the current contact's id to pick views that
        /// are not global.
        /// </summary>
        public const string CONTACTID_PROPERTYNAME = "ContactId";
        [PropertyName("ContactId")]
        [ColumnInfo(false, false)]
        private Guid _contactId;
  

        public const string NAME_PROPERTYNAME = "Name";
        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private string _name;
  

        /// <summary>
        /// The only field whose ColumnInfo has true as its second argument, matching its nullable
        /// type; LoadMyViews treats null like false.
        /// </summary>
        public const string ISGLOBALVIEW_PROPERTYNAME = "IsGlobalView";
        [PropertyName("IsGlobalView")]
        [ColumnInfo(false, true)]
        private bool? _isGlobalView;
  

        /// <summary>
        /// LoadMyViews filters on this value: 2 and 6 are hidden unless their license feature is
        /// on, and anything from 100 up is always hidden.
        /// </summary>
        public const string TYPE_PROPERTYNAME = "Type";
        [PropertyName("Type")]
        [ColumnInfo(false, false)]
        private int _type;
        #endregion


        #region - Konstruktoren -

        public NavigationView()
            : base()
        {
            // A new instance gets a fresh Guid, so it has a non-empty id before it is stored.
            this._viewId = Guid.NewGuid();
        }
        
        public NavigationView(BusinessObject parent)
            : this()
        {
            this.SetParentBusinessObject(parent);
        }

        public NavigationView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class restores the values from the stream; the state is then set to
            // Unchanged afterwards.
            this.ObjectState = BusinessObjectState.Unchanged;
        }
        #endregion
        /// <summary>Erzeugt ein <see cref="BusinessObjectDataLoader{BO}"/> Objekt für den Typ <see cref="NavigationView"/></summary>
        public static BusinessObjectDataLoader<PrineNex.GarraTo.Data.BusinessObjects.NavigationView> GetLoader()
        {
            // Every call builds a new GarraToPMModel and asks it for a loader of this type;
            // LoadMyViews queries through it.
            return new PrineNex.GarraTo.Data.BusinessObjects.GarraToPMModel().GetLoader<NavigationView>();
        }

        #region - Eigenschaften -
        #region ViewId
        /// <summary>Ruft den Wert bzw. die Werte der Eigenschaft <see cref="NavigationView"/> ab oder legt diese fest.</summary>
        [FieldName("_viewId")]
        [PromptName("ViewId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid ViewId
        {
            get { return _viewId; }
            // The setter is private, so the id can be changed only inside this class.
            private set
            {
                // Wenn Wert nicht geändert, nichts tun
                Guid oldValue = this._viewId;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.VIEWID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    
                    if (e.Cancel) 
					{
                        return;
                    }
                }
                

                _viewId = value;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.VIEWID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
                
            }
        }    
        #endregion

        #region ContactId
        /// <summary>Ruft den Wert bzw. die Werte der Eigenschaft <see cref="NavigationView"/> ab oder legt diese fest.</summary>
        [FieldName("_contactId")]
        [PromptName("ContactId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid ContactId
        {
            get { return _contactId; }
            set
            {
                // Wenn Wert nicht geändert, nichts tun
                Guid oldValue = this._contactId;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.CONTACTID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    
                    // A cancelled change returns before assignment, leaving the old contact id and
                    // raising no changed event.
                    if (e.Cancel) 
					{
                        return;
                    }
                }
                

                // When not attached, the value is written silently without either event.
                _contactId = value;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.CONTACTID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
                
            }
        }    
        #endregion

        #region Name
        /// <summary>Ruft den Wert bzw. die Werte der Eigenschaft <see cref="NavigationView"/> ab oder legt diese fest.</summary>
        [FieldName("_name")]
        [PromptName("Name", null, false, false)]
        [ColumnInfo(false, false, 255)]
        public virtual string Name
        {
            get { return _name; }
            // Same event pattern; the ColumnInfo on this property gives 255 as its third argument.
            set
            {
                // Wenn Wert nicht geändert, nichts tun
                string oldValue = this._name;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.NAME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    
                    if (e.Cancel) 
					{
                        return;
                    }
                }
                

                _name = value;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.NAME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
                
            }
        }    
        #endregion

        #region IsGlobalView
        /// <summary>Ruft den Wert bzw. die Werte der Eigenschaft <see cref="NavigationView"/> ab oder legt diese fest.</summary>
        [FieldName("_isGlobalView")]
        [PromptName("IsGlobalView", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual bool? IsGlobalView
        {
            get { return _isGlobalView; }
            set
            {
                // Wenn Wert nicht geändert, nichts tun
                bool? oldValue = this._isGlobalView;
                // Lifted nullable comparison: null to true or false counts as a change, null to
                // null does not, so no events are raised in that case.
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.ISGLOBALVIEW_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    
                    if (e.Cancel) 
					{
                        return;
                    }
                }
                

                _isGlobalView = value;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.ISGLOBALVIEW_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
                
            }
        }    
        #endregion

        #region Type
        /// <summary>Ruft den Wert bzw. die Werte der Eigenschaft <see cref="NavigationView"/> ab oder legt diese fest.</summary>
        [FieldName("_type")]
        [PromptName("Type", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int Type
        {
            get { return _type; }
            set
            {
                // Wenn Wert nicht geändert, nichts tun
                int oldValue = this._type;
                // Same event pattern as the other setters, for the numeric type used by the
                // LoadMyViews filter.
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.TYPE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    
                    if (e.Cancel) 
					{
                        return;
                    }
                }
                

                _type = value;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(PrineNex.GarraTo.Data.BusinessObjects.NavigationView.TYPE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
                
            }
        }    
        #endregion

        #endregion

        /// <summary>
        /// Unlike the mapped fields, this property has no PropertyName or ColumnInfo attributes and
        /// raises no change events.
        /// </summary>
        public String StoreID { get; set; }

        public static BusinessObjectList<NavigationView> LoadMyViews()
        {
            // With no current contact, this empty list is returned unchanged.
            BusinessObjectList<NavigationView> mylist = new BusinessObjectList<NavigationView>();

            Contact currentContact = Contact.CurrentContact;
            if (currentContact != null)
            {
                // Both license flags are read once before the query, so the filter lambda captures
                // plain booleans instead of asking the license manager for every row.
                bool isDashboardEnabled = IQLicenseManager.Instance.Features.DashboardEnabled; //Auffangmaßnahme, damit wenn eine Datenbank bearbeitet wird, die Dashboard gespeichert hatte, dieses auch wieder im Navigationsview auftaucht.
                bool isContactEnabled = IQLicenseManager.Instance.Features.ContactsEnabled; //Auffangmaßnahme, damit wenn eine Datenbank bearbeitet wird, die Kontakte gespeichert hatten, dieses auch wieder im Navigationsview auftaucht.

                // A row passes only if it is global or owned by the current contact and survives
                // the type checks. Example: with dashboards disabled, an owned view of Type 2 is
                // dropped; a global view of Type 150 is dropped whatever the licenses say.
                // IsGlobalView must equal true, so a null or false flag needs a matching
                // ContactId.
                mylist = GetLoader().Where(view => (view.IsGlobalView == true || view.ContactId == currentContact.ContactId) 
                    && (isDashboardEnabled || view.Type != 2) 
                    && (isContactEnabled || view.Type != 6) 
                    && view.Type < 100        //GanttStartPoint ab Type 100: Ganttansichten dürfen nicht angezeigt werden nur der GanttStartPoint
                    ); 
                // Sorting relies on CompareTo below, so the list comes back in Name order.
                mylist.Sort();
            }

            return mylist;
        }

		#region - IComparable -
		/// <summary>
		/// Public here, unlike the explicit implementation in MindMapTemplateView, but with the
		/// same rules: only the exact same runtime type is compared by Name, and anything else,
		/// null included, yields 1.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType())
			{
				NavigationView compareView = (NavigationView)obj;
				return this.Name.CompareTo(compareView.Name);
			}
			return 1;
		}
		#endregion
    }
    #endregion
}
