using System.Runtime.Serialization;
using StatisticianRole = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.StatisticianRole;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    /// <summary>
    /// Statistician
    /// </summary>
    [DataContract]
    public class Statistician
    {   
        /// <summary>
        /// Statistician Id
        /// </summary>
        [DataMember(Name = "id", IsRequired = true)]
        public int Id { get; set; }

        /// <summary>
        /// Statistician Role
        /// </summary>
        [DataMember(Name = "role", IsRequired = true)]
        public StatisticianRole Role { get; set; }

        /// <summary>
        /// Statistician Name
        /// </summary>
        [DataMember(Name = "name", IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Statistician Surname
        /// </summary>
        [DataMember(Name = "surname", IsRequired = true)]
        public string Surname { get; set; }
    }
}
