/*
 * Storage wrapper that pairs a LiteDB document id with its license.
 */
using LiteDB;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.License
{
    public class LicenseEntry
    {
        [BsonId]
        public string Id { get; set; }
        public LicenseEntity License { get; set; }
    }
}
