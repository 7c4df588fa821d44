/*
 * Builds one play-by-play entry for a penalty shot. At construction it looks up the shooter on the
 * attacking roster and the defending goalie through the goalies-on-ice map. GetPlayText writes a
 * readable line that uses the elapsed clock, and GetPlayTokens writes a comma-separated token
 * line. For a goal, both add the shooter's season goal number from GetTotalGoals. GetPlay returns
 * only the tokens because IncludeGameClock is false.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedPenaltyShotPlay : AggregatedPlayBase
    {
        public AggregatedPenaltyShotPlay(int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, Team attackingTeam, Team defendingTeam, GoaliesOnIce goaliesOnIce, PenaltyShotAction action) : base(ActionType.PenaltyShot, playByPlayId, score, powerPlayTeamAdvantage, action, action.TeamId)
        {
            AttackingTeam = attackingTeam;
            // The outcome is nullable and is unwrapped here, so the action must carry an outcome
            // before this play is built.
            PenaltyShotOutcome = action.Outcome.Value;

            // Player stays null when the action has no player or the id is not on the attacking
            // roster, and then the name and jersey number drop out of the output.
            if (action.PlayerId.HasValue && attackingTeam.Players.ContainsKey(action.PlayerId.Value))
            {
                Player = attackingTeam.Players[action.PlayerId.Value];
            }

            // A null map, a missing team entry, an empty goalie slot or a goalie id absent from
            // the defending roster all leave Goalie null.
            if (goaliesOnIce != null && goaliesOnIce.Goalies.ContainsKey(defendingTeam.TeamId))
            {
                if (goaliesOnIce.Goalies[defendingTeam.TeamId].HasValue && defendingTeam.Players.ContainsKey(goaliesOnIce.Goalies[defendingTeam.TeamId].Value))
                {
                    Goalie = defendingTeam.Players[goaliesOnIce.Goalies[defendingTeam.TeamId].Value];
                }
            }
        }

        public Team AttackingTeam { get; }

        public PenaltyShotOutcome PenaltyShotOutcome { get; }

        public Player Player { get; }

        public Player Goalie { get; }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            string playerText = Player != null
                ? " " + PersonNameTranslator.FullNameStartingSurnameWithSeparator(Player.FirstName, Player.LastName)
                : string.Empty;

            string goalieText = Goalie != null
                ? " " + PersonNameTranslator.FullNameStartingSurnameWithSeparator(Goalie.FirstName, Goalie.LastName)
                : string.Empty;

            if (PenaltyShotOutcome == PenaltyShotOutcome.Goal)
            {
                // The season goal number appears only when the shooter is known, so an unnamed
                // scorer gets no goal-number clause.
                string goalText = Player != null ? $", goal number {GetTotalGoals()} for season" : string.Empty;
                return $"[{GameClockElapsed:mm\\:ss}] {AttackingTeam.ShortCode}{playerText} PENALTY SHOT GOAL off{goalieText}{goalText}.";
            }

            // Saved names the goalie after ", save", and every other non-goal outcome, Missed
            // included, prints ", wide".
            string outcomeText = PenaltyShotOutcome == PenaltyShotOutcome.Saved ? ", save" + goalieText : ", wide";
            return $"[{GameClockElapsed:mm\\:ss}] PENALTY SHOT by {AttackingTeam.ShortCode}{playerText} MISSED{outcomeText}.";
        }

        public override string GetPlayTokens()
        {
            string attackingHomeOrVisitingText = AttackingTeam.TeamAdvantage == TeamAdvantage.Home ? "H" : "V";
            string penaltyShotGoalTotalText = PenaltyShotOutcome == PenaltyShotOutcome.Goal ? $" #:{GetTotalGoals()},0,0" : string.Empty;

            // With no shooter the jersey field is empty and the goal total is 0, for example
            // "PENSHOT:H,,Y,12:05 #:0,0,0.".
            return $"PENSHOT:{attackingHomeOrVisitingText},{Player?.JerseyNumber},{GetPenaltyShotOutcomeText(PenaltyShotOutcome)},{GameClock:mm\\:ss}{penaltyShotGoalTotalText}.";
        }

        /// <summary>
        /// Maps Goal to Y and Saved to N, gives both Missed and Wide W, and leaves any other
        /// outcome as an empty field.
        /// </summary>
        private string GetPenaltyShotOutcomeText(PenaltyShotOutcome outcome)
        {
            switch (outcome)
            {
                case IceHockey.Domain.Shared.Enums.PenaltyShotOutcome.Goal:
                    return "Y";
                case IceHockey.Domain.Shared.Enums.PenaltyShotOutcome.Saved:
                    return "N";
                case IceHockey.Domain.Shared.Enums.PenaltyShotOutcome.Missed:
                case IceHockey.Domain.Shared.Enums.PenaltyShotOutcome.Wide:
                    return "W";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Takes the season figure and adds this goal's 1-based position in GoalIds. With
        /// SeasonStatistics.Goals 5 and this action third in GoalIds, the result is 5 + 3 = 8. If
        /// the id is absent, IndexOf gives -1, which adds 0.
        /// </summary>
        private int GetTotalGoals()
        {
            if (Player == null)
            {
                return 0;
            }

            // The position of this goal within the list of the player's goals determines
            // what the total will be
            return Player.SeasonStatistics.Goals + (Player.GoalIds.IndexOf(ActionId.Value) + 1);
        }
    }
}
