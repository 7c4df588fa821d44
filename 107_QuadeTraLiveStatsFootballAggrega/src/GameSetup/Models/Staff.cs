/*
 * A Person with a staff type added, fixed at initialisation.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    using DomainModels = Domain.Events.Setup.Models;

    public sealed class Staff : Person
    {
        public DomainModels.StaffType Type { get; init; }
    }
}
