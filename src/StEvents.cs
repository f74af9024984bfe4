/*
 * Root container whose list entries serialize as repeated StEvent elements, unwrapped.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class StEvents
	: IDataList<StEvent, int>
{
    [XmlElement("StEvent")]
	public List<StEvent> DataList { get; set; }

}
