/*
 * Shapes a statistician network operation result for clients, serialized with camelCase member
 * names through the data contract attributes. The converting constructor copies the statistician
 * details only on success. Otherwise it picks a localized message for known failure types and
 * appends the operation's own description.
 */
namespace QuadeTra.LiveStats.Football.Hubs.StatisticianNetwork
{
    using System.Runtime.Serialization;
    using QuadeTra.LiveStats.Football.Hubs.Properties;
    using QuadeTra.LiveStats.StatisticianNetwork;

    [DataContract]
    public class StatisticianNetworkResponseViewModel
    {
        [DataMember(Name = "wasSuccessful", IsRequired = true)]
        public bool WasSuccessful { get; set; }

        [DataMember(Name = "errorMessage", IsRequired = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "statisticianRequestIdentification", IsRequired = true)]
        public string StatisticianRequestIdentification { get; set; }

        /// <summary>
        /// Stays null unless the operation succeeded, as do the first and second names.
        /// </summary>
        [DataMember(Name = "statisticianId", IsRequired = false)]
        public int? StatisticianId { get; set; }

        [DataMember(Name = "statisticianFirstName", IsRequired = false)]
        public string StatisticianFirstName { get; set; }

        [DataMember(Name = "statisticianSecondName", IsRequired = false)]
        public string StatisticianSecondName { get; set; }

        public StatisticianNetworkResponseViewModel()
        {
        }

        public StatisticianNetworkResponseViewModel(StatsNetworkOperationResult opResult, string statistitianRequestId)
            : this()
        {
            StatisticianRequestIdentification = statistitianRequestId;
            // On success ErrorMessage is left null and the operation description is not used.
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
                switch (opResult.ResultType)
                {
                    case StatsNetworkOperationResultType.StatisticianIsNotFoundOnNetwork:
                        ErrorMessage = Resources.Couldn_t_update_team_details;
                        break;
                    case StatsNetworkOperationResultType.UnableToRegister:
                        ErrorMessage = Resources.StatsNetwork_StatistitianRegistrationFailed;
                        break;
                    case StatsNetworkOperationResultType.ServiceIsNotReachable:
                        ErrorMessage = Resources.StatsNetwork_ServiceIsUnavailable;
                        break;
                    default:
                        break;
                }

                // Appended directly with no separator: UnableToRegister with description "X" gives
                // the registration-failed text followed immediately by "X"; for an unmapped
                // failure type ErrorMessage starts null, so it becomes just the description.
                ErrorMessage += opResult.OperationResultDescription;
            }
        }
    }
}
