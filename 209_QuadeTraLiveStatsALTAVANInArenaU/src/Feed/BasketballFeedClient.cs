/*
 * Subscribes the basketball client to the in-venue feed: it is built with the basketball sport
 * type, the input connection repository and a basketball JSON serializer, and when its socket
 * connects it sends one parameters message naming the message types it wants.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using MessageType = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts.MessageType;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed
{
	public class BasketballFeedClient : InVenueFeedClientBase
	{
		public BasketballFeedClient(InputConnectionRepository inputConnectionRepository)
		:base(SportType.Basketball, inputConnectionRepository, new BasketballMessageSerializer())
		{
		}

		protected override void OnSocketConnected()
		{
			Logger.Debug("Sending connection parameters...");
			var parametersMessage = new ParametersMessage();
			// Eight message types, from Setup through Summary, are requested together in this one
			// message.
			parametersMessage.Types = new []
			{
				MessageType.Setup,
				MessageType.Teams,
				MessageType.Officials,
				MessageType.MatchInformation,
				MessageType.Status,
				MessageType.BoxScore,	
				MessageType.PlayByPlay,
				MessageType.Summary				
			};
			SendToFeed(parametersMessage);
		}
	}
}
