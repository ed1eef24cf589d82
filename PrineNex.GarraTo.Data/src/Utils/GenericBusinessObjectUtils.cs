using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Utils
{
    /// <summary>
    /// Stellt Methoden bereit, mit deren Hilfe man Businessobjekte generisch verarbeiten kann.
    /// </summary>
    internal class GenericBusinessObjectUtils
    {
        /// <summary>
        /// Sucht das Businessobjekt anhand seines Types.
        /// </summary>
        /// <param name="item">Das Businessobjekt.</param>
        /// <param name="dataModel">Datenkontext, in dem gesucht werden soll.</param>
        internal static BusinessObjectBase FindByType(BusinessObject item, GarraToPMModel dataModel)
        {
            // Reflection picks Find<T> with the item's runtime type, because DbSet needs the
            // concrete entity type; the method name string must match the method below.
            return (BusinessObjectBase) typeof (GenericBusinessObjectUtils).GetMethod("Find", BusinessObjectBindingFlags.StaticMethods).MakeGenericMethod(item.GetType()).Invoke(null, new object[]{item.PrimaryKeyValue, dataModel});
        }

        /// <summary>
        /// Sucht das Businessobjekt anhand seines Typnamens und der ID.
        /// </summary>
        /// <typeparam name="T">Der zu suchende Typ.</typeparam>
        /// <param name="primaryKeyValue">Die ID.</param>
        /// <param name="dataModel">Datenkontext, in dem gesucht werden soll.</param>
        [DoNotObfuscate]
        internal static BusinessObject Find<T>(Guid primaryKeyValue, GarraToPMModel dataModel) where T : BusinessObject
        {
            // DbSet.Find checks the local context first and queries the database only on a miss;
            // it returns null if nothing is found.
            return (BusinessObject) dataModel.Set<T>().Find(primaryKeyValue);
        }


        /// <summary>
        /// Prüft anhand der ID und des Typ, ob bereits ein Businessobjekt im lokalen
        /// Kontext registriert wurde.
        /// </summary>
        /// <param name="item">Das zu prüfende Businessobjekt.</param>
        /// <param name="dataModel">Datenkontext, in dem gesucht werden soll.</param>
        internal static bool AnyByType(BusinessObject item, GarraToPMModel dataModel)
        {
            // Unlike FindByType, this checks only entities already tracked locally and never
            // queries the database.
            return (bool)typeof (GenericBusinessObjectUtils).GetMethod("Any", BusinessObjectBindingFlags.StaticMethods).MakeGenericMethod(item.GetType()).Invoke(null, new object[]{item.PrimaryKeyValue, dataModel});
        }


        /// <summary>
        /// Prüft anhand der ID und des Typ, ob bereits ein Businessobjekt im lokalen
        /// Kontext registriert wurde.
        /// </summary>
        /// <typeparam name="T">Der Type des Businessobjekts, das streng typisiert geprüft werden soll.</typeparam>
        /// <param name="primaryKeyValue">Die ID des zu prüfenden Businessobjekts.</param>
        /// <param name="dataModel">Datenkontext, in dem gesucht werden soll.</param>
        [DoNotObfuscate]
        internal static bool Any<T>(Guid primaryKeyValue, GarraToPMModel dataModel) where T : BusinessObject
        {
            // Local holds tracked entities but not ones marked Deleted.
            return dataModel.Set<T>().Local.Any(e => e.PrimaryKeyValue == primaryKeyValue);
        }

        /// <summary>
        /// Liefert ein Dictionary der lokalen Businessobjekt-Auflistung anhand des Types.
        /// </summary>
        /// <param name="type">Der Type.</param>
        /// <param name="dataModel">Datenkontext, in dem gesucht werden soll.</param>
        internal static Dictionary<Guid, BusinessObjectBase> ToDictionaryByType(Type type,  GarraToPMModel dataModel)
        {
            // The type must derive from BusinessObjectBase, or MakeGenericMethod throws because of
            // the constraint.
            return (Dictionary<Guid, BusinessObjectBase>)typeof(GenericBusinessObjectUtils).GetMethod("ToDictionary", BusinessObjectBindingFlags.StaticMethods).MakeGenericMethod(type).Invoke(null, new object[]{dataModel});
        }

        /// <summary>
        /// Liefert ein Dictionary der lokalen Businessobjekt-Auflistung anhand des Types.
        /// </summary>
        /// <param name="dataModel">Datenkontext, in dem gesucht werden soll.</param>
        /// <typeparam name="T">Der Type, der gesucht werden soll.</typeparam>
        [DoNotObfuscate]
        internal static Dictionary<Guid, BusinessObjectBase> ToDictionary<T>(GarraToPMModel dataModel) where T : BusinessObjectBase
        {
            // Duplicate primary keys in Local would throw an ArgumentException here.
            return dataModel.Set<T>().Local.ToDictionary(a=> a.PrimaryKeyValue, a=> (BusinessObjectBase)a);
        }

        /// <summary>
        /// Hängt das unbekannte Objekt an das modell an.
        /// </summary>
        /// <param name="item">Das Businessobjekt.</param>
        /// <param name="dataModel">Datenkontext, in dem das Businessobjekt angehängt werden soll.</param>
        internal static void AttachByType(object item, GarraToPMModel dataModel)
        {
            // Reflection uses the runtime type, since Set<T> for a base or object type would not
            // map to an entity set.
            typeof (GenericBusinessObjectUtils).GetMethod("Attach", BusinessObjectBindingFlags.StaticMethods).MakeGenericMethod(item.GetType()).Invoke(null, new object[]{item, dataModel});
        }

        /// <summary>
        /// Hängt das streng typisierte Objekt an das modell an.
        /// </summary>
        /// <param name="item">Das Businessobjekt.</param>
        /// <param name="dataModel">Datenkontext, in dem das Businessobjekt angehängt werden soll.</param>
        [DoNotObfuscate]
        internal static void Attach<T>(T item, GarraToPMModel dataModel) where T : class
        {
            // Attach throws if another instance with the same key is already tracked, so call
            // AnyByType first when that can happen.
            dataModel.Set<T>().Attach(item);
        }
    }


}
