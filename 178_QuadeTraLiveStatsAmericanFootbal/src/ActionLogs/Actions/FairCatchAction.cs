/*
 * Describes a fair catch in a play: its spot, an optional player or team, and a team. It also
 * works out the next line of scrimmage. The constructor does not set TeamId, so TeamId keeps its
 * default value until it is assigned.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class FairCatchAction
        : PlayGameAction, IActionWithYardLine, IActionWithPlayer, IActionWithTeam, IPlayEndingAction
    {
        public FairCatchAction(Guid id,
            Guid driveId,
            Guid playId)
            : base(id, driveId, playId)
        {
        }

        public override ActionType Type => ActionType.FairCatch;
        public YardLine YardLine { get; set; }
        public PlayerOrTeam? PlayerOrTeam { get; set; }
        public TeamId TeamId { get; set; }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// Yields the id only when TeamId matches the requested team and PlayerOrTeam is a player;
        /// otherwise it yields nothing.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId && (PlayerOrTeam?.IsPlayer() ?? false))
                yield return PlayerOrTeam!.GetPlayerValue();
        }

        public bool EndsPlay(TeamId playTeam)
        {
            return true;
        }

        /// <summary>
        /// Throws ArgumentNullException when YardLine is unset. With touchback treatment on, a spot
        /// whose TeamId is the offense and whose Yards are below fairCatchRuleYards moves up to
        /// that many yards. With a rule of 25, offense 10 gives a new offense 25 line, while
        /// offense 30 or the other team's 10 returns the same YardLine.
        /// </summary>
        public YardLine GetNextLineOfScrimmage(TeamId offenseTeamId,
            bool isFairCatchTreatedAsTouchback,
            int fairCatchRuleYards)
        {
            if (YardLine == null) throw new ArgumentNullException(nameof(YardLine));

            if (isFairCatchTreatedAsTouchback && YardLine.Yards < fairCatchRuleYards &&
                YardLine.TeamId == offenseTeamId)
                return new YardLine(YardLine.TeamId, fairCatchRuleYards);

            return YardLine;
        }
    }
}
