/*
 * Data-contract result returned for a statistician network request. The constructor turns an
 * operation result into a success flag, plus statistician details on success or a localized error
 * message on failure, and it echoes the request identifier either way.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;

namespace QuadeTra.LiveStats.Basketball.Hubs.StatisticianNetwork
{
    [DataContract]
    public class StatisticianNetworkResponceViewModel
    {
        [DataMember(Name = "wasSuccessful", IsRequired = true)]
        public bool WasSuccessful { get; set; }

        [DataMember(Name = "errorMessage", IsRequired = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "statisticianRequestIdentification", IsRequired = true)]
        public string StatisticianRequestIdentification { get; set; }

        [DataMember(Name = "statisticianId", IsRequired = false)]
        public int? StatisticianId { get; set; }

        [DataMember(Name = "statisticianFirstName", IsRequired = false)]
        public string StatisticianFirstName { get; set; }

        [DataMember(Name = "statisticianSecondName", IsRequired = false)]
        public string StatisticianSecondName { get; set; }

        /// <summary>
        /// The parameterless constructor leaves every member at its default, so WasSuccessful is
        /// false.
        /// </summary>
        public StatisticianNetworkResponceViewModel()
        {}

        public StatisticianNetworkResponceViewModel(StatsNetworkOperationResult opResult, string statistitianRequestId)
        {
            // Set before branching, so failure responses still carry the request id.
            StatisticianRequestIdentification = statistitianRequestId;

            if (opResult.ResultType == StatsNetworkOperationResultType.Success)
            {
                WasSuccessful = true;
                StatisticianId = opResult.StatisticianId;
                StatisticianFirstName = opResult.StatisticianFirstName;
                StatisticianSecondName = opResult.StatisticianSecondName;
            }
            else
            {
                WasSuccessful = false;

                // Each known failure type picks its own resource text; any other failure type gets
                // no prefix.
                if (opResult.ResultType == StatsNetworkOperationResultType.StatisticianIsNotregistered)
                {
                    ErrorMessage = Resources.StatsNetwork_StatistitianIsNotRegistered;
                }
                else if (opResult.ResultType == StatsNetworkOperationResultType.StatisticianRegistrationFailed)
                {
                    ErrorMessage = Resources.StatsNetwork_StatistitianRegistrationFailed;
                }
                else if (opResult.ResultType == StatsNetworkOperationResultType.ServiceIsUnavailable)
                {
                    ErrorMessage = Resources.StatsNetwork_ServiceIsUnavailable;
                }

                // The description is appended to whichever message was chosen. For an unmapped
                // failure type ErrorMessage starts as null, and C# concatenation treats null as
                // empty, so only the description remains. On success ErrorMessage stays null.
                ErrorMessage += opResult.OperationResultDescription;
            }
        }
    }
}
