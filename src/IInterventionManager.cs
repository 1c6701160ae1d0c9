using System;
using System.Collections.Generic;
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
    /// <summary>
    /// Represents the interface of the intervention manager.
    /// </summary>
    public interface IInterventionManager
    {
        /// <summary>
        /// Computes the interventions indicators.
        /// </summary>
        /// <param name="query">The query containing the filter to use.</param>
        /// <returns>The list of the interventions indicators.</returns>
        ICollection<ClientOperationIndicator> ComputeIndicators(OperationQuery query);

        /// <summary>
        /// Finds the interventions corresponding to the given query.
        /// </summary>
        /// <param name="query">The query containing the filter to use.</param>
        /// <returns>The list of the interventions.</returns>
        ICollection<Intervention> Find(OperationQuery query);

        /// <summary>
        /// Finds the interventions corresponding to the given Ids.
        /// </summary>
        /// <param name="ids">The interventions Ids.</param>
        /// <returns>The list of the interventions.</returns>
        ICollection<Intervention> Find(Guid[] ids);
    }
}
