/*
 * Holds an image as Base64 text along with its format name.
 */
namespace QuadeTra.LiveStats.Api.Models;

public sealed class ImageData
{
    public required string Base64 { get; init; }

    public required string Format { get; init; }
}
