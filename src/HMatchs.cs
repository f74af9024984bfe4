/*
 * HMatchs is the list root that holds each HMatch row from repeated HMatch elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class HMatchs : IDataList<HMatch, int>
{
	[XmlElement("HMatch")]
	public System.Collections.Generic.List<HMatch> DataList { get; set; }
}
