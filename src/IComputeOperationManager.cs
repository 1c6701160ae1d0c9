using System.Collections.Generic;
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
    /// <summary>
    /// Represents the interface of the manager used to compute operation indicators.
    /// </summary>
    public interface IComputeOperationManager
    {
        /// <summary>
        /// Computes the list of the operation indicators given the interventions list.
        /// </summary>
        /// <param name="interventions">The interventions list.</param>
        /// <param name="query">The query containing the informations to use.</param>
        /// <returns>The list of the computed client operation indicators.</returns>
        ICollection<ClientOperationIndicator> Compute(ICollection<NetworkInterventionBase> interventions, OperationQuery query);
    }
}
