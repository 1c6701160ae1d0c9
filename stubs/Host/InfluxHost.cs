// Stand-in for the Influx host program: it loads one module, runs its lifecycle in the platform's
// order, serves its controllers and plays the platform's contexts. Its configuration is a JSON file
// of its own (see the README).
using System.Runtime.Serialization;
using FendaVia.Em2s;
using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.Metadata;
using FendaVia.Em2s.Runtime;
using FendaVia.Influx.Execution;
using FendaVia.Influx.Hierarchies;
using FendaVia.Influx.Module;
using FendaVia.Influx.Spatial;
using Influx.AspNetCore;
using Lordetro.Em2s.Application.Authorization;
using Lordetro.Em2s.Configuration.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FendaVia.Influx.Hosting
{
    /// <summary>
    /// Hosts one Influx module on the web.
    /// </summary>
    public sealed class InfluxHost : IAsyncDisposable, IConfigurationApplicationModuleStartedContext, IConfigurationApplication,
        IConfigurationRepositoriesFactory, IExecutionApplicationModuleStartingContext, IExecutionContext, IExecutionApplication,
        IModelMetadata, IObjectValidationContext, IConfigurationVersionValidationContext, IInfluxEntitySaveChangesContext,
        IEntitiesIconCssClassContainer
    {
        private readonly InfluxModule module;
        private readonly EntityStore store = new();
        private readonly List<ObjectValidationError> errors = new();
        private readonly Dictionary<Type, string> iconCssClasses = new();
        private HierarchyService hierarchy;

        private InfluxHost(InfluxModule module)
        {
            this.module = module;
        }

        /// <summary>Gets the web application.</summary>
        public WebApplication App { get; private set; }

        /// <summary>Gets the types of the model: those the module registered and the host's own.</summary>
        public IReadOnlyList<TypeMetadata> Types { get; private set; }

        /// <inheritdoc />
        IConfigurationApplication IConfigurationApplicationModuleStartedContext.Application => this;

        /// <inheritdoc />
        IConfigurationRepositoriesFactory IConfigurationApplication.RepositoriesFactory => this;

        /// <inheritdoc />
        IExecutionApplication IExecutionContext.Application => this;

        /// <inheritdoc />
        IExecutionEntityStore IExecutionApplicationModuleStartingContext.EntityStore => this.store;

        /// <inheritdoc />
        IEntityStore IConfigurationVersionValidationContext.EntityStore => this.store;

        /// <inheritdoc />
        IServiceProvider IInfluxEntitySaveChangesContext.ServiceProvider => this.App.Services;

        /// <summary>Starts the module, then serves it until the host stops; 1 when the configuration is invalid.</summary>
        /// <param name="module">The module.</param>
        /// <param name="args">The web host's arguments, then the configuration file.</param>
        public static async Task<int> RunAsync(InfluxModule module, string[] args)
        {
            await using InfluxHost host = await StartAsync(module, args);
            if (host == null)
            {
                return 1;
            }

            await host.App.WaitForShutdownAsync();
            return 0;
        }

        /// <summary>Starts the module; null when the configuration is invalid, after its errors are printed.</summary>
        /// <param name="module">The module.</param>
        /// <param name="args">The web host's arguments, then the configuration file.</param>
        public static async Task<InfluxHost> StartAsync(InfluxModule module, string[] args)
        {
            var host = new InfluxHost(module);
            if (await host.StartAsync(args[..^1], args[^1]))
            {
                return host;
            }

            await host.DisposeAsync();
            return null;
        }

        /// <inheritdoc />
        public IConfigurationRepository CreateConfigurationRepositoryFromCurrentVersion() => this.store;

        /// <inheritdoc />
        public T GetService<T>() => this.store.GetService<T>();

        /// <inheritdoc />
        public T TryGetService<T>() => this.GetService<T>();

        /// <inheritdoc />
        public void AddError(ObjectValidationError error) => this.errors.Add(error);

        /// <inheritdoc />
        public void RegisterIconCssClass(Type type, string cssClass) => this.iconCssClasses[type] = cssClass;

        /// <inheritdoc />
        public async ValueTask DisposeAsync()
        {
            await this.App.StopAsync();
            await this.App.DisposeAsync();
        }

        private async Task<bool> StartAsync(string[] args, string configurationFile)
        {
            var initialization = new RuntimeInitializationContext();
            this.module.Initialize(initialization);
            var configurator = initialization.Features.ConfiguratorOptions;
            this.Types = configurator.Types.Concat([typeof(HierarchyNode), typeof(GeographicArea), typeof(MapLayer)]).Distinct()
                .Select(type => new TypeMetadata(type)).ToList();

            var configurationSetup = new ConfigurationApplicationModuleSetup();
            this.module.Setup(configurationSetup);

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            InfluxEnvironment.ConfigurationRoot = builder.Configuration;
            this.hierarchy = new HierarchyService(this.store);
            builder.Services
                .AddSingleton<IEntityStore>(this.store)
                .AddSingleton<IExecutionEntityStore>(this.store)
                .AddSingleton<IModelMetadata>(this)
                .AddSingleton<IExecutionContext>(this)
                .AddSingleton<IEntitiesIconCssClassContainer>(this)
                .AddSingleton<IHierarchyService>(this.hierarchy)
                .AddSingleton<IAuthorizationChecker>(this.hierarchy)
                .AddSingleton<ITaskRegistrationService, TaskRegistrationService>();
            this.module.Setup(new ExecutionApplicationModuleSetup(builder.Services));
            this.module.ConfigureMvc(builder.Services.AddControllers());
            this.App = builder.Build();
            this.store.Services = this.App.Services;

            this.LoadConfiguration(configurationFile, configurator.Singletons);
            this.module.Started(this);
            this.store.GetEntities<InfluxSettingsEntity>().ForEach(entity => entity.Validate(this));
            configurationSetup.Validators.ForEach(validator => validator.Validate(this));
            if (this.errors.Count > 0)
            {
                this.errors.ForEach(Console.Out.WriteLine);
                return false;
            }

            this.store.GetEntities<InfluxSettingsEntity>().ForEach(entity => entity.Save(this));
            var tree = new ConfigurationTreeService();
            configurator.TreeBuilders.ForEach(type => ((IConfigurationTreeServiceBuilder)Activator.CreateInstance(type)).Configure(tree));
            tree.Print(Console.Out);

            this.module.ConfigurePipeline(new ApplicationPipelineConfigurationContext(this.App));
            this.module.Starting(this);
            this.App.MapControllers();
            await this.App.StartAsync();
            return true;
        }

        private void LoadConfiguration(string path, IEnumerable<Type> singletons)
        {
            var file = JObject.Parse(File.ReadAllText(path));
            var serializer = JsonSerializer.Create(new JsonSerializerSettings
            {
                Converters = { new ConfigurationConverter(this.store, this.Types) },
#pragma warning disable SYSLIB0050 // Newtonsoft hands its context to the providers, which read their files beside this one.
                Context = new StreamingContext(StreamingContextStates.File, Path.GetDirectoryName(Path.GetFullPath(path))),
#pragma warning restore SYSLIB0050
            });
            foreach (JProperty entities in ((JObject)file["Entities"]).Properties())
            {
                Type type = this.Types.Single(metadata => metadata.Name == entities.Name).ClrType;
                entities.Value.ForEach(entity => this.store.Add((EntityBase)entity.ToObject(type, serializer)));
            }

            singletons.Where(type => !this.store.GetEntities<EntityBase>(this).Any(entity => entity.GetType() == type))
                .ForEach(type => this.store.Add((EntityBase)Activator.CreateInstance(type)));
            this.store.SaveChanges();
            this.hierarchy.Link(file["Granted"]?.ToObject<Guid[]>() ?? []);
        }
    }
}
