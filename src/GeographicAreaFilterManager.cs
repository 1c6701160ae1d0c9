/*
 * Narrows a set of network interventions to those whose location lies inside a geographic area.
 * The entity id is looked up in the entity store: if it is itself an area, that one polygon is
 * used, otherwise its children in the default hierarchy, read with access rights, supply the
 * areas. Each intervention is tested against the areas in turn and kept at the first polygon that
 * contains its location.
 */
using FendaVia.Em2s.Execution;
using FendaVia.Influx.Hierarchies;
using FendaVia.Influx.Spatial;
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
  /// <summary>
  /// Represents geographic area filter manager.
  /// </summary>
  public class GeographicAreaFilterManager : IGeographicAreaFilterManager
  {
    #region Fields

    private readonly IEntityStore entityStore;
    private readonly IHierarchyService hierarchyService;

    #endregion

    #region Constructors

    public GeographicAreaFilterManager(IEntityStore entityStore, IHierarchyService hierarchyService)
    {
      this.entityStore = entityStore;
      this.hierarchyService = hierarchyService;
    }

    #endregion

    #region Implementation of IGeographicAreaFilterManager

    /// <inheritdoc />
    public ICollection<T> ApplyFilter<T>(Guid entityId, IReadOnlyCollection<T> entities)
      where T : NetworkInterventionBase
    {
      List<T> filteredEntities = new List<T>();
      List<IGeographicArea> areas = new List<IGeographicArea>();

      IGeographicArea geographicArea = this.entityStore.GetEntity(entityId) as IGeographicArea;

      if (geographicArea is not null)
      {
        areas.Add(geographicArea);
      }
      else
      {
        // An id that is not an area is treated as a parent node, and children that are not areas
        // are dropped by OfType, so with no area children the result is empty.
        IEnumerable<IGeographicArea> childrenAreas = this.hierarchyService.GetChildrenUsingAccessRights(StandardHierarchies.Default, entityId).Select(e => e.Entity).OfType<IGeographicArea>();
        areas.AddRange(childrenAreas);
      }

      foreach (T operation in entities)
      {
        foreach (IGeographicArea area in areas)
        {
          PolygonDetection polygonDetection = new PolygonDetection(area.Polygon);

          if (polygonDetection.IsPointInPolygon(operation.Location))
          {
            filteredEntities.Add(operation);
            // The break stops the search at the first matching area, so an intervention inside
            // overlapping areas is added only once.
            break;
          }
        }
      }

      return filteredEntities;
    }

    #endregion
  }
}
