/*
 * Shared report view-model settings: HtmlTextDirection turns IsRtl into the HTML dir value, "rtl"
 * or "ltr".
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
    public class ReportModelBase
    {
        public bool IsRtl { get; set; } 

        public string HtmlTextDirection => IsRtl ? "rtl" : "ltr"; 

        public NamesFormat NamesFormat { get; set; }
    }
}
