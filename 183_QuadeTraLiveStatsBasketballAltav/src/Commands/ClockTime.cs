/*
 * Pairs a game-clock value with the UTC wall-clock instant it was recorded. Both are fixed at
 * construction and neither is validated.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
	[DataContract]
	public class ClockTime
	{
		[DataMember(IsRequired = true, Name = "gameTime")] 
		public TimeSpan GameTime { get; }
	    
		[DataMember(IsRequired = true, Name = "actualTimeUtc")] 
		public DateTime ActualTimeUtc { get; }

		public ClockTime(TimeSpan gameTime, DateTime actualTimeUtc)
		{
			GameTime = gameTime;
			ActualTimeUtc = actualTimeUtc;
		}
	}
}
