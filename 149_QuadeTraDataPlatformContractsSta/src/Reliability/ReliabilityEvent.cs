/*
 * Binds reliability attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Reliability;

public sealed class ReliabilityEvent : BasketballEvent<ReliabilityAttributes>;
