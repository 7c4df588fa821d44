/*
 * Two switches for free-throw handling: whether an assist may be credited on a free throw, and
 * whether the game clock resumes after one.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record FreeThrowConfiguration
    {
        [DataMember]
        public required bool IsAssistEnabledForFreeThrow { get; init; }

        [DataMember]
        public required bool ShouldResumeClockAfterFreeThrow { get; init; }
    }
}
