// Stand-in for the Lordetro Em2s application building blocks that the Operation module calls:
// authorization, module dependencies, configurator options and the configurator tree.
using System.Reflection;
using FendaVia.Em2s;
using FendaVia.Influx.Configuration;
using FendaVia.Influx.Security;
using Lordetro.Em2s.Configuration.Services;
using Lordetro.Em2s.Configuration.Services.ConfigurationTree;

namespace Lordetro.Em2s.Application.Authorization
{
    /// <summary>
    /// Checks the permissions of the user.
    /// </summary>
    public interface IAuthorizationChecker
    {
        /// <summary>Finds whether the user holds a permission on a node.</summary>
        Task<bool> IsGrantedAsync(string permission, SecurableHierarchyNode node);
    }
}

namespace Lordetro.Em2s.Application.BuildingBlocks.Modularity
{
    /// <summary>
    /// Names a module that a module depends on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        /// <summary>Initializes a new instance of the <see cref="ModuleDependencyAttribute"/> class.</summary>
        public ModuleDependencyAttribute(Type moduleType)
        {
            this.ModuleType = moduleType;
        }

        /// <summary>Gets the module type.</summary>
        public Type ModuleType { get; }
    }
}

namespace Lordetro.Em2s.Application.Configurator
{
    /// <summary>
    /// What a module registers in the configurator.
    /// </summary>
    public sealed class ConfiguratorOptions
    {
        internal List<Type> Types { get; } = new();

        internal List<Type> Singletons { get; } = new();

        internal List<Type> TreeBuilders { get; } = new();

        /// <summary>Registers the entity types of an assembly.</summary>
        public ConfiguratorOptions RegisterObjectEntitiesFromAssembly(Assembly assembly)
        {
            this.Types.AddRange(assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(EntityBase)) && !type.IsAbstract));
            return this;
        }

        /// <summary>Registers an entity type of which the configuration holds one.</summary>
        public ConfiguratorOptions RegisterSingletonEntity<T>()
            where T : EntityBase, new()
        {
            this.Singletons.Add(typeof(T));
            return this.RegisterObject<T>();
        }

        /// <summary>Registers a type.</summary>
        public ConfiguratorOptions RegisterObject<T>()
        {
            this.Types.Add(typeof(T));
            return this;
        }

        /// <summary>Registers a builder of the configurator tree.</summary>
        public ConfiguratorOptions RegisterConfiguratorTreeBuilder<T>()
            where T : IConfigurationTreeServiceBuilder, new()
        {
            this.TreeBuilders.Add(typeof(T));
            return this;
        }
    }
}

namespace Lordetro.Em2s.Configuration.Services
{
    /// <summary>
    /// The configurator tree.
    /// </summary>
    public interface IConfigurationTreeService
    {
        /// <summary>Gets the system node.</summary>
        NodeContainerNode GetSystemNode();

        /// <summary>Adds a node under a parent.</summary>
        void AddNode(ConfigurationTreeNode node, Guid parentId);
    }

    /// <summary>
    /// Adds a module's nodes to the configurator tree.
    /// </summary>
    public interface IConfigurationTreeServiceBuilder
    {
        /// <summary>Adds the nodes.</summary>
        void Configure(IConfigurationTreeService treeService);
    }
}

namespace Lordetro.Em2s.Configuration.Services.ConfigurationTree
{
    /// <summary>
    /// A node of the configurator tree.
    /// </summary>
    public abstract class ConfigurationTreeNode
    {
        /// <summary>Gets the node id.</summary>
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the display name.</summary>
        public LocalizableString DisplayName { get; set; }
    }

    /// <summary>
    /// A node that holds other nodes.
    /// </summary>
    public sealed class NodeContainerNode : ConfigurationTreeNode
    {
    }

    /// <summary>
    /// A node that holds the entities of a type.
    /// </summary>
    public sealed class EntityContainerNode : ConfigurationTreeNode
    {
        /// <summary>Gets the entity type.</summary>
        public Type EntityType { get; private init; }

        /// <summary>Starts a node of the entities of a type.</summary>
        public static EntityContainerNode Create<T>() => new() { EntityType = typeof(T) };

        /// <summary>Sets the display name.</summary>
        public EntityContainerNode WithDisplayName(LocalizableString displayName)
        {
            this.DisplayName = displayName;
            return this;
        }

        /// <summary>Sets the name.</summary>
        public EntityContainerNode WithName(string name)
        {
            this.Name = name;
            return this;
        }

        /// <summary>Ends the node.</summary>
        public EntityContainerNode Build() => this;
    }
}
