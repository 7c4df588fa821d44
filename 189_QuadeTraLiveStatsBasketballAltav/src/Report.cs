/*
 * Holds a generated report as its type, name and file bytes, all fixed at construction.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
  internal class Report
  {
    public ReportType Type { get; }

    public string Name { get; }

    public byte[] Bytes { get; }

    public Report(ReportType type, string name, byte[] bytes)
    {
      Type = type;
      Name = name;
      Bytes = bytes;
    }
  }
}
