/*
 * Holds the on/off switches for optional game features, serialized under camelCase names. Every
 * property is required, so an object initializer that leaves out any of the five flags does not
 * compile.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

[DataContract]
public class GameFeatures
{
    [DataMember(Name = "isProtestEnabled")] public required bool IsProtestEnabled { get; set; }

    [DataMember(Name = "isMedicalAssistanceEnabled")] public required bool IsMedicalAssistanceEnabled { get; set; }

    [DataMember(Name = "isChallengeEnabled")] public required bool IsChallengeEnabled { get; set; }

    [DataMember(Name = "isPrintSettingsEnabled")] public required bool IsPrintSettingsEnabled { get; set; }
    
    [DataMember(Name = "isCoinTossCaptainSelectionEnabled")] public required bool IsCoinTossCaptainSelectionEnabled { get; set; }
}
