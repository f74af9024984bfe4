/*
 * Root container whose list entries serialize as repeated PvpRewardLink elements without a
 * wrapper.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class PvpRewardLinks
	: IDataList<PvpRewardLink, int>
{
    [XmlElement("PvpRewardLink")]
	public List<PvpRewardLink> DataList { get; set; }

}
