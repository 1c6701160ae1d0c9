/*
 * Builds a serializable, display-ready view of a complaint. The constructor copies the Id, type Id
 * and type name, then FillProperties flattens the complaint's fields into an ordered list of
 * name/value string pairs whose names come from OperationResources. Numbers and dates are
 * formatted with the current thread's UI culture, so the same complaint yields different text
 * depending on the thread that builds it. The parameterless constructor serves deserialization and
 * also creates the list that FillProperties appends to, so it must run first.
 */
using Lordetro.Em2s.NetworkInterventions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading;

namespace FendaVia.Influx.Operation.Client
{
    /// <summary>
    /// Represents the details of a complaint.
    /// </summary>
    [DataContract]
    public class ClientComplaintDetails
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientComplaintDetails"/> class.
        /// </summary>
        public ClientComplaintDetails()
        {
            // Creating the list here is what lets FillProperties call Add. The complaint
            // constructor chains here through this(); without that, Properties would be null and
            // the first Add would throw.
            Properties = new List<ClientOperationProperty>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientComplaintDetails"/> class.
        /// </summary>
        /// <param name="complaint">The complaint object.</param>
        public ClientComplaintDetails(Complaint complaint)
            : this()
        {
            // A null complaint throws NullReferenceException here, before any property is read.
            Id = complaint.Id;
            // Url is always empty on instances built from a complaint; nothing in this class
            // derives it.
            Url = string.Empty;
            TypeId = complaint.TypeId;
            // Gives null instead of throwing when the complaint's Type is not set; the first entry
            // of Properties follows the same rule.
            TypeName = complaint.Type?.Name;

            // Must run after this() has created the list, because it appends to Properties rather
            // than replacing it.
            FillProperties(complaint);
        }

        /// <summary>
        /// Gets or sets the complaint Id.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the complaint type Id.
        /// </summary>
        [DataMember]
        public Guid TypeId { get; set; }

        /// <summary>
        /// Gets the complaint type name.
        /// </summary>
        [DataMember]
        public string TypeName { get; set; }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        [DataMember]
        public IList<ClientOperationProperty> Properties { get; set; }

        /// <summary>
        /// Fills the properties.
        /// </summary>
        /// <param name="complaint">The complaint.</param>
        private void FillProperties(Complaint complaint)
        {
            // Read once so every number and date in the list uses the same UI culture; for example
            // a latitude of 48.5 formats as "48,5" under fr-FR and "48.5" under en-US.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

            // One entry is appended per line below in a fixed order, 23 entries every time. A
            // missing value still produces an entry whose Value is null, so consumers can rely on
            // position and count.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyTypeName, complaint.Type?.Name));
            // Null when the complaint has no parent; otherwise the text returned by
            // GetInfluxFullName.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyParent, complaint.Parent?.GetInfluxFullName()));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyDomain, complaint.Domain));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyContractReference, complaint.ContractReference));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyRequestReference, complaint.RequestReference));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyClientReference, complaint.ClientReference));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyCityReference, complaint.CityReference));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertySystem, complaint.System));
            // Latitude and longitude are formatted without the null-conditional operator, so they
            // always produce text.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyLatitude, complaint.Latitude.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyLongitude, complaint.Longitude.ToString(culture)));
            // The accuracy is turned into display text through OperationHelper rather than
            // formatted directly.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyGeoLocationAccuracy, OperationHelper.GetGeoLocationAccuracyValue(complaint.GeoLocationAccuracy)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAddress, complaint.Address));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyCity, complaint.City));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAddressLine, complaint.AddressLine));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyPostCode, complaint.PostCode));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyComment, complaint.Comment));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyForecastedAction, complaint.ForecastedAction));
            // The additional columns are copied as they are, so a null column stays a null Value.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAdditionalColumn1, complaint.AdditionalColumn1));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAdditionalColumn2, complaint.AdditionalColumn2));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAdditionalColumn3, complaint.AdditionalColumn3));
            // CreationDate is always formatted. UpdateTime and EndDate below are nullable and give
            // a null Value when unset, so a complaint without an EndDate still gets an end-date
            // entry, with null.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyCreationDate, complaint.CreationDate.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyUpdateTime, complaint.UpdateTime?.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyEndDate, complaint.EndDate?.ToString(culture)));
        }
    }
}
