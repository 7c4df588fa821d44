/*
 * Data contract listing the authorised statisticians. This class does not apply the static limits
 * of 2 and 4 to the array.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo
{
    [DataContract]
    public class StatisticiansInfoViewModel
    {
        public static readonly int MaximumAllowedAuthorisedStatisticians = 4;
        public static readonly int MinimumAuthorisedStatisticians = 2;

        [DataMember(Name = "authorisedStatisticians", IsRequired = true)]
        public StatisticianViewModel[] AuthorisedStatisticians { get; set; }
    }
}
