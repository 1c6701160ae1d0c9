/*
 * Runs one acquisition pass of a complaints connector and stores the complaints it returns.
 * Execute builds a time window. The window starts at the connector's last acquisition end, moved
 * later when a first-acquisition strategy gives a later start, and ends at the context's current
 * time. It then asks the connector to acquire over that window and traces any warnings. It saves
 * the complaints through the network interventions manager, blocking until the async save
 * finishes. Last, it traces any errors and a summary with the record count and elapsed
 * milliseconds.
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
/// Represents the connector task for handling complaints.
/// </summary>
internal sealed class ComplaintConnectorTask : ITask
{
    private readonly INetworkInterventionsManager networkInterventionsManager;
    private readonly ComplaintsConnector connector;

    /// <summary>
    /// Initializes a new instance of the <see cref="ComplaintConnectorTask"/> class.
    /// </summary>
    /// <param name="connector">The complaints connector.</param>
    /// <param name="networkInterventionsManager">The network interventions manager.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connector" /> or <paramref name="networkInterventionsManager" /> is <see langword="null" />.</exception>
    public ComplaintConnectorTask(ComplaintsConnector connector, INetworkInterventionsManager networkInterventionsManager)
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
        // If cancellation is already requested, the run ends before anything is traced or
        // acquired. Any later cancellation only reaches the connector through the acquisition
        // options.
        var cancellationToken = context.CancellationToken;
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        OperationModule.TraceSource.TraceInformation(OperationResources.StartingAcquisitionOf.FormatCurrentCulture(this.connector.Name));

        var executionContext = context.ServiceProvider.GetService<IExecutionContext>();
        var currentTime = context.CurrentTime;
        var lastAcquisitionEndTime = this.connector.LastAcquisitionEndTime;
        // The strategy can only move the start later, never earlier. Example: a last end of 01:00
        // with a strategy start of 03:00 gives a window from 03:00, while a last end of 05:00
        // keeps 05:00.
        if (this.connector.FirstAcquisitionStrategy != null)
        {
            var firstAcquisition = this.connector.FirstAcquisitionStrategy.GetStartTime(currentTime);
            if (lastAcquisitionEndTime < firstAcquisition)
            {
                lastAcquisitionEndTime = firstAcquisition;
            }
        }

        // A start later than now would make an inverted window, so the run traces an error and
        // stops without acquiring or saving anything.
        if (lastAcquisitionEndTime > context.CurrentTime)
        {
            OperationModule.TraceSource.TraceError(OperationResources.AcquisitionStartTimeError);
            return;
        }

        var stopwatch = new Stopwatch();
        stopwatch.Start();
        var acquisitionOptions = new NetworkInterventionsAcquisitionOptions(lastAcquisitionEndTime, currentTime, context.CancellationToken);
        var results = this.connector.Acquire(executionContext, acquisitionOptions);

        var sb = new StringBuilder();
        // Each warning goes on its own dash-prefixed line, and all of them are traced as a single
        // warning entry.
        if (results.Warnings.Count > 0)
        {
            foreach (var warning in results.Warnings)
            {
                sb.AppendLine("- " + warning);
            }

            OperationModule.TraceSource.TraceWarning(sb.ToString());
        }

        // The save comes before the errors are traced and does not depend on them, so complaints
        // are stored even when the acquisition reported errors.
        AsyncHelper.RunSynchronously(() => this.networkInterventionsManager.SaveComplaintsAsync(results.Complaints));

        // The same builder is reused, so it must be cleared here or the warning lines would
        // reappear in the error trace.
        sb.Clear();
        if (results.Errors.Count > 0)
        {
            foreach (var error in results.Errors)
            {
                sb.AppendLine("- " + error);
            }

            OperationModule.TraceSource.TraceError(sb.ToString());
        }

        // The elapsed time covers the acquisition, the warning tracing and the save together.
        stopwatch.Stop();
        OperationModule.TraceSource.TraceInformation(OperationResources.AcquisitionFinished.FormatCurrentCulture(this.connector.Name, results.Complaints.Count, stopwatch.ElapsedMilliseconds));
    }
}
