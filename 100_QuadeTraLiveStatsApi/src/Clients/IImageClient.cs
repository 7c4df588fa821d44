using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Models;

namespace QuadeTra.LiveStats.Api.Clients;

public interface IImageClient
{
    /// <summary>
    /// Downloads the image at the URL; resolves to null on any failure rather than throwing.
    /// </summary>
    Task<ImageData?> GetImageAsync(string imageUrl);
}
