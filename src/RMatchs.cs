/*
 * RMatchs is the list root that holds each RMatch row from repeated RMatch elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class RMatchs : IDataList<RMatch, int>
{
	[XmlElement("RMatch")]
	public System.Collections.Generic.List<RMatch> DataList { get; set; }
}
