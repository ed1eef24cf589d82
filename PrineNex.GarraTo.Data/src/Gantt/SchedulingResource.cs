/*
 * Wraps a Contact business object as a Gantt scheduling resource, so the Gantt layer and the
 * contact share one record. One constructor builds a placeholder contact without running its
 * constructor and attaches the model to it. The other takes an existing contact, takes the model
 * from it, and copies its info and display name, with a fresh ID and one unit. Info reads and
 * writes through to the contact, and an implicit conversion hands the contact back.
 */
using System;
using System.Drawing;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.Common.Resources;

namespace PrineNex.GarraTo.Data.Gantt
{
	/// <summary>
	/// Klasse mit der man einen customized Resource Entity erstellen kann
	/// </summary>
	public class SchedulingResource : PrineNex.Common.Gantt.Data.SchedulingResource, PrineNex.Common.Windows.Controls.Gantt.IIQResource, PrineNex.Common.Gantt.Data.IResource
	{
		#region Private Fields

		private Contact _businessObjectResource;
		
		#endregion

		
		#region Constructor

		public SchedulingResource(SchedulingBaseModel model) : base(model)
		{
			// GetUninitializedObject creates the Contact without calling any constructor, so its
			// fields keep default values; only the Gantt model is set on it afterwards.
			_businessObjectResource = (Contact)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Contact));
            _businessObjectResource.SetGanttModel(model); 
		}

		/// <summary>
		/// The as cast passes null to the base when the contact's GanttModel is not a
		/// SchedulingBaseModel.
		/// </summary>
		public SchedulingResource(Contact resource) : base(resource.GanttModel as SchedulingBaseModel)
		{
			_businessObjectResource = resource;
			// The resource ID is a new random GUID on every construction, not the contact's id;
			// ResourceId exposes the contact id instead.
			SetID(Guid.NewGuid().ToString());
			SetInfo(resource.Info);
			SetName(resource.DisplayName);
			SetMaxUnits(1);
		}

		#endregion
		
		#region Public Section
		
		#region Properties (Public)

		public bool IsExchangeCalendar { get; set; }

		/// <summary>
		/// Resource identifier
		/// </summary>	
		public Guid ResourceId
		{
			get {
				if(BusinessObjectResource != null)
					return BusinessObjectResource.ContactId;
				return Guid.Empty;
			}
		}

        /// <summary>
        /// DataItem is the Link to the MergedModel or other Datamodels which are mergedWithTopModel
        /// </summary>
        public PrineNex.Common.Data.BusinessObjects.BusinessObject DataItem { get; set; }
        

        /// <summary>
        /// the individual Imageket for this Node
        /// </summary>
        public Image NodeImage
        {
            get
            {
// A blank 16x16 bitmap is the fallback when DataItem is null; otherwise the key is built from the
// runtime type name, e.g. a DataItem of type Contact looks up "NodeIcon_Contact".
Image img = new Bitmap(16, 16);
                if(DataItem != null)
                   img = ((IQResourceManager)IQResourceManager.ImagesResources).GetImage("NodeIcon_" + DataItem.GetType().Name);

                return img;
            }
        }

		/// <summary>
		/// Resource Data
		/// </summary>
		public Contact BusinessObjectResource
		{
			get { return _businessObjectResource; }
        }


        /// <summary>
        /// Check is this Node has childnodes
        /// </summary>
        public bool HasChildren
        {
            get
            {
                return ChildResources.Count > 0; 
            }
        }

        /// <summary>
        /// Additional Info
        /// </summary>
        public override string Info
        {
            get
            {
                // Info is not stored here, so setting it changes the wrapped contact's own Info.
                return BusinessObjectResource.Info;
            }
            set
            {
                BusinessObjectResource.Info = value;
            }
        }

        public Guid BindingSessionId { get; internal set; }
		#endregion

		#region Methods (Public)

		public static implicit operator Contact(SchedulingResource schedulingResource)
		{
			// Converting a null SchedulingResource throws here instead of yielding a null Contact.
			return schedulingResource.BusinessObjectResource;
		}
		
		#endregion

		#endregion
	}
}
