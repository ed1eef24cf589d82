using System;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// PlanningTemplateView ist die von GarraToPMModel generierte Klasse fuer das BusinessObject PlanningTemplateView.
    /// 
    /// Die Daten des Businessobjektes finden Sie in der Datenbanktabelle PlanningTemplate.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(PlanningTemplateView), false, true)]
    
[ViewMetaData(@"
            VIEW $PlanningTemplateView$ AS 
            SELECT        $PlanningTemplateId$, $Name$
            FROM          $PlanningTemplate$"
        )]
    
    public class PlanningTemplateView : BusinessObjectBase, IComparable
    {
        #region Konstruktoren

        /// <summary>
        /// PlanningTemplateView erstellt eine neue Instanz der Klasse.
        /// </summary>
        public PlanningTemplateView()
        {
#pragma warning disable 612, 618

            // A fresh Guid is the key of a new row; only the deserializing constructor skips this,
            // so a new view never shares a key with an existing one.
            _planningTemplateId = Guid.NewGuid();

#pragma warning restore 612, 618
        }

        /// <summary>
        /// PlanningTemplateView erstellt eine neue Instanz der Klasse als Kind-BusinessObjekt eines anderen.
        /// </summary>
        /// <param name="parent">
        /// Das Eltern-BusinessObjekt.
        /// </param>
        public PlanningTemplateView(BusinessObject parent) : this()
        {
            // The parent is linked after this() has set the key, so the parent sees an object that
            // already has its identity.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// PlanningTemplateView wird aufgerufen, wenn Serialisierung angefordert wird. Objekt muss direkt als "in sync" gekennzeichnet sein.
        /// </summary>
        /// <param name="info">
        /// Das SerializationInfo-Objekt, welches die Serialisierungsdaten enthaelt.
        /// </param>
        /// <param name="context">
        /// Der StreamingContext, der die Serialisierungsdaten angibt.
        /// </param>
        public PlanningTemplateView(SerializationInfo info, StreamingContext context)
           : base(info, context)
        {
            // Deserialized data is taken to match the database as it stands, so it must not be
            // marked for saving again.
            ObjectState = BusinessObjectState.InSync;
        }

        #endregion
        #region GetLoader

        /// <summary>
        /// GetLoader gibt eine BusinessObjectDataLoader fuer diesen Typ zurueck.
        /// </summary>
        /// <returns>
        /// Ein neuer BusinessObjectDataLoader fuer PlanningTemplateView.
        /// </returns>
        public new static BusinessObjectDataLoader<PlanningTemplateView> GetLoader()
        {
            return new GarraToPMModel().GetLoader<PlanningTemplateView>();
        }
        #endregion


        #region Eigenschaften

        /// <summary>
        /// PlanningTemplateId enthaelt die Dateneigenschaft PlanningTemplateId.
        /// </summary>
        public const string PLANNINGTEMPLATEID_PROPERTYNAME = "PlanningTemplateId";

        [PropertyName(PLANNINGTEMPLATEID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _planningTemplateId;

        /// <summary>
        /// PlanningTemplateId 
        /// </summary>
        /// <value>
        /// PlanningTemplateId enthaelt die Dateneigenschaft PlanningTemplateId.
        /// </value>
        [FieldName("_planningTemplateId")]
        [PromptName("PlanningTemplateId")]
        [ColumnInfo(true)]
        public virtual Guid PlanningTemplateId
        {
            get
            {
                return _planningTemplateId;
            }
            private set
            {
                var oldValue = _planningTemplateId;
                
                // Changing events fire only while attached and only on a real change; a detached
                // object takes the value silently.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // A listener may veto the change; the field then keeps its old value and no
                    // changed event follows.
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _planningTemplateId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Name enthaelt die Dateneigenschaft Name.
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";

        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private string _name;

        /// <summary>
        /// Name 
        /// </summary>
        /// <value>
        /// Name enthaelt die Dateneigenschaft Name.
        /// </value>
        [FieldName("_name")]
        [PromptName("Name")]
        [ColumnInfo(false, false, 50)]
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                var oldValue = _name;
                
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _name = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        #endregion

        #region Object Override Methoden

        int IComparable.CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // Only exactly the same runtime type is compared; a subclass instance counts as
            // greater, so sorting mixed types is not symmetric.
            if (obj.GetType() != GetType())
            {
                return 1;
            }

            var compareObject = (PlanningTemplateView)obj;

            // Orders by Name with culture-aware string comparison; a null Name on this object
            // throws, a null Name on the other sorts it first. Other types and null always sort
            // before this one.
            return Name.CompareTo(compareObject.Name);
        }

        #endregion

        #region Referenz auf das innere Template

        [NonSerialized]
        private PlanningTemplate _innerTemplate;

        /// <summary>
        /// Liefert das innere Template
        /// </summary>
        protected PlanningTemplate InnerTemplate
        {
            get
            {
                // The full template is loaded once per instance on first use and then reused; it
                // is not serialized, so a deserialized view loads it again.
                if (_innerTemplate == null)
                {
                    _innerTemplate = PlanningTemplate.GetLoader().LoadSingle(PlanningTemplateId);
                }

                return _innerTemplate;
            }
        }

        /// <summary>
        /// Konvertiert ein Template-View-Objekt in ein echtes Template-Objekt
        /// </summary>
        /// <param name="planningTemplateView"></param>
        /// <returns></returns>
        public static implicit operator PlanningTemplate(PlanningTemplateView planningTemplateView)
        {
            // Every conversion hits the loader on first use, and a null view throws here rather
            // than converting to null.
            return planningTemplateView.InnerTemplate;
        }

        #endregion
    }
}
