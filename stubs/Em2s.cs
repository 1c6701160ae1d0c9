// Stand-in for the FendaVia Em2s platform core that the Operation module calls: entities, helpers,
// validation, configuration and execution contracts. Written from the module's calls only.
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.Metadata;
using FendaVia.Influx;
using FendaVia.Influx.Execution;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace FendaVia.Em2s
{
    /// <summary>
    /// The base of every entity of the platform.
    /// </summary>
    public class EntityBase
    {
        /// <summary>Gets or sets the entity id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the entity name.</summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Marks an entity type whose display name is localized.
    /// </summary>
    public interface ILocalizableEntity
    {
    }

    /// <summary>
    /// A display name read from a static property of a resource type.
    /// </summary>
    public sealed class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly Type resourceType;
        private readonly string resourceName;

        /// <summary>Initializes a new instance of the <see cref="LocalizableDisplayNameAttribute"/> class.</summary>
        public LocalizableDisplayNameAttribute(Type resourceType, string resourceName)
        {
            this.resourceType = resourceType;
            this.resourceName = resourceName;
        }

        /// <summary>Gets the text of the resource.</summary>
        public override string DisplayName => (string)this.resourceType
            .GetProperty(this.resourceName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .GetValue(null);
    }

    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>Throws when the value is null.</summary>
        public static void IsNotNull<T>(this T value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>Throws when an item is null.</summary>
        public static void AllItemsAreNotNull<T>(this IEnumerable<T> items)
        {
            if (items.Any(item => item == null))
            {
                throw new ArgumentException("An item is null.", nameof(items));
            }
        }
    }

    /// <summary>
    /// String formatting.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>Formats with the current culture.</summary>
        public static string FormatCurrentCulture(this string format, params object[] args) => string.Format(CultureInfo.CurrentCulture, format, args);

        /// <summary>Formats with the invariant culture.</summary>
        public static string FormatInvariantCulture(this string format, params object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);
    }

    /// <summary>
    /// Runs asynchronous code from synchronous code.
    /// </summary>
    public static class AsyncHelper
    {
        /// <summary>Runs the task and waits for its end.</summary>
        public static void RunSynchronously(Func<Task> task) => Task.Run(task).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Creates the trace sources of the platform, written to the console.
    /// </summary>
    public static class TraceSourceExtensions
    {
        /// <summary>Creates the trace source of a type.</summary>
        public static TraceSource Create<T>()
        {
            var source = new TraceSource(typeof(T).Name, SourceLevels.All);
            source.Listeners.Add(new ConsoleListener());
            return source;
        }

        /// <summary>Traces a warning.</summary>
        public static void TraceWarning(this TraceSource source, string message) => source.TraceEvent(TraceEventType.Warning, 0, message);

        /// <summary>Traces an error.</summary>
        public static void TraceError(this TraceSource source, string message) => source.TraceEvent(TraceEventType.Error, 0, message);

        private sealed class ConsoleListener : TraceListener
        {
            public override void Write(string message) => Console.Out.Write(message);

            public override void WriteLine(string message) => Console.Out.WriteLine(message);
        }
    }

    /// <summary>
    /// Collection, date, entity and service helpers.
    /// </summary>
    public static class PlatformExtensions
    {
        /// <summary>Removes the milliseconds of a date.</summary>
        public static DateTime TruncateMillisecond(this DateTime date) => new DateTime(date.Ticks - (date.Ticks % TimeSpan.TicksPerSecond), date.Kind);

        /// <summary>Runs an action on each item.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>Copies the items into a collection.</summary>
        public static ICollection<T> ToCollection<T>(this IEnumerable<T> source) => source.ToList();

        /// <summary>Copies the items into a read-only collection.</summary>
        public static IReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> source) => source.ToList().AsReadOnly();

        /// <summary>Gets a service of the provider.</summary>
        public static T GetService<T>(this IServiceProvider provider) => (T)provider.GetService(typeof(T));
    }

    /// <summary>
    /// The kinds of validation errors.
    /// </summary>
    public enum ObjectValidationErrorType
    {
        /// <summary>A general error.</summary>
        GeneralError,
    }

    /// <summary>
    /// A validation error of an object.
    /// </summary>
    public class ObjectValidationError
    {
        /// <summary>Initializes a new instance of the <see cref="ObjectValidationError"/> class.</summary>
        public ObjectValidationError(ObjectValidationErrorType type, string message)
        {
            this.Type = type;
            this.Message = message;
        }

        /// <summary>Gets the error type.</summary>
        public ObjectValidationErrorType Type { get; }

        /// <summary>Gets the message.</summary>
        public string Message { get; }

        /// <inheritdoc />
        public override string ToString() => this.Type + ": " + this.Message;
    }

    /// <summary>
    /// A validation error of a property.
    /// </summary>
    public class PropertyObjectValidationError : ObjectValidationError
    {
        /// <summary>Initializes a new instance of the <see cref="PropertyObjectValidationError"/> class.</summary>
        public PropertyObjectValidationError(ObjectValidationErrorType type, string message, string propertyName)
            : base(type, message)
        {
            this.PropertyName = propertyName;
        }

        /// <summary>Gets the property name.</summary>
        public string PropertyName { get; }

        /// <inheritdoc />
        public override string ToString() => base.ToString() + " (" + this.PropertyName + ")";
    }

    /// <summary>
    /// Collects the validation errors of an object.
    /// </summary>
    public interface IObjectValidationContext
    {
        /// <summary>Adds an error.</summary>
        void AddError(ObjectValidationError error);
    }
}

namespace FendaVia.Em2s.Configuration
{
    /// <summary>
    /// Marks a member that the configuration persists.
    /// </summary>
    public sealed class ConfigurationPersistableAttribute : Attribute
    {
    }

    /// <summary>
    /// A reference to an entity.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    public sealed class EntityReference<T>
        where T : EntityBase
    {
        /// <summary>Initializes a new instance of the <see cref="EntityReference{T}"/> class.</summary>
        public EntityReference(T entity)
        {
            this.Id = entity.Id;
            this.Name = entity.Name;
        }

        /// <summary>Gets the entity id.</summary>
        public Guid Id { get; }

        /// <summary>Gets the entity name.</summary>
        public string Name { get; }
    }

    /// <summary>
    /// The entities that an object refers to by id, found in the entity store.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    public sealed class EntityCollection<T> : IEnumerable<EntityReference<T>>
        where T : EntityBase
    {
        private readonly IEntityStore store;
        private readonly Guid[] ids;

        /// <summary>Initializes a new instance of the <see cref="EntityCollection{T}"/> class, empty.</summary>
        public EntityCollection()
            : this(null, [])
        {
        }

        /// <summary>Initializes a new instance of the <see cref="EntityCollection{T}"/> class.</summary>
        public EntityCollection(IEntityStore store, Guid[] ids)
        {
            this.store = store;
            this.ids = ids;
        }

        /// <summary>Gets the entities that are found.</summary>
        public ICollection<T> Collection => this.ids.Select(id => this.store.GetEntity<T>(id)).SelectNonNull().ToList();

        /// <inheritdoc />
        public IEnumerator<EntityReference<T>> GetEnumerator() => this.Collection.Select(entity => new EntityReference<T>(entity)).GetEnumerator();

        /// <inheritdoc />
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    /// <summary>
    /// A colour value of the configuration.
    /// </summary>
    public sealed class ColorValue
    {
        /// <summary>Gets or sets the colour.</summary>
        public Color Color { get; set; }
    }

    /// <summary>
    /// A unit of work on the configuration.
    /// </summary>
    public interface IConfigurationRepository : IDisposable
    {
        /// <summary>Gets the entities of a type, added ones included.</summary>
        IEnumerable<T> GetEntities<T>(IModelMetadata modelMetadata);

        /// <summary>Adds an entity.</summary>
        void Add(EntityBase entity);

        /// <summary>Saves the added entities.</summary>
        void SaveChanges();
    }

    /// <summary>
    /// Creates configuration repositories.
    /// </summary>
    public interface IConfigurationRepositoriesFactory
    {
        /// <summary>Creates a repository on the current configuration version.</summary>
        IConfigurationRepository CreateConfigurationRepositoryFromCurrentVersion();
    }

    /// <summary>
    /// The configuration application.
    /// </summary>
    public interface IConfigurationApplication
    {
        /// <summary>Gets the repositories factory.</summary>
        IConfigurationRepositoriesFactory RepositoriesFactory { get; }
    }

    /// <summary>
    /// What a module gets once the configuration application started.
    /// </summary>
    public interface IConfigurationApplicationModuleStartedContext
    {
        /// <summary>Gets the configuration application.</summary>
        IConfigurationApplication Application { get; }

        /// <summary>Gets a service.</summary>
        T GetService<T>();
    }

    /// <summary>
    /// Validates a configuration version as a whole.
    /// </summary>
    public interface IConfigurationVersionValidator
    {
        /// <summary>Validates the version.</summary>
        void Validate(IConfigurationVersionValidationContext context);
    }

    /// <summary>
    /// What a configuration version validator gets.
    /// </summary>
    public interface IConfigurationVersionValidationContext
    {
        /// <summary>Gets the entities of the version.</summary>
        IEntityStore EntityStore { get; }

        /// <summary>Adds an error.</summary>
        void AddError(ObjectValidationError error);
    }

    /// <summary>
    /// What a module sets up in the configuration application.
    /// </summary>
    public sealed class ConfigurationApplicationModuleSetup
    {
        internal List<IConfigurationVersionValidator> Validators { get; } = new();

        /// <summary>Registers a configuration version validator.</summary>
        public ConfigurationApplicationModuleSetup RegisterConfigurationVersionValidator<T>()
            where T : IConfigurationVersionValidator, new()
        {
            this.Validators.Add(new T());
            return this;
        }
    }
}

namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// The entities and services of the running application.
    /// </summary>
    public interface IEntityStore
    {
        /// <summary>Gets a service.</summary>
        T GetService<T>();

        /// <summary>Gets an entity, or null.</summary>
        EntityBase GetEntity(Guid id);

        /// <summary>Gets an entity of a type, or null.</summary>
        T GetEntity<T>(Guid id)
            where T : class;

        /// <summary>Gets the entities of a type.</summary>
        IEnumerable<T> GetEntities<T>();

        /// <summary>Gets the entities of a type as a list.</summary>
        IReadOnlyList<T> GetAll<T>();
    }

    /// <summary>
    /// The running application, as entities see it.
    /// </summary>
    public interface IExecutionApplication
    {
        /// <summary>Gets a service, or null.</summary>
        T TryGetService<T>();
    }

    /// <summary>
    /// The context of an execution.
    /// </summary>
    public interface IExecutionContext
    {
        /// <summary>Gets the application.</summary>
        IExecutionApplication Application { get; }
    }

    /// <summary>
    /// What a module gets when the execution application starts.
    /// </summary>
    public interface IExecutionApplicationModuleStartingContext
    {
        /// <summary>Gets the entity store.</summary>
        IExecutionEntityStore EntityStore { get; }

        /// <summary>Gets a service.</summary>
        T GetService<T>();
    }

    /// <summary>
    /// What a module sets up in the execution application: services of the web application.
    /// </summary>
    public sealed class ExecutionApplicationModuleSetup
    {
        /// <summary>Initializes a new instance of the <see cref="ExecutionApplicationModuleSetup"/> class.</summary>
        public ExecutionApplicationModuleSetup(IServiceCollection services)
        {
            this.Services = services;
        }

        /// <summary>Gets the services.</summary>
        public IServiceCollection Services { get; }

        /// <summary>Registers a service that the entity store serves.</summary>
        public ExecutionApplicationModuleSetup RegisterEntityStoreService<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService
        {
            this.Services.AddSingleton<TService, TImplementation>();
            return this;
        }
    }
}

namespace FendaVia.Em2s.Metadata
{
    /// <summary>
    /// A type of the model.
    /// </summary>
    public sealed class TypeMetadata
    {
        /// <summary>Initializes a new instance of the <see cref="TypeMetadata"/> class.</summary>
        public TypeMetadata(Type clrType)
        {
            this.ClrType = clrType;
        }

        /// <summary>Gets the type name.</summary>
        public string Name => this.ClrType.Name;

        /// <summary>Gets the CLR type.</summary>
        public Type ClrType { get; }
    }

    /// <summary>
    /// The types of the model.
    /// </summary>
    public interface IModelMetadata
    {
        /// <summary>Gets the types.</summary>
        IReadOnlyList<TypeMetadata> Types { get; }
    }
}

namespace FendaVia.Em2s.Runtime
{
    using Lordetro.Em2s.Application.Configurator;

    /// <summary>
    /// The features that modules set up at initialization.
    /// </summary>
    public sealed class RuntimeFeatures
    {
        /// <summary>Gets the configurator options.</summary>
        public ConfiguratorOptions ConfiguratorOptions { get; } = new();

        /// <summary>Sets up the configurator.</summary>
        public RuntimeFeatures Configurator(Action<ConfiguratorOptions> configure)
        {
            configure(this.ConfiguratorOptions);
            return this;
        }
    }

    /// <summary>
    /// What a module gets at initialization.
    /// </summary>
    public sealed class RuntimeInitializationContext
    {
        /// <summary>Gets the features.</summary>
        public RuntimeFeatures Features { get; } = new();
    }
}

namespace FendaVia.Em2s.Data.Sql
{
    /// <summary>
    /// Reads SQL settings.
    /// </summary>
    public static class SqlConfiguration
    {
        /// <summary>Gets a connection string of the configuration.</summary>
        public static string GetConnectionString(string name, IConfiguration configuration) => configuration.GetConnectionString(name);
    }
}

namespace FendaVia.Em2s.Data.Text
{
    /// <summary>
    /// A text file field found by its index (registered in the configurator only).
    /// </summary>
    public sealed class TextFileFieldIndex
    {
    }

    /// <summary>
    /// A text file field found by its name (registered in the configurator only).
    /// </summary>
    public sealed class TextFileFieldName
    {
    }
}
