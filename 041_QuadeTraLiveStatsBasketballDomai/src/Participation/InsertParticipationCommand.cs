/*
 * Represents the insertion of a new participation action at a chosen position and time. It carries
 * one array of player ids for each team, alongside the position and insert time that the base type
 * holds.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Participation
{
    /// <summary>
    /// Represents a command to insert a new on-court player participation event into the game.
    /// </summary>
    [DataContract]
    public sealed class InsertParticipationCommand : InsertGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "team1Participants")]
        public long[] Team1Participants { get; set; }

        [DataMember(IsRequired = true, Name = "team2Participants")]
        public long[] Team2Participants { get; set; }

        /// <summary>
        /// Both lists start empty, so an instance built this way never holds null arrays until a
        /// setter or deserialization replaces them.
        /// </summary>
        public InsertParticipationCommand()
        {
            Team1Participants = [];
            Team2Participants = [];
        }

        /// <summary>
        /// The arrays are kept as passed, so null or shared arrays pass through, unlike the empty
        /// arrays the parameterless path sets.
        /// </summary>
        public InsertParticipationCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position, InsertTime insertTime, long[] team1Participants, long[] team2Participants)
            : base(commandId, correlationId, fixtureId, position, insertTime)
        {
            this.Team1Participants = team1Participants;
            this.Team2Participants = team2Participants;
        }
    }
}
