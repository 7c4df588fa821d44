/*
 * Set counts written as the string attributes a, e and ta, each omitted when null.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Set
    {
        [XmlAttribute(AttributeName = "a")]
        public string Assists { get; set; }

        [XmlAttribute(AttributeName = "e")]
        public string Errors { get; set; }

        [XmlAttribute(AttributeName = "ta")]
        public string TotalAttempts { get; set; }

        /// <summary>
        /// XmlIgnore keeps AssistPercentage out of the set element.
        /// </summary>
        [XmlIgnore]
        public string AssistPercentage { get; set; }
    }
}
