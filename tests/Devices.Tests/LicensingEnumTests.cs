/*
 * Checks how Newtonsoft.Json reads the licensing REST models. REST strings such as "FLS" and
 * "basketball" map onto enum members with different names. Values an enum does not know fall back
 * to Unspecified instead of throwing.
 */
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels;
using Xunit;

namespace Devices.Tests;

public class LicensingEnumTests
{
    [Fact]
    public void ReadsALicenseWithTheRestValues()
    {
        const string json = """
            {"licenseCode":"L-1","product":"FLS","sport":"basketball",
             "licenseOptions":[{"name":"SCOREBOARD","value":"yes"}]}
            """;

        var license = JsonConvert.DeserializeObject<License>(json);

        Assert.Equal(Product.AltavelLiveStats, license.Product);
        Assert.Equal(Sport.Basketball, license.Sport);
        var option = Assert.Single(license.LicenseOptions);
        Assert.Equal(("SCOREBOARD", "yes"), (option.Name, option.Value));
    }

    [Theory]
    [InlineData("\"HEADER\"", ImageType.Header)]
    [InlineData("\"FOOTER\"", ImageType.Footer)]
    [InlineData("\"WATERMARK\"", ImageType.Unspecified)] // a value the enum does not know
    public void ReadsImageTypes(string value, ImageType expected)
    {
        // Each case wraps the value in an object that has only imageType, so the enum conversion
        // is the only thing under test.
        Assert.Equal(expected, JsonConvert.DeserializeObject<Image>("{\"imageType\":" + value + "}").ImageType);
    }

    [Theory]
    [InlineData("ALLOWCHANGE_AUTOTEAMRBs", LicenseOptionName.ApplyAutoTeamReboundsForFreeThrows)]
    [InlineData("ENABLE_SCOREBOARD_INTERFACE", LicenseOptionName.AllowToEnableScoreboardInterface)]
    [InlineData("SOMETHING_NEW", LicenseOptionName.Unspecified)]
    public void ReadsLicenseOptionNames(string value, LicenseOptionName expected)
    {
        // Deserializes a bare JSON string straight to the enum. The mixed-case "RBs" value must
        // map as written.
        Assert.Equal(expected, JsonConvert.DeserializeObject<LicenseOptionName>("\"" + value + "\""));
    }
}
