/*
 * Registers two container nodes in the configuration tree, one for intervention entity types and
 * one for complaint entity types, both under the system node. Each node gets a localizable display
 * name and a plain name taken from the operation resources.
 */
using FendaVia.Em2s;
using FendaVia.Influx.Configuration;
using Lordetro.Em2s.Configuration.Services;
using Lordetro.Em2s.Configuration.Services.ConfigurationTree;
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
  /// <summary>
  /// Represents the operation configuration tree service builder.
  /// </summary>
  public class OperationConfigurationTreeServiceBuilder : IConfigurationTreeServiceBuilder
  {
    #region IConfigurationTreeServiceBuilder implementation

    /// <inheritdoc />
    public void Configure(IConfigurationTreeService treeService)
    {
      ValidationHelper.IsNotNull(treeService);

      // Both nodes are attached by the system node's id, so the node is fetched once before either
      // is added.
      NodeContainerNode systemNode = treeService.GetSystemNode();

      // The display name is given as a resource accessor that is read later, while WithName
      // receives the resource string resolved now, in the culture that is current while Configure
      // runs.
      var interventionEntityTypeNode = EntityContainerNode.Create<InterventionEntityType>()
                                                          .WithDisplayName(LocalizableString.FromResource(() => OperationResources.LabelInterventionEntityType))
                                                          .WithName(OperationResources.LabelInterventionEntityType)
                                                          .Build();
      treeService.AddNode(interventionEntityTypeNode, systemNode.Id);

      var complaintEntityTypeNode = EntityContainerNode.Create<ComplaintEntityType>()
                                                       .WithDisplayName(LocalizableString.FromResource(() => OperationResources.LabelComplaintEntityType))
                                                       .WithName(OperationResources.LabelComplaintEntityType)
                                                       .Build();
      treeService.AddNode(complaintEntityTypeNode, systemNode.Id);
    }

    #endregion
  }
}
