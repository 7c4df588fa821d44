/*
 * Serializes a comment's text as the text attribute of its element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing.DataContracts
{
    public class Comment
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }
    }
}
