// Stand-in for the FendaVia Influx platform that hosts the Operation module: module base, settings
// entities, tasks, hierarchies, security and spatial helpers. Written from the module's calls only.
using System.Globalization;
using FendaVia.Em2s;
using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.Runtime;
using FendaVia.Influx.Hierarchies;
using Influx.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace FendaVia.Influx
{
    /// <summary>
    /// The base of the settings entities of Influx.
    /// </summary>
    public abstract class InfluxSettingsEntity : EntityBase
    {
        internal void Validate(IObjectValidationContext context) => this.OnValidate(context);

        internal void Save(IInfluxEntitySaveChangesContext context) => this.OnSaveInfluxEntity(context);

        /// <summary>Validates the entity.</summary>
        protected virtual void OnValidate(IObjectValidationContext context)
        {
        }

        /// <summary>Runs when the entity is saved.</summary>
        protected virtual void OnSaveInfluxEntity(IInfluxEntitySaveChangesContext context)
        {
        }
    }

    /// <summary>
    /// A map layer.
    /// </summary>
    public class MapLayer : EntityBase
    {
    }

    /// <summary>
    /// The environment of Influx.
    /// </summary>
    public static class InfluxEnvironment
    {
        /// <summary>Gets or sets the configuration of the host.</summary>
        public static IConfiguration ConfigurationRoot { get; set; }
    }

    /// <summary>
    /// Marks a controller whose JSON follows the Newtonsoft conventions (a marker here: the host serves
    /// System.Text.Json).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NewtonsoftJsonConventionAttribute : Attribute
    {
    }

    /// <summary>
    /// Collection and entity helpers of Influx.
    /// </summary>
    public static class InfluxExtensions
    {
        /// <summary>Keeps the items that are not null.</summary>
        public static IEnumerable<T> SelectNonNull<T>(this IEnumerable<T> source) => source.Where(item => item != null);

        /// <summary>Projects the items and keeps the results that are not null.</summary>
        public static IEnumerable<TResult> SelectNonNull<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector) => source.Select(selector).SelectNonNull();

        /// <summary>Gets the name of the entity behind the names of its ancestors.</summary>
        public static string GetInfluxFullName(this EntityBase entity) =>
            entity is HierarchyNode { Parent: not null } node ? node.Parent.GetInfluxFullName() + "/" + entity.Name : entity.Name;
    }
}

namespace Influx.AspNetCore
{
    /// <summary>
    /// What a settings entity gets when it is saved.
    /// </summary>
    public interface IInfluxEntitySaveChangesContext
    {
        /// <summary>Gets the services.</summary>
        IServiceProvider ServiceProvider { get; }
    }
}

namespace FendaVia.Influx.Client
{
    /// <summary>
    /// A map layer, as the client sees it.
    /// </summary>
    public class MapLayerConfiguration
    {
        /// <summary>Initializes a new instance of the <see cref="MapLayerConfiguration"/> class.</summary>
        public MapLayerConfiguration(MapLayer layer)
        {
            this.Id = layer.Id;
            this.Name = layer.Name;
        }

        /// <summary>Gets the layer id.</summary>
        public Guid Id { get; }

        /// <summary>Gets the layer name.</summary>
        public string Name { get; }
    }
}

namespace FendaVia.Influx.Configuration
{
    /// <summary>
    /// A text read when it is shown.
    /// </summary>
    public sealed class LocalizableString
    {
        private readonly Func<string> text;

        private LocalizableString(Func<string> text)
        {
            this.text = text;
        }

        /// <summary>Creates the text of a resource.</summary>
        public static LocalizableString FromResource(Func<string> resource) => new(resource);

        /// <inheritdoc />
        public override string ToString() => this.text();
    }
}

namespace FendaVia.Influx.Execution
{
    /// <summary>
    /// The entity store of the running application.
    /// </summary>
    public interface IExecutionEntityStore : IEntityStore
    {
        /// <summary>Gets the single entity of a type.</summary>
        T GetSingleton<T>();
    }

    /// <summary>
    /// What a task gets when it runs.
    /// </summary>
    public interface IInfluxTaskExecutionContext
    {
        /// <summary>Gets the token of the application's stop.</summary>
        CancellationToken CancellationToken { get; }

        /// <summary>Gets the services.</summary>
        IServiceProvider ServiceProvider { get; }

        /// <summary>Gets the time of the run.</summary>
        DateTime CurrentTime { get; }
    }

    /// <summary>
    /// A scheduled task.
    /// </summary>
    public interface ITask
    {
        /// <summary>Runs the task.</summary>
        void Execute(IInfluxTaskExecutionContext context);
    }

    /// <summary>
    /// Runs tasks on their schedule.
    /// </summary>
    public interface ITaskRegistrationService
    {
        /// <summary>Registers a task.</summary>
        void RegisterTask(string name, ITask task, TaskConfiguration configuration);
    }

    /// <summary>
    /// How a task runs.
    /// </summary>
    public sealed class TaskConfiguration
    {
        /// <summary>Initializes a new instance of the <see cref="TaskConfiguration"/> class.</summary>
        public TaskConfiguration(TimeSpan period)
        {
            this.Period = period;
        }

        /// <summary>Gets the time between two runs.</summary>
        public TimeSpan Period { get; }

        /// <summary>Gets or sets a value indicating whether the task runs once at start.</summary>
        public bool RunImmediatelyAfterStartup { get; set; }

        /// <summary>Gets or sets a value indicating whether two runs may overlap.</summary>
        public bool AllowConcurrentExecution { get; set; }

        /// <summary>Gets or sets a value indicating whether missed runs are skipped.</summary>
        public bool SkipNonExecutedPeriodicActions { get; set; }
    }

    /// <summary>
    /// The options of a scheduled task.
    /// </summary>
    public sealed class ScheduledTaskOptions
    {
        /// <summary>Gets or sets a value indicating whether the task runs once at start.</summary>
        public bool RunImmediatelyAfterStartup { get; set; }

        /// <summary>Gets or sets a value indicating whether two runs may overlap.</summary>
        public bool AllowConcurrentExecution { get; set; }
    }

    /// <summary>
    /// A periodic trigger.
    /// </summary>
    public sealed class ScheduledTaskTriggerConfiguration
    {
        /// <summary>Gets or sets the period, such as 00:00:30.</summary>
        public string Period { get; set; }
    }

    /// <summary>
    /// The scheduler of a connector.
    /// </summary>
    public sealed class SchedulerConfiguration
    {
        /// <summary>Gets or sets a value indicating whether the connector is scheduled.</summary>
        public bool Enable { get; set; }

        /// <summary>Gets or sets a value indicating whether the connector runs once at start.</summary>
        public bool RunImmediatelyAfterStartup { get; set; }

        /// <summary>Gets or sets a value indicating whether two runs may overlap.</summary>
        public bool AllowConcurrentExecution { get; set; }

        /// <summary>Gets the triggers.</summary>
        public List<ScheduledTaskTriggerConfiguration> Triggers { get; } = new();

        /// <summary>Builds the task options.</summary>
        public ScheduledTaskOptions BuildOptions() => new()
        {
            RunImmediatelyAfterStartup = this.RunImmediatelyAfterStartup,
            AllowConcurrentExecution = this.AllowConcurrentExecution,
        };
    }

    /// <summary>
    /// Reads scheduler settings.
    /// </summary>
    public static class SchedulerConfigurationExtensions
    {
        /// <summary>Parses a period such as 00:00:30.</summary>
        public static TimeSpan ParseSchedulerConfiguration(this string period) => TimeSpan.Parse(period, CultureInfo.InvariantCulture);
    }
}

namespace FendaVia.Influx.Hierarchies
{
    /// <summary>
    /// The hierarchies of the platform.
    /// </summary>
    public static class StandardHierarchies
    {
        /// <summary>The default hierarchy.</summary>
        public const string Default = "Default";
    }

    /// <summary>
    /// A node of the default hierarchy.
    /// </summary>
    public class HierarchyNode : EntityBase
    {
        /// <summary>Gets or sets the parent id.</summary>
        public Guid? ParentId { get; set; }

        /// <summary>Gets or sets the parent, linked by the host.</summary>
        public HierarchyNode Parent { get; set; }
    }

    /// <summary>
    /// An item of a hierarchy.
    /// </summary>
    public sealed class HierarchyItem
    {
        /// <summary>Initializes a new instance of the <see cref="HierarchyItem"/> class.</summary>
        public HierarchyItem(EntityBase entity)
        {
            this.Entity = entity;
        }

        /// <summary>Gets the entity.</summary>
        public EntityBase Entity { get; }
    }

    /// <summary>
    /// Walks the hierarchies.
    /// </summary>
    public interface IHierarchyService
    {
        /// <summary>Gets the children of a node that the user is granted.</summary>
        IEnumerable<HierarchyItem> GetChildrenUsingAccessRights(string hierarchy, Guid id);

        /// <summary>Gets the descendants of a type of a node, or all entities of that type without node.</summary>
        IEnumerable<T> GetDescendantsUsingDefaultHierarchy<T>(Guid? rootId);
    }
}

namespace FendaVia.Influx.Module
{
    /// <summary>
    /// The base of the modules of Influx; the host calls these steps in order.
    /// </summary>
    public abstract class InfluxModule
    {
        /// <summary>Sets up the configuration application.</summary>
        public virtual void Setup(ConfigurationApplicationModuleSetup setup)
        {
        }

        /// <summary>Sets up the execution application.</summary>
        public virtual void Setup(ExecutionApplicationModuleSetup setup)
        {
        }

        /// <summary>Runs once the configuration application started.</summary>
        public virtual void Started(IConfigurationApplicationModuleStartedContext context)
        {
        }

        /// <summary>Runs when the execution application starts.</summary>
        public virtual void Starting(IExecutionApplicationModuleStartingContext context)
        {
        }

        internal void Initialize(RuntimeInitializationContext context) => this.OnInitialize(context);

        internal void ConfigureMvc(IMvcBuilder builder) => this.OnConfigureMvc(builder);

        internal void ConfigurePipeline(ApplicationPipelineConfigurationContext context) => this.OnConfigurePipeline(context);

        /// <summary>Sets up the request pipeline.</summary>
        protected virtual void OnConfigurePipeline(ApplicationPipelineConfigurationContext context)
        {
        }

        /// <summary>Sets up MVC.</summary>
        protected virtual void OnConfigureMvc(IMvcBuilder builder)
        {
        }

        /// <summary>Initializes the module.</summary>
        protected virtual void OnInitialize(RuntimeInitializationContext context)
        {
        }
    }

    /// <summary>
    /// The core module of Influx, which the host itself plays.
    /// </summary>
    public sealed class InfluxCoreModule : InfluxModule
    {
    }

    /// <summary>
    /// What a module gets to set up the request pipeline.
    /// </summary>
    public sealed class ApplicationPipelineConfigurationContext
    {
        /// <summary>Initializes a new instance of the <see cref="ApplicationPipelineConfigurationContext"/> class.</summary>
        public ApplicationPipelineConfigurationContext(IApplicationBuilder applicationBuilder)
        {
            this.ApplicationBuilder = applicationBuilder;
        }

        /// <summary>Gets the application builder.</summary>
        public IApplicationBuilder ApplicationBuilder { get; }
    }

    /// <summary>
    /// The icons of the entity types.
    /// </summary>
    public interface IEntitiesIconCssClassContainer
    {
        /// <summary>Registers the icon of an entity type.</summary>
        void RegisterIconCssClass(Type type, string cssClass);
    }
}

namespace FendaVia.Influx.Security
{
    /// <summary>
    /// The permissions on hierarchy nodes.
    /// </summary>
    public static class InfluxHierarchicalPermissions
    {
        /// <summary>The permission to see operations.</summary>
        public const string Operation = "Operation";
    }

    /// <summary>
    /// A hierarchy node whose access is checked.
    /// </summary>
    public sealed class SecurableHierarchyNode
    {
        /// <summary>Initializes a new instance of the <see cref="SecurableHierarchyNode"/> class.</summary>
        public SecurableHierarchyNode(Guid id)
        {
            this.Id = id;
        }

        /// <summary>Gets the node id.</summary>
        public Guid Id { get; }
    }

    /// <summary>
    /// Names the permission of a controller (a marker here: the host signs in no one).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class GrantAttribute : Attribute
    {
        /// <summary>Initializes a new instance of the <see cref="GrantAttribute"/> class.</summary>
        public GrantAttribute(string permission)
        {
            this.Permission = permission;
        }

        /// <summary>Gets the permission.</summary>
        public string Permission { get; }
    }
}

namespace FendaVia.Influx.Spatial
{
    /// <summary>
    /// A point of latitude and longitude.
    /// </summary>
    public sealed class Location
    {
        /// <summary>Initializes a new instance of the <see cref="Location"/> class.</summary>
        public Location(double latitude, double longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        /// <summary>Gets the latitude.</summary>
        public double Latitude { get; }

        /// <summary>Gets the longitude.</summary>
        public double Longitude { get; }
    }

    /// <summary>
    /// An area bounded by a polygon.
    /// </summary>
    public interface IGeographicArea
    {
        /// <summary>Gets the polygon.</summary>
        IReadOnlyList<Location> Polygon { get; }
    }

    /// <summary>
    /// Finds whether points lie in a polygon (ray casting).
    /// </summary>
    public sealed class PolygonDetection
    {
        private readonly IReadOnlyList<Location> polygon;

        /// <summary>Initializes a new instance of the <see cref="PolygonDetection"/> class.</summary>
        public PolygonDetection(IReadOnlyList<Location> polygon)
        {
            this.polygon = polygon;
        }

        /// <summary>Finds whether the point lies in the polygon.</summary>
        public bool IsPointInPolygon(Location point)
        {
            bool inside = false;
            for (int i = 0, j = this.polygon.Count - 1; i < this.polygon.Count; j = i++)
            {
                Location a = this.polygon[i];
                Location b = this.polygon[j];
                if ((a.Latitude > point.Latitude) != (b.Latitude > point.Latitude)
                    && point.Longitude < ((b.Longitude - a.Longitude) * (point.Latitude - a.Latitude) / (b.Latitude - a.Latitude)) + a.Longitude)
                {
                    inside = !inside;
                }
            }

            return inside;
        }
    }

    /// <summary>
    /// The host's own geographic area: a hierarchy node bounded by a polygon.
    /// </summary>
    [LocalizableDisplayName(typeof(GeographicArea), nameof(TypeDisplayName))]
    public class GeographicArea : Hierarchies.HierarchyNode, IGeographicArea, ILocalizableEntity
    {
        /// <summary>Gets or sets the polygon.</summary>
        public IReadOnlyList<Location> Polygon { get; set; }

        internal static string TypeDisplayName => "Secteur géographique";
    }
}
