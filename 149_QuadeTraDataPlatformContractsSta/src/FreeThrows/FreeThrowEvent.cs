/*
 * Binds free throw attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.FreeThrows
{
    public sealed class FreeThrowEvent : BasketballEvent<FreeThrowAttributes>;
}
