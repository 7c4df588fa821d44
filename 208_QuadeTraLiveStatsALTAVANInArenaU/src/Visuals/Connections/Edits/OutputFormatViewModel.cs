/*
 * Pairs an OutputFormat value with its display title and its file extension, written with the
 * leading dot, such as ".xml".
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits
{
    public class OutputFormatViewModel
    {
        public OutputFormat Id { get; set; }

        public string Title { get; set; }

        public string FileExtension { get; set; }
    }
}
