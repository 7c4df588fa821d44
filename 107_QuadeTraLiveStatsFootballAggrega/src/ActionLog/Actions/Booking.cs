// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class Booking : Action, ICausing
    {
        public Booking(int id, Phase phase, TimeSpan time)
            : base(id, phase, time)
        {
        }

        public TeamId TeamId { get; set; }

        public CardType CardType { get; set; }

        public BookingReason? Reason { get; set; }

        /// <summary>
        /// A player or a staff member of the team.
        /// </summary>
        public int? TeamMemberId { get; set; }

        /// <summary>
        /// A red or second yellow card sends the team member off.
        /// </summary>
        public bool IsEjecting => CardType is CardType.Red or CardType.SecondYellow;
    }
}
