/*
 * Persisted settings entity for the operation feature, holding pushpin entity types, complaint
 * groups, intervention groups and map layers. Layers are serialized through the private
 * LayersCollection under the data member name Layers, and the public Layers property exposes that
 * collection's items. Validation reports repeated group names and any entity type id that appears
 * more than once among the groups of one kind. On save, Entities is rebuilt from the model
 * metadata, so any values set earlier are replaced.
 */
using Influx.AspNetCore;
using FendaVia.Em2s;
using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.Metadata;
using Lordetro.Em2s.NetworkInterventions;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation
{
  /// <summary>
  /// Represents settings for operation.
  /// </summary>
  [DataContract(Namespace = Consts.DataContractNamespace)]
  [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.OperationSettings))]
  public class OperationSettings : InfluxSettingsEntity
  {
    #region Constructors

    /// <summary>
    /// The groups start as empty arrays so that OnValidate can enumerate them before anything is
    /// assigned, while Entities stays null until the first save fills it.
    /// </summary>
    public OperationSettings()
    {
      this.Complaints = new ComplaintGroup[0];
      this.Interventions = new InterventionGroup[0];
      this.LayersCollection = new EntityCollection<MapLayer>();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the layers.
    /// </summary>
    public ICollection<MapLayer> Layers
    {
      // Layers has no DataMember of its own, so layers are persisted only through
      // LayersCollection.
      get
      {
        return this.LayersCollection.Collection;
      }
    }

    /// <summary>
    /// Gets or sets entities.
    /// </summary>
    [DataMember]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Entities))]
    public PushpinEntityType[] Entities { get; set; }

    /// <summary>
    /// Gets or sets the complaint groups.
    /// </summary>
    [DataMember]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Complaints))]
    public ComplaintGroup[] Complaints { get; set; }

    /// <summary>
    /// Gets or sets the intervention groups.
    /// </summary>
    [DataMember]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Interventions))]
    public InterventionGroup[] Interventions { get; set; }

    /// <summary>
    /// Gets or sets the layers.
    /// </summary>
    [DataMember(Name = nameof(Layers))]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.MapLayers))]
    private EntityCollection<MapLayer> LayersCollection { get; set; }

    #endregion

    #region Implementation of IObjectValidationListener

    /// <inheritdoc />
    protected override void OnValidate(IObjectValidationContext context)
    {
      // Names are compared with the default string equality, which is case-sensitive, so "North"
      // and "north" count as different names. Any number of repeated names gives a single error.
      bool complaintGroupNameIsInvalid = this.Complaints.GroupBy(complaint => complaint.Name)
        .Any(groupedComplaints => groupedComplaints.Count() > 1);

      if (complaintGroupNameIsInvalid)
      {
        context.AddError(new ObjectValidationError(ObjectValidationErrorType.GeneralError, OperationResources.DuplicatedComplaintGroupName));
      }

      bool interventionGroupNameIsInvalid = this.Interventions.GroupBy(intervention => intervention.Name)
        .Any(groupedOperations => groupedOperations.Count() > 1);

      if (interventionGroupNameIsInvalid)
      {
        context.AddError(new ObjectValidationError(ObjectValidationErrorType.GeneralError, OperationResources.DuplicatedInterventionGroupName));
      }

      // Type references are grouped by Id across all intervention groups, so a type listed twice
      // in one group or once in each of two groups is reported. For example, groups {A, B} and {B}
      // give one error naming B, and the first reference in each duplicated group supplies that
      // name.
      List<EntityReference<InterventionEntityType>> duplicatedInterventionTypes = this.Interventions.SelectMany(i => i.TypesCollection)
                                                                                                    .GroupBy(x => x.Id)
                                                                                                    .Where(g => g.Count() > 1)
                                                                                                    .SelectNonNull(y => y.ToList().FirstOrDefault())
                                                                                                    .ToList();

      foreach (EntityReference<InterventionEntityType> interventionType in duplicatedInterventionTypes)
      {
        context.AddError(new ObjectValidationError(ObjectValidationErrorType.GeneralError, StringHelper.FormatInvariantCulture(OperationResources.DuplicatedInterventionTypeName, interventionType.Name)));
      }

      // The same rule applies to complaint types, giving one error for each duplicated Id.
      List<EntityReference<ComplaintEntityType>> duplicatedComplaintTypes = this.Complaints.SelectMany(i => i.TypesCollection)
                                                                                           .GroupBy(x => x.Id)
                                                                                           .Where(g => g.Count() > 1)
                                                                                           .SelectNonNull(y => y.ToList().FirstOrDefault())
                                                                                           .ToList();

      foreach (EntityReference<ComplaintEntityType> complaintType in duplicatedComplaintTypes)
      {
        context.AddError(new ObjectValidationError(ObjectValidationErrorType.GeneralError, StringHelper.FormatInvariantCulture(OperationResources.DuplicatedComplaintTypeName, complaintType.Name)));
      }
    }

    protected override void OnSaveInfluxEntity(IInfluxEntitySaveChangesContext context)
    {
      // The base save logic runs first, and the rebuild below then overwrites Entities.
      base.OnSaveInfluxEntity(context);

      IModelMetadata modelMetadata = context.ServiceProvider.GetService<IModelMetadata>();

      // Only concrete CLR types that implement ILocalizableEntity become pushpin types. Each one
      // is enabled, so Enable flags set earlier go back to true. The display name comes from the
      // type's own LocalizableDisplayName attribute, not an inherited one, and falls back to the
      // metadata name. When Types is null, Entities becomes null.
      this.Entities = modelMetadata.Types?.Where(t => typeof(ILocalizableEntity).IsAssignableFrom(t.ClrType) && !t.ClrType.IsAbstract)
                                   .Select(l => new PushpinEntityType
                                   {
                                     Enable = true,
                                     TypeName = l.Name,
                                     DisplayName = l.ClrType.GetCustomAttribute<LocalizableDisplayNameAttribute>(false)?.DisplayName ?? l.Name
                                   })
                                   .ToArray();
    }

    #endregion
  }
}
