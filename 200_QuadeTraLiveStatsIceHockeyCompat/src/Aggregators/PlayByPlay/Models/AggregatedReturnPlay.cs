/*
 * Turns the end of a served foul into a "penalty complete" play-by-play entry. At construction it
 * finds the serving player on the team roster and takes the penalty type from the matching foul of
 * the related penalty action. The tokens carry the clock, the side, the jersey number and a
 * penalty-type code, and GetPlay returns them alone.
 */
using System.Linq;

using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedReturnPlay : AggregatedPlayBase
    {
        public AggregatedReturnPlay(int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, Team team, FoulServeEndAction foulServeEndAction, PenaltyAction penaltyAction)
            : base(ActionType.Return, playByPlayId, score, powerPlayTeamAdvantage, foulServeEndAction, foulServeEndAction.TeamId)
        {
            Team = team;

            // Player stays null if the serving player is not on the roster, and then the name and
            // jersey number drop out.
            if (team.Players.ContainsKey(foulServeEndAction.PlayerId))
            {
                Player = team.Players[foulServeEndAction.PlayerId];
            }

            // The matching foul is the one whose FoulServeEndId equals this action's Id. A null
            // penaltyAction or no match leaves PenaltyType at the enum's default value.
            var foul = penaltyAction?.Fouls.FirstOrDefault(x => x.FoulServeEndId == foulServeEndAction.Id);

            if (foul != null)
            {
                PenaltyType = foul.PenaltyType;
            }
        }

        public Team Team { get; }

        public Player Player { get; }

        public PenaltyType PenaltyType { get; }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            string playerText = Player != null
                ? PersonNameTranslator.FullNameStartingSurnameWithSeparator(Player.FirstName, Player.LastName) + " "
                : string.Empty;

            return $"[{GameClockElapsed:mm\\:ss}] {playerText}({Team.ShortCode}) penalty complete.";
        }

        public override string GetPlayTokens()
        {
            var homeOrVisting = Team.TeamAdvantage == TeamAdvantage.Home ? "H" : "V";
            // A home minor at 03:20 served by jersey 12 gives "RETURN:03:20,H,12,MINOR".
            return $"RETURN:{GameClock:mm\\:ss},{homeOrVisting},{Player?.JerseyNumber},{GetPenaltyType(PenaltyType)}";
        }

        /// <summary>
        /// Misconduct maps to 10MIN, MatchPenalty and Disqualification both give DISQ, and any
        /// unmapped type leaves the last field empty.
        /// </summary>
        private string GetPenaltyType(PenaltyType penaltyType)
        {
            switch (penaltyType)
            {
                case Domain.Shared.Enums.PenaltyType.Minor:
                    return "MINOR";
                case Domain.Shared.Enums.PenaltyType.Major:
                    return "MAJOR";
                case Domain.Shared.Enums.PenaltyType.Misconduct:
                    return "10MIN";
                case Domain.Shared.Enums.PenaltyType.GameMisconduct:
                    return "GAME";
                case Domain.Shared.Enums.PenaltyType.MatchPenalty:
                case Domain.Shared.Enums.PenaltyType.Disqualification:
                    return "DISQ";
                default:
                    return string.Empty;
            }
        }
    }
}
