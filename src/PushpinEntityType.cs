using FendaVia.Em2s;
using FendaVia.Em2s.Configuration;
using System.Runtime.Serialization;

namespace FendaVia.Influx.Operation
{
  /// <summary>
  /// Represents a pushpin entity type.
  /// </summary>
  [DataContract(Namespace = Consts.DataContractNamespace)]
  [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.PushpinType))]
  public class PushpinEntityType
  {
    #region Public properties

    /// <summary>
    /// Gets or sets value indicating whether value is activated.
    /// </summary>
    [DataMember]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Enable))]
    public bool Enable { get; set; }

    /// <summary>
    /// Gets or sets the value type.
    /// </summary>
    [DataMember]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Type))]
    public string TypeName { get; set; }

    /// <summary>
    /// Gets or sets the display name.
    /// </summary>
    [DataMember]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(OperationResources), nameof(OperationResources.Name))]
    public string DisplayName { get; set; }

    #endregion
  }
}
