/*
 * Pairs a fixture id with its last acknowledged message id.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing
{
    public class FixturePublishStatus
    {
        public string FixtureId { get; set; }

        public int LastAcknowlegedMessageId { get; set; }
    }
}
