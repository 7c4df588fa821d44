using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using ImageInfo = QuadeTra.LiveStats.Basketball.DataContracts.Printing.ImageInfo;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

/// <summary>
/// Takes a game's report header and footer from its pre-game setup: the competition's images of
/// type header and footer, downloaded by the image client. An image without a URL, or one that
/// can't be had, keeps the print settings the game has.
/// </summary>
public sealed class GameImagesPrematchHandler : IGameImagesHandler
{
    private readonly ILogger<GameImagesPrematchHandler> _logger;
    private readonly IPrintManager _printManager;
    private readonly ISetupDataProvider _setupDataProvider;
    private readonly IImageClient _imageClient;

    public GameImagesPrematchHandler(ILogger<GameImagesPrematchHandler> logger, IPrintManager printManager,
        ISetupDataProvider setupDataProvider, IImageClient imageClient)
    {
        _logger = logger;
        _printManager = printManager;
        _setupDataProvider = setupDataProvider;
        _imageClient = imageClient;
    }

    public async Task ApplyPrintImagesAsync(string fixtureId)
    {
        var images = _setupDataProvider.Get(fixtureId)?.MatchInformation.Competition?.Images ?? [];
        foreach (var image in images.Where(i => i.Type != null && !string.IsNullOrEmpty(i.Url)))
        {
            var data = await _imageClient.GetImageAsync(image.Url);
            if (data == null)
            {
                _logger.LogWarning("[{fixtureId}] The competition's {type} image could not be downloaded.", fixtureId, image.Type);
                continue;
            }

            var imageInfo = new ImageInfo(data.Base64, data.Format);
            if (image.Type == ImageType.Header)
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
