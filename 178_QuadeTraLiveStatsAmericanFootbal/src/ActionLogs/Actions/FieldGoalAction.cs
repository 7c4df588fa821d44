/*
 * Models a field goal attempt as a play action that can score, end the play and be confirmed.
 * ScoreDelta credits Points to TeamId only for a made kick that no penalty wiped out. EndsPlay
 * decides from Result, and for misses from GoalKickArea, whether the play stops there.
 * GetPlayerIds splits participants by side. GetNextLineOfScrimmageAfterMiss reads none of the
 * action's state and takes every input as an argument.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class FieldGoalAction : PlayGameAction, IScoringAction, IActionWithTeam, IActionWithPlayer, IPlayEndingAction,
        IActionWithOutcome, IConfirmableAction
    {
        public override ActionType Type => ActionType.FieldGoal;

        /// <summary>
        /// PlayerOrTeam should be player when kicker kicks
        /// but is team when holder kicks
        /// </summary>
        public PlayerOrTeam PlayerOrTeam { get; set; }

        /// <summary>
        /// Not nullable because it is required to know whether this is an Offense FG or a Defense FG
        /// </summary>
        public TeamId TeamId { get; set; } 
        
        public long? BlockedByPlayerId { get; set; }


        /// <summary>
        /// This is nullable so that we don't need a new Result type for aborted FGs
        /// </summary>
        public FieldGoalResult? Result { get; set; }

        public GoalKickArea? GoalKickArea { get; set; }

        public ActionType? Outcome { get; set; }

        public Score ScoreDelta
        {
            get
            {
                // A null Result counts as not made, so an aborted attempt scores nothing. For
                // example, Points 3 with Result Made and no penalty yields Score(3, TeamId).
                if (NullifiedByPenalty || Result != FieldGoalResult.Made) return Score.Zero;
                
                return new Score(Points, TeamId);
            }
        }

        public bool NullifiedByPenalty { get; set; }

        public int Points { get; set; }

        /// <summary>
        /// Was confirmed by the aggregator
        /// </summary>
        public bool Confirmed { get; private set; }

        public FieldGoalAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// The two team checks exclude each other. Asking for the kicking team yields at most the
        /// kicker, and only when PlayerOrTeam holds a player. Asking for any other team yields at
        /// most BlockedByPlayerId.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId)
            {
                if (PlayerOrTeam?.IsPlayer() == true)
                {
                    yield return PlayerOrTeam.GetPlayerValue();
                }
            }

            if (TeamId != teamId)
            {
                if (BlockedByPlayerId != null) yield return BlockedByPlayerId.Value;
            }
        }

        /// <summary>
        /// playTeam is not used. A made kick ends the play, and a miss ends it only when
        /// GoalKickArea is one of the five areas listed below. Every other result, including a null
        /// Result, leaves the play open.
        /// </summary>
        public bool EndsPlay(TeamId playTeam)
        {
            return Result switch
            {
                FieldGoalResult.Made => true,
                FieldGoalResult.Missed => DoesMissedFieldGoalKickAreaEndPlay(GoalKickArea),
                _ => false,
            };
        }

        /// <summary>
        /// Confirmed has a private setter, so this is the only way to set it, and nothing here
        /// clears it again.
        /// </summary>
        public void Confirm()
        {
            Confirmed = true;
        }

        public YardLine GetNextLineOfScrimmageAfterMiss(YardLine previousLineOfScrimmage, 
            YardLine holderPosition,
            TeamId offenseTeamId, 
            int minimumYards,
            bool isCalculatedFromHolderPosition, 
            FieldRules fieldRules)
        {
            // The holder's spot is used only when the caller asks for it and supplies one;
            // otherwise the previous line of scrimmage is the starting point.
            var lineOfScrimmage = isCalculatedFromHolderPosition && (holderPosition != null)
                ? holderPosition
                : previousLineOfScrimmage;

            var twentyYardLine = new YardLine(offenseTeamId, minimumYards);
            // The result is floored at minimumYards on the offense's side, as judged by
            // IsGreaterOrEqual for the offense. For example, with minimumYards 20, a start that is
            // not at or past the offense's 20 becomes that 20 line.
            if (!lineOfScrimmage.IsGreaterOrEqual(twentyYardLine, offenseTeamId, fieldRules))
            {
                lineOfScrimmage = twentyYardLine;
            }

            return lineOfScrimmage;
        }

        private static bool DoesMissedFieldGoalKickAreaEndPlay(GoalKickArea? kickArea)
        {
            return kickArea.In(Domain.Shared.GoalKickArea.WideLeft, Domain.Shared.GoalKickArea.WideRight,
                Domain.Shared.GoalKickArea.LeftUpright, Domain.Shared.GoalKickArea.RightUpright, Domain.Shared.GoalKickArea.Crossbar);
        }
    }
}
