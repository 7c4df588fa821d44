/*
 * Image payload as Base64 text plus its format; both must be set at creation.
 */
namespace QuadeTra.LiveStats.Licensing.Models
{
    public sealed class ImageData
    {
        public required string Base64 { get; set; }

        public required string Format { get; set; }
    }
}
