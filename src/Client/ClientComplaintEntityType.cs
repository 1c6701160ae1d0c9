using Lordetro.Em2s.NetworkInterventions;
using System;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side complaint entity type.
    /// </summary>
    [DataContract]
    public class ClientComplaintEntityType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientComplaintEntityType"/> class.
        /// </summary>
        public ClientComplaintEntityType() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientComplaintEntityType"/> class.
        /// </summary>
        /// <param name="entity">The entity type on which we base the client object.</param>
        public ClientComplaintEntityType(ComplaintEntityType entity)
        {
            // This throws if entity is null. Only these four fields reach the client, and no
            // reference to the source entity is kept. The parameterless constructor leaves the
            // strings null and Id as Guid.Empty.
            Id = entity.Id;
            Name = entity.Name;
            Mnemonic = entity.Mnemonic;
            Description = entity.Description;
        }

        /// <summary>
        /// Gets or sets the complaint entity type Id.
        /// </summary>
        /// <value>
        /// The complaint entity type Id.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the complaint entity type name.
        /// </summary>
        /// <value>
        /// The complaint entity type name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the complaint entity type mnemonic.
        /// </summary>
        /// <value>
        /// The complaint entity type mnemonic.
        /// </value>
        [DataMember]
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets or sets the complaint entity type description.
        /// </summary>
        /// <value>
        /// The complaint entity type description.
        /// </value>
        [DataMember]
        public string Description { get; set; }
    }
}
