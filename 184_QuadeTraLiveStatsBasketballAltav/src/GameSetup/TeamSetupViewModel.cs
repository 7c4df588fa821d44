/*
 * Data contract for one team's setup: id, names, coaching officials, colours and optional per-team
 * statisticians. The name, the short name and all three coach fields are required members.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    [DataContract]
    public class TeamSetupViewModel
    {
        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; set; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "shortName")]
        public string ShortName { get; set; }

        [DataMember(IsRequired = true, Name = "officialHeadCoach")]
        public string OfficialHeadCoach { get; set; }

        [DataMember(IsRequired = true, Name = "officialAssistantCoach1")]
        public string OfficialAssistantCoach1 { get; set; }

        [DataMember(IsRequired = true, Name = "officialAssistantCoach2")]
        public string OfficialAssistantCoach2 { get; set; }

        /// <summary>
        /// Not required. The wire name uses the "color" spelling while the property uses "Colour".
        /// </summary>
        [DataMember(Name = "primaryColor")]
        public string PrimaryColour { get; set; }

        [DataMember(Name = "secondaryColor")]
        public string SecondaryColour { get; set; }

        /// <summary>
        /// Optional here, unlike the required game-level StatisticiansInfo on GameSetupViewModel.
        /// </summary>
        [DataMember(Name = "statisticiansInfo", IsRequired = false)]
        public StatisticiansInfoViewModel StatisticiansInfo { get; set; }
    }
}
