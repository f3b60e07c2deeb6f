/// <summary>
/// Classes that XmlSerializer fills from map XML: a layer keeps its name attribute and all its data
/// child elements.
/// </summary>
public class XMLLayer
{
    [System.Xml.Serialization.XmlAttributeAttribute("name")]
    public string name;

    /// <summary>
    /// Initialised here so a layer with no data elements ends up with an empty list, not null.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("data")]
    public System.Collections.Generic.List<XMLData> data = new System.Collections.Generic.List<XMLData>();
}


public class XMLTile
{
    /// <summary>
    /// Parsed as an int, so a non-numeric gid makes deserialization fail.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("gid")]
    public int gid;
}
