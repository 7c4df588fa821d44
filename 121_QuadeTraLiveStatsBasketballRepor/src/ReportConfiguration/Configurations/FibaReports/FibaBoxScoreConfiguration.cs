/*
 * Box-score settings holding one flag, showEfficiency, which defaults to off. Equality and the
 * hash both depend on that flag alone, so two instances with the same value count as the same
 * settings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations.FibaReports
{
    [DataContract]
    public class FibaBoxScoreConfiguration : ConfigurationBase, IEquatable<FibaBoxScoreConfiguration>
    {
        [DataMember(Name = "showEfficiency")]
        public bool ShowEfficiency { get; set; }

        public FibaBoxScoreConfiguration()
        {
            // Off by default, so an empty stored JSON object, or no stored settings at all, yields
            // a box score with the flag cleared.
            ShowEfficiency = false;
        }

        public bool Equals(FibaBoxScoreConfiguration? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ShowEfficiency == other.ShowEfficiency;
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

            return Equals((FibaBoxScoreConfiguration)obj);
        }

        public override int GetHashCode()
        {
            return ShowEfficiency.GetHashCode();
        }

        public static bool operator ==(FibaBoxScoreConfiguration? left, FibaBoxScoreConfiguration? right)
        {
            // The static object.Equals returns true for two nulls and false for one, then calls
            // the Equals(object) override, so these operators need no null checks of their own.
            return Equals(left, right);
        }

        public static bool operator !=(FibaBoxScoreConfiguration? left, FibaBoxScoreConfiguration? right)
        {
            return Equals(left, right) is false;
        }
    }
}
