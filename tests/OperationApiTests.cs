/*
 * Starts the host from the configuration file and posts to the operations endpoints to check
 * pushpins, details, indicators and refusals. For most of these tests the manager is first seeded
 * with three complaints and three interventions. Other tests call the OperationHelper label
 * methods directly, save settings through the private SavedSettings, read module messages from the
 * output of a host started with invalid settings, and add default types to a configuration
 * repository. In each seeded group, the third record lies at 5;5 under OtherNetwork. A query that
 * names it is expected to be refused as a whole.
 */
using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.Metadata;
using FendaVia.Influx.Hosting;
using FendaVia.Influx.Spatial;
using Influx.AspNetCore;
using Lordetro.Em2s.NetworkInterventions;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using static FendaVia.Influx.Operation.Tests.TestHost;

namespace FendaVia.Influx.Operation.Tests;

/// <summary>
/// The api/operations endpoints, the settings' validation, the configurator tree and the default types.
/// </summary>
public class OperationApiTests
{
    /// <summary>
    /// The ids are created once per run and shared by every test. StartSeededAsync saves its
    /// records under these ids.
    /// </summary>
    private static readonly Guid C1 = Guid.NewGuid(), C2 = Guid.NewGuid(), C3 = Guid.NewGuid();
    private static readonly Guid I1 = Guid.NewGuid(), I2 = Guid.NewGuid(), I3 = Guid.NewGuid();
    /// <summary>
    /// The period runs from 2026-01-01 up to 2027-01-01. I2, created on 2025-12-31, falls before
    /// it, and I3 lies under OtherNetwork, so only I1 is expected from Network.
    /// </summary>
    private static readonly object Year2026 = new { start = new DateTime(2026, 1, 1), end = new DateTime(2027, 1, 1), entityId = Network, types = new[] { NetworkCurage, NetworkVisit } };

    [Fact]
    public void LabelsOfStatusPriorityAndAccuracyComeFromTheResources()
    {
        Assert.Equal("Planifiée", OperationHelper.GetInterventionStatusValue(InterventionStatus.Planned));
        Assert.Equal("Terminée", OperationHelper.GetInterventionStatusValue(InterventionStatus.Closed));
        Assert.Equal("Normale", OperationHelper.GetPriorityValue(Priority.Normal));
        Assert.Equal("Peu précise", OperationHelper.GetGeoLocationAccuracyValue(GeoLocationAccuracy.Bad));
        Assert.Equal("Peu précis", OperationHelper.GetGeoLocationAccuracyValue(GeoLocationAccuracy.Medium));
        // A value outside any defined member, here 9, gives an empty label instead of throwing.
        Assert.Equal(string.Empty, OperationHelper.GetInterventionStatusValue((InterventionStatus)9));
        Assert.Equal(string.Empty, OperationHelper.GetPriorityValue((Priority)9));
        Assert.Equal(string.Empty, OperationHelper.GetGeoLocationAccuracyValue((GeoLocationAccuracy)9));
    }

    [Fact]
    public async Task ConfigurationGivesLayersEntitiesAndGroupsWithTheirTypes()
    {
        await using InfluxHost host = await StartAsync(ConfigurationFile(), out _);
        using var client = new HttpClient();
        // Fetched with a plain HttpClient GET from the first URL the app listens on, rather than
        // through the PostAsync helper.
        JToken settings = JToken.Parse(await client.GetStringAsync(host.App.Urls.First() + "/api/operations/configuration"));

        Assert.Equal("Plan", (string)settings["layers"].Single()["name"]);
        Assert.Equal(JToken.Parse("""[{"enable":true,"typeName":"GeographicArea","displayName":"Secteur géographique"}]"""), settings["entities"]);
        JToken complaints = settings["complaints"].Single();
        Assert.Equal("#D9534F", (string)complaints["color"]);
        // Complaint types keep the configured order: ODR, then DEB.
        Assert.Equal(new[] { "ODR", "DEB" }, complaints["types"].Select(t => (string)t["mnemonic"]));
        Assert.Equal("Mauvaises odeurs", (string)complaints["types"][0]["description"]);
        Assert.Equal(new[] { "#337AB7", "#5CB85C" }, settings["interventions"].Select(g => (string)g["color"]));
        Assert.Equal("Curage réseau", (string)settings["interventions"][0]["types"].Single()["name"]);
        Assert.Equal(NetworkVisit, (Guid)settings["interventions"][1]["types"].Single()["id"]);
    }

    [Fact]
    public void SavedSettingsNameAnEntityTypeWithoutDisplayNameByItsTypeName()
    {
        // Station derives from GeographicArea without a display name of its own, so saving names
        // it "Station" after its type.
        var settings = new SavedSettings { Types = [new TypeMetadata(typeof(GeographicArea)), new TypeMetadata(typeof(Station))] };

        // SavedSettings passes itself as the save context.
        settings.Save();

        Assert.Equal(new[] { "Secteur géographique", "Station" }, settings.Entities.Select(entity => entity.DisplayName));
    }

    [Fact]
    public async Task ComplaintsPushpinsAreThoseOfTheTypesInsideTheEntityAreas()
    {
        await using InfluxHost host = await StartSeededAsync();

        // North holds only C1, and Network holds C1 and C2. Filtering on Overflow leaves only C2.
        // OtherNetwork is not reachable from these queries.
        JToken north = await host.PostAsync("complaintspushpins", new { entityId = North, types = new[] { Odour, Overflow } }).ReadAsync();
        JToken network = await host.PostAsync("complaintspushpins", new { entityId = Network, types = new[] { Odour, Overflow } }).ReadAsync();
        JToken overflows = await host.PostAsync("complaintspushpins", new { entityId = Network, types = new[] { Overflow } }).ReadAsync();
        HttpResponseMessage other = await host.PostAsync("complaintspushpins", new { entityId = OtherNetwork, types = new[] { Odour } });

        Assert.Equal(JToken.Parse($$"""[{"id":"{{C1}}","typeId":"{{Odour}}","typeName":"Odeur","latitude":1.5,"longitude":0.5}]"""), north);
        // Sorted on both sides, so the order of the pushpins does not matter.
        Assert.Equal(new[] { C1, C2 }.Order(), network.Select(p => (Guid)p["id"]).Order());
        Assert.Equal(C2, (Guid)overflows.Single()["id"]);
        Assert.Equal(System.Net.HttpStatusCode.Unauthorized, other.StatusCode);
    }

    [Fact]
    public async Task InterventionsPushpinsAreThoseCreatedInThePeriodInsideTheAreas()
    {
        await using InfluxHost host = await StartSeededAsync();

        // Single() proves that I2 and I3 are left out, as traced for Year2026.
        JToken pushpins = await host.PostAsync("interventionspushpins", Year2026).ReadAsync();

        Assert.Equal("Curage réseau", (string)pushpins.Single()["typeName"]);
        Assert.Equal(I1, (Guid)pushpins.Single()["id"]);
    }

    [Fact]
    public async Task ComplaintsDetailsAreLabelledWithTheirParentFullName()
    {
        await using InfluxHost host = await StartSeededAsync();

        JToken details = (await host.PostAsync("complaints", new[] { C1 }).ReadAsync()).Single();
        // An empty id array gives an empty list rather than an error.
        JToken none = await host.PostAsync("complaints", Array.Empty<Guid>()).ReadAsync();
        // C3 lies under OtherNetwork, so the whole request is refused, not just that record.
        HttpResponseMessage other = await host.PostAsync("complaints", new[] { C1, C3 });

        Assert.Equal("Odeur", (string)details["typeName"]);
        Assert.Equal("Réseau/Nord", details.Property("Parent"));
        Assert.Equal("REQ-1", details.Property("Référence de la demande"));
        // GeoLocationAccuracy.Good gives this label.
        Assert.Equal("Précis", details.Property("Précision de la géolocalisation"));
        Assert.Empty(none);
        Assert.Equal(System.Net.HttpStatusCode.Unauthorized, other.StatusCode);
    }

    [Fact]
    public async Task InterventionsDetailsGiveStatusPriorityAndStreetClosed()
    {
        await using InfluxHost host = await StartSeededAsync();

        // I2 keeps the default IsStreetClosed of false, which gives "Non" below.
        JToken details = await host.PostAsync("interventions", new[] { I1, I2 }).ReadAsync();
        JToken first = details.Single(d => (Guid)d["id"] == I1);
        HttpResponseMessage other = await host.PostAsync("interventions", new[] { I1, I3 });

        Assert.Equal("Réseau/Nord", first.Property("Parent"));
        Assert.Equal("En cours", first.Property("Etat"));
        Assert.Equal("Haute", first.Property("Priorité"));
        Assert.Equal("Oui", first.Property("Chaussée fermée"));
        Assert.Equal("Non", details.Single(d => (Guid)d["id"] == I2).Property("Chaussée fermée"));
        Assert.Equal(System.Net.HttpStatusCode.Unauthorized, other.StatusCode);
    }

    [Fact]
    public async Task ComplaintsIndicatorsCountEachDistinctTypeOfTheQuery()
    {
        await using InfluxHost host = await StartSeededAsync();

        // Odour is named twice but counted once. Overflow under North counts 0 because C2 is under
        // South. An empty type list gives no indicators.
        JToken indicators = await host.PostAsync("complaintsindicators", new { entityId = North, types = new[] { Odour, Odour, Overflow } }).ReadAsync();
        JToken none = await host.PostAsync("complaintsindicators", new { entityId = North, types = Array.Empty<Guid>() }).ReadAsync();

        Assert.Equal(new[] { ("Odeur", 1), ("Débordement", 0) }, indicators.Select(i => ((string)i["type"]["name"], (int)i["value"])));
        Assert.Empty(none);
    }

    [Fact]
    public async Task InterventionsIndicatorsCountEachTypeOfTheQuery()
    {
        await using InfluxHost host = await StartSeededAsync();

        JToken indicators = await host.PostAsync("interventionsindicators", Year2026).ReadAsync();

        // NetworkVisit counts 0 because I3 lies outside Network, and NetworkCurage counts 1
        // because I2 falls before the period.
        Assert.Equal(new[] { ("Curage réseau", 1), ("Visite réseau", 0) }, indicators.Select(i => ((string)i["type"]["name"], (int)i["value"])));
    }

    [Fact]
    public async Task InvalidSettingsStopTheHostWithTheModuleMessages()
    {
        JObject configuration = ConfigurationFile();
        // Introduces three faults at once: a cloned complaint group, which also repeats the
        // 'Odeur' type; NetworkCurage added to the second intervention group while it is already
        // in the first; and a second GisCoordinatesLocatorSettings entry.
        JToken settings = configuration["Entities"]["OperationSettings"][0];
        ((JArray)settings["Complaints"]).Add(settings["Complaints"][0].DeepClone());
        ((JArray)settings["Interventions"][1]["Types"]).Add(NetworkCurage);
        ((JArray)configuration["Entities"]["GisCoordinatesLocatorSettings"]).Add(JToken.Parse("""{ "Id": "50000000-0000-0000-0000-000000000002", "Name": "Second" }"""));

        // A null host means the start was stopped, and the output is expected to carry one message
        // for each fault.
        Assert.Null(await StartAsync(configuration, out StringWriter output));
        Assert.Contains("Un groupe de réclamations", output.Text());
        Assert.Contains("Un type d'intervention 'Curage réseau' existe déjà.", output.Text());
        Assert.Contains("Un type de réclamations 'Odeur' existe déjà.", output.Text());
        Assert.Contains("Un service de localisation en coordonnées est renseigné", output.Text());
    }

    [Fact]
    public async Task TreeHoldsTheEntityTypesUnderTheSystemNode()
    {
        await using InfluxHost host = await StartAsync(ConfigurationFile(), out StringWriter output);

        // The tree is printed to the output with two-space indentation for each level.
        Assert.Contains("- Système\n  - Type d'entité d'intervention\n  - Type d'entité de réclamation\n", output.Text());
    }

    [Fact]
    public async Task DefaultTypesAreAddedWhereTheirIdIsNotThere()
    {
        JObject configuration = ConfigurationFile();
        // NetworkCurage is already configured, under another name.
        configuration["Entities"]["InterventionEntityType"] = JToken.Parse($$"""[{ "Id": "{{NetworkCurage}}", "Name": "Mon curage" }]""");
        await using InfluxHost host = await StartAsync(configuration, out _);
        var repository = ((IConfigurationRepositoriesFactory)host).CreateConfigurationRepositoryFromCurrentVersion();

        // Odour is already present, so "Autre odeur" is not added. "Bruit" has a new id and is
        // appended after the existing types.
        OperationTypesConfigurationHelper.CreateDefaultComplaintTypes(repository, host,
            new ComplaintEntityType { Id = Odour, Name = "Autre odeur" }, new ComplaintEntityType { Id = Guid.NewGuid(), Name = "Bruit" });

        Assert.Equal(new[] { "Odeur", "Débordement", "Bruit" }, repository.GetEntities<ComplaintEntityType>(host).Select(t => t.Name));
        var interventionTypes = repository.GetEntities<InterventionEntityType>(host).ToList();
        // NetworkCurage appears only once in this count and keeps its configured name, so the
        // defaults did not overwrite it.
        Assert.Equal(17, interventionTypes.Count);
        Assert.Equal("Mon curage", interventionTypes.Single(t => t.Id == NetworkCurage).Name);
    }

    private static async Task<InfluxHost> StartSeededAsync()
    {
        // Records are saved through the manager singleton with their ParentId already set, so no
        // connector or resolver runs. The caller disposes the host.
        InfluxHost host = await StartAsync(ConfigurationFile(), out _);
        var manager = host.App.Services.GetRequiredService<INetworkInterventionsManager>();
        await manager.SaveComplaintsAsync([
            new Complaint { Id = C1, TypeId = Odour, Latitude = 1.5, Longitude = 0.5, ParentId = North, RequestReference = "REQ-1", GeoLocationAccuracy = GeoLocationAccuracy.Good },
            new Complaint { Id = C2, TypeId = Overflow, Latitude = 0.5, Longitude = 0.5, ParentId = South },
            new Complaint { Id = C3, TypeId = Odour, Latitude = 5, Longitude = 5, ParentId = OtherNetwork }]);
        await manager.SaveInterventionsAsync([
            new Intervention { Id = I1, TypeId = NetworkCurage, Latitude = 1.5, Longitude = 0.5, ParentId = North, CreationDate = new DateTime(2026, 3, 1), Status = InterventionStatus.OnGoing, Priority = Priority.High, IsStreetClosed = true },
            new Intervention { Id = I2, TypeId = NetworkCurage, Latitude = 0.5, Longitude = 0.5, ParentId = South, CreationDate = new DateTime(2025, 12, 31) },
            new Intervention { Id = I3, TypeId = NetworkVisit, Latitude = 5, Longitude = 5, ParentId = OtherNetwork, CreationDate = new DateTime(2026, 3, 2) }]);
        return host;
    }

    /// <summary>A localizable entity type with no display name of its own.</summary>
    private sealed class Station : GeographicArea
    {
    }

    /// <summary>Settings saved in a model of the given types.</summary>
    private sealed class SavedSettings : OperationSettings, IInfluxEntitySaveChangesContext, IServiceProvider, IModelMetadata
    {
        /// <summary>
        /// The types that the model metadata exposes to the save.
        /// </summary>
        public IReadOnlyList<TypeMetadata> Types { get; init; }

        public IServiceProvider ServiceProvider => this;

        /// <summary>
        /// Every service type resolves to this object, so whatever the save asks its provider for
        /// is this model and context.
        /// </summary>
        public object GetService(Type serviceType) => this;

        public void Save() => this.OnSaveInfluxEntity(this);
    }
}
