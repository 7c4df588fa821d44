using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    /// <summary>
    /// One licence option as the licence flags read it: its name and its value ("yes" grants it).
    /// </summary>
    public class LicenseOption
    {
        public LicenseOptionName Name { get; set; }

        public string Value { get; set; }
    }
}
