/*
 * Carries which team takes the ball and the clock reading at that moment. Both values are set once
 * in the constructor and serialized as "team" and "clockTime".
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
	[DataContract]
	public class ChangeBallPossessionCommand : AltavelCommand
	{
		[DataMember(IsRequired = true, Name = "team")]
		public TeamId Team { get; }
	    
		[DataMember(IsRequired = true, Name = "clockTime")] 
		public ClockTime ClockTime { get; }
		
		public ChangeBallPossessionCommand(Guid commandId, Guid correlationId, string fixtureId, 
			TeamId team, ClockTime clockTime) : base(commandId, correlationId, fixtureId)
		{
			ClockTime = clockTime;
			Team = team;
		}
	}
}
