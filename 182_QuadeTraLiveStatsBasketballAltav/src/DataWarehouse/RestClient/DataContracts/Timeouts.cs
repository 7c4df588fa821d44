/*
 * Holds a competition's timeout rules: an optional style, counts per period, half and extra time,
 * and a comma-separated list of allowed timeout kinds that GetAllowedTimeoutTypes turns into
 * ActionSubtype values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public class Timeouts
    {
        [DataMember(Name = "timeoutsStyle")]
        public TimeoutsStyle? TimeoutsStyle { get; set; }

        [DataMember(Name = "timeoutsPeriod1")]
        public int TimeoutsPeriod1 { get; set; }

        [DataMember(Name = "timeoutsPeriod2")]
        public int TimeoutsPeriod2 { get; set; }

        [DataMember(Name = "timeoutsPeriod3")]
        public int TimeoutsPeriod3 { get; set; }

        [DataMember(Name = "timeoutsPeriod4")]
        public int TimeoutsPeriod4 { get; set; }

        [DataMember(Name = "timeoutsHalf1")]
        public int TimeoutsHalf1 { get; set; }

        [DataMember(Name = "timeoutsHalf2")]
        public int TimeoutsHalf2 { get; set; }

        [DataMember(Name = "timeoutsExtraTime")]
        public int TimeoutsExtraTime { get; set; }

        [DataMember(Name = "timeoutsAllowed")]
        public string TimeoutsAllowed { get; set; }

        /// <summary>
        /// Lazily parses TimeoutsAllowed into ActionSubtype values and re-reads the property each
        /// time the result is enumerated.
        /// </summary>
        public IEnumerable<ActionSubtype> GetAllowedTimeoutTypes()
        {
            // A null, empty or whitespace-only list yields an empty sequence.
            if (string.IsNullOrWhiteSpace(TimeoutsAllowed))
            {
                yield break;
            }

            // Empty entries are dropped, so ",A,,B," is split into only A and B.
            string[] typesAsStrings = TimeoutsAllowed.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in typesAsStrings)
            {
                // Parsing ignores case, and an entry that does not parse is skipped without an
                // error.
                if (System.Enum.TryParse(s, true, out ActionSubtype actionSubtype))
                {
                    yield return actionSubtype;
                }
            }
        }
    }
}
