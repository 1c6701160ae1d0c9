// Replacement of the Lordetro network interventions library's manager and its SQL repository: no SQL
// server is here, so what is saved is kept in memory, by id.
using FendaVia.Em2s.Execution;
using Microsoft.Extensions.DependencyInjection;

namespace Lordetro.Em2s.NetworkInterventions
{
    /// <summary>
    /// What complaints are searched by.
    /// </summary>
    public sealed class ComplaintCriteria
    {
        /// <summary>Gets the type ids.</summary>
        public ICollection<Guid> Types { get; } = new List<Guid>();
    }

    /// <summary>
    /// What interventions are searched by: types, and a creation in [start, end).
    /// </summary>
    public sealed class InterventionCriteria
    {
        /// <summary>Initializes a new instance of the <see cref="InterventionCriteria"/> class.</summary>
        public InterventionCriteria(DateTime start, DateTime end)
        {
            this.Start = start;
            this.End = end;
        }

        /// <summary>Gets the start.</summary>
        public DateTime Start { get; }

        /// <summary>Gets the end.</summary>
        public DateTime End { get; }

        /// <summary>Gets the type ids.</summary>
        public ICollection<Guid> Types { get; } = new List<Guid>();
    }

    /// <summary>
    /// Finds and saves complaints and interventions.
    /// </summary>
    public interface INetworkInterventionsManager
    {
        /// <summary>Finds the complaints of the criteria's types.</summary>
        Task<IEnumerable<Complaint>> FindComplaintsAsync(ComplaintCriteria criteria);

        /// <summary>Finds the interventions of the criteria's types, created in its period.</summary>
        Task<IEnumerable<Intervention>> FindInterventionsAsync(InterventionCriteria criteria);

        /// <summary>Finds complaints by id.</summary>
        Task<IEnumerable<Complaint>> FindComplaintsByIdsAsync(Guid[] ids);

        /// <summary>Finds interventions by id.</summary>
        Task<IEnumerable<Intervention>> FindInterventionsByIdsAsync(Guid[] ids);

        /// <summary>Saves complaints, replacing those of the same id.</summary>
        Task SaveComplaintsAsync(IEnumerable<Complaint> complaints);

        /// <summary>Saves interventions, replacing those of the same id.</summary>
        Task SaveInterventionsAsync(IEnumerable<Intervention> interventions);
    }

    /// <summary>
    /// Keeps complaints and interventions in memory.
    /// </summary>
    public sealed class NetworkInterventionsManager : INetworkInterventionsManager
    {
        private readonly Dictionary<Guid, Complaint> complaints = new();
        private readonly Dictionary<Guid, Intervention> interventions = new();

        /// <inheritdoc />
        public Task<IEnumerable<Complaint>> FindComplaintsAsync(ComplaintCriteria criteria) =>
            Find(this.complaints, complaint => criteria.Types.Contains(complaint.TypeId));

        /// <inheritdoc />
        public Task<IEnumerable<Intervention>> FindInterventionsAsync(InterventionCriteria criteria) =>
            Find(this.interventions, intervention => criteria.Types.Contains(intervention.TypeId)
                && intervention.CreationDate >= criteria.Start && intervention.CreationDate < criteria.End);

        /// <inheritdoc />
        public Task<IEnumerable<Complaint>> FindComplaintsByIdsAsync(Guid[] ids) => Find(this.complaints, complaint => ids.Contains(complaint.Id));

        /// <inheritdoc />
        public Task<IEnumerable<Intervention>> FindInterventionsByIdsAsync(Guid[] ids) => Find(this.interventions, intervention => ids.Contains(intervention.Id));

        /// <inheritdoc />
        public Task SaveComplaintsAsync(IEnumerable<Complaint> complaints) => Save(this.complaints, complaints);

        /// <inheritdoc />
        public Task SaveInterventionsAsync(IEnumerable<Intervention> interventions) => Save(this.interventions, interventions);

        private static Task<IEnumerable<T>> Find<T>(Dictionary<Guid, T> records, Func<T, bool> predicate)
        {
            lock (records)
            {
                return Task.FromResult<IEnumerable<T>>(records.Values.Where(predicate).ToList());
            }
        }

        private static Task Save<T>(Dictionary<Guid, T> records, IEnumerable<T> saved)
            where T : NetworkInterventionBase
        {
            lock (records)
            {
                foreach (T record in saved)
                {
                    records[record.Id] = record;
                }
            }

            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Registers the network interventions services.
    /// </summary>
    public static class NetworkInterventionsSetupExtensions
    {
        /// <summary>Registers the manager.</summary>
        public static ExecutionApplicationModuleSetup AddNetworkInterventions(this ExecutionApplicationModuleSetup setup)
        {
            setup.Services.AddSingleton<INetworkInterventionsManager, NetworkInterventionsManager>();
            return setup;
        }
    }
}

namespace Lordetro.Em2s.NetworkInterventions.Sql
{
    /// <summary>
    /// The options of the SQL repository.
    /// </summary>
    public sealed class SqlNetworkInterventionsRepositoryOptions
    {
        /// <summary>Gets or sets the connection string.</summary>
        public string ConnectionString { get; set; }
    }

    /// <summary>
    /// Registers the SQL repository's options; the records themselves stay in memory here.
    /// </summary>
    public static class SqlNetworkInterventionsSetupExtensions
    {
        /// <summary>Registers the options of the repository.</summary>
        public static ExecutionApplicationModuleSetup UseSqlNetworkInterventionsRepository(this ExecutionApplicationModuleSetup setup, Action<SqlNetworkInterventionsRepositoryOptions> configure)
        {
            var options = new SqlNetworkInterventionsRepositoryOptions();
            configure(options);
            setup.Services.AddSingleton(options);
            return setup;
        }
    }
}

namespace Lordetro.Em2s.NetworkInterventions.GisApi
{
    /// <summary>
    /// Creates clients of a GIS API (registered only).
    /// </summary>
    public interface IGisApiServiceClientFactory
    {
    }

    /// <summary>
    /// Creates clients of the GeoConcept API (registered only: no GIS server is here).
    /// </summary>
    public sealed class GeoConceptApiServiceClientFactory : IGisApiServiceClientFactory
    {
    }
}
