using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Services;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

/// <summary>
/// Takes a game's report header and footer from the active licence: the licensed match whose id is
/// the fixture's brings the image URLs, and the licence service downloads them. A game with no
/// licensed match, or an image that can't be had, keeps the print settings it has.
/// </summary>
public sealed class GameImagesLicenseHandler : IGameImagesHandler
{
    private readonly ILogger<GameImagesLicenseHandler> _logger;
    private readonly IPrintManager _printManager;
    private readonly IActiveLicenseProvider _activeLicenseProvider;
    private readonly ILicenseDataService _licenseDataService;

    public GameImagesLicenseHandler(ILogger<GameImagesLicenseHandler> logger, IPrintManager printManager,
        IActiveLicenseProvider activeLicenseProvider, ILicenseDataService licenseDataService)
    {
        _logger = logger;
        _printManager = printManager;
        _activeLicenseProvider = activeLicenseProvider;
        _licenseDataService = licenseDataService;
    }

    public async Task ApplyPrintImagesAsync(string fixtureId)
    {
        var match = _activeLicenseProvider.GetActiveLicense()?.Matches.FirstOrDefault(m =>
            fixtureId == m.Id.StatsEngineExternalId || fixtureId == m.Id.StatsEngineId?.ToString() || fixtureId == m.Id.QuadeTraId?.ToString());
        if (match == null)
        {
            return;
        }

        foreach (var image in match.Images.Where(i => i.Position != ImagePosition.Unspecified))
        {
            var data = await _licenseDataService.GetImageDataAsync(image.Url);
            if (data == null)
            {
                _logger.LogWarning("[{fixtureId}] The licence's {position} image could not be downloaded.", fixtureId, image.Position);
                continue;
            }

            var imageInfo = new ImageInfo(data.Base64, data.Format);
            if (image.Position == ImagePosition.Header)
            {
                _printManager.ApplyHeader(fixtureId, imageInfo);
            }
            else
            {
                _printManager.ApplyFooter(fixtureId, imageInfo);
            }
        }
    }
}
