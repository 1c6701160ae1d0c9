using System;
using System.Collections.Generic;
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
    /// <summary>
    /// Represents the interface of the complaint manager.
    /// </summary>
    public interface IComplaintManager
    {
        /// <summary>
        /// Computes the complaints indicators.
        /// </summary>
        /// <param name="query">The query containing the filter to use.</param>
        /// <returns>The list of the complaints indicators.</returns>
        ICollection<ClientOperationIndicator> ComputeIndicators(OperationQuery query);

        /// <summary>
        /// Finds the complaints corresponding to the given query.
        /// </summary>
        /// <param name="query">The query containing the filter to use.</param>
        /// <returns>The list of the complaints.</returns>
        ICollection<Complaint> Find(OperationQuery query);

        /// <summary>
        /// Finds the complaints corresponding to the given Ids.
        /// </summary>
        /// <param name="ids">The complaints Ids.</param>
        /// <returns>The list of the complaints.</returns>
        ICollection<Complaint> Find(Guid[] ids);
    }
}
