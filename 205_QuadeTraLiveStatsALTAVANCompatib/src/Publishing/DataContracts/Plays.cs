/*
 * Maps the plays section: a format attribute and one period element for each Period entry, with no
 * wrapper.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Plays
	{
		[XmlAttribute(AttributeName = "format")]
		public string Format { get; set; }
		[XmlElement(ElementName = "period")]
		public Period[] Period { get; set; }
	}
}
