/*
 * Data contract holding a free-throw count and a fast-break flag, both required in the serialized
 * form.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    using System.Runtime.Serialization;

    [DataContract]
    public class FreeThrowSuggestionModel
    {
        [DataMember(IsRequired = true, Name = "freeThrowCount")]
        public int FreeThrowCount { get; set; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        public FreeThrowSuggestionModel(int freeThrowCount, bool isFastBreak)
        {
            this.FreeThrowCount = freeThrowCount;
            this.IsFastBreak = isFastBreak;
        }

        /// <summary>
        /// Lets subclasses such as FreeThrowDetailsSuggestionModel create an instance and fill the
        /// values through the property setters.
        /// </summary>
        protected FreeThrowSuggestionModel() { }
    }
}
