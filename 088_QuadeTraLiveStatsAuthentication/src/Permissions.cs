/*
 * Permission names that Allows looks up in the handler's permission set. The first eleven share
 * the playbyplay-collection-webapi prefix and cover stream-key creation, live upstream writes, RDS
 * read, write, delete, archive and take-over, pre-match reads, any-fixture access and error
 * reports. The last two cover reading and writing the data platform.
 */
namespace QuadeTra.LiveStats.Authentication;

public static class Permissions
{
    public const string CreateStreamKey = "playbyplay-collection-webapi:streamkey-create";
    public const string PublishUpstreamData = "playbyplay-collection-webapi:liveaccess-write";
    public const string ReadFromRDS = "playbyplay-collection-webapi:rds-read";
    public const string WriteToRDS = "playbyplay-collection-webapi:rds-write";
    public const string DeleteFromRDS = "playbyplay-collection-webapi:rds-delete";
    public const string ArchiveDataInRDS = "playbyplay-collection-webapi:rds-archive";
    public const string RDSTakeOver = "playbyplay-collection-webapi:rds-takeover";
    public const string ReadPrematch = "playbyplay-collection-webapi:prematch-read";
    public const string AnyFixture = "playbyplay-collection-webapi:anyfixture";
    public const string ReadErrorReport = "playbyplay-collection-webapi:errorreports-read";
    public const string WriteErrorReport = "playbyplay-collection-webapi:errorreports-write";
    public const string ReadFromDataPlatform = "playbyplay-collection-data-platform:read";
    public const string WriteToDataPlatform = "playbyplay-collection-data-platform:write";
}
