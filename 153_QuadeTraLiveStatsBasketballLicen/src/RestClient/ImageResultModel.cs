/*
 * Downloaded image as Base64 text plus its lower-cased file extension.
 */
namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient
{
    public class ImageResultModel
    {
        public string Base64 { get; set; }

        public string Format { get; set; }
    }
}
