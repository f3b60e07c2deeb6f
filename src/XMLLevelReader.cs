/*
 * Root of a "map" XML document; repeated tileset and layer elements fill these lists, which stay
 * empty when absent.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("map")]
public class XMLLevelReader {

	[XmlElement("tileset")]
	public List<XMLTileset> tileset = new List<XMLTileset>();

	[XmlElement("layer")]
	public List<XMLLayer> xmlLayers = new List<XMLLayer>();
}
