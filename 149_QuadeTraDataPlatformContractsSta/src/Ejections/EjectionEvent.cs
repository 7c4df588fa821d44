/*
 * Binds ejection attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Ejections
{
    public sealed class EjectionEvent : BasketballEvent<EjectionAttributes>;
}
