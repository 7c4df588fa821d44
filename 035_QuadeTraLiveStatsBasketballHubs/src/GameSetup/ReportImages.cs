/*
 * Subclasses supply a report's header and footer images as Base64 text, each with a type string.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup
{
    public abstract class ReportImages
    {
        public abstract string HeaderBase64 { get; }

        public abstract string FooterBase64 { get; }

        public abstract string HeaderType { get; }

        public abstract string FooterType { get; }
    }
}
