/*
 * Binds substitution attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Substitutions
{
    public sealed class SubstitutionEvent : BasketballEvent<SubstitutionAttributes>;
}
