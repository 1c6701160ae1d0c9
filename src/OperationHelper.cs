/*
 * Turns operation enum values into display text taken from OperationResources, with one static
 * method per enum. Each method maps the members it lists to their resource string. Any other
 * value, such as an integer cast to the enum without a matching member, returns an empty string
 * rather than throwing, so callers always get a string.
 */
using Lordetro.Em2s.NetworkInterventions;

namespace FendaVia.Influx.Operation
{
    public static class OperationHelper
    {
        /// <summary>
        /// Covers six accuracy levels: Bad, Error, Good, Medium, None and Unknown. Any value
        /// outside those falls to the empty-string default.
        /// </summary>
        public static string GetGeoLocationAccuracyValue(GeoLocationAccuracy value)
        {
            switch (value)
            {
                case GeoLocationAccuracy.Bad:
                    return OperationResources.GeoLocationAccuracyBad;
                case GeoLocationAccuracy.Error:
                    return OperationResources.GeoLocationAccuracyError;
                case GeoLocationAccuracy.Good:
                    return OperationResources.GeoLocationAccuracyGood;
                case GeoLocationAccuracy.Medium:
                    return OperationResources.GeoLocationAccuracyMedium;
                case GeoLocationAccuracy.None:
                    return OperationResources.GeoLocationAccuracyNone;
                case GeoLocationAccuracy.Unknown:
                    return OperationResources.GeoLocationAccuracyUnknown;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only Closed, Planned and OnGoing have text here. Any value outside those three gives an
        /// empty string.
        /// </summary>
        public static string GetInterventionStatusValue(InterventionStatus value)
        {
            switch (value)
            {
                case InterventionStatus.Closed:
                    return OperationResources.InterventionStatusClosed;
                case InterventionStatus.Planned:
                    return OperationResources.InterventionStatusPlanned;
                case InterventionStatus.OnGoing:
                    return OperationResources.InterventionStatusOnGoing;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// High, Low and Normal map to their resources. Any other value, including an undefined
        /// number, gives an empty string.
        /// </summary>
        public static string GetPriorityValue(Priority value)
        {
            switch (value)
            {
                case Priority.High:
                    return OperationResources.PriorityHigh;
                case Priority.Low:
                    return OperationResources.PriorityLow;
                case Priority.Normal:
                    return OperationResources.PriorityNormal;
                default:
                    return string.Empty;
            }
        }
    }
}
