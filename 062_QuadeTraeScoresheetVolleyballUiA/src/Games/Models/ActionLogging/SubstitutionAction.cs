/*
 * Records the substitutions made in a set, each team's substitution totals and the players
 * recovered from injury. It also lists the players a substitution involves, with the court status
 * each must have.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    public class SubstitutionAction : GameAction, IPlayerGameAction
    {
        public override ActionType Type => ActionType.Substitution;

        [DataMember(Name = "substitutions")]
        public List<SubstitutionItem> Substitutions { get; set; }

        [DataMember(Name = "teamOneSubstitutionsMade")]
        public int TeamOneSubstitutionsMade { get; set; }

        [DataMember(Name = "teamTwoSubstitutionsMade")]
        public int TeamTwoSubstitutionsMade { get; set; }

        [DataMember(Name = "recoveredPlayers")]
        public List<TeamPlayer> RecoveredPlayers { get; set; }

        public SubstitutionAction(Guid id, int gamesetNumber, DateTime time)
            : base(id, gamesetNumber, time)
        {
            // Both lists start empty, so a new action can be enumerated by GetPlayers and the
            // injury flagger without null checks.
            Substitutions = new List<SubstitutionItem>();
            RecoveredPlayers = new List<TeamPlayer>();
        }

        /// <summary>
        /// For each substitution, the outgoing player must be on court. The incoming player must be
        /// on the bench and is skipped when PlayerInId is null.
        /// </summary>
        public IEnumerable<ActionPlayer> GetPlayers()
        {
            foreach (var substitution in Substitutions)
            {
                yield return new ActionPlayer(substitution.PlayerOutId, RequiredPlayerStatus.OnCourt);

                if (substitution.PlayerInId.HasValue)
                {
                    yield return new ActionPlayer(substitution.PlayerInId.Value, RequiredPlayerStatus.OnBench);
                }
            }
        }
    }

    [DataContract]
    public class TeamPlayer
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public long PlayerId { get; set; }

        public TeamPlayer()
        {

        }

        /// <summary>
        /// Pairs a team with a player id. The injury flagger compares these by PlayerId alone,
        /// except when checking sanctions.
        /// </summary>
        public TeamPlayer(TeamId teamId, long playerId)
        {
            TeamId = teamId;
            PlayerId = playerId;
        }
    }
}
