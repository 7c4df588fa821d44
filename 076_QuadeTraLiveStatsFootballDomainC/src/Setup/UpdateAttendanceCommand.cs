namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the request to update attendance.
    /// </summary>
    [DataContract]
    public class UpdateAttendanceCommand : FootballCommandBase
    {
        /// <summary>
        /// Not required; when it is absent it sets attendance to zero.
        /// </summary>
        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }
    }
}
