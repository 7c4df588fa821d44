/*
 * Declares an empty partial part of MessageTranslator and a version string with two key names, all
 * internal to this assembly.
 */
namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;

/// <inheritdoc />
public sealed partial class MessageTranslator : IMessageTranslator
{
}

public static class BasketballEventConstants
{
    internal const string Version = "2.0.0";
    internal const string StatsEngineIdKey = "statsEngineId";
    internal const string StatsEngineCompetitorIdKey = "competitorStatsEngineId";
}
