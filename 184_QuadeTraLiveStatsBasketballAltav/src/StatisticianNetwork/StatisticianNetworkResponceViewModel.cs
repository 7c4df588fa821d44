/*
 * Data contract reporting the outcome of one statistician network operation: a success flag, error
 * text, the id or email the request was about, and, on success, the statistician's id and names.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Properties;
using QuadeTra.LiveStats.StatisticianNetwork;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.StatisticianNetwork
{
    [DataContract]
    public class StatisticianNetworkResponceViewModel
    {
        [DataMember(IsRequired = true, Name = "wasSuccessful")]
        public bool WasSuccessful { get; set; }

        [DataMember(IsRequired = false, Name = "errorMessage")]
        public string ErrorMessage { get; set; }

        [DataMember(IsRequired = true, Name = "statisticianRequestIdentification")]
        public string StatisticianRequestIdentification { get; set; }

        [DataMember(IsRequired = false, Name = "statisticianId")]
        public int? StatisticianId { get; set; }

        [DataMember(IsRequired = false, Name = "statisticianFirstName")]
        public string StatisticianFirstName { get; set; }

        [DataMember(IsRequired = false, Name = "statisticianSecondName")]
        public string StatisticianSecondName { get; set; }

        /// <summary>
        /// Leaves every member at its default value.
        /// </summary>
        public StatisticianNetworkResponceViewModel()
        {
        }

        /// <summary>
        /// On success, copies the statistician's id and names and leaves ErrorMessage null.
        /// Otherwise it picks a localized message by result type and appends the operation's
        /// description.
        /// </summary>
        public StatisticianNetworkResponceViewModel(StatsNetworkOperationResult opResult, string statistitianRequestId)
        {
            // Set first, so both success and failure responses echo the id or email.
            StatisticianRequestIdentification = statistitianRequestId;

            if (opResult.ResultType == StatsNetworkOperationResultType.Success)
            {
                WasSuccessful = true;
                StatisticianId = opResult.StatisticianId;
                StatisticianFirstName = opResult.StatisticianFirstName;
                StatisticianSecondName = opResult.StatisticianSecondName;
                return;
            }

            WasSuccessful = false;
            if (opResult.ResultType == StatsNetworkOperationResultType.StatisticianIsNotFoundOnNetwork)
            {
                ErrorMessage = Resources.StatsNetwork_StatistitianIsNotRegistered;
            }
            else if (opResult.ResultType == StatsNetworkOperationResultType.UnableToRegister)
            {
                ErrorMessage = Resources.StatsNetwork_StatistitianRegistrationFailed;
            }
            else if (opResult.ResultType == StatsNetworkOperationResultType.ServiceIsNotReachable)
            {
                ErrorMessage = Resources.StatsNetwork_ServiceIsUnavailable;
            }

            // String concatenation treats null as empty. A result type with no mapped message gets
            // the description alone. A mapped type gets its message and the description joined
            // with no separator.
            ErrorMessage += opResult.OperationResultDescription;
        }
    }
}
