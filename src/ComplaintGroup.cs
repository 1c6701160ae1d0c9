/*
 * Holds a named, colored group of complaint entity types as a configuration object marked for
 * data-contract serialization and configuration persistence, with localized display names on the
 * class and each persisted member. Both constructors create an empty type collection and a default
 * color, and the name constructor chains to the parameterless one so that setup happens first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using FendaVia.Em2s;
using FendaVia.Em2s.Configuration;
using Lordetro.Em2s.NetworkInterventions;
using Lordetro.Em2s.NetworkInterventions.Entities;

namespace FendaVia.Influx.Operation
{
    [DataContract(Namespace = "http://schemas.example/influx/1.0.0/operations"), LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Complaints))]
    public class ComplaintGroup
    {
        public ComplaintGroup()
        {
            // Created here so that reading Types right after construction does not dereference
            // null; assigning null to TypesCollection later makes the Types getter throw.
            TypesCollection = new EntityCollection<ComplaintEntityType>();
            Color = new ColorValue();
        }

        public ComplaintGroup(string name)
            : this()
        {
            Name = name;
        }

        [DataMember, ConfigurationPersistable, LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Name))]
        public string Name
        {
            get;
            set;
        }

        [DataMember, ConfigurationPersistable, LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Color))]
        public ColorValue Color
        {
            get;
            set;
        }

        #region Types

        /// <summary>
        /// Collection of <see cref="ComplaintEntityType"/> associated with this instance
        /// </summary>
        public ICollection<ComplaintEntityType> Types
        {
            get
            {
                // Callers add and remove types through this view, while the wrapper behind it is
                // the member persisted under the name Types.
                return TypesCollection.Collection;
            }
        }


        /// <summary>
        /// Specialized collection of <see cref="ComplaintEntityType"/> used to provide serialization
        /// and deserialization collection elements
        /// </summary>
        [DataMember(Name = nameof(Types)), ConfigurationPersistable, LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Types))]
        internal EntityCollection<ComplaintEntityType> TypesCollection
        {
            get;
            set;
        }

        #endregion
    }
}
