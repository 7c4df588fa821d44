/*
 * Builds the play-by-play entry for a faceoff from a FaceOffAction and the two teams, then renders
 * it as readable text and as a compact token line. The constructor resolves the winning team and
 * up to one home and one away player, and both output methods read only those resolved properties.
 * A player whose id is not on either roster stays null and shows as an empty slot in both outputs.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedFaceOffPlay : AggregatedPlayBase
    {
        public AggregatedFaceOffPlay(
            int playByPlayId,
            Score score,
            TeamAdvantage? powerPlayTeamAdvantage,
            Team homeTeam,
            Team awayTeam,
            FaceOffAction action)
            : base(ActionType.FaceOff, playByPlayId, score, powerPlayTeamAdvantage, action, action.WinnerTeamId)
        {
            Reason = action.Reason;

            // Only the home team is matched against the winner id, so any other value, including
            // null, makes the away team the winner.
            WinnerTeam = homeTeam.TeamId == action.WinnerTeamId ? homeTeam : awayTeam;

            // Each participant id is checked against the home roster first, then the away roster;
            // the side comes from roster membership, not from whether the id is labelled team one
            // or team two.
            if (action.TeamOnePlayerId.HasValue)
            {
                if (homeTeam.Players.ContainsKey(action.TeamOnePlayerId.Value))
                {
                    HomePlayer = homeTeam.Players[action.TeamOnePlayerId.Value];
                }
                else if (awayTeam.Players.ContainsKey(action.TeamOnePlayerId.Value))
                {
                    AwayPlayer = awayTeam.Players[action.TeamOnePlayerId.Value];
                }
            }

            // Runs after the team-one lookup, so if both ids land on the same side this assignment
            // replaces the earlier one.
            if (action.TeamTwoPlayerId.HasValue)
            {
                if (homeTeam.Players.ContainsKey(action.TeamTwoPlayerId.Value))
                {
                    HomePlayer = homeTeam.Players[action.TeamTwoPlayerId.Value];
                }
                else if (awayTeam.Players.ContainsKey(action.TeamTwoPlayerId.Value))
                {
                    AwayPlayer = awayTeam.Players[action.TeamTwoPlayerId.Value];
                }
            }
        }

        public Player HomePlayer { get; }

        public Player AwayPlayer { get; }

        public Team WinnerTeam { get; }

        public FaceOffReason? Reason { get; }

        /// <summary>
        /// Overrides the base flag by testing Reason against the four listed faceoff reasons.
        /// </summary>
        protected override bool IncludeGameClock => Reason.NotIn(FaceOffReason.NonRegSt, FaceOffReason.PropPlay, FaceOffReason.StGr, FaceOffReason.Appoint);

        protected override string GameClockAndPlayTokensSeparator => "\r\n";

        public override string GetPlayText()
        {
            // A player that was not resolved leaves its name empty, as in the token line.
            var playText =
                $"[{GameClockElapsed:mm\\:ss}] Faceoff {(AwayPlayer == null ? string.Empty : PersonNameTranslator.FullNameStartingSurnameWithSeparator(AwayPlayer.FirstName, AwayPlayer.LastName))}" +
                $" vs {(HomePlayer == null ? string.Empty : PersonNameTranslator.FullNameStartingSurnameWithSeparator(HomePlayer.FirstName, HomePlayer.LastName))}" +
                $" won by {WinnerTeam.ShortCode}.";

            return playText;
        }

        /// <summary>
        /// Tokens list away then home jersey numbers, matching the order of the play text.
        /// </summary>
        public override string GetPlayTokens()
        {
            var winnerTeam = WinnerTeam.TeamAdvantage == TeamAdvantage.Home ? "H" : "V";
            // Null players or jersey numbers interpolate as empty, e.g. an unresolved away player
            // with home jersey 12 won by home gives "FACEOFF:,12,H".
            return $"FACEOFF:{AwayPlayer?.JerseyNumber},{HomePlayer?.JerseyNumber},{winnerTeam}";
        }
    }
}
