using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.Metadata;
using Lordetro.Em2s.NetworkInterventions;
using Lordetro.Em2s.NetworkInterventions.Entities;

namespace FendaVia.Influx.Operation;
/// <summary>
/// A static helper class to configure <see cref="NetworkInterventionsManager"/> repository.
/// </summary>
public static class OperationTypesConfigurationHelper
{
    /// <summary>
    /// Configure an <see cref="IConfigurationRepository"/> to add default <see cref="InterventionEntityType"/> entities.
    /// </summary>
    /// <param name="repository">The configuration repository.</param>
    /// <param name="modelMetadata">The model metadata.</param>
    /// <param name="types">The optional types to create.</param>
    public static void CreateDefaultInterventionTypes(IConfigurationRepository repository, IModelMetadata modelMetadata, params InterventionEntityType[] types)
    {
        var interventionsTypes = repository.GetEntities<InterventionEntityType>(modelMetadata).ToList();
        AddOperationType(repository, interventionsTypes, types);
        repository.SaveChanges();
    }

    /// <summary>
    /// Configure an <see cref="IConfigurationRepository"/> to add default <see cref="ComplaintEntityType"/> entities.
    /// </summary>
    /// <param name="repository">The configuration repository.</param>
    /// <param name="modelMetadata">The model metadata.</param>
    /// <param name="types">The optional types to create.</param>
    public static void CreateDefaultComplaintTypes(IConfigurationRepository repository, IModelMetadata modelMetadata, params ComplaintEntityType[] types)
    {
        var complaintsTypes = repository.GetEntities<ComplaintEntityType>(modelMetadata).ToList();
        AddOperationType(repository, complaintsTypes, types);
        repository.SaveChanges();
    }

    /// <summary>
    /// Configure an <see cref="IConfigurationRepository"/> to add default <see cref="NetworkInterventionsEntityTypeBase"/> entities.
    /// </summary>
    /// <param name="repository">The configuration repository.</param>
    /// <param name="existingInterventionsTypes">The exiting types in the repository.</param>
    /// <param name="types">The  interventions types to create.</param>
    public static void AddOperationType<T>(IConfigurationRepository repository, List<T> existingInterventionsTypes, params NetworkInterventionsEntityTypeBase[] types) where T : NetworkInterventionsEntityTypeBase
    {
        foreach (var type in types)
        {
            if (!existingInterventionsTypes.Any(t => t.Id == type.Id))
            {
                repository.Add(type);
            }
        }
    }
}
