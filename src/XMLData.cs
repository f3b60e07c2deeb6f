/*
 * Collects every repeated tile element into a list, which stays empty when none appear.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class XMLData {

	[XmlElement("tile")]
	public List<XMLTile> tiles = new List<XMLTile>();
}
