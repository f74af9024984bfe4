/*
 * Root container whose list entries serialize as repeated Item elements, unwrapped.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class Items
	: IDataList<Item, int>
{
    [XmlElement("Item")]
	public List<Item> DataList { get; set; }

}
