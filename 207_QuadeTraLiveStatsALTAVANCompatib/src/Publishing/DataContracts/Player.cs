/*
 * One player element: statistic children for attack, set, serve, defense, block and misc, and
 * identifying attributes uni, code, name, checkname, oncourt, libero, gp and ms.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;
    using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;

    public class Player
    {
        [XmlElement("attack")]
        public Attack PlayerAttacks { get; set; }

        /// <summary>
        /// Qualified as DataContracts.Set so the name means this namespace's Set, whatever the
        /// imported feed messages namespace contains.
        /// </summary>
        [XmlElement("set")]
        public DataContracts.Set PlayerSets { get; set; }

        [XmlElement("serve")]
        public Serve PlayerServes { get; set; }

        [XmlElement("defense")]
        public Defense PlayerDigs { get; set; }

        [XmlElement("block")]
        public Block PlayerBlocks { get; set; }

        [XmlElement("misc")]
        public Misc PlayerMisc { get; set; }

        /// <summary>
        /// Pno is kept out of the XML; Team.GetPlayer matches players on it, and -1 marks the
        /// team's surrogate player.
        /// </summary>
        [XmlIgnore]
        public int Pno { get; set; }

        /// <summary>
        /// XmlIgnore keeps this field out of the XML; it holds set information typed from the feed
        /// messages namespace.
        /// </summary>
        [XmlAttribute(AttributeName = "setInformation")]
        [XmlIgnore]
        public SetInformation[] SetInformation;

        [XmlAttribute(AttributeName = "uni")]
        public string Number { get; set; }

        [XmlAttribute(AttributeName = "code")]
        public string PlayerCode { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "checkname")]
        public string CheckName { get; set; }

        [XmlAttribute(AttributeName = "oncourt")]
        public string OnCourt { get; set; }

        [XmlAttribute(AttributeName = "libero")]
        public string Libero { get; set; }

        [XmlAttribute(AttributeName = "gp")]
        public int Played { get; set; }

        [XmlAttribute(AttributeName = "ms")]
        public string MatchStarter { get; set; }
    }
}
