/*
 * Result of a free-throw suggestion: a flag saying whether to prompt for free throws, plus a
 * nullable count of how many to award.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public sealed class AwardedFreeThrowsModel
    {
        public AwardedFreeThrowsModel(bool promptFreeThrows, AwardedFreeThrows? freeThrowCount)
        {
            PromptFreeThrows = promptFreeThrows;
            FreeThrowCount = freeThrowCount;
        }

        /// <summary>
        /// The FIBA calculator always passes a value here, using None when it prompts but cannot
        /// choose a count.
        /// </summary>
        [DataMember(Name = "freeThrowCount")]
        public AwardedFreeThrows? FreeThrowCount { get; set; }

        [DataMember(Name = "promptFreeThrows")]
        public bool PromptFreeThrows { get; set; }
    }
}
