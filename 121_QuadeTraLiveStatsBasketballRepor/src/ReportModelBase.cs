/*
 * Report settings: a right-to-left flag, its derived HTML direction, and a names format.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService;

public class ReportModelBase
{
    public bool IsRtl { get; set; }

    public string HtmlTextDirection
    {
        get
        {
            // IsRtl defaults to false, so unset models render "ltr".
            return IsRtl ? "rtl" : "ltr";
        }
    }

    public NamesFormat NamesFormat { get; set; }
}
