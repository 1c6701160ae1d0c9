using Lordetro.Em2s.NetworkInterventions;
using System;
using System.Collections.Generic;

namespace FendaVia.Influx.Operation
{
    /// <summary>
    /// Represents the interface of the geographic area filter manager.
    /// </summary>
    public interface IGeographicAreaFilterManager
    {
        /// <summary>
        /// Applies the geographic area filter on the given operations list.
        /// </summary>
        /// <typeparam name="T">The generic type of <see cref="NetworkInterventionBase"/>.</typeparam>
        /// <param name="entityId">The entity ID.</param>
        /// <param name="operations">The operations list.</param>
        /// <returns>The filtered list.</returns>
        ICollection<T> ApplyFilter<T>(Guid entityId, IReadOnlyCollection<T> operations)
            where T : NetworkInterventionBase;
    }
}
