/*
 * SMatchs is the list root that holds each SMatch row from repeated SMatch elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class SMatchs : IDataList<SMatch, int>
{
	[XmlElement("SMatch")]
	public System.Collections.Generic.List<SMatch> DataList { get; set; }
}
