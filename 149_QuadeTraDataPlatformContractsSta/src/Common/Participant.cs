/*
 * Links a participant ID to its competitor ID and to the role it had in the event.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public sealed class Participant
    {
        public string CompetitorId { get; set; }
        public string Id { get; set; }
        public ParticipantType Type { get; set; }
    }
}
