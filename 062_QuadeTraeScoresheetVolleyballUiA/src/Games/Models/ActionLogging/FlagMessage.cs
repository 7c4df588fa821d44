/*
 * Wraps one flag type that marks an issue on a game action; GameAction adds and removes these by
 * type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public class FlagMessage
{
    public FlagMessage(FlagType flagType)
    {
        FlagType = flagType;
    }

    /// <summary>
    /// Type of issue marked.
    /// </summary>
    [DataMember(Name = "flagType")]
    public FlagType FlagType { get; set; }
}
