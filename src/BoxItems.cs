/*
 * Boxitems is the list root that holds each Boxitem row, read from repeated Boxitem elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Boxitems : IDataList<Boxitem, int>
{
	[XmlElement("Boxitem")]
	public System.Collections.Generic.List<Boxitem> DataList { get; set; }
}
