/*
 * Records injured players during a play. Each entry carries its own team, so GetPlayerIds filters
 * the list, which starts empty, by team instead of using a single team field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class InjuryAction : PlayGameAction
    {
        public override ActionType Type => ActionType.Injury;

        public List<InjuredPlayer> InjuredPlayers { get; set; }

        public InjuryAction(Guid id, Guid driveId, Guid playId) : base(id, driveId, playId)
        {
            InjuredPlayers = new List<InjuredPlayer>();
        }

        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            return InjuredPlayers.Where(x => x.TeamId == teamId)
                .Select(x => x.PlayerId);
        }
    }
}
