/*
 * Serializable suggestion that pairs the awarded free throws with a fast-break flag; the data
 * contract requires both.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

    using System.Runtime.Serialization;

    [DataContract]
    public class FreeThrowSuggestionModel
    {
        /// <summary>
        /// Lets derived models such as FreeThrowDetailsSuggestionModel be created without arguments
        /// and then filled through setters.
        /// </summary>
        protected FreeThrowSuggestionModel()
        {
        }

        public FreeThrowSuggestionModel(AwardedFreeThrowsModel freeThrowsModel,
                                        bool isFastBreak)
        {
            AwardedFreeThrows = freeThrowsModel;
            IsFastBreak = isFastBreak;
        }

        [DataMember(IsRequired = true, Name = "freeThrowsModel")]
        public AwardedFreeThrowsModel AwardedFreeThrows { get; set; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }
    }
