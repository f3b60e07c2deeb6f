/*
 * Reads an object element's gid, x and y attributes as integers.
 */
using System.Xml.Serialization;

public class XMLObject {

	[XmlAttribute("gid")]
	public int gid;

	[XmlAttribute("x")]
	public int x;

	[XmlAttribute("y")]
	public int y;
}
