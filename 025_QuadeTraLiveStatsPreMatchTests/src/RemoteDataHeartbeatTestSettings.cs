/*
 * Run switch, fixture and sport for the heartbeat test; the switch defaults off.
 */
#nullable enable

namespace QuadeTra.LiveStats.PreMatchTests;

public sealed record RemoteDataHeartbeatTestSettings(bool RunRemoteDataHeartbeatTest = false, string? FixtureId = null, int? sportId = null);
