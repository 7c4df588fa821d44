/*
 * Quality assessment of an event: an overall score and flag, general error messages, and
 * per-attribute errors, each keyed and carrying its own score.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public sealed class Confidence
    {
        public float Score { get; set; }
        public bool Flagged { get; set; }
        public string[] Errors { get; set; } = [];
        public EventAttributeError[] AttributeErrors { get; set; } = [];
    }

    public sealed class EventAttributeError
    {
        public string Key { get; set; }
        public string[] Errors { get; set; }
        public float Score { get; set; }
    }
}
