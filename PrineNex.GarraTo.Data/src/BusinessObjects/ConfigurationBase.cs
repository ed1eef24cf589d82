/*
 * Gives derived configuration classes one list of Configuration entries, filled on first use. The
 * list is copied from the shared cache, or loaded in full when the cache is empty. AddToDataModel
 * hands only modified or newly created entries to a data model.
 */
using System;
using System.Collections.Generic;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable]
	public class ConfigurationBase
	{
		private BusinessObjectList<Configuration> _configurations;

		protected BusinessObjectList<Configuration> Configurations
		{
			get {
				if (_configurations == null)
				{
					_configurations = new BusinessObjectList<Configuration>();
					_configurations.AddRange(BusinessObjectCache.Configurations);
					if (_configurations.Count == 0)
					{
						_configurations = Configuration.GetLoader().LoadAll();	
					}
			}
				return _configurations;
			}
		}

		/// <summary>
		/// Replaces the list with a fresh full load, bypassing the cache.
		/// </summary>
		public void ForceReload()
		{
			_configurations = Configuration.GetLoader().LoadAll();
		}

		protected ConfigurationBase()
		{
		}

		public void AddToDataModel(IDataModel dataModel)
		{
			if (dataModel == null) throw new ArgumentNullException("dataModel");

			foreach (Configuration configuration in Configurations)
			{
				if (configuration.IsModified || configuration.IsCreated) dataModel.Add(configuration);
			}
		}
	}
}
