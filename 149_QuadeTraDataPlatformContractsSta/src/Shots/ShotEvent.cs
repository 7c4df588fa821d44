/*
 * Binds shot attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Shots
{
    public sealed class ShotEvent : BasketballEvent<ShotAttributes>;
}
