/*
 * Records play being suspended with a game action id, the interrupt reasons and a free-text
 * description, on top of InGameEvent's fixture and timing data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	[DataContract]
	public class GameSuspendedEvent : InGameEvent
	{
		[DataMember(Name = "gameActionId")]
		public int GameActionId { get; set; }

		[DataMember(Name = "reasons")]
		public GameInterruptReason[] Reasons { get; set; }

		[DataMember(Name = "description")]
		public string Description { get; set; }

		public GameSuspendedEvent()
		{
		}

		public GameSuspendedEvent(
			string fixtureId,
			DateTime utcEventTime,
			DateTime actualTimeUtc,
			GameTime gameTime,
			int gameActionId,
			IEnumerable<GameInterruptReason> reasons,
			string description)
			: base(fixtureId, utcEventTime, actualTimeUtc, gameTime)
		{
			GameActionId = gameActionId;
			// Null reasons become an empty array, so this constructor never leaves Reasons null;
			// ToArray copies the input.
			Reasons = reasons?.ToArray() ?? new GameInterruptReason[0];
			Description = description;
		}
	}
}
