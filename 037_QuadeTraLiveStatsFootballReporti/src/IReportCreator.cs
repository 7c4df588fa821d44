/*
 * Declares a source of installed printer names and a names-format choice serialized as "local" or
 * "international" through data contracts.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.ReportingService
{
    public interface IPrintersProvider
    {
        string[] GetInstalledPrinters();
    }

    [DataContract]
    public enum NamesFormat
    {
        [EnumMember(Value = "local")]
        Local,
        [EnumMember(Value = "international")]
        International
    }
}
