/*
 * Outcome of one network call, built only through Success or Error. A success carries the
 * statistician's id and names; an error carries a type and a description.
 */
using System;

namespace QuadeTra.LiveStats.StatisticianNetwork
{
    public class StatsNetworkOperationResult
    {
        public StatsNetworkOperationResultType ResultType { get; private set; }
        public string OperationResultDescription { get; private set; }
        /// <summary>
        /// Null on every error result; only Success sets it.
        /// </summary>
        public int? StatisticianId { get; private set; }
        public string StatisticianFirstName { get; private set; }
        public string StatisticianSecondName { get; private set; }


        private StatsNetworkOperationResult() { }

        /// <summary>
        /// ResultType is left at its default, which is Success because that enum member is zero.
        /// </summary>
        public static StatsNetworkOperationResult Success(int statisticianId, string statisticianFirstName, string statisticianSecondName)
        {
            return new StatsNetworkOperationResult
                {
                    StatisticianId = statisticianId,
                    StatisticianFirstName = statisticianFirstName,
                    StatisticianSecondName = statisticianSecondName
                };
        }

        /// <summary>
        /// Rejects Success so that an error result can never read as successful. The statistician
        /// fields stay unset.
        /// </summary>
        public static StatsNetworkOperationResult Error(StatsNetworkOperationResultType errorType, string errorDescription = "")
        {
            if (errorType == StatsNetworkOperationResultType.Success)
                throw new InvalidOperationException("Success error type is not valid type for error");

            return new StatsNetworkOperationResult
                {
                    ResultType = errorType,
                    OperationResultDescription = errorDescription
                };
        }
    }
}
