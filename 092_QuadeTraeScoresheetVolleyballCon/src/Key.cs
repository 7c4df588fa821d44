namespace QuadeTra.eScoresheet.Volleyball.Configuration;

/// <summary>
/// Names the secret that ByteDecrypter decrypts; the members are the ones the readers ask for.
/// </summary>
public enum Key
{
    LocalStore,
    Webapi,
    Graylog,
    RemoteDataStore_CI,
    RemoteDataStore_UAT,
    RemoteDataStore_PROD,
    ReportStorage_CI,
    ReportStorage_UAT,
    ReportStorage_PROD
}
