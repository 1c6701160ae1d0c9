// The example host: starts the Operation module in the stand-in Influx host.
// dotnet run --project examples/OperationHost -- --urls http://127.0.0.1:5080 examples/OperationHost/operation.json
using FendaVia.Influx.Hosting;
using FendaVia.Influx.Operation;

return await InfluxHost.RunAsync(new OperationModule(), args);
