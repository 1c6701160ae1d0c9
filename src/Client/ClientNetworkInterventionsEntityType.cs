using Lordetro.Em2s.NetworkInterventions.Entities;
using System;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side network interventions entity type (complaint or intervention).
    /// </summary>
    [DataContract]
    public class ClientNetworkInterventionsEntityType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientNetworkInterventionsEntityType"/> class.
        /// </summary>
        public ClientNetworkInterventionsEntityType() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientNetworkInterventionsEntityType"/> class.
        /// </summary>
        /// <param name="entity">The entity type on which we base the client object.</param>
        public ClientNetworkInterventionsEntityType(NetworkInterventionsEntityTypeBase entity)
        {
            // This throws if entity is null. Description has a private setter, so within this
            // class only this constructor assigns it. Deserialization still fills it because it is
            // a DataMember. This accepts either a complaint or an intervention entity type through
            // their shared base.
            Id = entity.Id;
            Name = entity.Name;
            Mnemonic = entity.Mnemonic;
            Description = entity.Description;
        }

        /// <summary>
        /// Gets or sets the network interventions entity type Id.
        /// </summary>
        /// <value>
        /// The network interventions entity type Id.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the network interventions entity type name.
        /// </summary>
        /// <value>
        /// The network interventions entity type name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the network interventions entity type mnemonic.
        /// </summary>
        /// <value>
        /// The network interventions entity type mnemonic.
        /// </value>
        [DataMember]
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets the network interventions entity type description.
        /// </summary>
        /// <value>
        /// The network interventions entity type description.
        /// </value>
        [DataMember]
        public string Description { get; private set; }
    }
}
