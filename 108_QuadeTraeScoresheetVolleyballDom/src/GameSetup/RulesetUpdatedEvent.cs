/*
 * Event that carries an updated Ruleset. The parameterless constructor leaves it null, and the
 * other constructor stores the given instance.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class RulesetUpdatedEvent : VolleyballEvent
{
    [DataMember(Name = "ruleset")] public Ruleset Ruleset { get; set; }

    public RulesetUpdatedEvent() { }

    public RulesetUpdatedEvent(Ruleset ruleset)
    {
        Ruleset = ruleset;
    }
}
