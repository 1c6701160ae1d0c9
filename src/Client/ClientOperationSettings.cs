using FendaVia.Em2s;
using FendaVia.Influx.Client;
using Lordetro.Em2s.NetworkInterventions;
using System.Linq;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side configuration for the interventions and complaints module.
    /// </summary>
    [DataContract]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.OperationSettings))]
    public class ClientOperationSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOperationSettings"/> class.
        /// </summary>
        public ClientOperationSettings() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOperationSettings"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public ClientOperationSettings(OperationSettings settings)
        {
            settings.IsNotNull();
            // Layers, Complaints and Interventions must be non-null, because Select throws
            // ArgumentNullException on a null source.
            Layers = settings.Layers.Select(l => new MapLayerConfiguration(l)).ToArray();
            // Entities is optional. A null source leaves the property null, and otherwise ToArray
            // creates a new array that still shares the same elements.
            Entities = settings.Entities?.ToArray();
            // Each group is turned into its client form, which converts its color to an HTML
            // string and its types to client entity types.
            Complaints = settings.Complaints.Select(g => new ClientComplaintGroup(g)).ToArray();
            Interventions = settings.Interventions.Select(g => new ClientInterventionGroup(g)).ToArray();
        }

        /// <summary>
        /// Gets or sets the map layers.
        /// </summary>
        /// <value>
        /// The intervention and complaints map layers.
        /// </value>
        [DataMember]
        [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.MapLayers))]
        public MapLayerConfiguration[] Layers { get; set; }

        /// <summary>
        /// Gets or sets the intervention and complaint entities.
        /// </summary>
        /// <value>
        /// The intervention and complaint entities.
        /// </value>
        [DataMember]
        [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Entities))]
        public PushpinEntityType[] Entities { get; set; }

        /// <summary>
        /// Gets or sets the complaint groups.
        /// </summary>
        /// <value>
        /// The complaint groups.
        /// </value>
        [DataMember]
        [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Complaints))]
        public ClientComplaintGroup[] Complaints { get; set; }

        /// <summary>
        /// Gets or sets the intervention groups.
        /// </summary>
        /// <value>
        /// The intervention groups.
        /// </value>
        [DataMember]
        [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Interventions))]
        public ClientInterventionGroup[] Interventions { get; set; }
    }
}
