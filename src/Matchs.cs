/*
 * Matchs is the list root that holds each Match row from repeated Match elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Matchs : IDataList<Match, int>
{
	[XmlElement("Match")]
	public System.Collections.Generic.List<Match> DataList { get; set; }
}
