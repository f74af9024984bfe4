/*
 * Boxs is the list root that holds each Box row, read from repeated Box elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Boxs : IDataList<Box, int>
{
	[XmlElement("Box")]
	public System.Collections.Generic.List<Box> DataList { get; set; }
}
