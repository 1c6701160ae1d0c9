using Lordetro.Em2s.NetworkInterventions;
using System;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side intervention entity type.
    /// </summary>
    [DataContract]
    public class ClientInterventionEntityType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInterventionEntityType"/> class.
        /// </summary>
        public ClientInterventionEntityType() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInterventionEntityType"/> class.
        /// </summary>
        /// <param name="entity">The entity type on which we base the client object.</param>
        public ClientInterventionEntityType(InterventionEntityType entity)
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
        /// Gets or sets the intervention entity type Id.
        /// </summary>
        /// <value>
        /// The intervention entity type Id.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the intervention entity type name.
        /// </summary>
        /// <value>
        /// The intervention entity type name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the intervention entity type mnemonic.
        /// </summary>
        /// <value>
        /// The intervention entity type mnemonic.
        /// </value>
        [DataMember]
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets or sets the intervention entity type description.
        /// </summary>
        /// <value>
        /// The intervention entity type description.
        /// </value>
        [DataMember]
        public string Description { get; set; }
    }
}
