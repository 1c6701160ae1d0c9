using System.Diagnostics.CodeAnalysis;

namespace FendaVia.Influx.Operation
{
    /// <summary>
    /// Represents some constantes used in the interventions and complaints assemblies.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal static class Consts
    {
        /// <summary>
        /// Represents the data contract namespace used in all interventions and complaints services definitions.
        /// </summary>
        public const string DataContractNamespace = "http://schemas.fendavia.com/influx/1.0.0/operations";

        /// <summary>
        /// Represents the name of the the default connection string (configured in appSettings).
        /// </summary>
        public const string ConnectionStringName = "NetworkInterventionsRepository";
    }
}
