/*
 * Pairs an image URL with an ImagePosition; matches carry arrays of these.
 */
using QuadeTra.LiveStats.Licensing.Contracts;

namespace QuadeTra.LiveStats.Licensing.Models
{
    public sealed class Image
    {
        public required string Url { get; set; }

        public required ImagePosition Position { get; set; }
    }
}
