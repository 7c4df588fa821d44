/*
 * Holds on/off flags for play-by-play event categories. It is serialized as a data contract, so
 * each flag travels under the camelCase name given in its DataMember attribute.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so a new property added
    /// without that attribute would be left out of the payload.
    /// </summary>
    [DataContract]
    public class PlayByPlayFilterViewModel
    {
        [DataMember(Name = "showMadeFreeThrows")]
        public bool ShowMadeFreeThrows { get; set; }

        [DataMember(Name = "showMissedFreeThrows")]
        public bool ShowMissedFreeThrows { get; set; }

        [DataMember(Name = "showMadeFieldGoals")]
        public bool ShowMadeFieldGoals { get; set; }

        [DataMember(Name = "showMissedFieldGoals")]
        public bool ShowMissedFieldGoals { get; set; }

        [DataMember(Name = "showFouls")]
        public bool ShowFouls { get; set; }

        [DataMember(Name = "showTurnovers")]
        public bool ShowTurnovers { get; set; }

        [DataMember(Name = "showTimeouts")]
        public bool ShowTimeouts { get; set; }

        [DataMember(Name = "showSubstitutions")]
        public bool ShowSubstitutions { get; set; }
    }
}
