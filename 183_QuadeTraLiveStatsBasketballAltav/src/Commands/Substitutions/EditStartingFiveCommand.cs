/*
 * Replaces both teams' starting line-ups in one command. The lists are public readonly fields
 * rather than properties, and the arrays are stored by reference without any length check.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions
{
	[DataContract]
	public class EditStartingFiveCommand : AltavelCommand
	{
		/// <summary>
		/// The readonly modifier stops the field being reassigned but does not stop its array
		/// elements being changed.
		/// </summary>
		[DataMember(IsRequired = true, Name = "team1StartingFive")]
		public readonly int[] Team1StartingFive;
	    
		[DataMember(IsRequired = true, Name = "team2StartingFive")]
		public readonly int[] Team2StartingFive;
		
		public EditStartingFiveCommand(Guid commandId, Guid correlationId, string fixtureId, 
		    int[] team1StartingFive, int[] team2StartingFive) 
            : base(commandId, correlationId, fixtureId)
		{
		    Team1StartingFive = team1StartingFive;
		    Team2StartingFive = team2StartingFive;
		}
	}
}
