/*
 * Holds one event row with an id, two banner integers and six text attributes. Each text setter
 * wraps its value in a Symbol and appends it, ST_text1 to ST_text3 into ST_texts1 and ST_text4 to
 * ST_text6 into ST_texts2. Each getter reads back by position and returns null when the list is
 * too short.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class StEvent
	: IData<int>
{
	/// <summary>
	/// These lists are excluded from XML and start empty for each instance, so they are filled only
	/// through the text setters.
	/// </summary>
	[XmlIgnore] public List<Symbol> ST_texts1 = new List<Symbol>();
	[XmlIgnore] public List<Symbol> ST_texts2 = new List<Symbol>();

	#region IDataEntry implements
	public int Key { get { return ST_Id; } }
	#endregion IDataEntry implements

	#region csv props

	[XmlAttribute]
	public int ST_Id { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int ST_banner1 { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int ST_banner2 { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public String ST_text1
	{
		get { return ST_texts1.Count > 0 ? ST_texts1[0].GetStrSafe() : null; }
		set { ST_texts1.Add(new Symbol(value)); }
	}

	#endregion csv props


	#region csv props

	/// <summary>
	/// Appending instead of writing to index 1 makes order matter: if only ST_text2 were set, its
	/// value would sit at index 0, so ST_text1 would return it and ST_text2 would return null.
	/// </summary>
	[XmlAttribute]
	public String ST_text2
	{
		get { return ST_texts1.Count > 1 ? ST_texts1[1].GetStrSafe() : null; }
		set { ST_texts1.Add(new Symbol(value)); }
	}

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public String ST_text3
	{
		get { return ST_texts1.Count > 2 ? ST_texts1[2].GetStrSafe() : null; }
		set { ST_texts1.Add(new Symbol(value)); }
	}

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public String ST_text4
	{
		// Setting the same text twice appends twice and shifts every later position.
		get { return ST_texts2.Count > 0 ? ST_texts2[0].GetStrSafe() : null; }
		set { ST_texts2.Add(new Symbol(value)); }
	}

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public String ST_text5
	{
		get { return ST_texts2.Count > 1 ? ST_texts2[1].GetStrSafe() : null; }
		set { ST_texts2.Add(new Symbol(value)); }
	}

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public String ST_text6
	{
		get { return ST_texts2.Count > 2 ? ST_texts2[2].GetStrSafe() : null; }
		set { ST_texts2.Add(new Symbol(value)); }
	}

	#endregion csv props

}
