/*
 * Binds participation attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Participations
{
    public sealed class ParticipationEvent : BasketballEvent<ParticipationAttributes>;
}
