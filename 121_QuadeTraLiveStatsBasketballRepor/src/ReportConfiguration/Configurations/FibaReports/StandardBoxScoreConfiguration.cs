/*
 * Box-score settings with a single show2PointPercentage flag, off unless stored JSON sets it.
 * Equality and hashing depend on that flag only, which lets the settings service skip writing
 * values that equal what is stored.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations.FibaReports
{
    [DataContract]
    public class StandardBoxScoreConfiguration : ConfigurationBase, IEquatable<StandardBoxScoreConfiguration>
    {
        [DataMember(Name = "show2PointPercentage")]
        public bool Show2PointPercentage { get; set; }

        public StandardBoxScoreConfiguration()
        {
            Show2PointPercentage = false;
        }

        public bool Equals(StandardBoxScoreConfiguration? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The runtime type is not checked here; the object overload is the one that rejects a
            // subclass.
            return Show2PointPercentage == other.Show2PointPercentage;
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

            return Equals((StandardBoxScoreConfiguration)obj);
        }

        public override int GetHashCode()
        {
            // bool.GetHashCode gives one of two values, so equal settings always share a hash.
            return Show2PointPercentage.GetHashCode();
        }

        public static bool operator ==(StandardBoxScoreConfiguration? left, StandardBoxScoreConfiguration? right)
        {
            // Delegates to object.Equals, so comparing with null never throws.
            return Equals(left, right);
        }

        public static bool operator !=(StandardBoxScoreConfiguration? left, StandardBoxScoreConfiguration? right)
        {
            return Equals(left, right) is false;
        }
    }
}
