/*
 * Writes one line combination by hand through IXmlSerializable: a number attribute from
 * SequenceNumber, then one attribute per player, named by the player's position report string in
 * lower case and holding the jersey number.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams
{
    public class XmlLineup : IXmlSerializable
    {
        public int SequenceNumber { get; set; }

        public List<Player> Players { get; set; }

        public XmlSchema GetSchema() => null;

        /// <summary>
        /// The method is left empty, so nothing is read back from XML.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("number", SequenceNumber.ToString());

            // Players must not be null, and no two players may share a position, since one element
            // cannot carry two attributes with the same name.
            foreach (Player player in Players)
            {
                writer.WriteAttributeString(player.Position.AsReportString().ToLowerInvariant(), player.JerseyNumber);
            }
        }
    }
}
