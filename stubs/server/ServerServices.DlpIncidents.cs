using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.FileStorageRemoteInterfaces;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Scanning.Dlp.Incidents;
using Renvilia.Dlp.Incidents;

namespace ServerStandIn
{
    /// <summary>
    /// The DLP incidents part of the server's services. Stands in for the product server's incidents store (its database
    /// of incidents and of their attached objects) as the console reads and changes it: the seeded incidents, kept in
    /// memory, each under its metadata id with the content of its attached object. It counts, pages and sorts them,
    /// computes their statistics and evaluates the console's filter expressions on their fields; it gives incidents a new
    /// status with a history entry, deletes them, streams their objects, restores backed-up ones that it does not hold, and
    /// writes the event of a backup to its output.
    /// </summary>
    public sealed partial class ServerServices : IMetadataProvider, IDlpIncidentsUpdater, IDlpIncidentDeleter, IDlpIncidentFileContentProvider,
        IIncidentRestorerService<DlpIncident>, IDlpIncidentArchivingEventLogger
    {
        private static readonly XmlSerializer IncidentSerializer = new XmlSerializer(typeof(DlpIncident));

        private readonly object _incidentsLock = new object();
        private readonly List<StoredIncident> _incidents = new List<StoredIncident>();
        private readonly DlpIncidentHistoryRecordFactory _historyRecordFactory = new DlpIncidentHistoryRecordFactory(new ExecutionContextAwareManualDrivenCurrentTimeProvider(new ExecutionContextManager()));
        private int _lastMetadataId;

        /// <summary>
        /// Puts the seeded incidents into the store, with their attached objects.
        /// </summary>
        public void LoadIncidents(SeededIncidents seeded)
        {
            lock (_incidentsLock)
            {
                foreach (Metadata metadata in seeded.Incidents)
                {
                    string objectPath = seeded.GetAttachedObjectPath(metadata.MetadataId);
                    var incident = (DlpIncident)IncidentSerializer.Deserialize(new StringReader(metadata.Xml));
                    Add(metadata.MetadataId, incident, File.Exists(objectPath) ? File.ReadAllBytes(objectPath) : null);
                }
            }
        }

        public IEnumerable<Metadata> EnumerateMetadata(MetadataFilteringExpression filteringExpression)
        {
            lock (_incidentsLock)
            {
                return Find(filteringExpression).Select(ToMetadata).ToArray();
            }
        }

        public uint GetMetadataCount(MetadataFilteringExpression filteringExpression)
        {
            lock (_incidentsLock)
            {
                return (uint)Find(filteringExpression).Count();
            }
        }

        public IEnumerable<StatisticsCalculationResult> CalculateStatistics(StatisticsCalculationParameters parameters)
        {
            lock (_incidentsLock)
            {
                var found = Find(parameters.FilteringExpression).ToArray();
                return new[]
                {
                    new StatisticsCalculationResult(parameters.CalculationFields
                        .Select(field => new StatisticsCalculationResultField(field, Calculate(field, found))).ToArray())
                };
            }
        }

        public uint GetMetadataStatistics(StatisticsCalculationField calculationField, MetadataFilteringExpression filteringExpression)
        {
            lock (_incidentsLock)
            {
                object result = Calculate(calculationField, Find(filteringExpression).ToArray());
                return result == null ? 0u : Convert.ToUInt32(result);
            }
        }

        public MetadataProvidingResult GetMetadata(MetadataProvidingCriteria criteria)
        {
            lock (_incidentsLock)
            {
                IEnumerable<StoredIncident> found = Find(criteria.FilteringCriteria);
                IOrderedEnumerable<StoredIncident> sorted = null;
                foreach (MetadataSortingRule rule in criteria.SortingRule ?? new MetadataSortingRule[0])
                {
                    Func<StoredIncident, object> key = incident => GetField(incident, rule.FieldName);
                    bool descending = rule.SortDirection == ListSortDirection.Descending;
                    sorted = sorted == null
                        ? (descending ? found.OrderByDescending(key, FieldComparer.Instance) : found.OrderBy(key, FieldComparer.Instance))
                        : (descending ? sorted.ThenByDescending(key, FieldComparer.Instance) : sorted.ThenBy(key, FieldComparer.Instance));
                }

                return new MetadataProvidingResult((sorted ?? found)
                    .Skip(criteria.ZeroBasedPageNumber * criteria.PageSize)
                    .Take(criteria.PageSize * criteria.PagesCount)
                    .Select(ToMetadata)
                    .ToArray());
            }
        }

        public void UpdateIncidents(int[] metadataIds, DlpIncidentStatus status, string comment)
        {
            lock (_incidentsLock)
            {
                Update(_incidents.Where(incident => metadataIds.Contains(incident.MetadataId)), status, comment);
            }
        }

        public void UpdateAllIncidents(MetadataFilteringExpression filteringExpression, DlpIncidentStatus status, string comment)
        {
            lock (_incidentsLock)
            {
                Update(Find(filteringExpression), status, comment);
            }
        }

        public void Delete(long incidentMetadataId)
        {
            lock (_incidentsLock)
            {
                _incidents.RemoveAll(incident => incident.MetadataId == incidentMetadataId);
            }
        }

        public void DeleteAllArchivedIncidents()
        {
            lock (_incidentsLock)
            {
                _incidents.RemoveAll(incident => incident.Incident.IsArchived);
            }
        }

        public Stream GetFileContent(int metadataId)
        {
            lock (_incidentsLock)
            {
                StoredIncident stored = _incidents.FirstOrDefault(incident => incident.MetadataId == metadataId);
                if (stored == null || stored.Content == null)
                {
                    var notFound = new MetadataNotFoundException("The store holds no object of the metadata " + metadataId + ".");
                    throw new FaultException<MetadataNotFoundException>(notFound, notFound.Message);
                }

                return new MemoryStream(stored.Content, false);
            }
        }

        /// <summary>
        /// The store holds an incident already when it holds one of the same identifier.
        /// </summary>
        public IncidentRestoringResult RestoreIfNotExists(IncidentRecord<DlpIncident> incident)
        {
            byte[] content = null;
            if (incident.Incident.IsObjectAttached)
            {
                using (var data = new MemoryStream())
                {
                    incident.Data.CopyTo(data);
                    content = data.ToArray();
                }
            }

            lock (_incidentsLock)
            {
                if (_incidents.Any(stored => stored.Incident.IncidentGuid == incident.Incident.IncidentGuid))
                {
                    return new IncidentRestoringResult(false);
                }

                Add(_lastMetadataId + 1, incident.Incident, content);
                return new IncidentRestoringResult(true);
            }
        }

        public void LogArchivingWasRequested(string actingUserDisplayName, uint incidentsCount, DateTime minDetectionTimeUtc, DateTime maxDetectionTimeUtc)
        {
            Console.WriteLine("Event {0}: {1} asked to back up {2} DLP incidents detected from {3:u} to {4:u}.",
                DlpConstants.DlpIncidentDataArchivingRequestedEventId, actingUserDisplayName, incidentsCount, minDetectionTimeUtc, maxDetectionTimeUtc);
        }

        private void Add(int metadataId, DlpIncident incident, byte[] content)
        {
            _incidents.Add(new StoredIncident { MetadataId = metadataId, Incident = incident, Content = content });
            _lastMetadataId = Math.Max(_lastMetadataId, metadataId);
        }

        /// <summary>
        /// Gives the incidents the status, with an entry in their history; a backed-up incident keeps its status. The
        /// entry's author is the stand-in's user: under Mono the caller is not known.
        /// </summary>
        private void Update(IEnumerable<StoredIncident> incidents, DlpIncidentStatus status, string comment)
        {
            foreach (StoredIncident stored in incidents.Where(incident => !incident.Incident.IsArchived).ToArray())
            {
                stored.Incident.Status = status;
                stored.Incident.UpdateHistoryList(_historyRecordFactory.CreateIncidentStatusChangedHistoryRecord(Environment.UserName, status, comment));
            }
        }

        private IEnumerable<StoredIncident> Find(MetadataFilteringExpression filteringExpression)
        {
            return _incidents.Where(incident => Matches(filteringExpression, incident));
        }

        private static object Calculate(StatisticsCalculationField field, StoredIncident[] incidents)
        {
            if (incidents.Length == 0)
            {
                return null;
            }

            var values = incidents.Select(incident => GetField(incident, field.FieldName)).OrderBy(value => value, FieldComparer.Instance);
            return field.StatisticsFunction == StatisticsFunctions.Min ? values.First() : values.Last();
        }

        private static bool Matches(MetadataFilteringExpression expression, StoredIncident incident)
        {
            if (expression == null || expression is EverythingMatchExpression)
            {
                return true;
            }

            if (expression is AndAggregatedExpression all)
            {
                return all.Expressions.All(part => Matches(part, incident));
            }

            if (expression is OrAggregatedExpression any)
            {
                return any.Expressions.Any(part => Matches(part, incident));
            }

            var predicate = (BinaryPredicate)expression;
            int comparison = FieldComparer.Instance.Compare(GetField(incident, predicate.FieldName), predicate.Value);
            switch (predicate.PredicateType)
            {
                case BinaryPredicateTypes.Equals:
                    return comparison == 0;
                case BinaryPredicateTypes.NotEquals:
                    return comparison != 0;
                case BinaryPredicateTypes.LessOrEquals:
                    return comparison <= 0;
                case BinaryPredicateTypes.GreaterOrEquals:
                    return comparison >= 0;
                default:
                    throw new InvalidEnumValueException(predicate.PredicateType);
            }
        }

        /// <summary>
        /// A field of a stored incident: its metadata id, or a property of the incident by its name.
        /// </summary>
        private static object GetField(StoredIncident incident, string fieldName)
        {
            if (fieldName == "MetadataId")
            {
                return incident.MetadataId;
            }

            var property = typeof(DlpIncident).GetProperty(fieldName);
            if (property == null)
            {
                throw new ArgumentException("DLP incidents have no field " + fieldName + ".");
            }

            return property.GetValue(incident.Incident);
        }

        private static Metadata ToMetadata(StoredIncident incident)
        {
            var xml = new StringWriter();
            IncidentSerializer.Serialize(xml, incident.Incident);
            return new Metadata { MetadataId = incident.MetadataId, Xml = xml.ToString() };
        }

        private sealed class StoredIncident
        {
            public int MetadataId { get; set; }

            public DlpIncident Incident { get; set; }

            public byte[] Content { get; set; }
        }

        /// <summary>
        /// Orders the values of a field as the store does: texts without regard to case (a missing text as an empty one),
        /// enumeration members by their values, numbers and times by theirs.
        /// </summary>
        private sealed class FieldComparer : IComparer<object>
        {
            public static readonly FieldComparer Instance = new FieldComparer();

            public int Compare(object field, object value)
            {
                if (field is string || value is string || field == null || value == null)
                {
                    return string.Compare(Convert.ToString(field), Convert.ToString(value), StringComparison.OrdinalIgnoreCase);
                }

                if (field is Enum || value is Enum)
                {
                    return Convert.ToInt64(field).CompareTo(Convert.ToInt64(value));
                }

                if (field is DateTime fieldTime)
                {
                    return fieldTime.ToUniversalTime().CompareTo(Convert.ToDateTime(value).ToUniversalTime());
                }

                return Comparer.Default.Compare(field, Convert.ChangeType(value, field.GetType()));
            }
        }
    }
}
