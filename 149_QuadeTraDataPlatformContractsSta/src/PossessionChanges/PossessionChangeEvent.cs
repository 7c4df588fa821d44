/*
 * Binds possession change attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.PossessionChanges;

public sealed class PossessionChangeEvent : BasketballEvent<PossessionChangeAttributes>;
