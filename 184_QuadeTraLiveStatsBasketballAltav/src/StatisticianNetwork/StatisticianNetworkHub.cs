/*
 * SignalR hub that forwards statistician verification and registration to the statistician network
 * client. It wraps each outcome in a response view model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.LiveStats.StatisticianNetwork;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using RequestMetadata = QuadeTra.LiveStats.Hubs.RequestMetadata;
using Microsoft.AspNet.SignalR;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.StatisticianNetwork
{
    public class StatisticianNetworkHub : Hub
    {
        private readonly IStatisticianNetworkClient client;

        public StatisticianNetworkHub(IStatisticianNetworkClient client)
        {
            this.client = client;
        }

        public async Task<StatisticianNetworkResponceViewModel[]> Verify(RequestMetadata requestMetadata, string[] idOrEmails)
        {
            var result = new List<StatisticianNetworkResponceViewModel>();
            // Each id is verified and awaited before the next one starts. Results therefore keep
            // the input order, with one entry per input, duplicates included. A null array throws.
            foreach (var idOrEmail in idOrEmails)
            {
                var operationResult = await this.client.Verify(idOrEmail);
                result.Add(new StatisticianNetworkResponceViewModel(operationResult, idOrEmail));
            }

            return result.ToArray();
        }

        public async Task<StatisticianNetworkResponceViewModel> Register(RequestMetadata requestMetadata, string email, string firstName, string secondName, string password)
        {
            var operationResult = await this.client.Register(email, firstName, secondName, password);
            // The email becomes the request identification in the response.
            return new StatisticianNetworkResponceViewModel(operationResult, email);
        }
    }
}
