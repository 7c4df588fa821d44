/*
 * Serializable foul notation entry that combines a notation type view model, a free-throws count
 * and the period the foul belongs to.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public sealed class FoulNotationViewModel
    {
        public FoulNotationViewModel(FoulNotationTypeViewModel notationType, FoulNotationFreeThrowsCount freeThrowsCount, Period period)
        {
            NotationType = notationType;
            FreeThrowsCount = freeThrowsCount;
            Period = period;
        }

        /// <summary>
        /// Serialized as type, so clients see the nested object under that name rather than
        /// notationType.
        /// </summary>
        [DataMember(Name = "type")]
        public FoulNotationTypeViewModel NotationType { get; set; }

        [DataMember(Name = "freeThrowsCount")]
        public FoulNotationFreeThrowsCount FreeThrowsCount { get; set; }

        [DataMember(Name = "period")]
        public Period Period { get; set; }
    }
}
