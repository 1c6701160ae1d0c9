// Replacement of the Lordetro network interventions library's entities: complaints, interventions,
// their types and the settings that the Operation module registers. Written from the module's calls.
using FendaVia.Em2s;
using FendaVia.Em2s.Execution;
using FendaVia.Influx.Spatial;
using Lordetro.Em2s.NetworkInterventions.Entities;

namespace Lordetro.Em2s.NetworkInterventions.Entities
{
    /// <summary>
    /// The base of the complaint and intervention types.
    /// </summary>
    public abstract class NetworkInterventionsEntityTypeBase : EntityBase
    {
        /// <summary>Gets or sets the mnemonic.</summary>
        public string Mnemonic { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }
    }
}

namespace Lordetro.Em2s.NetworkInterventions
{
    /// <summary>
    /// A complaint type.
    /// </summary>
    public class ComplaintEntityType : NetworkInterventionsEntityTypeBase
    {
    }

    /// <summary>
    /// An intervention type.
    /// </summary>
    public class InterventionEntityType : NetworkInterventionsEntityTypeBase
    {
        /// <summary>Initializes a new instance of the <see cref="InterventionEntityType"/> class.</summary>
        public InterventionEntityType()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="InterventionEntityType"/> class with a name.</summary>
        public InterventionEntityType(string name)
        {
            this.Name = name;
        }
    }

    /// <summary>
    /// How precisely a record is located.
    /// </summary>
    public enum GeoLocationAccuracy
    {
        /// <summary>Not located.</summary>
        None,

        /// <summary>Unknown.</summary>
        Unknown,

        /// <summary>Located in error.</summary>
        Error,

        /// <summary>Badly located.</summary>
        Bad,

        /// <summary>Fairly located.</summary>
        Medium,

        /// <summary>Well located.</summary>
        Good,
    }

    /// <summary>
    /// The status of an intervention.
    /// </summary>
    public enum InterventionStatus
    {
        /// <summary>Planned.</summary>
        Planned,

        /// <summary>On going.</summary>
        OnGoing,

        /// <summary>Closed.</summary>
        Closed,
    }

    /// <summary>
    /// The priority of an intervention.
    /// </summary>
    public enum Priority
    {
        /// <summary>Low.</summary>
        Low,

        /// <summary>Normal.</summary>
        Normal,

        /// <summary>High.</summary>
        High,
    }

    /// <summary>
    /// What complaints and interventions share.
    /// </summary>
    public abstract class NetworkInterventionBase
    {
        /// <summary>Gets or sets the id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the type id.</summary>
        public Guid TypeId { get; set; }

        /// <summary>Gets or sets the type.</summary>
        public NetworkInterventionsEntityTypeBase Type { get; set; }

        /// <summary>Gets or sets the parent entity id.</summary>
        public Guid? ParentId { get; set; }

        /// <summary>Gets or sets the parent entity.</summary>
        public EntityBase Parent { get; set; }

        /// <summary>Gets or sets the latitude.</summary>
        public double Latitude { get; set; }

        /// <summary>Gets or sets the longitude.</summary>
        public double Longitude { get; set; }

        /// <summary>Gets the location.</summary>
        public Location Location => new(this.Latitude, this.Longitude);

        /// <summary>Gets or sets the domain.</summary>
        public string Domain { get; set; }

        /// <summary>Gets or sets the contract reference.</summary>
        public string ContractReference { get; set; }

        /// <summary>Gets or sets the client reference.</summary>
        public string ClientReference { get; set; }

        /// <summary>Gets or sets the geolocation accuracy.</summary>
        public GeoLocationAccuracy GeoLocationAccuracy { get; set; }

        /// <summary>Gets or sets the address.</summary>
        public string Address { get; set; }

        /// <summary>Gets or sets the city.</summary>
        public string City { get; set; }

        /// <summary>Gets or sets the address line.</summary>
        public string AddressLine { get; set; }

        /// <summary>Gets or sets the post code.</summary>
        public string PostCode { get; set; }

        /// <summary>Gets or sets the comment.</summary>
        public string Comment { get; set; }

        /// <summary>Gets or sets the creation date.</summary>
        public DateTime CreationDate { get; set; }

        /// <summary>Gets or sets the update time.</summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>Gets or sets the first additional column.</summary>
        public string AdditionalColumn1 { get; set; }

        /// <summary>Gets or sets the second additional column.</summary>
        public string AdditionalColumn2 { get; set; }

        /// <summary>Gets or sets the third additional column.</summary>
        public string AdditionalColumn3 { get; set; }
    }

    /// <summary>
    /// A complaint.
    /// </summary>
    public class Complaint : NetworkInterventionBase
    {
        /// <summary>Gets or sets the request reference.</summary>
        public string RequestReference { get; set; }

        /// <summary>Gets or sets the city reference.</summary>
        public string CityReference { get; set; }

        /// <summary>Gets or sets the system.</summary>
        public string System { get; set; }

        /// <summary>Gets or sets the forecasted action.</summary>
        public string ForecastedAction { get; set; }

        /// <summary>Gets or sets the end date.</summary>
        public DateTime? EndDate { get; set; }
    }

    /// <summary>
    /// An intervention.
    /// </summary>
    public class Intervention : NetworkInterventionBase
    {
        /// <summary>Gets or sets the intervention reference.</summary>
        public string InterventionReference { get; set; }

        /// <summary>Gets or sets a value indicating whether the street is closed.</summary>
        public bool IsStreetClosed { get; set; }

        /// <summary>Gets or sets the status.</summary>
        public InterventionStatus Status { get; set; }

        /// <summary>Gets or sets the priority.</summary>
        public Priority Priority { get; set; }

        /// <summary>Gets or sets the description of the forecasted action.</summary>
        public string ForecastedActionDescription { get; set; }

        /// <summary>Gets or sets the description of the realized action.</summary>
        public string RealizedActionDescription { get; set; }

        /// <summary>Gets or sets the forecasted start date.</summary>
        public DateTime? ForecastedStartDate { get; set; }

        /// <summary>Gets or sets the forecasted end date.</summary>
        public DateTime? ForecastedEndDate { get; set; }

        /// <summary>Gets or sets the realization start date.</summary>
        public DateTime? RealizationStartDate { get; set; }

        /// <summary>Gets or sets the realization end date.</summary>
        public DateTime? RealizationEndDate { get; set; }
    }

    /// <summary>
    /// Places a record under a parent entity.
    /// </summary>
    public abstract class NetworkInterventionsParentEntityResolverBase
    {
        /// <summary>Finds the parent of a record under a root, or null.</summary>
        public abstract EntityBase Resolve(IExecutionApplication application, NetworkInterventionBase operation, Guid? rootId);
    }

    /// <summary>
    /// The settings of a GIS locator by coordinates.
    /// </summary>
    public class GisCoordinatesLocatorSettings : EntityBase
    {
    }
}
