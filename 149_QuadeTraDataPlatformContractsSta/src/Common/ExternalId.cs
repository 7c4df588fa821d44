/*
 * Pairs an identifier string with a free-form type string.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public sealed class ExternalId
    {
        public string Id { get; set; }
        public string Type { get; set; }
    }
}
