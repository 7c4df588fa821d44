/*
 * Carries one optional game setup under the name gameSetup, so a result may hold no setup.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    [DataContract]
    public class GetGameSetupResultViewModel
    {
        [DataMember(Name = "gameSetup", IsRequired = false)]
        public GameSetupViewModel GameSetup { get; set; }
    }
}
