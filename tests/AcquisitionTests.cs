/*
 * Runs the host with one scheduled text-file connector added to the configuration file, waits for
 * the connector's lines in the captured output, then checks that output and what the API or the
 * manager returns. WithConnector builds the connector entry: a file name, the geographic parent
 * resolver rooted at Network, and an hourly scheduler that runs at startup. WaitForAsync polls the
 * output until a text appears. The tests cover warnings and errors per line, the first-acquisition
 * depth, a last acquisition end in the future, and a scheduler with no trigger.
 */
using FendaVia.Influx.Hosting;
using Lordetro.Em2s.NetworkInterventions;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using static FendaVia.Influx.Operation.Tests.TestHost;

namespace FendaVia.Influx.Operation.Tests;

/// <summary>
/// The scheduled connectors, which acquire complaints and interventions from text files.
/// </summary>
public class AcquisitionTests
{
    [Fact]
    public async Task InterventionsConnectorAcquiresItsFileAtStart()
    {
        string file = $"""
            Id;TypeId;Latitude;Longitude;CreationDate;Status;Priority;IsStreetClosed
            a0000000-0000-0000-0000-000000000001;{NetworkCurage};1.5;0.5;2026-03-01T08:30:00;Closed;Low;true
            a0000000-0000-0000-0000-000000000002;{NetworkCurage};5;5;2026-03-02T08:30:00;Planned;Low;false
            a0000000-0000-0000-0000-000000000003;{NetworkCurage};1.5;0.5;2026-03-03;Unknown;Low;false
            a0000000-0000-0000-0000-000000000004;{NetworkCurage};1.5;0.5;2025-12-31T23:00:00;Planned;Low;false
            """;
        await using InfluxHost host = await StartAsync(WithConnector("InterventionsConnector", "interventions.txt", "2026-01-01T00:00:00"), out StringWriter output, ("interventions.txt", file));
        await WaitForAsync(output, "Connexion Interventions terminée (2 enregistrements");

        Assert.Contains("Démarrage de la connexion influx \"Interventions\"", output.Text());
        Assert.Contains("Des avertissements se sont produits pendant le processus d'acquisition:\n- Line 3: Intervention a0000000-0000-0000-0000-000000000002 lies in no area.", output.Text());
        Assert.Contains("Des erreurs se sont produites pendant le processus d'acquisition:\n- Line 4:", output.Text());
        // Single() requires exactly one pushpin of type NetworkCurage under Network, created
        // between 2026-01-01 and now.
        JToken pushpin = (await host.PostAsync("interventionspushpins", new { start = new DateTime(2026, 1, 1), end = DateTime.Now, entityId = Network, types = new[] { NetworkCurage } }).ReadAsync()).Single();
        Assert.Equal("a0000000-0000-0000-0000-000000000001", (string)pushpin["id"]);
        JToken details = (await host.PostAsync("interventions", new[] { (Guid)pushpin["id"] }).ReadAsync()).Single();
        Assert.Equal("Réseau/Nord", details.Property("Parent"));
        // The Closed status is shown with its resource label, not the enum name.
        Assert.Equal("Terminée", details.Property("Etat"));
    }

    [Fact]
    public async Task ComplaintsConnectorAcquiresFromItsFirstAcquisitionDepth()
    {
        // With no last acquisition end and a 30-day depth, only the complaint from one day ago is
        // in range; the one from 60 days ago is not, which gives the "1 enregistrements" awaited
        // below.
        string file = $"""
            Id;TypeId;Latitude;Longitude;CreationDate;RequestReference
            b0000000-0000-0000-0000-000000000001;{Overflow};0.5;0.5;{DateTime.Now.AddDays(-1):s};REQ-1
            b0000000-0000-0000-0000-000000000002;{Overflow};0.5;0.5;{DateTime.Now.AddDays(-60):s};REQ-2
            """;
        JObject configuration = WithConnector("ComplaintsConnector", "complaints.txt", null);
        // The depth is a TimeSpan string of 30 days, set on the first connector entry that
        // WithConnector created.
        configuration["Entities"]["ComplaintsConnector"][0]["FirstAcquisitionStrategy"] = JToken.Parse("""{ "Depth": "30.00:00:00" }""");
        await using InfluxHost host = await StartAsync(configuration, out StringWriter output, ("complaints.txt", file));
        await WaitForAsync(output, "Connexion Complaints terminée (1 enregistrements");

        JToken details = (await host.PostAsync("complaints", new[] { Guid.Parse("b0000000-0000-0000-0000-000000000001") }).ReadAsync()).Single();
        Assert.Equal("Réseau/Sud", details.Property("Parent"));
        JToken indicator = (await host.PostAsync("complaintsindicators", new { entityId = Network, types = new[] { Overflow } }).ReadAsync()).Single();
        // A count of 1 for Overflow under Network confirms that the 60-day-old complaint was not
        // stored.
        Assert.Equal(1, (int)indicator["value"]);
    }

    [Fact]
    public async Task ConnectorWhoseLastAcquisitionEndIsAheadAcquiresNothing()
    {
        string file = $"Id;TypeId;CreationDate\nb0000000-0000-0000-0000-000000000001;{Overflow};{DateTime.Now.AddDays(-1):s}\n";
        // The last acquisition end is one day ahead, so the acquisition would start after the
        // current time.
        await using InfluxHost host = await StartAsync(WithConnector("ComplaintsConnector", "complaints.txt", DateTime.Now.AddDays(1).ToString("s")), out StringWriter output, ("complaints.txt", file));
        await WaitForAsync(output, "date de debut de l'acquisition supérieure a la date actuelle");

        Assert.DoesNotContain("terminée", output.Text());
        // Queries the manager singleton directly, because an empty result through the API would
        // not show that nothing was saved.
        Assert.Empty(await host.App.Services.GetRequiredService<INetworkInterventionsManager>().FindComplaintsByIdsAsync([Guid.Parse("b0000000-0000-0000-0000-000000000001")]));
    }

    [Fact]
    public async Task EnabledSchedulerWithoutPeriodStopsTheStart()
    {
        JObject configuration = WithConnector("InterventionsConnector", "interventions.txt", null);
        // Keeps Enable true but empties Triggers, so no period is left to schedule.
        configuration["Entities"]["InterventionsConnector"][0]["Scheduler"]["Triggers"] = new JArray();

        // Start is expected to throw here. Invalid Operation settings instead make StartAsync
        // return null.
        var exception = await Assert.ThrowsAsync<InvalidOperationException>(() => StartAsync(configuration, out _));
        Assert.Equal("No valid scheduler trigger configuration.", exception.Message);
    }

    /// <summary>
    /// The name drops "Connector" from the type, so "InterventionsConnector" gives "Interventions",
    /// which is the name the log lines quote. A null last acquisition end becomes
    /// 0001-01-01T00:00:00. Each call gets a fresh Id.
    /// </summary>
    private static JObject WithConnector(string type, string fileName, string lastAcquisitionEnd)
    {
        JObject configuration = ConfigurationFile();
        configuration["Entities"][type] = JToken.Parse($$"""
            [{
              "Id": "{{Guid.NewGuid()}}", "Name": "{{type.Replace("sConnector", "s")}}", "Provider": { "FileName": "{{fileName}}" },
              "ParentEntityResolver": "GeographicParentEntityResolver", "RootId": "{{Network}}",
              "Scheduler": { "Enable": true, "RunImmediatelyAfterStartup": true, "Triggers": [ { "Period": "01:00:00" } ] },
              "LastAcquisitionEndTime": "{{lastAcquisitionEnd ?? "0001-01-01T00:00:00"}}"
            }]
            """);
        return configuration;
    }

    private static async Task WaitForAsync(StringWriter output, string text)
    {
        // Waits for up to 100 polls of 100 ms each, about 10 seconds; if the text never appears,
        // the final assertion fails.
        for (int i = 0; i < 100 && !output.Text().Contains(text); i++)
        {
            await Task.Delay(100);
        }

        Assert.Contains(text, output.Text());
    }
}
