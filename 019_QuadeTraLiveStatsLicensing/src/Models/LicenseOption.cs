/*
 * One named license option with its string value; granted options use "yes".
 */
using QuadeTra.LiveStats.Licensing.Contracts;

namespace QuadeTra.LiveStats.Licensing.Models
{
    public sealed class LicenseOption
    {
        public required LicenseOptionName Name { get; set; }

        public required string Value { get; set; }
    }
}
