/*
 * Represents an edit to an existing participation action, giving its clock time and the full
 * player lists of both teams.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Participation
{
    /// <summary>
    /// 
    /// This command will update an labour event
    /// 
    /// </summary>
    [DataContract]
    public sealed class EditParticipationCommand : EditGameActionCommand
    {
 
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "team1Participants")]
        public long[] Team1Participants { get; set; }

        [DataMember(IsRequired = true, Name = "team2Participants")]
        public long[] Team2Participants { get; set; }

        /// <summary>
        /// participationId and isFlaggedForReview go to EditGameActionCommand. The arrays are
        /// stored by reference and not copied, so later changes by the caller show through. A null
        /// array is not rejected here.
        /// </summary>
        public EditParticipationCommand(Guid commandId, Guid correlationId, string fixtureId, int participationId, long[] team1Participants, long[] team2Participants, ClockTime clockTime, bool? isFlaggedForReview)
            : base(commandId, correlationId, fixtureId, participationId, isFlaggedForReview)
        {
            this.ClockTime = clockTime;
            this.Team1Participants = team1Participants;
            this.Team2Participants = team2Participants;
        }
    }
}
