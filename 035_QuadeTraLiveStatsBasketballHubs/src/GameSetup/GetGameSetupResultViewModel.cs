/*
 * Wraps one game setup in a data contract; the setup member may be absent from the input.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

[DataContract]
public class GetGameSetupResultViewModel
{
    [DataMember(Name = JsonKeys.GameSetup, IsRequired = false)]
    public GameSetupViewModel GameSetup { get; set; }
}
