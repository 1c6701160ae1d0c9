using Lordetro.Em2s.NetworkInterventions;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side intervention group.
    /// </summary>
    [DataContract]
    public class ClientInterventionGroup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInterventionGroup"/> class.
        /// </summary>
        public ClientInterventionGroup() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInterventionGroup"/> class.
        /// </summary>
        /// <param name="group">The group on which we base this client object.</param>
        public ClientInterventionGroup(InterventionGroup group)
        {
            Name = group.Name;
            // ToHtml drops the alpha channel. An unnamed color such as ARGB (128, 0, 0, 255)
            // becomes "#0000FF", while known colors come out as their names.
            Color = ColorTranslator.ToHtml(group.Color.Color);
            // ToArray builds the list here, so the contract carries fixed client copies and not a
            // deferred query over the group.
            Types = group.Types.SelectNonNull(type => new ClientInterventionEntityType(type)).ToArray();
        }

        /// <summary>
        /// Gets or sets the intervention group name.
        /// </summary>
        /// <value>
        /// The intervention group name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the intervention group color.
        /// </summary>
        /// <value>
        /// The intervention group color.
        /// </value>
        [DataMember]
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the intervention group types.
        /// </summary>
        /// <value>
        /// The intervention group types.
        /// </value>
        [DataMember]
        public ClientInterventionEntityType[] Types { get; set; }
    }
}
