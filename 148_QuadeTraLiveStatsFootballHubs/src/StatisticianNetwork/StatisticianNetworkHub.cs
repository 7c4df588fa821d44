/*
 * Forwards statistician verification and registration requests to the statistician network client
 * and turns each operation result into a StatisticianNetworkResponseViewModel tagged with the
 * identifier the caller sent.
 */
namespace QuadeTra.LiveStats.Football.Hubs.StatisticianNetwork
{
    using QuadeTra.LiveStats.Hubs;
    using QuadeTra.LiveStats.StatisticianNetwork;
    using Microsoft.AspNetCore.SignalR;
    using System.Linq;
    using System.Threading.Tasks;

    public class StatisticianNetworkHub : Hub
    {
        private readonly IStatisticianNetworkClient _client;

        public StatisticianNetworkHub(IStatisticianNetworkClient client)
        {
            _client = client;
        }

        public async Task<StatisticianNetworkResponseViewModel[]> Verify(RequestMetadata requestMetadata, string[] idOrEmails)
        {
            var result = new System.Collections.Generic.List<StatisticianNetworkResponseViewModel>();

            // Verifies one entry at a time, awaiting each before the next, so the result array
            // matches the input order and an empty input gives an empty array.
            foreach (var idOrEmail in idOrEmails)
            {
                var opResult = await _client.Verify(idOrEmail);
                result.Add(new StatisticianNetworkResponseViewModel(opResult, idOrEmail));
            }

            return result.ToArray();
        }

        public async Task<StatisticianNetworkResponseViewModel> Register(RequestMetadata requestMetadata, string email, string firstName, string secondName, string password)
        {
            // The email doubles as the request identification in the response.
            var opResult = await _client.Register(email, firstName, secondName, password);
            return new StatisticianNetworkResponseViewModel(opResult, email);
        }
    }
}
