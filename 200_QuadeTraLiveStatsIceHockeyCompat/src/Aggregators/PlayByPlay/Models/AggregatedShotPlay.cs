/*
 * Builds one play-by-play entry for a shot that did not score. At construction it looks up the
 * shooter on the attacking roster, a blocker on the defending roster and the defending goalie
 * through the goalies-on-ice map. The text picks its wording from the shot outcome. The tokens
 * carry the side, the jersey number, an outcome letter and, for blocks, the blocker's jersey
 * number, with no clock; GetPlay returns them alone.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedShotPlay : AggregatedPlayBase
    {
        public AggregatedShotPlay(int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, Team attackingTeam, Team defendingTeam, GoaliesOnIce goaliesOnIce, ShotAction action) : base(ActionType.Shot, playByPlayId, score, powerPlayTeamAdvantage, action, action.TeamId)
        {
            AttackingTeam = attackingTeam;
            // The outcome is unwrapped, so the action must carry one before this play is built.
            ShotOutcome = action.Outcome.Value;

            if (action.PlayerId.HasValue && attackingTeam.Players.ContainsKey(action.PlayerId.Value))
            {
                Player = attackingTeam.Players[action.PlayerId.Value];
            }

            // The blocker stays null without an id or a match on the defending roster, and the
            // text then omits the " by" clause.
            if (action.BlockedByPlayerId.HasValue && defendingTeam.Players.ContainsKey(action.BlockedByPlayerId.Value))
            {
                BlockingPlayer = defendingTeam.Players[action.BlockedByPlayerId.Value];
            }

            // A null map, a missing team entry, an empty slot or a goalie absent from the
            // defending roster all leave Goalie null.
            if (goaliesOnIce != null && goaliesOnIce.Goalies.ContainsKey(defendingTeam.TeamId))
            {
                if (goaliesOnIce.Goalies[defendingTeam.TeamId].HasValue && defendingTeam.Players.ContainsKey(goaliesOnIce.Goalies[defendingTeam.TeamId].Value))
                {
                    Goalie = defendingTeam.Players[goaliesOnIce.Goalies[defendingTeam.TeamId].Value];
                }
            }
        }

        public Team AttackingTeam { get; }

        public ShotOutcome ShotOutcome { get; }

        public Player Player { get; }

        public Player BlockingPlayer { get; }

        public Player Goalie { get; }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            string playerText = Player != null
                ? " " + PersonNameTranslator.FullNameStartingSurnameWithSeparator(Player.FirstName, Player.LastName)
                : string.Empty;

            string blockingPlayerText = BlockingPlayer != null
                ? " by " + PersonNameTranslator.FullNameStartingSurnameWithSeparator(BlockingPlayer.FirstName, BlockingPlayer.LastName)
                : string.Empty;

            string goalieText = Goalie != null
                ? ", save " + PersonNameTranslator.FullNameStartingSurnameWithSeparator(Goalie.FirstName, Goalie.LastName)
                : string.Empty;

            // Wide, Blocked and Saved each get their own wording, and Saved prints as MISSED
            // followed by the save. Any other outcome falls through to HIT PIPE.
            string outcomeText = ShotOutcome == ShotOutcome.Wide
                ? " WIDE"
                : ShotOutcome == ShotOutcome.Blocked
                    ? " BLOCKED" + blockingPlayerText
                    : ShotOutcome == ShotOutcome.Saved
                        ? " MISSED" + goalieText
                        : " HIT PIPE";

            return $"[{GameClockElapsed:mm\\:ss}] Shot by {AttackingTeam.ShortCode}{playerText}{outcomeText}.";
        }

        public override string GetPlayTokens()
        {
            var attackingHomeOrVisitingText = AttackingTeam.TeamAdvantage == TeamAdvantage.Home ? "H" : "V";
            // Only a blocked shot gets a trailing field, and it stays empty when the blocker is
            // unknown, for example "SHOT:V,9,B,". A save ends after its letter, for example
            // "SHOT:H,17,S".
            var blockingPlayerText = ShotOutcome == ShotOutcome.Blocked ? "," + BlockingPlayer?.JerseyNumber : string.Empty;

            return "SHOT:" + attackingHomeOrVisitingText + "," + Player?.JerseyNumber + "," + GetShotOutcomeText(ShotOutcome) + blockingPlayerText;
        }

        /// <summary>
        /// Maps Saved to S, Blocked to B, HitPipe to P and Wide to W. Any other outcome gives an
        /// empty field.
        /// </summary>
        private string GetShotOutcomeText(ShotOutcome outcome)
        {
            switch (outcome)
            {
                case IceHockey.Domain.Shared.Enums.ShotOutcome.Saved:
                    return "S";
                case IceHockey.Domain.Shared.Enums.ShotOutcome.Blocked:
                    return "B";
                case IceHockey.Domain.Shared.Enums.ShotOutcome.HitPipe:
                    return "P";
                case IceHockey.Domain.Shared.Enums.ShotOutcome.Wide:
                    return "W";
                default:
                    return string.Empty;
            }
        }
    }
}
