/*
 * Root container whose list entries serialize as repeated BuffItem elements, unwrapped.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class BuffItems
	: IDataList<BuffItem, int>
{
    [XmlElement("BuffItem")]
	public List<BuffItem> DataList { get; set; }

}
