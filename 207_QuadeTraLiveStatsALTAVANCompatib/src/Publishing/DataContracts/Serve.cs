/*
 * Serve counts written as the string attributes sa, se and ta; a null string is left out of the
 * element.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Serve
    {
        [XmlAttribute(AttributeName = "sa")]
        public string Aces { get; set; }

        [XmlAttribute(AttributeName = "se")]
        public string Errors { get; set; }

        [XmlAttribute(AttributeName = "ta")]
        public string TotalAttempts { get; set; }

        /// <summary>
        /// ServicePercentage is ignored by XmlSerializer, so it never appears in the output.
        /// </summary>
        [XmlIgnore]
        public string ServicePercentage { get; set; }
    }
}
