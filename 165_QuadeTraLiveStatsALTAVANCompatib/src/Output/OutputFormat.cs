/*
 * Output formats, used as keys for published content and when naming files.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output
{
    public enum OutputFormat
    {
        Xml,
        Serial,
        Pak
    }
}
