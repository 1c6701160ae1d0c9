/*
 * Fills in the navigation properties of interventions from the entity store. SetType resolves each
 * intervention's TypeId to its entity type, and SetParent resolves ParentId to the parent entity.
 * Both change the passed objects in place and return nothing.
 */
using FendaVia.Em2s;
using FendaVia.Em2s.Execution;
using Lordetro.Em2s.NetworkInterventions;
using Lordetro.Em2s.NetworkInterventions.Entities;

namespace FendaVia.Influx.Operation
{
  /// <summary>
  /// Represents <see cref="INetworkInterventionBaseManager"/> implementation.
  /// </summary>
  public class NetworkInterventionBaseManager : INetworkInterventionBaseManager
  {
    private readonly IEntityStore entityStore;

    public NetworkInterventionBaseManager(IEntityStore entityStore)
    {
      this.entityStore = entityStore;
    }

    #region Implementation of INetworkInterventionBaseManager

    /// <inheritdoc />
    public void SetType(params NetworkInterventionBase[] operations)
    {
      operations.ForEach(operation => operation.Type = this.entityStore.GetEntity<NetworkInterventionsEntityTypeBase>(operation.TypeId));
    }

    /// <inheritdoc />
    public void SetParent(params NetworkInterventionBase[] operations)
    {
      // Interventions without a ParentId are skipped, so their Parent keeps whatever value it
      // already had rather than being cleared.
      operations.Where(operation => operation.ParentId.HasValue)
                .ForEach(operation => operation.Parent = this.entityStore.GetEntity<EntityBase>(operation.ParentId.Value));
    }

    #endregion
  }
}
