/*
 * Reads a tileset element's firstgid, name, tilewidth and tileheight attributes into fields.
 */
using System.Xml.Serialization;

public class XMLTileset {

	[XmlAttribute("firstgid")]
	public int firstgid;

	[XmlAttribute("name")]
	public string name;

	[XmlAttribute("tilewidth")]
	public int tilewidth;

	[XmlAttribute("tileheight")]
	public int tileheight;
}
