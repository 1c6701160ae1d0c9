/*
 * Builds a serializable, display-ready view of an intervention. The constructor copies the Id,
 * type Id and type name, then FillProperties flattens the intervention into an ordered list of
 * name/value string pairs labelled from OperationResources. Status, priority and accuracy go
 * through OperationHelper and the street-closed flag through resource strings, while numbers and
 * dates follow the current thread's UI culture. The parameterless constructor serves
 * deserialization and creates the list that FillProperties appends to, so the two must run in that
 * order. Unlike the complaint details, it carries no Url.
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
    /// Represents the details of a intervention.
    /// </summary>
    [DataContract]
    public class ClientInterventionDetails
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInterventionDetails"/> class.
        /// </summary>
        public ClientInterventionDetails()
        {
            // Without this list, FillProperties, reached through the chained this() call, would
            // throw on its first Add.
            Properties = new List<ClientOperationProperty>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInterventionDetails"/> class.
        /// </summary>
        /// <param name="intervention">The intervention object.</param>
        public ClientInterventionDetails(Intervention intervention)
            : this()
        {
            // A null intervention throws NullReferenceException here, before any property is read.
            Id = intervention.Id;
            TypeId = intervention.TypeId;
            // Null instead of an exception when the intervention's Type is not set; the first
            // entry of Properties follows the same rule.
            TypeName = intervention.Type?.Name;

            // Appends to the list created by this(), so it must come after the constructor chain
            // has run.
            FillProperties(intervention);
        }

        /// <summary>
        /// Gets or sets the intervention Id.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the intervention type Id.
        /// </summary>
        [DataMember]
        public Guid TypeId { get; set; }

        /// <summary>
        /// Gets the intervention type name.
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
        /// <param name="intervention">The intervention.</param>
        private void FillProperties(Intervention intervention)
        {
            // Read once so every number and date below shares one UI culture; a longitude of -1.25
            // becomes "-1,25" under fr-FR and "-1.25" under en-US.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // One entry per line below, 28 in a fixed order, each added even when its value is
            // null. Consumers therefore see the same names in the same positions for every
            // intervention.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyTypeName, intervention.Type?.Name));
            // Null when the intervention has no parent; otherwise the text returned by
            // GetInfluxFullName.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyParent, intervention.Parent?.GetInfluxFullName()));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyDomain, intervention.Domain));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyContractReference, intervention.ContractReference));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyInterventionReference, intervention.InterventionReference));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyClientReference, intervention.ClientReference));
            // Coordinates are formatted without the null-conditional operator, so they always
            // produce text.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyLatitude, intervention.Latitude.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyLongitude, intervention.Longitude.ToString(culture)));
            // The accuracy is turned into display text through OperationHelper rather than
            // formatted directly.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyGeoLocationAccuracy, OperationHelper.GetGeoLocationAccuracyValue(intervention.GeoLocationAccuracy)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAddress, intervention.Address));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyCity, intervention.City));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAddressLine, intervention.AddressLine));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyPostCode, intervention.PostCode));
            // The flag is shown as the localized True or False resource text, because
            // bool.ToString() would always give the English "True" or "False".
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyIsStreetClosed, intervention.IsStreetClosed ? OperationResources.True : OperationResources.False));
            // Status and priority reach the client as text produced by OperationHelper, not as
            // their raw values.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyStatus, OperationHelper.GetInterventionStatusValue(intervention.Status)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyPriority, OperationHelper.GetPriorityValue(intervention.Priority)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyComment, intervention.Comment));
            // CreationDate is always formatted, while the nullable UpdateTime on the next line
            // gives a null Value when unset.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyCreationDate, intervention.CreationDate.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyUpdateTime, intervention.UpdateTime?.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyForecastedActionDescription, intervention.ForecastedActionDescription));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyRealizedActionDescription, intervention.RealizedActionDescription));
            // The four planned and realized dates are nullable. An intervention with a forecast
            // start but no realization yet gets text for ForecastedStartDate and null Values for
            // both realization dates.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyForecastedStartDate, intervention.ForecastedStartDate?.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyForecastedEndDate, intervention.ForecastedEndDate?.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyRealizationStartDate, intervention.RealizationStartDate?.ToString(culture)));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyRealizationEndDate, intervention.RealizationEndDate?.ToString(culture)));
            // The additional columns are copied as they are, so a null column stays a null Value.
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAdditionalColumn1, intervention.AdditionalColumn1));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAdditionalColumn2, intervention.AdditionalColumn2));
            Properties.Add(new ClientOperationProperty(OperationResources.OperationPropertyAdditionalColumn3, intervention.AdditionalColumn3));
        }
    }
}
