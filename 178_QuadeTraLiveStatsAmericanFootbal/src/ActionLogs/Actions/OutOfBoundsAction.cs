/*
 * Records a ball carrier going out of bounds, which always ends the play, optionally with the
 * tacklers who forced it. For a kickoff out of bounds, Decision picks which stored spot
 * GetPlayEndSpot returns and how GetAppliedPenaltyYards measures the yards charged. Without a
 * Decision, the plain YardLine is the end spot and no yards apply. The tackler helpers and
 * GetPlayerIds both read the same two tackler fields.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class OutOfBoundsAction : PlayGameAction, IActionWithYardLine, IActionWithTeam, IActionWithTacklers,
         IPlayEndingAction
    {
        public override ActionType Type => ActionType.OutOfBounds;
        public YardLine YardLine { get; set; }

        /// <summary>
        /// Team of player who was forced out of bounds
        /// </summary>
        public TeamId TeamId { get; set; }
        public OutOfBoundsKickoffDecision? Decision { get; set; }

        public bool Tackle { get; set; }

        public PlayerOrTeam Tackler { get; set; }
        public long? SecondTacklerId { get; set; }

        public long? GetMainTacklerId()
        {
            // When Tackler is null or has no PlayerId, the second tackler is promoted to main
            // tackler.
            return Tackler?.PlayerId ?? SecondTacklerId;
        }

        public long? GetAssistedTacklerId()
        {
            // IsAssisted needs both IDs, so a promoted second tackler is never also returned as
            // the assisting one.
            return IsAssisted() ? SecondTacklerId : null;
        }

        public bool IsAssisted()
        {
            return Tackler?.PlayerId != null && SecondTacklerId != null;
        }

        public YardLine RetryKickSpot { get; set; }
        public YardLine SpotTheBallYardLine { get; set; }
        public YardLine AddYardsToOutOfBoundsSpot { get; set; }

        public bool KickoffOutOfBounds { get; set; }

        public bool AfterFailedFieldGoal { get; set; }

        public OutOfBoundsAction(Guid id, Guid driveId, Guid playId, TeamId teamId)
            : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public OutOfBoundsAction(Guid id, Guid driveId, Guid playId, TeamId teamId,
            bool afterFailedFieldGoal) : this(id, driveId, playId, teamId)
        {
            AfterFailedFieldGoal = afterFailedFieldGoal;
        }

        /// <summary>
        /// The team that went out of bounds gets nothing. Any other team gets the tackler when it
        /// is a player, then the second tackler, whether or not Tackle is set.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId)
            {
                yield break;
            }

            if (Tackler?.IsPlayer() == true)
            {
                yield return Tackler.GetPlayerValue();
            }

            if (SecondTacklerId != null)
            {
                yield return SecondTacklerId.Value;
            }
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        public YardLine GetPlayEndSpot()
        {
            // A null Decision, or any value not listed, falls back to YardLine.
            return Decision switch
            {
                OutOfBoundsKickoffDecision.RetryKick => RetryKickSpot,
                OutOfBoundsKickoffDecision.SpotTheBall => SpotTheBallYardLine,
                OutOfBoundsKickoffDecision.AddYardsToOutOfBounds => AddYardsToOutOfBoundsSpot,
                _ => YardLine,
            };
        }

        public bool EndsPlay(TeamId playTeam)
        {
            return true;
        }

        /// <summary>
        /// RetryKick measures from the play's line of scrimmage to the retry spot; AddYardsToOutOfBounds measures
        /// from the out-of-bounds spot to the added spot. Both are absolute, so direction never
        /// makes the yards negative; other decisions apply none.
        /// </summary>
        public int GetAppliedPenaltyYards(YardLine playLineOfScrimmage, FieldRules fieldRules)
        {
            // For example, a RetryKick whose distance from the line of scrimmage comes back as -5
            // yards charges 5.
            return Decision switch
            {
                OutOfBoundsKickoffDecision.RetryKick => Math.Abs(playLineOfScrimmage.GetDistanceOrDefault(RetryKickSpot, TeamId, fieldRules)),
                OutOfBoundsKickoffDecision.AddYardsToOutOfBounds => Math.Abs(YardLine.GetDistanceOrDefault(AddYardsToOutOfBoundsSpot, TeamId, fieldRules)),
                _ => 0,
            };
        }
    }
}
