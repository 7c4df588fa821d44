/*
 * Adds one serialized integer, spectatorsCount, to the ids that the AltavelCommand base holds.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class CompleteMatchCommand : AltavelCommand
    {
        [DataMember(Name = "spectatorsCount")]
        public int SpectatorsCount { get; }

        public CompleteMatchCommand(Guid commandId, Guid correlationId, string fixtureId, int spectatorsCount)
            : base(commandId, correlationId, fixtureId)
        {
            // No range check is made here, so zero or negative counts are stored as given.
            SpectatorsCount = spectatorsCount;
        }
    }
}
