/*
 * Skills is the list root that holds each Skill row from repeated Skill elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Skills : IDataList<Skill, int>
{
	[XmlElement("Skill")]
	public System.Collections.Generic.List<Skill> DataList { get; set; }
}
