/*
 * Chapter is one XML row describing a chapter: an id, a name key kept as a Symbol, a sort number,
 * five match slots and a reward. The five chapter_N attributes read and write the matchs array,
 * and CompareSortOrder orders rows by chapter_num.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Chapter : IData<int>
{
	/// <summary>
	/// Five slots indexed 0 to 4, backing chapter_1 to chapter_5; each defaults to 0.
	/// </summary>
	public int[] matchs = new int[] { 0, 0, 0, 0, 0 };
	
	[XmlAttribute]
	public int chapter_id { get; set; }
	
	[XmlAttribute]
	public string chapter_na_id { 
	    // Only the Symbol is stored; the string form is produced from it on each read.
	    get { return chapter_na_id_Symbol.GetStrSafe(); }
	    set { chapter_na_id_Symbol = new Symbol(value); }
	}
	
	[XmlIgnore] public Symbol chapter_na_id_Symbol { get; private set; }

	[XmlAttribute]
	public int chapter_num { get; set; }
	
	[XmlAttribute]
	public int chapter_1 { get { return matchs[0]; } set { matchs[0] = value; } }
	
	[XmlAttribute]
	public int chapter_2 { get { return matchs[1]; } set { matchs[1] = value; } }
	
	[XmlAttribute]
	public int chapter_3 { get { return matchs[2]; } set { matchs[2] = value; } }
	
	[XmlAttribute]
	public int chapter_4 { get { return matchs[3]; } set { matchs[3] = value; } }
	
	[XmlAttribute]
	public int chapter_5 { get { return matchs[4]; } set { matchs[4] = value; } }

	[XmlAttribute]
	public eMissionRewardType chapter_reword { get; set; }
	
	[XmlAttribute]
	public int chapter_rewordrate { get; set; }

    #region IData members
    public int Key { get { return chapter_id; } }
    #endregion

	/// <summary>
	/// Returns -1, 0 or 1 by chapter_num alone, so it fits a sort comparison; equal numbers give 0.
	/// Example: 3 against 7 gives -1.
	/// </summary>
	public int CompareSortOrder(Chapter other) {
		return this.chapter_num == other.chapter_num ?
			0 : this.chapter_num < other.chapter_num ?
			-1 : 1;
	}
}
