using Lordetro.Em2s.NetworkInterventions;
using System;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side intervention or complaint pushpin.
    /// </summary>
    [DataContract]
    public class ClientOperationPushpin
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOperationPushpin"/> class.
        /// </summary>
        /// <param name="operation">The operation object.</param>
        public ClientOperationPushpin(NetworkInterventionBase operation)
        {
            // This throws if operation is null. When Type is not set, TypeName is null. The
            // coordinates stay as doubles here, unlike the details classes, which turn them into
            // strings using the culture.
            Id = operation.Id;
            TypeName = operation.Type?.Name;
            TypeId = operation.TypeId;
            Latitude = operation.Latitude;
            Longitude = operation.Longitude;
        }

        /// <summary>
        /// Gets or sets the operation Id.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the operation type Id.
        /// </summary>
        [DataMember]
        public Guid TypeId { get; set; }

        /// <summary>
        /// Gets the operation type name.
        /// </summary>
        [DataMember]
        public string TypeName { get; set; }

        /// <summary>
        /// Gets or sets the operation latitude.
        /// </summary>
        [DataMember]
        public double Latitude { get; set; }

        /// <summary>
        /// Gets or sets the operation longitude.
        /// </summary>
        [DataMember]
        public double Longitude { get; set; }
    }
}
