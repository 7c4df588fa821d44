/*
 * Wraps one GameFeatures instance for injection and exposes three of its flags as shortcuts; the
 * other flags are read through GameFeatures.
 */
namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;

public sealed class GameFeaturesProvider(GameFeatures gameFeatures)
{
    public GameFeatures GameFeatures { get; } = gameFeatures;

    public bool IsProtestEnabled => GameFeatures.IsProtestEnabled;

    public bool IsChallengeEnabled => GameFeatures.IsChallengeEnabled;

    public bool IsMedicalAssistanceEnabled => GameFeatures.IsMedicalAssistanceEnabled;
}
