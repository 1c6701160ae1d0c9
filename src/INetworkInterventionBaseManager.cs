using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
    /// <summary>
    /// Represents the interface of the operation manager.
    /// </summary>
    public interface INetworkInterventionBaseManager
    {
        /// <summary>
        /// Sets the specified operations type.
        /// </summary>
        /// <param name="operations">The operations.</param>
        void SetType(params NetworkInterventionBase[] operations);

        /// <summary>
        /// Sets the specified operations parent.
        /// </summary>
        /// <param name="operations">The operations.</param>
        void SetParent(params NetworkInterventionBase[] operations);
    }
}
