/*
 * The totals element, reusing the per-player statistic types for attack, set, serve, defense,
 * block and misc, so team totals share one XML shape with player lines.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Totals
    {
        [XmlElement("attack")]
        public Attack TotalAttacks { get; set; }

        [XmlElement("set")]
        public DataContracts.Set TotalSets { get; set; }

        [XmlElement("serve")]
        public Serve TotalServes { get; set; }

        [XmlElement("defense")]
        public Defense TotalDigs { get; set; }

        [XmlElement("block")]
        public Block TotalBlocks { get; set; }

        [XmlElement("misc")]
        public Misc TotalMisc { get; set; }
    }
}
