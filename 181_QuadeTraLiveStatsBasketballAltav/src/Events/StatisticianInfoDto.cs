/*
 * A statistician working the game: an int id, a role from StatisticianRoleDto, and a name and
 * surname, each under its lowercase key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class StatisticianInfoDto
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "role")]
        public StatisticianRoleDto Role { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "surname")]
        public string Surname { get; set; }
    }
}
