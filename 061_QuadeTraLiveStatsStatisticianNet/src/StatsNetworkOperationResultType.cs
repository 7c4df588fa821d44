/*
 * Result codes. Success is zero, so a result's default type means success.
 */
namespace QuadeTra.LiveStats.StatisticianNetwork
{
    public enum StatsNetworkOperationResultType
    {
        Success = 0,
        UnsepcifiedError = 1,
        ServiceIsNotReachable = 2,
        StatisticianIsNotFoundOnNetwork = 3,
        UnableToRegister = 4
    }
}
