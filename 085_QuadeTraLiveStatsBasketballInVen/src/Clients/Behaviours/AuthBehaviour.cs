/*
 * Handles the authentication message for basketball feed clients. The handler resolves access
 * levels from the client id and key, counts the connection as premium or free, and gives the
 * client a serializer built from those levels. It then signals that the client's subscribed
 * message types changed and replies with the granted levels.
 */
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.AccessControl;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.Serialization;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours;
using System.Linq;
using System.Reflection;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.Behaviours
{
    public class AuthBehaviour : IInVenueFeedClientBehaviour
    {
        private readonly IAuthDataProvider _authDataProvider;

        public AuthBehaviour(IAuthDataProvider authDataProvider)
        {
            _authDataProvider = authDataProvider;
        }

        public void RegisterBehaviourHandlers(IInVenueFeedClient client)
        {
            // Other client kinds get no AuthMessage handler.
            if (client is IBasketballInVenueFeedClient)
            {
                client.RegisterMessageHandler<AuthMessage>(AuthMessageHandler);
            }
        }
        
        private void AuthMessageHandler(IInVenueFeedClient client, AuthMessage message)
        {
            // The handler receives the base client interface, so the basketball type is checked
            // again before its members are used.
            if (!(client is IBasketballInVenueFeedClient basketballInVenueFeedClient)) 
                return;
            
            var accessLevels = _authDataProvider.GetAccesses(message.ClientId, message.Key);

            //Metric time
            Instrument.IncrementCounter(accessLevels.Contains(AccessLevel.Premium)
                    ? "InVenueFeedClientConnectedPremium"
                    : "InVenueFeedClientConnectedFree");

            // The serializer is known only after authorization
            basketballInVenueFeedClient.SetSerializer(
                new AccessBasedJsonSerializer(accessLevels, new Assembly[]
                {
                    typeof (AccessBasedInVenueFeedClientFactory).Assembly,
                }));
            basketballInVenueFeedClient.InvokeSubscribedMessageTypesChanged();

            // The reply is sent only after the serializer swap and the change notification have
            // run.
            client.Send(new AuthResultMessage
            {
                GrantedAccessLevels = accessLevels
            });
        }
    }
}
