/*
 * Immutable pair of a generated report's name and its file bytes, as returned by report
 * generation.
 */
namespace QuadeTra.eScoresheet.Volleyball.Reporting;

public class ReportBytes
{
    public string Name { get; }

    public byte[] Bytes { get; }

    public ReportBytes(string name, byte[] bytes)
    {
        Name = name;
        Bytes = bytes;
    }
}
