/*
 * Base for containers whose actions change the score. Each container stores the running totals
 * after its own action. UpdateScores takes the subclass's score change and adds the previous
 * scoring container's totals, so containers must be updated in game order for the chain to be
 * right. The assist and rebound are optional member actions assigned through SetMemberAction, and
 * RemoveAction clears whichever one matches.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Rebound;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public abstract class ScoringActionContainerViewModel : GameActionContainerViewModel
    {
        private AssistViewModel assist;
        private ReboundViewModel rebound;

        [DataMember(IsRequired = true, Name = "team1Score")]
        public int Team1Score { get; set; }

        [DataMember(IsRequired = true, Name = "team2Score")]
        public int Team2Score { get; set; }

        [DataMember(IsRequired = false, Name = "assist")]
        public AssistViewModel Assist
        {
            get { return assist; }
            set { SetMemberAction(out assist, value); }
        }

        [DataMember(IsRequired = false, Name = "rebound")]
        public ReboundViewModel Rebound
        {
            get { return rebound; }
            set { SetMemberAction(out rebound, value); }
        }

        internal Score GetScore() { return new Score(Team1Score, Team2Score); }

        /// <summary>
        /// Totals are overwritten, not accumulated on top of old values. For example, previous
        /// totals of 40–38 and a Team1 change of (2, 0) give 42–38. With no previous container, the
        /// totals equal the change alone.
        /// </summary>
        internal void UpdateScores(ScoringActionContainerViewModel previousScoringContainer)
        {
            Score addedScore = GetScoreChange();
            Team1Score = addedScore.Score1;
            Team2Score = addedScore.Score2;
            if (previousScoringContainer != null)
            {
                Team1Score += previousScoringContainer.Team1Score;
                Team2Score += previousScoringContainer.Team2Score;
            }
        }

        /// <summary>
        /// Compares by reference. Returns false when the action is neither the assist nor the
        /// rebound, so subclass overrides can fall through to here.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (assist == action)
                assist = null;
            else if (rebound == action)
                rebound = null;
            else
                return false;

            return true;
        }

        /// <summary>
        /// Supplied by each subclass as the points its own actions add, before previous totals are
        /// added.
        /// </summary>
        internal abstract Score GetScoreChange();

        internal abstract bool NeedsRebound();
    }
}
