/*
 * Holds the settings for a game-book report: a list of further report types and a nested
 * play-by-play filter, serialised under the camelCase names given in the DataMember attributes.
 * Value equality compares the report types as an unordered collection and hands the nested filter
 * to its own Equals, so a caller can tell whether new settings differ from stored ones.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations.AltavanReports
{
    [DataContract]
    public class GameBookConfiguration : ConfigurationBase, IEquatable<GameBookConfiguration>
    {
        [DataMember(Name = "additionalReportTypes")]
        public ReportType[] AdditionalReportTypes { get; set; } = null!;

        [DataMember(Name = "configuration")] public PlayByPlayConfiguration Configuration { get; set; } = null!;

        /// <summary>
        /// Fills both members with non-null values; when JSON that lacks a key is read into a fresh
        /// instance, the value set here stays.
        /// </summary>
        public GameBookConfiguration()
        {
            // With no settings stored for the fixture, no additional report is picked.
            AdditionalReportTypes = Array.Empty<ReportType>();
            Configuration = new PlayByPlayConfiguration();
        }

        public bool Equals(GameBookConfiguration? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The order of the report types is ignored. The nested filter is compared by the
            // static object.Equals, which handles a null on either side before it calls the
            // filter's own overload.
            return AreArraysEqual(AdditionalReportTypes, other.AdditionalReportTypes)
                   && Equals(Configuration, other.Configuration);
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

            return Equals((GameBookConfiguration)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Only the array length enters the hash, so arrays holding the same types in
                // another order still hash alike, as Equals needs.
                return ((AdditionalReportTypes is not null ? AdditionalReportTypes.Length.GetHashCode() : 0) * 397) ^
                       (Configuration is not null ? Configuration.GetHashCode() : 0);
            }
        }

        public static bool operator ==(GameBookConfiguration? left, GameBookConfiguration? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GameBookConfiguration? left, GameBookConfiguration? right)
        {
            return Equals(left, right) is false;
        }

        private static bool AreArraysEqual(IReadOnlyCollection<ReportType>? one, IReadOnlyCollection<ReportType>? two)
        {
            if (one is null && two is null)
            {
                return true;
            }

            if (one is null || two is null)
            {
                return false;
            }

            if (one.Count != two.Count)
            {
                return false;
            }

            return one.Except(two).Any() == false;
        }
    }
}
