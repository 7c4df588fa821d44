/*
 * Records, per fixture, the id of the last acknowledged message.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.Publishing
{
    public class FixturePublishStatus
    {
        public string FixtureId { get; set; }

        public int LastAcknowlegedMessageId { get; set; }
    }
}
