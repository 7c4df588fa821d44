/*
 * Builds the play-by-play entry for a penalty from a PenaltyAction, the penalized team, the Foul
 * details and the Ruleset. The constructor copies the ruleset's penalty durations into a lookup
 * and resolves the penalized player and the serving player from the team roster. GetPlayText reads
 * the duration for PenaltyType from that lookup, so the ruleset must define every penalty type
 * that reaches this class. GetPlayTokens encodes the same penalty with abbreviations from
 * GetFoulType and GetPenaltyType.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain_Shared_Enums=QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using SharedAggregators=QuadeTra.LiveStats.IceHockey.SharedAggregators;
using Player = QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models.Player;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedPenaltyPlay : AggregatedPlayBase
    {
        /// <summary>
        /// Keyed by penalty type; ToDictionary throws if the ruleset lists the same type twice.
        /// </summary>
        private readonly Dictionary<Domain_Shared_Enums.PenaltyType, int> penaltyDurations;
        private readonly Guid teamPlayerId = Guid.Empty;

        public AggregatedPenaltyPlay(
            int playByPlayId,
            SharedAggregators.Score score,
            Domain_Shared_Enums.TeamAdvantage? powerPlayTeamAdvantage,
            Team team,
            Foul foul,
            Ruleset ruleset,
            PenaltyAction action)
            : base(ActionType.Penalty, playByPlayId, score, powerPlayTeamAdvantage, action, foul.TeamId)
        {
            penaltyDurations = ruleset.PenaltyDurations.ToDictionary(x => x.PenaltyType, x => x.Duration);
            Team = team;
            // A foul with no player id falls back to teamPlayerId for the roster lookup; if that
            // key is not on the roster, Player stays null.
            var playerId = foul.PlayerId ?? teamPlayerId;
            if (team.Players.ContainsKey(playerId))
            {
                Player = team.Players[playerId];
            }
            // Without an explicit server the penalized player serves, so ServedByPlayer matches
            // Player in that case.
            var servedByPlayerId = foul.ServedByPlayerId ?? playerId;
            if (team.Players.ContainsKey(servedByPlayerId))
            {
                ServedByPlayer = team.Players[servedByPlayerId];
            }
            PenaltyType = foul.PenaltyType;
            FoulType = foul.FoulType;
            IsPowerPlay = foul.StartsPowerPlay;
        }

        public Team Team { get; }

        public Player Player { get; }

        public Player ServedByPlayer { get; }

        public bool IsPowerPlay { get; }

        public Domain_Shared_Enums.PenaltyType PenaltyType { get; }

        public Domain_Shared_Enums.FoulType? FoulType { get; }

        protected override string GameClockAndPlayTokensSeparator => "\r\n";

        public override string GetPlayText()
        {
            // The name is surname first and includes its trailing space, so an unresolved player
            // goes straight to the team short code.
            var player = Player != null ? Player?.LastName + ", " + Player?.FirstName + " " : string.Empty;
            var foul = FoulType != null ? $" for {FoulType}" : string.Empty;
            // The indexer throws when the ruleset has no duration for PenaltyType.
            return $"[{GameClockElapsed:mm\\:ss}] Penalty on {player}{Team.ShortCode} {penaltyDurations[PenaltyType]} minutes{foul}.";
        }

        public override string GetPlayTokens()
        {
            var team = Team.TeamAdvantage == Domain_Shared_Enums.TeamAdvantage.Home ? "H" : "V";
            var powerPlay = IsPowerPlay ? " PP-OPP:" : string.Empty;
            // The power-play marker follows the final comma, e.g. a minor on home jersey 22 served
            // by 22 ends ",H,22,MINOR,22, PP-OPP:", and the trailing comma is still written when
            // there is no power play.
            return $"PEN:{GameClock:mm\\:ss},{GetFoulType(FoulType, PenaltyType)},{team},{Player?.JerseyNumber},{GetPenaltyType(PenaltyType)},{ServedByPlayer?.JerseyNumber},{powerPlay}";
        }

        /// <summary>
        /// The foul type abbreviation is preferred; only a foul without one is coded by its penalty
        /// type.
        /// </summary>
        private static string GetFoulType(Domain_Shared_Enums.FoulType? foulType, Domain_Shared_Enums.PenaltyType penaltyType)
        {
            if (foulType != null)
            {
                return foulType.AsAbbreviation();
            }

            return penaltyType.AsAbbreviation();
        }

        /// <summary>
        /// Match penalties and disqualifications share the "MATCH" code, and any other penalty type
        /// leaves the field empty.
        /// </summary>
        private string GetPenaltyType(Domain_Shared_Enums.PenaltyType penaltyType)
        {
            switch (penaltyType)
            {
                case Domain_Shared_Enums.PenaltyType.Minor:
                    return "MINOR";
                case Domain_Shared_Enums.PenaltyType.Major:
                    return "MAJOR";
                case Domain_Shared_Enums.PenaltyType.Misconduct:
                    return "10MIN";
                case Domain_Shared_Enums.PenaltyType.GameMisconduct:
                    return "GAME";
                case Domain_Shared_Enums.PenaltyType.MatchPenalty:
                case Domain_Shared_Enums.PenaltyType.Disqualification:
                    return "MATCH";
                default:
                    return string.Empty;
            }
        }
    }
}
