/*
 * Exercises the country and sport lookups and the statistician network HTTP client. Each client
 * test points the client at a RecordingHttpServer, so it can check both the request path the
 * client sent and how the client turned the canned reply into a result type. The remaining tests
 * cover the package-list storage round trip, FTP URL normalisation and the data platform test
 * switch.
 */
using QuadeTra.Constants;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Helpers;
using QuadeTra.LiveStats.AutoUpdater.DataContracts;
using QuadeTra.LiveStats.AutoUpdater.Service;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.StatisticianNetwork;
using Xunit;
using AltavelCountries = QuadeTra.LiveStats.Basketball.Altavel.Countries;
using Countries = QuadeTra.LiveStats.Countries;

namespace Core.Tests;

public class LookupAndClientTests
{
    [Fact]
    public void Countries_are_found_by_ioc_code_in_any_case()
    {
        // The code is given in lower case and must still resolve. The second registry comes from
        // another namespace and exposes the ISO code under a differently named property.
        var country = new Countries.CountryRegistry().FindByIocCode("ger");
        Assert.Equal(("DE", "Germany"), (country.IsoTwoLetterCode, country.Name));
        Assert.Equal("DE", new AltavelCountries.CountryRegistry().FindByIocCode("ger").TwoLettersIsoCode);
    }

    [Theory]
    [InlineData(null)]
    [InlineData(" ")]
    [InlineData("XXX")]
    public void Blank_or_unknown_ioc_codes_find_no_country(string ioc)
    {
        Assert.Null(new Countries.CountryRegistry().FindByIocCode(ioc));
        // Sits beside the failed lookups to show that they fail on the code, not because the
        // registry is empty.
        Assert.True(new Countries.CountryRegistry().GetAllCountries().Length > 200);
    }

    [Theory]
    [InlineData(Sports.GreyhoundRacing, "Greyhounds")]
    [InlineData(999, "Unknown SportId 999")]
    public void Sport_ids_name_their_sport(int sportId, string name)
    {
        Assert.Equal(name, sportId.SportName());
        // For a known sport, name-to-id inverts SportName. The "Unknown SportId 999" text produced
        // for an unknown id maps back to 0, not to 999.
        Assert.Equal(name.StartsWith("Unknown") ? 0 : sportId, Sports.SportId(name));
    }

    [Theory]
    [InlineData("greyhounds")]
    [InlineData("GreyhoundRacing")]
    [InlineData(" ")]
    public void Sport_names_match_exactly_or_give_zero(string name)
    {
        // Different case, the constant's own member name and blank text all give 0, so only the
        // exact display text, such as "Greyhounds", matches.
        Assert.Equal(0, Sports.SportId(name));
    }

    [Theory]
    [InlineData("42", "/api.php/statistician/get/id/42/YOUR_API_KEY")]
    [InlineData("ann@example.com", "/api.php/statistician/get/email/ann@example.com/YOUR_API_KEY")]
    public async Task Statisticians_are_verified_by_id_or_by_email(string emailOrId, string path)
    {
        // The answer function ignores the path, so the single recorded request is the only thing
        // that tells the id route from the email route.
        using var server = new RecordingHttpServer { Answer = _ => (200, "{\"UserId\":42,\"FirstName\":\"Ann\",\"SecondName\":\"Lee\"}") };
        using var client = new StatisticianNetworkHttpClient(server.Url);
        var result = await client.Verify(emailOrId);
        // A digit string such as "42" goes under /id/, while any other text goes under /email/.
        Assert.Equal(path, server.Requests.Single().PathAndQuery);
        Assert.Equal((StatsNetworkOperationResultType.Success, 42, "Ann", "Lee"),
            (result.ResultType, result.StatisticianId, result.StatisticianFirstName, result.StatisticianSecondName));
    }

    [Fact]
    public async Task An_unknown_statistician_is_reported_as_not_found()
    {
        // A 404 with an empty body stands for the network not knowing the given id.
        using var server = new RecordingHttpServer { Answer = _ => (404, "") };
        using var client = new StatisticianNetworkHttpClient(server.Url);
        Assert.Equal(StatsNetworkOperationResultType.StatisticianIsNotFoundOnNetwork, (await client.Verify("7")).ResultType);
    }

    /// <summary>
    /// Each reply is a three-element array of status, message and id. Only "success" yields an id,
    /// and a body that is not JSON is reported as a failed registration rather than thrown.
    /// </summary>
    [Theory]
    [InlineData("[\"success\", \"\", \"17\"]", StatsNetworkOperationResultType.Success, 17)]
    [InlineData("[\"error\", \"Email taken\", \"0\"]", StatsNetworkOperationResultType.UnableToRegister, null)]
    [InlineData("not json", StatsNetworkOperationResultType.UnableToRegister, null)]
    public async Task Registration_answers_are_parsed(string answer, StatsNetworkOperationResultType type, int? id)
    {
        using var server = new RecordingHttpServer { Answer = _ => (200, answer) };
        using var client = new StatisticianNetworkHttpClient(server.Url);
        var result = await client.Register("ann@example.com", "Ann", "Lee", "pw");
        Assert.Equal((type, id), (result.ResultType, result.StatisticianId));
        var request = server.Requests.Single();
        Assert.Equal(("POST", "/api.php/statistician/register/YOUR_API_KEY"), (request.Method, request.PathAndQuery));
        // The body is expected to carry the retyped password field, so the client sends the
        // password a second time as its confirmation.
        Assert.Contains("\"RetypedPassword\":\"pw\"", request.Body);
    }

    [Fact]
    public async Task Login_is_refused_as_unreachable_without_a_salt()
    {
        using var server = new RecordingHttpServer { Answer = _ => (500, "") };
        using var client = new StatisticianNetworkHttpClient(server.Url);
        Assert.Equal(StatsNetworkOperationResultType.ServiceIsNotReachable, (await client.Login("ann@example.com", "pw")).ResultType);
        // Login asks for a salt first. When that request returns 500, the login ends as
        // unreachable without a second request, which the single recorded path confirms.
        Assert.Equal("/api.php/salt/YOUR_API_KEY", server.Requests.Single().PathAndQuery);
    }

    [Fact]
    public async Task Login_sends_a_password_whose_encoding_holds_a_slash_as_one_path_segment()
    {
        // The salt route answers with a salt. Any other path succeeds only when splitting it on
        // '/' gives exactly 7 pieces, so an unescaped slash in the encoded password would add a
        // piece and get a 404.
        using var server = new RecordingHttpServer
        {
            Answer = path => path.StartsWith("/api.php/salt/") ? (200, "{\"salt\":\"salt\"}")
                : path.Split('/').Length == 7 ? (200, "{\"UserId\":42,\"FirstName\":\"Ann\",\"SecondName\":\"Lee\"}") : (404, "")
        };
        using var client = new StatisticianNetworkHttpClient(server.Url);
        // "Hello?" with the salt encodes to "SGVsbG8/c2FsdA==".
        var result = await client.Login("ann@example.com", "Hello?");
        Assert.Equal((StatsNetworkOperationResultType.Success, 42), (result.ResultType, result.StatisticianId));
    }

    [Fact]
    public void Package_lists_are_stored_with_enum_names_and_read_back()
    {
        var accessor = new VersionDetailsAccessor();
        var writer = new StringWriter();
        accessor.StoreVersionContents(writer, new[] { new PackageDetails { PackageType = PackageType.Zip, Platform = PackagePlatform.X64, FileSize = 10, FileName = "a.zip", Url = "http://h/a.zip" } });
        // Enums are written as their member names, under camel-cased property names.
        Assert.Contains("\"packageType\": \"Zip\"", writer.ToString());
        var package = accessor.LoadVersionContents(new StringReader(writer.ToString())).Single();
        Assert.Equal((PackageType.Zip, PackagePlatform.X64, "a.zip"), (package.PackageType, package.Platform, package.FileName));
        // A JSON null document makes loading throw rather than return an empty list.
        Assert.ThrowsAny<Exception>(() => accessor.LoadVersionContents(new StringReader("null")));
    }

    [Theory]
    [InlineData("host/dir", "ftp://host/dir/")]
    [InlineData("FTP://host", "FTP://host/")]
    [InlineData("ab", "ftp://ab/")]
    [InlineData("ftp.host", "ftp://ftp.host/")]
    public void Ftp_urls_get_the_scheme_and_a_trailing_slash(string url, string expected)
    {
        Assert.Equal(expected, FtpUrlHelper.AdjustFtpUrl(url));
    }

    [Theory]
    [InlineData(true, "F1", true)]
    [InlineData(true, null, false)]
    [InlineData(false, "F1", false)]
    public void Data_platform_check_runs_only_when_asked_for_a_fixture(bool runTest, string fixtureId, bool runs)
    {
        // Run is true only when the flag is set and a fixture id is given. Either one missing
        // gives false.
        Assert.Equal(runs, new DataPlatformTestSettings(runTest, fixtureId).Run());
    }
}
