// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// A substitution is logged one player at a time, so either side may still be missing.
    /// </summary>
    public sealed class Substitution : Action
    {
        public Substitution(int id, Phase phase, TimeSpan time, TeamId teamId)
            : base(id, phase, time)
        {
            TeamId = teamId;
        }

        public TeamId TeamId { get; set; }

        public int? OutPlayerId { get; set; }

        public int? InPlayerId { get; set; }

        public void SetPlayer(int playerId, bool isOut)
        {
            if (isOut)
            {
                OutPlayerId = playerId;
            }
            else
            {
                InPlayerId = playerId;
            }
        }

        public void RemovePlayer(int playerId)
        {
            if (OutPlayerId == playerId)
            {
                OutPlayerId = null;
            }

            if (InPlayerId == playerId)
            {
                InPlayerId = null;
            }
        }
    }
}
