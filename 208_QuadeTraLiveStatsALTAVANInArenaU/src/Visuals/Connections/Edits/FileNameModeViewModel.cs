/*
 * Immutable description of one file-name mode: its FileNameMode value, display title, sample name
 * before any format extension is appended, and help text, all fixed by the constructor.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits
{
    public class FileNameModeViewModel
    {
        public FileNameMode Id { get; }

        public string Title { get; }

        public string SampleFileName { get; }

        public string Description { get; }

        public FileNameModeViewModel(FileNameMode id, string title, string sampleFileName, string description)
        {
            Id = id;
            Title = title;
            SampleFileName = sampleFileName;
            Description = description;
        }
    }
}
