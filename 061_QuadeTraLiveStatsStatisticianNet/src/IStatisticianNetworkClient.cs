/*
 * Declares verify, login and register calls. Each one returns its outcome as a
 * StatsNetworkOperationResult.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.StatisticianNetwork
{
    public interface IStatisticianNetworkClient
    {
        Task<StatsNetworkOperationResult> Verify(string emailOrId);
        Task<StatsNetworkOperationResult> Login(string email, string password);
        Task<StatsNetworkOperationResult> Register(string email, string firstName, string secondName, string password);
    }
}
