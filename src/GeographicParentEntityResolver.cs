/*
 * Resolves an intervention's parent as the first geographic area below rootId in the default
 * hierarchy whose polygon contains the intervention's latitude and longitude.
 */
using FendaVia.Em2s;
using FendaVia.Em2s.Execution;
using FendaVia.Influx.Hierarchies;
using FendaVia.Influx.Spatial;
using Lordetro.Em2s.NetworkInterventions;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation
{
  [DataContract(Name = nameof(GeographicParentEntityResolver), Namespace = Consts.DataContractNamespace)]
  [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.GeographicParentEntityResolver))]
  public class GeographicParentEntityResolver : NetworkInterventionsParentEntityResolverBase
  {
    #region Implementation of NetworkInterventionsParentEntityResolverBase

    /// <inheritdoc/>
    public override EntityBase Resolve(IExecutionApplication application, NetworkInterventionBase operation, Guid? rootId)
    {
      // The descendants are checked in enumeration order, so when areas overlap the earliest one
      // that contains the point wins.
      foreach (IGeographicArea area in application.TryGetService<IHierarchyService>().GetDescendantsUsingDefaultHierarchy<IGeographicArea>(rootId))
      {
        PolygonDetection polygonDetection = new PolygonDetection(area.Polygon);

        if (polygonDetection.IsPointInPolygon(new Location(operation.Latitude, operation.Longitude)))
        {
          return area as EntityBase;
        }
      }

      // Null is returned when there are no descendant areas or none of them contains the point.
      return null;
    }

    #endregion
  }
}
