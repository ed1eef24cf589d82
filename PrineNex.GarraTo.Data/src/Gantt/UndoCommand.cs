/*
 * Wraps a Gantt undo command in a serializable form and rebuilds it against a model. The internal
 * constructor reads the command's fields through ObjectMetaData. It stores the type's
 * assembly-qualified name and a Hashtable that maps field names to values, with scheduling model
 * objects, single or in arrays, replaced by their business objects. A command with no fields is
 * stored as it is. GetUndoCommand reverses this: it creates a fresh instance, converts stored
 * business objects back into model objects and assigns them to the fields of the same name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects;
using System.Runtime.Serialization;
using PrineNex.Common.Utils;
using PrineNex.Common.Gantt.Data;

namespace PrineNex.GarraTo.Data.Gantt
{
    [Serializable]
    public class UndoCommand : ISerializable
    {
        #region private fields

        private string _typeName;
        private object _commandValues;

        #endregion // private fields

        #region public properties

        public string TypeName
        {
            get { return _typeName;  }
        }

        public object CommandValues
        {
            get { return _commandValues; }
        }

        #endregion // public properties

        #region internal methods

        internal UndoCommand(object undoCommand)
        {
            ObjectMetaData metaData = new ObjectMetaData(undoCommand.GetType());

            // get type info:
            Type commandType = undoCommand.GetType();
            // The assembly-qualified name lets Type.GetType resolve the type in GetUndoCommand,
            // including types from other assemblies.
            _typeName = commandType.AssemblyQualifiedName;

            // if command is of primitive type it does not have any encapsulated objects, so we do not need to search for fields:
            if (metaData.FieldInfos.Count == 0)
            {
                // With no fields, the command object itself becomes the stored value, so
                // GetObjectData serializes it directly.
                _commandValues = undoCommand;
            }
            else
            {
                // encapsulate command values in instance of Hashtable:
                Hashtable commandValues = new Hashtable();

                // * iterate over all gantt objects in undo command (e.g. Planning) to get only business object values of type PrineNex.Common.Data.BusinessObjects.BusinessObject (e.g. PrineNex.GarraTo.Data.BusinessObjects.Planning)
                // * encapsulate business objects as well as the defining fields in created instance of class Hashtable (one value for each field)
                foreach (FieldInfo fieldInfo in metaData.FieldInfos)
                {
                    object fieldValue = fieldInfo.GetValue(undoCommand);
                    // Null fields are left out of the table, so GetUndoCommand leaves those fields
                    // at the new instance's defaults.
                    if (fieldValue != null)
                    {
                        // Array fields become a List<BusinessObject>; an element that is not one
                        // of the four known kinds is kept as a null entry.
                        if (fieldInfo.FieldType.IsArray)
                        {
                            List<BusinessObject> businessObjects = GetBusinessObjectsFromGanttObject(fieldValue);
                            commandValues.Add(fieldInfo.Name, businessObjects);
                        }
                        else
                        {
                            // A non-array value is kept as a business object when it matches a
                            // known kind; otherwise it is kept raw only if the field's declared
                            // type is serializable, and any other value is dropped.
                            BusinessObject businessObject = GetBusinessObjectFromGanttObject(fieldValue);
                            if (businessObject != null)
                            {
                                commandValues.Add(fieldInfo.Name, businessObject);
                            }
                            else if (fieldInfo.FieldType.IsSerializable)
                            {
                                commandValues.Add(fieldInfo.Name, fieldValue);
                            }
                        }
                    }
                }

                _commandValues = commandValues;
            }
        }

        private List<BusinessObject> GetBusinessObjectsFromGanttObject(object fieldValue)
        {
            // The list keeps the input's order and length, and GetUndoCommand relies on this when
            // it refills the array by index.
            IEnumerable ienumValue = fieldValue as IEnumerable;
            List<BusinessObject> businessObjects = new List<BusinessObject>();
            foreach (object value in ienumValue)
            {
                BusinessObject businessObject = GetBusinessObjectFromGanttObject(value);
                businessObjects.Add(businessObject);
            }
            return businessObjects;
        }

        private BusinessObject GetBusinessObjectFromGanttObject(object fieldValue)
        {
            // Each scheduling wrapper is turned into its business object by an explicit cast, a
            // business object passed in directly is returned unchanged, and anything else yields
            // null.
            if (fieldValue is SchedulingPlanning)
                return (Planning)(fieldValue as SchedulingPlanning);

            if (fieldValue is SchedulingResource)
                return (Contact)(fieldValue as SchedulingResource);

            if (fieldValue is SchedulingReservation)
                return (PlanningReservation)(fieldValue as SchedulingReservation);

            if (fieldValue is SchedulingPlanningDependency)
                return (PlanningConstraintRelation)(fieldValue as SchedulingPlanningDependency);

            if (fieldValue is Planning || fieldValue is Contact || fieldValue is PlanningReservation || fieldValue is PlanningConstraintRelation)
                return fieldValue as BusinessObject;

            return null;
        }

        internal object GetUndoCommand(IGanttModel model)
        {
            // Activator.CreateInstance needs a parameterless constructor on the command type;
            // values is a Hashtable when the command was captured with fields.
            Hashtable values = CommandValues as Hashtable;
            Type commandType = Type.GetType(TypeName);
            object undoCommand = Activator.CreateInstance(commandType);

            ObjectMetaData metaData = new ObjectMetaData(commandType);
            foreach (FieldInfo fieldInfo in metaData.FieldInfos)
            {
                if (values.ContainsKey(fieldInfo.Name))
                {
                    object commandValue = values[fieldInfo.Name];
                    // check if value is a list of business objects:
                    if (commandValue is List<BusinessObject>)
                    {
                        List<BusinessObject> businessObjects = (List<BusinessObject>)commandValue;
                        // Builds an instance of the field's array type with the stored count, so a
                        // list of 3 business objects becomes a 3-slot array that is filled by
                        // index.
                        commandValue = Activator.CreateInstance(fieldInfo.FieldType, new object[] { businessObjects.Count });
                        for (int i = 0; i < businessObjects.Count; i++)
                        {
                            object ganttObject = GetModelObjectFromBusinessObject(businessObjects[i]);
                            (commandValue as Array).SetValue(ganttObject, i);
                        }
                    }
                    else
                    {
                        // Values that are not one of the four business object kinds pass through
                        // unchanged.
                        commandValue = GetModelObjectFromBusinessObject(commandValue);                        
                    }
                    // A null result leaves the field at its default.
                    if (commandValue != null)
                        fieldInfo.SetValue(undoCommand, commandValue);

                }
            }
            return undoCommand;
        }

        /// <summary>
        /// Reverse mapping to GetBusinessObjectFromGanttObject: each business object is cast
        /// explicitly back to its scheduling model type.
        /// </summary>
        private object GetModelObjectFromBusinessObject(object commandValue)
        {
            if (commandValue is Planning)
                return (SchedulingPlanning)(commandValue as Planning);

            if (commandValue is Contact)
                return (SchedulingResource)(commandValue as Contact);

            if (commandValue is PlanningReservation)
                return (SchedulingReservation)(commandValue as PlanningReservation);

            if (commandValue is PlanningConstraintRelation)
                return (SchedulingPlanningDependency)(commandValue as PlanningConstraintRelation);

            return commandValue;
        }

        #endregion // internal methods

        #region deserialization

        /// <summary>
        /// Forwards the callback to the Hashtable so its entries are rebuilt after deserialization.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            if (_commandValues is Hashtable)
                (_commandValues as Hashtable).OnDeserialization(sender);
        }

        /// <summary>
        /// Reads the keys written by GetObjectData and completes the Hashtable at once, so lookups
        /// work right after construction.
        /// </summary>
        public UndoCommand(SerializationInfo info, StreamingContext context)
        {
            _commandValues = info.GetValue("CommandValues", typeof(object));
            _typeName = info.GetValue("TypeName", typeof(string)) as string;
            if (_commandValues is Hashtable)
                (_commandValues as Hashtable).OnDeserialization(info);
        }

        #endregion // deserialization

        #region serialization

        /// <summary>
        /// Key names must match those read by the serialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("CommandValues", CommandValues);
            info.AddValue("TypeName", TypeName);
        }

        #endregion // serialization
    }
}
