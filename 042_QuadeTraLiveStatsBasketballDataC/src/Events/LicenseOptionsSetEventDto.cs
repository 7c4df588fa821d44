/*
 * Carries a fixture's license options as an event. The two-argument constructor sets the inherited
 * FixtureId and the options, while the empty constructor leaves both unset.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public class LicenseOptionsSetEventDto : EventDto
{
    [DataMember(Name = "options")]
    public LicenseOptionsDto Options { get; set; }
        
    public LicenseOptionsSetEventDto() { }
        
    public LicenseOptionsSetEventDto(string fixtureId, LicenseOptionsDto options)
    {
        FixtureId = fixtureId;
        Options = options;
    }
}
