using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents a client-side operation property.
    /// </summary>
    [DataContract]
    public class ClientOperationProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOperationProperty"/> class.
        /// </summary>
        public ClientOperationProperty() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOperationProperty"/> class.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        public ClientOperationProperty(string name, string value)
            : this()
        {
            // Both values are stored as given. A null value is allowed, and the details classes
            // pass null for fields that have no value.
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [DataMember]
        public string Value { get; set; }
    }
}
