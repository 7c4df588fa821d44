/*
 * Settings type for reports with nothing to configure: it has no members, the settings service
 * never stores or reads it, and every instance equals every other of the same runtime type.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations
{
    public class DefaultReportConfiguration : ConfigurationBase, IEquatable<DefaultReportConfiguration>
    {
        public bool Equals(DefaultReportConfiguration? other)
        {
            return true;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DefaultReportConfiguration)obj);
        }

        public override int GetHashCode()
        {
            // A constant hash, since instances carry no state and compare equal to one another.
            return 1;
        }

        public static bool operator ==(DefaultReportConfiguration? left, DefaultReportConfiguration? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(DefaultReportConfiguration? left, DefaultReportConfiguration? right)
        {
            return Equals(left, right) is false;
        }
    }
}
