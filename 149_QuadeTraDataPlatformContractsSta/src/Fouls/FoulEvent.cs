/*
 * Binds foul attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Fouls
{
    public sealed class FoulEvent : BasketballEvent<FoulAttributes>;
}
