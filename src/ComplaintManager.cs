/*
 * Finds complaints for an operation query and turns them into per-type indicators. Find builds
 * criteria from the query's type ids, fetches complaints from the network interventions manager,
 * and narrows them to a geographic area when the query names an entity. ComputeIndicators passes
 * that result, widened to the intervention base type, to the compute operation manager together
 * with the same query.
 */
using System;
using System.Collections.Generic;
using Lordetro.Em2s.NetworkInterventions;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s;
using System.Linq;

namespace FendaVia.Influx.Operation
{
    public class ComplaintManager : IComplaintManager
    {
        private readonly INetworkInterventionsManager networkInterventionsManager;
        private readonly IComputeOperationManager computeOperationManager;
        private readonly IGeographicAreaFilterManager geographicAreaFilterManager;

        public ComplaintManager(IEntityStore entityStore, IComputeOperationManager computeOperationManager,
            IGeographicAreaFilterManager geographicAreaFilterManager)
        {
            ValidationHelper.IsNotNull(entityStore);
            ValidationHelper.IsNotNull(computeOperationManager);
            ValidationHelper.IsNotNull(geographicAreaFilterManager);

            // Only the interventions service is kept from the entity store; the store itself is
            // not held by this instance.
            this.networkInterventionsManager = entityStore.GetService<INetworkInterventionsManager>();
            this.computeOperationManager = computeOperationManager;
            this.geographicAreaFilterManager = geographicAreaFilterManager;
        }

        public ICollection<ClientOperationIndicator> ComputeIndicators(OperationQuery query)
        {
            ICollection<Complaint> complaints = Find(query);
            return computeOperationManager.Compute(complaints.ToCollection<NetworkInterventionBase>(), query);
        }

        public ICollection<Complaint> Find(OperationQuery query)
        {
            ComplaintCriteria criteria = BuildComplaintCriteria(query);
            // Blocks on the asynchronous lookup; GetAwaiter().GetResult() rethrows a failing
            // task's exception directly rather than wrapped in an AggregateException.
            List<Complaint> complaints = networkInterventionsManager.FindComplaintsAsync(criteria).GetAwaiter().GetResult().ToList();
            // Without an entity id every complaint matching the types is returned unfiltered.
            if (query.EntityId.HasValue)
            {
                return geographicAreaFilterManager.ApplyFilter(query.EntityId.Value, complaints.ToReadOnlyCollection());
            }

            return complaints.ToCollection();
        }

        public ICollection<Complaint> Find(Guid[] ids)
        {
            return networkInterventionsManager
                .FindComplaintsByIdsAsync(ids)
                .GetAwaiter().GetResult().ToCollection();
        }

        private ComplaintCriteria BuildComplaintCriteria(OperationQuery query)
        {
            ComplaintCriteria criteria = new ComplaintCriteria();
            // The criteria carry only the type ids from the query, taken through SelectNonNull.
            query.Types.SelectNonNull()
                .ForEach(type => criteria.Types.Add(type));

            return criteria;
        }
    }
}
