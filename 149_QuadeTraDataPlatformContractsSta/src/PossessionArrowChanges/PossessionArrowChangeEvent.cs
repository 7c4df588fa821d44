/*
 * Binds possession arrow change attributes to the shared basketball event envelope, adding no
 * members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.PossessionArrowChanges;

public sealed class PossessionArrowChangeEvent : BasketballEvent<PossessionArrowChangeAttributes>;
