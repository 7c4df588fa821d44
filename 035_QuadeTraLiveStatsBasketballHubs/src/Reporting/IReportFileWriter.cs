/*
 * Declares a contract for writing PDF report bytes under a report name.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    public interface IReportFileWriter
    {
        #region Methods

        /// <summary>
        /// Implementations decide what the returned string holds.
        /// </summary>
        string WriteToFile(byte[] pdfBytes, string reportName);

        #endregion
    }
}
