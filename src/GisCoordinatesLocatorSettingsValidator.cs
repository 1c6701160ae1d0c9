/*
 * Configuration check that at most one GisCoordinatesLocatorSettings entity exists; when there are
 * more, it reports one general error that includes their count and a comma-joined list of their
 * names.
 */
using FendaVia.Em2s;
using FendaVia.Em2s.Configuration;
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
  public sealed class GisCoordinatesLocatorSettingsValidator : IConfigurationVersionValidator
  {
    #region Implementation of IConfigurationVersionValidator

    /// <inheritdoc />
    public void Validate(IConfigurationVersionValidationContext context)
    {
      IReadOnlyList<GisCoordinatesLocatorSettings> gisCoordinatesLocatorSettings = context.EntityStore.GetAll<GisCoordinatesLocatorSettings>();

      // Zero or one settings pass silently. For example, three settings named A, B and C give the
      // count 3 and the text "A,B,C".
      if (gisCoordinatesLocatorSettings.Count > 1)
      {
        string value = string.Join(",", gisCoordinatesLocatorSettings.Select(e => e.Name));

        context.AddError(new PropertyObjectValidationError(ObjectValidationErrorType.GeneralError,
          StringHelper.FormatCurrentCulture(OperationResources.GisCoordinatesLocatorSettingsValidatorErrorMessage, gisCoordinatesLocatorSettings.Count, value),
          OperationResources.GisCoordinatesLocatorSettings));
      }
    }

    #endregion
  }
}
