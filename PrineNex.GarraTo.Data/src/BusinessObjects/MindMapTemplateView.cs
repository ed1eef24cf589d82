/*
 * Maps a database view that selects only the template id and name from MindMapTemplate, so each
 * instance carries just those two values. The setters follow one pattern: while the object is
 * attached and the value really differs, a changing event is raised first and can cancel the
 * change, and a changed event follows the assignment. Instances order by Name through an explicit
 * IComparable implementation. An instance converts implicitly to the full MindMapTemplate, which
 * is loaded by id on first use and then cached.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    
    [Serializable()]
    [DoNotObfuscateType()]
    [TableInfo(typeof(PrineNex.GarraTo.Data.BusinessObjects.MindMapTemplateView), false, true)]
    [ViewMetaData(@"
                VIEW $MindMapTemplateView$ AS 
                SELECT      $MindMapTemplateId$, $Name$
                FROM        $MindMapTemplate$")]
    public class MindMapTemplateView : BusinessObjectBase, IComparable
    {

        public const string MINDMAPTEMPLATEID_PROPERTYNAME = "MindMapTemplateId";
        [PropertyName("MindMapTemplateId")]
        [ColumnInfo(true, false)]
        private Guid _mindMapTemplateId;
  

        public const string NAME_PROPERTYNAME = "Name";
        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private string _name;

        /// <summary>
        /// Cache for the full template behind InnerTemplate; it stays null until first read and is
        /// never cleared, so a later change of MindMapTemplateId does not reload it.
        /// </summary>
        private MindMapTemplate _innerTemplate;
  

        #region - Konstruktoren -

        public MindMapTemplateView()
            : base()
        {
            // A new instance gets a fresh Guid at once, so it has a non-empty id even before any
            // loading.
            this._mindMapTemplateId = Guid.NewGuid();
        }
        
        public MindMapTemplateView(BusinessObject parent)
            : this()
        {
            this.SetParentBusinessObject(parent);
        }

        public MindMapTemplateView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class restores the values from the stream; the state is then set to
            // Unchanged afterwards.
            this.ObjectState = BusinessObjectState.Unchanged;
        }
        #endregion
        /// <summary>Erzeugt ein <see cref="BusinessObjectDataLoader{BO}"/> Objekt für den Typ <see cref="MindMapTemplateView"/></summary>
        public static BusinessObjectDataLoader<PrineNex.GarraTo.Data.BusinessObjects.MindMapTemplateView> GetLoader()
        {
            // Every call builds a new GarraToPMModel and asks it for a loader of this type.
            return new PrineNex.GarraTo.Data.BusinessObjects.GarraToPMModel().GetLoader<MindMapTemplateView>();
        }

        #region - Eigenschaften -
        #region MindMapTemplateId
        /// <summary>Ruft den Wert bzw. die Werte der Eigenschaft <see cref="MindMapTemplateView"/> ab oder legt diese fest.</summary>
        [FieldName("_mindMapTemplateId")]
        [PromptName("MindMapTemplateId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid MindMapTemplateId
        {
            get { return _mindMapTemplateId; }
            // The setter is private, so only this class can change the id.
            private set
            {
                // Wenn Wert nicht geändert, nichts tun
                Guid oldValue = this._mindMapTemplateId;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(PrineNex.GarraTo.Data.BusinessObjects.MindMapTemplateView.MINDMAPTEMPLATEID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    
                    // A cancelled change returns before the assignment, so the old value stays and
                    // no changed event is raised.
                    if (e.Cancel) 
					{
                        return;
                    }
                }
                

                // When the object is not attached, this assignment runs with no events at all.
                _mindMapTemplateId = value;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(PrineNex.GarraTo.Data.BusinessObjects.MindMapTemplateView.MINDMAPTEMPLATEID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
                
            }
        }    
        #endregion

        #region Name
        /// <summary>Ruft den Wert bzw. die Werte der Eigenschaft <see cref="MindMapTemplateView"/> ab oder legt diese fest.</summary>
        [FieldName("_name")]
        [PromptName("Name", null, false, false)]
        [ColumnInfo(false, false, 50)]
        public virtual string Name
        {
            get { return _name; }
            // Same pattern as the id setter, but public; the ColumnInfo on this property gives 50
            // as its third argument.
            set
            {
                // Wenn Wert nicht geändert, nichts tun
                string oldValue = this._name;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(PrineNex.GarraTo.Data.BusinessObjects.MindMapTemplateView.NAME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    
                    if (e.Cancel) 
					{
                        return;
                    }
                }
                

                _name = value;
                if (this.IsAttached && oldValue != value)
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs e = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(PrineNex.GarraTo.Data.BusinessObjects.MindMapTemplateView.NAME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
                
            }
        }    
        #endregion

        #endregion


		#region - IComparable -
		/// <summary>
		/// Because it is implemented explicitly, this is reachable only through an IComparable
		/// reference. Only a non-null object of exactly the same runtime type is compared by Name,
		/// so "Alpha" against "Beta" gives a negative result; null, subclasses and other types get
		/// 1.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType())
			{
				MindMapTemplateView compareMindMap = (MindMapTemplateView)obj;
				return this.Name.CompareTo(compareMindMap.Name);
			}
			return 1;
		}
		#endregion

        protected MindMapTemplate InnerTemplate
        {
            get
            {
                // The template is loaded by id on first read only; if LoadSingle returns null, the
                // next read tries again.
                if (_innerTemplate == null)
                {
                    _innerTemplate = MindMapTemplate.GetLoader().LoadSingle(this.MindMapTemplateId);
                }
                return _innerTemplate;
            }
        }

        /// <summary>
        /// Converting triggers the lazy load in InnerTemplate, so the first conversion of each
        /// instance may hit the data store.
        /// </summary>
        public static implicit operator MindMapTemplate(MindMapTemplateView mindmapTemplateView)
        {
            return mindmapTemplateView.InnerTemplate;
        }
    }
}
