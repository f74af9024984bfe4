/*
 * Friend_Test is one XML row with an id, a text, a reference id, a level and a rank; Key returns
 * Fr_id.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Friend_Test : IData<int>
{
	[XmlAttribute]
	public int Fr_id { get; set; }
	
	[XmlAttribute]
	public string Fr_na_text { get; set; }
	
	[XmlAttribute]
	public int Fr_ch_id { get; set; }

	/// <summary>
	/// Declared ushort, so the XML value must fit 0 to 65535.
	/// </summary>
	[XmlAttribute]
	public ushort Fr_ch_lv { get; set; }
	
	[XmlAttribute]
	public int Fr_rank { get; set; }

    #region IData members
    public int Key { get { return Fr_id; } }
    #endregion
}
