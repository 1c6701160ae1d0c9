using System.Drawing;
using Lordetro.Em2s.NetworkInterventions;
using System.Linq;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side complaint group.
    /// </summary>
    [DataContract]
    public class ClientComplaintGroup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientComplaintGroup"/> class.
        /// </summary>
        public ClientComplaintGroup() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientComplaintGroup"/> class.
        /// </summary>
        /// <param name="group">The group on which we base this client object.</param>
        public ClientComplaintGroup(ComplaintGroup group)
        {
            Name = group.Name;
            // ToHtml drops the alpha channel. An unnamed color such as ARGB (128, 255, 0, 0)
            // becomes "#FF0000", while known colors come out as their names.
            Color = ColorTranslator.ToHtml(group.Color.Color);
            // ToArray builds the list here, so the contract carries fixed client copies and not a
            // deferred query over the group.
            Types = group.Types.SelectNonNull(type => new ClientComplaintEntityType(type)).ToArray();
        }

        /// <summary>
        /// Gets or sets the complaint group name.
        /// </summary>
        /// <value>
        /// The complaint group name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the complaint group color.
        /// </summary>
        /// <value>
        /// The complaint group color.
        /// </value>
        [DataMember]
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the complaint group types.
        /// </summary>
        /// <value>
        /// The complaint group types.
        /// </value>
        [DataMember]
        public ClientComplaintEntityType[] Types { get; set; }
    }
}
