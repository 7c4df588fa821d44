/*
 * Sends clients the fixed turnover subtypes they can pick from, split into those charged to a
 * player and those charged to the team. Both arrays are filled once in the constructor and stay
 * fixed after that.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [DataContract]
    public class MatchConfigurations
    {
        [DataMember(IsRequired = true, Name = "turnoverPlayersSubtypes")]
        public TurnoverSubtype[] TurnoverPlayerSubtypes { get; }

        [DataMember(IsRequired = true, Name = "turnoverTeamSubtypes")]
        public TurnoverSubtype[] TurnoverTeamSubtypes { get; }

        public MatchConfigurations()
        {
            // The player list has ten subtypes, serialized in the order written here.
            TurnoverPlayerSubtypes = new List<TurnoverSubtype>
            {
                TurnoverSubtype.OffensiveGoalTending,
                TurnoverSubtype.BadPass,
                TurnoverSubtype.BallHandling,
                TurnoverSubtype.Travel,
                TurnoverSubtype.DoubleDribble,
                TurnoverSubtype.OutofBounds,
                TurnoverSubtype.BackCourt,
                TurnoverSubtype.Sec3,
                TurnoverSubtype.Sec5,
                TurnoverSubtype.Other
            }.ToArray();

            // Team turnovers allow only Sec8, Sec24 and Other. Other is the only subtype that is
            // also in the player list.
            TurnoverTeamSubtypes = new List<TurnoverSubtype>
            {
                TurnoverSubtype.Sec8,
                TurnoverSubtype.Sec24,
                TurnoverSubtype.Other
            }.ToArray();

        }
    }
}
