using PrineNex.Common.Data.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PrineNex.GarraTo.Data.BusinessObjects.Caching
{
    /// <summary>
    /// Erstellt beim ersten Zugriff die Business Objekt für diese View und speichert die Business Objekte zur erneuten Verwendung
    /// </summary>
    internal sealed class BusinessObjectViewCache
    {
        private Type                              _businessObjectType;
        private List<Type>                        _additionalBusinessObjectTypes;
        private bool                              _isArchived;
        private bool                              _isRecycled;
        private BusinessObjectList<ProjectCategoryView>    _categoryRelations;
        private BusinessObjectList<Favorite>          _favorites;
        private BusinessObjectList<PlanningReservationDurView>  _planningReservationDurations;
        private BusinessObjectList<ProjectContactView>      _contactRelations;
        private BusinessObjectList<ActionDurationView>  _actionsDurations;
        private OtherConfiguration                _configuration;
        private BusinessObjectList<CustomExpand>      _customExpands;
        private Dictionary<Guid, int>             _unreadNotes;
        private BusinessObjectList<Document>             _freeDocuments;
        private Guid                              _freeDocumentsReservationId;

        /// <summary>
        /// Null flags are treated as false, so the duration, category and contact filters then
        /// match only items that are neither archived nor recycled.
        /// </summary>
        internal BusinessObjectViewCache(Type type, bool? isRecycled, bool? isArchived)
        {
            _businessObjectType = type;
            _isArchived         = isArchived ?? false;
            _isRecycled         = isRecycled ?? false;
        }

        /// <summary>
        /// additionalTypes is stored as given and may be null. GetCustomExpandTables checks for
        /// null before using it.
        /// </summary>
        internal BusinessObjectViewCache(Type type, bool? isRecycled, bool? isArchived, List<Type> additionalTypes)
            : this(type, isRecycled, isArchived)
        {
            _additionalBusinessObjectTypes = additionalTypes;
        }

        public Type BusinessObjectType
        {
            get { return _businessObjectType; }
        }

        public List<Type> AdditonalBusinessObjectTypes
        {
            get { return _additionalBusinessObjectTypes; }
        }

        private bool IsRecycled
        {
            get { return _isRecycled; }
        }

        private bool IsArchived
        {
            get { return _isArchived; }
        }


        internal OtherConfiguration Configuration
        {
            get
            {
                // The configuration is created on first access and the same instance is reused
                // afterwards.
                if (_configuration == null)
                {
                    _configuration = new OtherConfiguration();
                }
                return _configuration;
            }
        }

        internal BusinessObjectList<CustomExpand> CustomExpands
        {
            get
            {
                if (_customExpands == null)
                {
                    // The context is disposed at the end of this block, so the query must be fully
                    // materialised inside it.
                    using (var dc = new GarraToPMModel())
                    {
                        var customexpands = new BusinessObjectList<CustomExpand>();

                        var ce = dc.GetLoader<CustomExpand>().GetQueryable();
                        var ced = dc.GetLoader<CustomExpandDefault>().GetQueryable();

                        var tables = GetCustomExpandTables();
                        // Contains on the local list becomes an IN filter in the query. If the
                        // view's types have no expand tables, the list is empty and the cache ends
                        // up empty.
                        ced = ced.Where(e => tables.Contains(e.TableName));

                        var prejoinQuery = from c in ce
                                           select new
                                               {
                                                   c.CustomExpandId,
                                                   c.CustomExpandDefaultId,
                                                   c.ObjectId,
                                                   StringValue = DbFunctions.Left(c.StringValue, 500),
                                                   c.ByteValue,
                                                   c.BoolValue,
                                                   c.DateTimeValue,
                                                   c.DecimalValue,
                                                   c.IntValue
                                               };
                        // Rows that carry no value are dropped before the join. A BoolValue of
                        // false counts as empty here, so only true booleans survive the filter.
                        prejoinQuery = prejoinQuery.Where(c =>
                            c.BoolValue == true ||
                            c.ByteValue != null ||
                            c.DateTimeValue != null ||
                            c.DecimalValue != null ||
                            c.IntValue != null ||
                            c.StringValue != null
                        );
                        // Joining on the filtered defaults keeps only values whose definition
                        // belongs to one of the view's custom-expand tables.
                        var query = from c in prejoinQuery
                                    join d in ced on c.CustomExpandDefaultId equals d.CustomExpandDefaultId
                                    select c;

                        // The query returns anonymous rows. They are turned into CustomExpand only
                        // after ToList, which brings them into memory, because Entity Framework
                        // cannot build entity types inside a LINQ to Entities projection. The id
                        // is stored in InternalCustomExpandId.
                        customexpands = new BusinessObjectList<CustomExpand>(query.ToList().Select(
                            c => new CustomExpand
                                {
                                    InternalCustomExpandId  = c.CustomExpandId,
                                    CustomExpandDefaultId   = c.CustomExpandDefaultId,
                                    ObjectId                = c.ObjectId,
                                    StringValue             = c.StringValue,
                                    ByteValue               = c.ByteValue,
                                    BoolValue               = c.BoolValue,
                                    DateTimeValue           = c.DateTimeValue,
                                    DecimalValue            = c.DecimalValue,
                                    IntValue                = c.IntValue
                                }));

                        _customExpands = customexpands;
                    }
                }

                return _customExpands;
            }
        }

        private List<string> GetCustomExpandTables()
        {
            // The view's own type comes first, followed by any additional types. Each type adds at
            // most one table name.
            var types = new List<Type>() { this.BusinessObjectType };

            if (this.AdditonalBusinessObjectTypes != null)
            {
                types.AddRange(this.AdditonalBusinessObjectTypes);
            }

            return types.Select(t =>
                {
                    var metaData = new BusinessObjects.MetaData.BusinessObjectExpandMetaData(t);
                    var ceType = metaData.ExpandTableType;
                    if (ceType != null)
                    {
                        return new Common.Data.BusinessObjects.MetaData.BusinessObjectMetaData(ceType).TableName;
                    }
                    // Types without an expand table yield null, which the next filter removes.
                    return null;
                })
                .Where(t => t != null)
                .ToList();
        }

        internal BusinessObjectList<Favorite> Favorites
        {
            get
            {
                // Each lazy property loads once per cache instance. A new cache is needed to see
                // changed data.
                if (_favorites == null)
                {
                    // The current contact is read at first access. The cached favourites stay tied
                    // to that contact for the lifetime of this cache.
                    var contact = Contact.CurrentContact;
                    _favorites = Favorite.GetLoader().Where(favorite => favorite.CreatedByContactId == contact.ContactId);
                }
                return _favorites;
            }
        }

        internal BusinessObjectList<PlanningReservationDurView> WorkPackageDurations
        {
            get
            {
                if (_planningReservationDurations == null)
                {
                    // Requests and rows that belong to a planning snapshot are excluded, so only
                    // live planned durations are loaded.
                    _planningReservationDurations = PlanningReservationDurView.GetLoader()
                        .Where(p => p.IsArchived == IsArchived
                                 && p.IsRecycled == IsRecycled
                                 && p.IsRequest == false
                                 && p.PlanningSnapshotId == null);
                }
                return _planningReservationDurations;
            }
        }

        internal BusinessObjectList<ActionDurationView> ActionDuration
        {
            get
            {
                if (_actionsDurations == null)
                {
                    // Requests are excluded here as well, and the view's archive and recycle state
                    // must match exactly.
                    _actionsDurations = ActionDurationView.GetLoader()
                        .Where(a => a.IsArchived == IsArchived
                                 && a.IsRecycled == IsRecycled
                                 && a.IsRequest == false);
                }
                return _actionsDurations;
            }
        }



        internal BusinessObjectList<ProjectCategoryView> CategoryRelations
        {
            get
            {
                if (_categoryRelations == null)
                {
                    // Archived and recycled must both equal the view's flags. For example, an
                    // archived view never sees active relations.
                    _categoryRelations = ProjectCategoryView.GetLoader()
                        .Where(relation => relation.IsArchived == IsArchived && relation.IsRecycled == IsRecycled);
                }
                return _categoryRelations;
            }
        }

        internal BusinessObjectList<ProjectContactView> ContactRelations
        {
            get
            {
                if (_contactRelations == null)
                {
                    _contactRelations = ProjectContactView.GetLoader()
                        .Where(relation => relation.IsArchived == IsArchived && relation.IsRecycled == IsRecycled);
                }
                return _contactRelations;
            }
        }

        /// <summary>
        /// Per work package, how many of its note links the current contact has no read marker for.
        /// </summary>
        internal Dictionary<Guid, int> UnreadNotes
        {
            get
            {
                if (_unreadNotes == null)
                {
                    var contactId = Contact.CurrentContact.ContactId;
                    using (var dc = new GarraToPMModel())
                    {
                        var readObjects = dc.GetQueryable<ReadObject>().Where(readObject => readObject.CreatedByContactId == contactId);
                        _unreadNotes = dc.GetQueryable<PlanningReservationNoteRel>()
                            .Where(relation => !readObjects.Any(readObject => readObject.ObjectId == relation.PlanningReservationNoteRelId))
                            .GroupBy(relation => relation.PlanningReservationId)
                            .Select(group => new { group.Key, Count = group.Count() })
                            .ToDictionary(group => group.Key, group => group.Count);
                    }
                }
                return _unreadNotes;
            }
        }

        /// <summary>
        /// The list is built on the first call for a reservation id. Later calls with the same id return that stored list.
        /// </summary>
        internal BusinessObjectList<Document> FreeDocuments(Guid planningReservationId)
        {
            if (_freeDocuments == null || _freeDocumentsReservationId != planningReservationId)
            {
                _freeDocumentsReservationId = planningReservationId;
                using (var dc = new GarraToPMModel())
                {
                    var documenQy = dc.GetQueryable<Document>();
                    var docuRelQy = dc.GetQueryable<DocumentObjectRelation>();

                    _freeDocuments = new BusinessObjectList<Document>();
                    // AddRange enumerates the join while the context is still open. Moving it out
                    // of the using block would query a disposed context.
                    _freeDocuments.AddRange(docuRelQy.Join(documenQy, docRel => docRel.DocumentId, doc => doc.DocumentId, (docRel, doc) => new { Relation = docRel, Document = doc })
                                           .Where(doc => doc.Relation.ObjectId == planningReservationId)
                                           .Select(doc => doc.Document));
                }
            }
            return _freeDocuments;
        }
    }
}
