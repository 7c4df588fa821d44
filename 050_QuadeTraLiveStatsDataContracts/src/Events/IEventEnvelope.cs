/*
 * Contract for any DTO that carries a fixture id and an events array.
 */
namespace QuadeTra.LiveStats.DataContracts.Events
{
    public interface IEventEnvelope : IDto, IObjectWithFixtureId
    {
        Event[] Events { get; set; }
    }
}
