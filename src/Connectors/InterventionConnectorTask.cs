/*
 * Runs one acquisition pass of an interventions connector and persists the interventions it
 * yields. Execute sets the window start to the connector's last acquisition end, moved later when
 * a first-acquisition strategy gives a later start, and sets the end to the context's current
 * time. It passes both, with the cancellation token, to the connector. Warnings are traced under a
 * header line, the interventions are saved synchronously through the network interventions
 * manager, and errors are traced under their own header. A closing trace reports the connector
 * name, the intervention count and the elapsed milliseconds.
 */
using System.Diagnostics;
using System.Text;
using Lordetro.Em2s.NetworkInterventions;
using Lordetro.Em2s.NetworkInterventions.Connectors;
using FendaVia.Em2s;
using FendaVia.Em2s.Execution;
using FendaVia.Influx.Execution;

namespace FendaVia.Influx.Operation.Connectors;
/// <summary>
/// Represents the connector task for handling interventions.
/// </summary>
internal sealed class InterventionConnectorTask : ITask
{
    private readonly InterventionsConnector connector;
    private readonly INetworkInterventionsManager networkInterventionsManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="InterventionConnectorTask"/> class.
    /// </summary>
    /// <param name="connector">The interventions connector.</param>
    /// <param name="networkInterventionsManager">The network interventions manager.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connector" /> or <paramref name="networkInterventionsManager" /> is <see langword="null" />.</exception>
    public InterventionConnectorTask(InterventionsConnector connector, INetworkInterventionsManager networkInterventionsManager)
    {
        if (connector == null)
        {
            throw new ArgumentNullException(nameof(connector));
        }

        if (networkInterventionsManager == null)
        {
            throw new ArgumentNullException(nameof(networkInterventionsManager));
        }

        this.connector = connector;
        this.networkInterventionsManager = networkInterventionsManager;
    }

    /// <summary>
    /// Executes the task with the specified context.
    /// </summary>
    /// <param name="context">The execution context.</param>
    public void Execute(IInfluxTaskExecutionContext context)
    {
        // A run that is already cancelled returns at once, without the starting trace.
        // Cancellation during the acquisition is left to the connector via the options.
        var cancellationToken = context.CancellationToken;
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        OperationModule.TraceSource.TraceInformation(OperationResources.StartingAcquisitionOf.FormatCurrentCulture(this.connector.Name));

        var executionContext = context.ServiceProvider.GetService<IExecutionContext>();
        var lastAcquisitionEnd = this.connector.LastAcquisitionEndTime;
        var currentTime = context.CurrentTime;
        // Only a strategy start later than the last end replaces it. Example: a last end of 02:00
        // and a strategy start of 00:00 keep 02:00, while a last end of 00:00 becomes 02:00 when
        // the strategy says 02:00.
        if (this.connector.FirstAcquisitionStrategy != null)
        {
            var firstAcquisition = this.connector.FirstAcquisitionStrategy.GetStartTime(currentTime);
            if (lastAcquisitionEnd < firstAcquisition)
            {
                lastAcquisitionEnd = firstAcquisition;
            }
        }

        // When the start lies after now, for instance a strategy start in the future, the run
        // traces an error and returns before acquiring or saving.
        if (lastAcquisitionEnd > context.CurrentTime)
        {
            OperationModule.TraceSource.TraceError(OperationResources.AcquisitionStartTimeError);
            return;
        }

        var stopwatch = new Stopwatch();
        stopwatch.Start();
        var acquisitionOptions = new NetworkInterventionsAcquisitionOptions(lastAcquisitionEnd, currentTime, context.CancellationToken);
        var results = this.connector.Acquire(executionContext, acquisitionOptions);

        var sb = new StringBuilder();
        if (results.Warnings.Count > 0)
        {
            // The header line comes first, then one dash-prefixed line per warning, all traced as
            // one warning entry.
            sb.AppendLine(OperationResources.WarningsOccuredDuringAcquisitionProcess);
            foreach (var warning in results.Warnings)
            {
                sb.AppendLine("- " + warning);
            }

            OperationModule.TraceSource.TraceWarning(sb.ToString());
        }

        // The async save is awaited synchronously and runs whatever errors were reported, so
        // partial results are stored before the errors are traced.
        AsyncHelper.RunSynchronously(() => this.networkInterventionsManager.SaveInterventionsAsync(results.Interventions));

        // Clearing the builder keeps the warning text out of the error entry built next.
        sb.Clear();
        if (results.Errors.Count > 0)
        {
            sb.AppendLine(OperationResources.ErrorsOccuredDuringAcquisitionProcess);
            foreach (var error in results.Errors)
            {
                sb.AppendLine("- " + error);
            }

            OperationModule.TraceSource.TraceError(sb.ToString());
        }

        stopwatch.Stop();
        // The elapsed time is measured from before acquisition, so it also includes the tracing
        // and the save.
        OperationModule.TraceSource.TraceInformation(OperationResources.AcquisitionFinished.FormatCurrentCulture(this.connector.Name, results.Interventions.Count, stopwatch.ElapsedMilliseconds));
    }
}
