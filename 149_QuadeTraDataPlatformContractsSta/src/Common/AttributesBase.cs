/*
 * Common base of the attributes payloads, contributing the IsCompleted flag.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public abstract class AttributesBase
    {
        public bool IsCompleted { get; set; }
    }
}
