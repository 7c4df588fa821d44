/*
 * Signals that play resumed, pairing a game action id with the fixture, event time, actual time
 * and game time passed to InGameEvent.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	[DataContract]
	public class GameResumedEvent : InGameEvent
	{
		[DataMember(Name = "gameActionId")]
		public int GameActionId { get; set; }

		public GameResumedEvent()
		{
		}

		public GameResumedEvent(string fixtureId, DateTime utcEventTime, DateTime actualTimeUtc, GameTime gameTime, int gameActionId)
			: base(fixtureId, utcEventTime, actualTimeUtc, gameTime)
		{
			GameActionId = gameActionId;
		}
	}
}
