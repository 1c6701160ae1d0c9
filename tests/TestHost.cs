/*
 * Test helpers that write a configuration into a new temporary folder, start the Operation module
 * on it and capture everything printed to the console. Tests then send JSON POST requests to the
 * running host's operations API and parse the replies. Console.SetOut changes output for the whole
 * process, so the assembly attribute runs tests one at a time.
 */
using System.Text;
using FendaVia.Influx.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FendaVia.Influx.Operation.Tests;

/// <summary>
/// Starts the Operation module in the stand-in host, as the example does, on the tests' configuration.
/// </summary>
internal static class TestHost
{
    public static readonly Guid Network = Guid.Parse("10000000-0000-0000-0000-000000000001");
    public static readonly Guid OtherNetwork = Guid.Parse("10000000-0000-0000-0000-000000000002");
    public static readonly Guid North = Guid.Parse("20000000-0000-0000-0000-000000000001");
    public static readonly Guid South = Guid.Parse("20000000-0000-0000-0000-000000000002");
    public static readonly Guid Odour = Guid.Parse("30000000-0000-0000-0000-000000000001");
    public static readonly Guid Overflow = Guid.Parse("30000000-0000-0000-0000-000000000002");
    public static readonly Guid NetworkCurage = Guid.Parse("dbe5ce28-2202-4c2e-a853-102f84eeee33");
    public static readonly Guid NetworkVisit = Guid.Parse("7fe7af71-2ed0-444e-bef0-6d0db6903fad");

    public static JObject ConfigurationFile() => JObject.Parse(File.ReadAllText("Data/operation.json"));

    /// <summary>Writes the configuration (and the given files) into a new folder, captures the console and starts the host.</summary>
    public static Task<InfluxHost> StartAsync(JObject configuration, out StringWriter output, params (string Name, string Text)[] files)
    {
        // Each start gets its own folder, so files written by one test cannot be read by another.
        string folder = Directory.CreateTempSubdirectory().FullName;
        foreach (var file in files)
        {
            File.WriteAllText(Path.Combine(folder, file.Name), file.Text);
        }

        File.WriteAllText(Path.Combine(folder, "operation.json"), configuration.ToString());
        output = new StringWriter();
        // Output from the host during startup and requests goes into this writer; Text reads it
        // later.
        Console.SetOut(output);
        // Port 0 lets the operating system pick a free port; PostAsync reads the bound address
        // back from App.Urls.
        return InfluxHost.StartAsync(new OperationModule(), ["--urls", "http://127.0.0.1:0", Path.Combine(folder, "operation.json")]);
    }

    public static async Task<HttpResponseMessage> PostAsync(this InfluxHost host, string action, object body)
    {
        using var client = new HttpClient();
        var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        // The first bound URL is used, and the action name becomes the last path segment.
        return await client.PostAsync($"{host.App.Urls.First()}/api/operations/{action}", content);
    }

    public static async Task<JToken> ReadAsync(this Task<HttpResponseMessage> request)
    {
        HttpResponseMessage response = await request;
        // A non-success status throws here, so a test fails before any body is parsed.
        response.EnsureSuccessStatusCode();
        return JToken.Parse(await response.Content.ReadAsStringAsync());
    }

    public static string Text(this StringWriter output)
    {
        // Locking Console.Out keeps this read from overlapping a write made through it.
        lock (Console.Out)
        {
            return output.ToString();
        }
    }

    /// <summary>The value of the property of that label in each details item.</summary>
    public static string Property(this JToken details, string name) => (string)details["properties"].Single(p => (string)p["name"] == name)["value"];
}
