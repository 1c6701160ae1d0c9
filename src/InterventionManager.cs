/*
 * Finds interventions for an operation query and computes client indicators from them. Find turns
 * the query's date range and type ids into criteria, waits synchronously on the network
 * interventions manager and, when the query names an entity, passes the result through the
 * geographic area filter. ComputeIndicators feeds Find's result to the compute operation manager.
 * The network interventions manager is taken from the entity store as a service at construction,
 * and the store itself is not kept.
 */
using FendaVia.Em2s;
using FendaVia.Em2s.Execution;
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
  /// <summary>
  /// Represents the intervention manager.
  /// </summary>
  public class InterventionManager : IInterventionManager
  {
    #region Fields

    private readonly INetworkInterventionsManager networkInterventionsManager;
    private readonly IComputeOperationManager computeOperationManager;
    private readonly IGeographicAreaFilterManager geographicAreaFilterManager;

    #endregion

    #region Constructors

    public InterventionManager(IEntityStore entityStore, IComputeOperationManager computeOperationManager, IGeographicAreaFilterManager geographicAreaFilterManager)
    {
      ValidationHelper.IsNotNull(entityStore);
      ValidationHelper.IsNotNull(computeOperationManager);
      ValidationHelper.IsNotNull(geographicAreaFilterManager);

      this.networkInterventionsManager = entityStore.GetService<INetworkInterventionsManager>();
      this.computeOperationManager = computeOperationManager;
      this.geographicAreaFilterManager = geographicAreaFilterManager;
    }

    #endregion

    #region IInterventionManager implementation

    /// <inheritdoc />
    public ICollection<ClientOperationIndicator> ComputeIndicators(OperationQuery query)
    {
      ICollection<Intervention> interventions = Find(query);
      return this.computeOperationManager.Compute(interventions.ToCollection<NetworkInterventionBase>(), query);
    }

    /// <inheritdoc />
    public ICollection<Intervention> Find(OperationQuery query)
    {
      InterventionCriteria criteria = BuildInterventionCriteria(query);
      List<Intervention> interventions = this.networkInterventionsManager.FindInterventionsAsync(criteria).GetAwaiter().GetResult().ToList();

      // Without an EntityId, every intervention matching the criteria is returned unfiltered by
      // area.
      if (query.EntityId.HasValue)
      {
        return this.geographicAreaFilterManager.ApplyFilter(query.EntityId.Value, interventions.ToReadOnlyCollection());
      }

      return interventions.ToCollection();
    }

    /// <inheritdoc />
    public ICollection<Intervention> Find(Guid[] ids)
    {
      // Lookup by id alone, with no date, type or area filtering applied.
      return this.networkInterventionsManager.FindInterventionsByIdsAsync(ids).GetAwaiter().GetResult().ToCollection();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Builds the entity criteria.
    /// </summary>
    private InterventionCriteria BuildInterventionCriteria(OperationQuery query)
    {
      var interventionCriteria = new InterventionCriteria(query.Start, query.End);

      // Null type ids are skipped. When Types is empty or holds only nulls, no type is added and
      // the criteria carry only the start and end of the query.
      foreach (Guid type in query.Types.SelectNonNull())
      {
        interventionCriteria.Types.Add(type);
      }

      return interventionCriteria;
    }

    #endregion
  }
}
