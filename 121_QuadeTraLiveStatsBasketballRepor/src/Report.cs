/*
 * Immutable result of one report run: its type, file name, PDF bytes and whether its pages are
 * landscape, as built at the end of ReportGeneratorBase.GenerateReport.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public class Report
    {
        public ReportType Type { get; }
        public string Name { get; }
        public bool Landscape { get; }
        public byte[] Bytes { get; }

        public Report(ReportType type, string name, byte[] bytes, bool landscape)
        {
            Type = type;
            Name = name;
            Bytes = bytes;
            Landscape = landscape;
        }
    }
}
