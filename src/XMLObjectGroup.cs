/*
 * Reads an object group's name attribute and its repeated object child elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class XMLObjectGroup {

	[XmlAttribute("name")]
	public string name;

	[XmlElement("object")]
	public List<XMLObject> xmlObject = new List<XMLObject>();
}
