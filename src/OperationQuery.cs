/*
 * Data contracts for requesting operation indicators and returning them: a query with a time
 * range, an optional entity and type ids, and an indicator pairing a type with a value.
 */
using System;
using FendaVia.Influx.Operation.Client;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation
{
    [DataContract]
    public class ClientOperationIndicator
    {
        public ClientOperationIndicator()
        {
        }

        public ClientOperationIndicator(ClientNetworkInterventionsEntityType type, double value)
        {
            Type = type;
            // Receives per-type intervention counts from ComputeOperationManager.
            Value = value;
        }

        [DataMember]
        public ClientNetworkInterventionsEntityType Type { get; set; }
        [DataMember]
        public double Value { get; set; }
    }

    [DataContract]
    public class OperationQuery
    {
        [DataMember]
        public DateTime Start { get; set; }
        [DataMember]
        public DateTime End { get; set; }
        /// <summary>
        /// When null, ComplaintManager.Find skips the geographic area filter.
        /// </summary>
        [DataMember]
        public Guid? EntityId { get; set; }
        [DataMember]
        public Guid[] Types { get; set; }
    }
}
