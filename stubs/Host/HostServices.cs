// Stand-ins for the services of the Influx host: the entity store and configuration repository (in
// memory), the default hierarchy with its access rights, the task scheduler, the configurator tree
// and the reading of the host's configuration file.
using System.Drawing;
using FendaVia.Em2s;
using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.Metadata;
using FendaVia.Influx.Execution;
using FendaVia.Influx.Hierarchies;
using FendaVia.Influx.Security;
using Lordetro.Em2s.Application.Authorization;
using Lordetro.Em2s.Configuration.Services;
using Lordetro.Em2s.Configuration.Services.ConfigurationTree;
using Lordetro.Em2s.NetworkInterventions;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FendaVia.Influx.Hosting
{
    /// <summary>
    /// Keeps the entities of the configuration in memory; added entities show once saved.
    /// </summary>
    internal sealed class EntityStore : IExecutionEntityStore, IConfigurationRepository
    {
        private readonly List<EntityBase> entities = new();
        private readonly List<EntityBase> added = new();

        public IServiceProvider Services { get; set; }

        public T GetService<T>() => this.Services.GetService<T>();

        public EntityBase GetEntity(Guid id) => this.entities.FirstOrDefault(entity => entity.Id == id);

        public T GetEntity<T>(Guid id)
            where T : class => this.GetEntity(id) as T;

        public IEnumerable<T> GetEntities<T>() => this.GetAll<T>();

        public IReadOnlyList<T> GetAll<T>() => this.entities.OfType<T>().ToList();

        public T GetSingleton<T>() => this.entities.OfType<T>().Single();

        public IEnumerable<T> GetEntities<T>(IModelMetadata modelMetadata) => this.entities.Concat(this.added).OfType<T>().ToList();

        public void Add(EntityBase entity) => this.added.Add(entity);

        public void SaveChanges()
        {
            this.entities.AddRange(this.added);
            this.added.Clear();
        }

        public void Dispose() => this.added.Clear();
    }

    /// <summary>
    /// The default hierarchy of the configuration's nodes; a node is granted when it or an ancestor is.
    /// </summary>
    internal sealed class HierarchyService : IHierarchyService, IAuthorizationChecker
    {
        private readonly EntityStore store;
        private Guid[] granted = [];

        public HierarchyService(EntityStore store)
        {
            this.store = store;
        }

        public void Link(Guid[] granted)
        {
            this.granted = granted;
            foreach (HierarchyNode node in this.store.GetEntities<HierarchyNode>())
            {
                node.Parent = node.ParentId is Guid parentId ? this.store.GetEntity<HierarchyNode>(parentId) : null;
            }
        }

        public IEnumerable<HierarchyItem> GetChildrenUsingAccessRights(string hierarchy, Guid id) => this.store.GetEntities<HierarchyNode>()
            .Where(node => node.ParentId == id && this.IsGranted(node))
            .Select(node => new HierarchyItem(node));

        public IEnumerable<T> GetDescendantsUsingDefaultHierarchy<T>(Guid? rootId) => this.store.GetEntities<HierarchyNode>()
            .Where(node => rootId == null || Lineage(node.Parent).Any(ancestor => ancestor.Id == rootId))
            .OfType<T>();

        public Task<bool> IsGrantedAsync(string permission, SecurableHierarchyNode node) =>
            Task.FromResult(this.IsGranted(this.store.GetEntity<HierarchyNode>(node.Id)));

        private static IEnumerable<HierarchyNode> Lineage(HierarchyNode node)
        {
            for (; node != null; node = node.Parent)
            {
                yield return node;
            }
        }

        private bool IsGranted(HierarchyNode node) => Lineage(node).Any(ancestor => this.granted.Contains(ancestor.Id));
    }

    /// <summary>
    /// Runs each task at once when asked, then every period, one run at a time unless concurrency is allowed.
    /// </summary>
    internal sealed class TaskRegistrationService : ITaskRegistrationService
    {
        private readonly IServiceProvider services;
        private readonly IHostApplicationLifetime lifetime;

        public TaskRegistrationService(IServiceProvider services, IHostApplicationLifetime lifetime)
        {
            this.services = services;
            this.lifetime = lifetime;
        }

        public void RegisterTask(string name, ITask task, TaskConfiguration configuration)
        {
            int running = 0;
            var timer = new Timer(
                _ =>
                {
                    if (Interlocked.Increment(ref running) > 1 && !configuration.AllowConcurrentExecution)
                    {
                        Interlocked.Decrement(ref running);
                        return;
                    }

                    try
                    {
                        task.Execute(new TaskExecutionContext(this.lifetime.ApplicationStopping, this.services));
                    }
                    catch (Exception exception)
                    {
                        Console.Out.WriteLine($"Task {name} failed: {exception.Message}");
                    }
                    finally
                    {
                        Interlocked.Decrement(ref running);
                    }
                },
                null,
                configuration.RunImmediatelyAfterStartup ? TimeSpan.Zero : configuration.Period,
                configuration.Period);
            this.lifetime.ApplicationStopping.Register(timer.Dispose);
        }

        private sealed record TaskExecutionContext(CancellationToken CancellationToken, IServiceProvider ServiceProvider) : IInfluxTaskExecutionContext
        {
            public DateTime CurrentTime { get; } = DateTime.Now;
        }
    }

    /// <summary>
    /// The configurator tree, printed indented under the system node.
    /// </summary>
    internal sealed class ConfigurationTreeService : IConfigurationTreeService
    {
        private readonly NodeContainerNode system = new() { Name = "System", DisplayName = Configuration.LocalizableString.FromResource(() => "Système") };
        private readonly List<(ConfigurationTreeNode Node, Guid ParentId)> nodes = new();

        public NodeContainerNode GetSystemNode() => this.system;

        public void AddNode(ConfigurationTreeNode node, Guid parentId) => this.nodes.Add((node, parentId));

        public void Print(TextWriter writer, ConfigurationTreeNode node = null, int depth = 0)
        {
            node ??= this.system;
            writer.WriteLine(new string(' ', 2 * depth) + "- " + node.DisplayName);
            this.nodes.Where(child => child.ParentId == node.Id).ForEach(child => this.Print(writer, child.Node, depth + 1));
        }
    }

    /// <summary>
    /// Reads what the host's configuration file writes in its own way: entity collections as arrays of
    /// ids, colours as #RRGGBB or names, parent resolvers as the name of a registered type.
    /// </summary>
    internal sealed class ConfigurationConverter : JsonConverter
    {
        private readonly IEntityStore store;
        private readonly IReadOnlyList<TypeMetadata> types;

        public ConfigurationConverter(IEntityStore store, IReadOnlyList<TypeMetadata> types)
        {
            this.store = store;
            this.types = types;
        }

        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(ColorValue)
            || objectType == typeof(NetworkInterventionsParentEntityResolverBase)
            || (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(EntityCollection<>));

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (objectType == typeof(ColorValue))
            {
                return new ColorValue { Color = ColorTranslator.FromHtml((string)token) };
            }

            if (objectType == typeof(NetworkInterventionsParentEntityResolverBase))
            {
                return Activator.CreateInstance(this.types.Single(type => type.Name == (string)token).ClrType);
            }

            return Activator.CreateInstance(objectType, this.store, token.ToObject<Guid[]>());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}
