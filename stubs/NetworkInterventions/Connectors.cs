// Replacement of the Lordetro network interventions library's connectors: they read complaints and
// interventions from a text file (a header line of property names, ';' between fields, invariant
// culture, ISO dates, enum names).
using System.ComponentModel;
using System.Runtime.Serialization;
using FendaVia.Em2s;
using FendaVia.Em2s.Execution;
using FendaVia.Influx.Execution;

namespace Lordetro.Em2s.NetworkInterventions.Connectors
{
    /// <summary>
    /// What a connector acquires between two dates.
    /// </summary>
    public sealed class NetworkInterventionsAcquisitionOptions
    {
        /// <summary>Initializes a new instance of the <see cref="NetworkInterventionsAcquisitionOptions"/> class.</summary>
        public NetworkInterventionsAcquisitionOptions(DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            this.Start = start;
            this.End = end;
            this.CancellationToken = cancellationToken;
        }

        /// <summary>Gets the start, included.</summary>
        public DateTime Start { get; }

        /// <summary>Gets the end, excluded.</summary>
        public DateTime End { get; }

        /// <summary>Gets the cancellation token.</summary>
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// What a connector acquired.
    /// </summary>
    public sealed class NetworkInterventionsAcquisitionResult
    {
        /// <summary>Gets or sets the complaints.</summary>
        public ICollection<Complaint> Complaints { get; set; } = new List<Complaint>();

        /// <summary>Gets or sets the interventions.</summary>
        public ICollection<Intervention> Interventions { get; set; } = new List<Intervention>();

        /// <summary>Gets the warnings.</summary>
        public ICollection<string> Warnings { get; } = new List<string>();

        /// <summary>Gets the errors.</summary>
        public ICollection<string> Errors { get; } = new List<string>();
    }

    /// <summary>
    /// Where a connector's first acquisition starts.
    /// </summary>
    public sealed class FirstAcquisitionStrategy
    {
        /// <summary>Gets or sets how far back the first acquisition reaches.</summary>
        public TimeSpan Depth { get; set; }

        /// <summary>Gets the start of the first acquisition.</summary>
        public DateTime GetStartTime(DateTime now) => now - this.Depth;
    }

    /// <summary>
    /// A text file that a connector reads.
    /// </summary>
    public abstract class TextFileProvider
    {
        /// <summary>Gets or sets the file name, relative to the configuration file's folder.</summary>
        public string FileName { get; set; }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (context.Context is string folder)
            {
                this.FileName = Path.Combine(folder, this.FileName);
            }
        }
    }

    /// <summary>
    /// The text file of a complaints connector.
    /// </summary>
    public sealed class ComplaintTextFileProvider : TextFileProvider
    {
    }

    /// <summary>
    /// The text file of an interventions connector.
    /// </summary>
    public sealed class InterventionTextFileProvider : TextFileProvider
    {
    }

    /// <summary>
    /// Maps the fields of a complaints file (registered only: the header line names the properties).
    /// </summary>
    public sealed class ComplaintTextFileFieldMapping
    {
    }

    /// <summary>
    /// Maps the fields of an interventions file (registered only: the header line names the properties).
    /// </summary>
    public sealed class InterventionTextFileFieldMapping
    {
    }

    /// <summary>
    /// Validates complaints connectors (registered only).
    /// </summary>
    public sealed class ComplaintsConnectorValidator
    {
    }

    /// <summary>
    /// Validates interventions connectors (registered only).
    /// </summary>
    public sealed class InterventionsConnectorValidator
    {
    }

    /// <summary>
    /// What complaints and interventions connectors share.
    /// </summary>
    public abstract class NetworkInterventionsConnector : EntityBase
    {
        /// <summary>Gets or sets the resolver of the records' parents, or null.</summary>
        public NetworkInterventionsParentEntityResolverBase ParentEntityResolver { get; set; }

        /// <summary>Gets or sets the root under which parents are found.</summary>
        public Guid? RootId { get; set; }

        /// <summary>Gets or sets the scheduler.</summary>
        public SchedulerConfiguration Scheduler { get; set; }

        /// <summary>Gets or sets where the first acquisition starts, or null.</summary>
        public FirstAcquisitionStrategy FirstAcquisitionStrategy { get; set; }

        /// <summary>Gets or sets the end of the last acquisition.</summary>
        public DateTime LastAcquisitionEndTime { get; set; }

        /// <summary>Reads the records of a file created in the options' period.</summary>
        protected List<T> Read<T>(string fileName, IExecutionContext context, NetworkInterventionsAcquisitionOptions options, NetworkInterventionsAcquisitionResult result)
            where T : NetworkInterventionBase, new()
        {
            var records = new List<T>();
            string[] lines = File.ReadAllLines(fileName);
            string[] columns = lines[0].Split(';');
            for (int index = 1; index < lines.Length && !options.CancellationToken.IsCancellationRequested; index++)
            {
                var record = new T();
                try
                {
                    string[] fields = lines[index].Split(';');
                    if (fields.Length != columns.Length)
                    {
                        throw new FormatException($"{fields.Length} fields where the header names {columns.Length}.");
                    }

                    for (int column = 0; column < columns.Length; column++)
                    {
                        var property = typeof(T).GetProperty(columns[column]) ?? throw new FormatException($"{typeof(T).Name} has no property {columns[column]}.");
                        property.SetValue(record, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(fields[column]));
                    }
                }
                catch (Exception exception)
                {
                    result.Errors.Add($"Line {index + 1}: {exception.Message}");
                    continue;
                }

                if (record.CreationDate < options.Start || record.CreationDate >= options.End)
                {
                    continue;
                }

                if (this.ParentEntityResolver != null)
                {
                    record.ParentId = this.ParentEntityResolver.Resolve(context.Application, record, this.RootId)?.Id;
                    if (record.ParentId == null)
                    {
                        result.Warnings.Add($"Line {index + 1}: {typeof(T).Name} {record.Id} lies in no area.");
                    }
                }

                records.Add(record);
            }

            this.LastAcquisitionEndTime = options.End;
            return records;
        }
    }

    /// <summary>
    /// Acquires complaints from a text file.
    /// </summary>
    public class ComplaintsConnector : NetworkInterventionsConnector
    {
        /// <summary>Gets or sets the text file.</summary>
        public ComplaintTextFileProvider Provider { get; set; }

        /// <summary>Acquires the complaints created in the options' period.</summary>
        public NetworkInterventionsAcquisitionResult Acquire(IExecutionContext context, NetworkInterventionsAcquisitionOptions options)
        {
            var result = new NetworkInterventionsAcquisitionResult();
            result.Complaints = this.Read<Complaint>(this.Provider.FileName, context, options, result);
            return result;
        }
    }

    /// <summary>
    /// Acquires interventions from a text file.
    /// </summary>
    public class InterventionsConnector : NetworkInterventionsConnector
    {
        /// <summary>Gets or sets the text file.</summary>
        public InterventionTextFileProvider Provider { get; set; }

        /// <summary>Acquires the interventions created in the options' period.</summary>
        public NetworkInterventionsAcquisitionResult Acquire(IExecutionContext context, NetworkInterventionsAcquisitionOptions options)
        {
            var result = new NetworkInterventionsAcquisitionResult();
            result.Interventions = this.Read<Intervention>(this.Provider.FileName, context, options, result);
            return result;
        }
    }
}
