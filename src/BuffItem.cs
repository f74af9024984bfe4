/*
 * Holds one buff row whose integer properties map to XML attributes of the same names, with
 * buff_id doubling as the record's key.
 */
using System.Xml;
using System.Xml.Serialization;

public class BuffItem
	: IData<int>
{
	#region IDataEntry implements
	/// <summary>
	/// Key forwards buff_id, so changing buff_id changes the key.
	/// </summary>
	public int Key { get { return buff_id; } }
	#endregion IDataEntry implements

	#region csv props

	[XmlAttribute]
	public int buff_id { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int buff_type { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int buff_multiple { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int buff_time { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int buff_target { get; set; }

	#endregion csv props

}
