/*
 * Match is one XML row of match settings: an id, a name key held as a Symbol, a type, numeric
 * values and a roster of id plus level pairs for slots f1 to f4, m1 to m4, d1 to d4 and g. Each
 * attribute maps straight to one property, and Key returns match_id so rows can be found by id.
 * HMatch, RMatch and SMatch reuse this layout, with RMatch rewriting the roster levels.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Match : IData<int>
{
	[XmlAttribute]
	public int match_id { get; set; }
	
	[XmlAttribute]
	public string match_na_id {
	    // The name round-trips through the Symbol; only the Symbol is kept.
	    get { return match_na_id_Symbol.GetStrSafe(); }
	    set { match_na_id_Symbol = new Symbol(value); }
	}

	/// <summary>
	/// XmlIgnore keeps the Symbol out of the XML; it is set only through match_na_id's setter.
	/// </summary>
	[XmlIgnore] public Symbol match_na_id_Symbol { get; private set; }
	
	[XmlAttribute]
	public eMatchType match_type { get; set; }
	
	[XmlAttribute]
	public int match_req_st { get; set; }
	
	[XmlAttribute]
	public int match_enemy_sp { get; set; }
	
	[XmlAttribute]
	public int match_gold { get; set; }
	
	[XmlAttribute]
	public int match_exp { get; set; }
	
	[XmlAttribute]
	public int match_score { get; set; }
	
	[XmlAttribute]
	public int match_tactics_type { get; set; }
	
	[XmlAttribute]
	public int match_player_ace_skill { get; set; }
	
	[XmlAttribute]
	public int match_skill_lv { get; set; }
	
	/// <summary>
	/// Each roster slot is an id with a matching _lv level; RMatch.SetRaidLv rewrites all thirteen
	/// levels based on whether each is above zero.
	/// </summary>
	[XmlAttribute]
	public int match_player_ace { get; set; }
	
	[XmlAttribute]
	public int match_player_f1_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_f1 { get; set; }
	
	[XmlAttribute]
	public int match_player_f2_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_f2 { get; set; }
	
	[XmlAttribute]
	public int match_player_f3_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_f3 { get; set; }
	
	[XmlAttribute]
	public int match_player_f4_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_f4 { get; set; }
	
	[XmlAttribute]
	public int match_player_m1_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_m1 { get; set; }
	
	[XmlAttribute]
	public int match_player_m2_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_m2 { get; set; }
	
	[XmlAttribute]
	public int match_player_m3_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_m3 { get; set; }
	
	[XmlAttribute]
	public int match_player_m4_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_m4 { get; set; }
	
	[XmlAttribute]
	public int match_player_d1_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_d1 { get; set; }
	
	[XmlAttribute]
	public int match_player_d2_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_d2 { get; set; }
	
	[XmlAttribute]
	public int match_player_d3_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_d3 { get; set; }
	
	[XmlAttribute]
	public int match_player_d4_lv { get; set; }
	
	[XmlAttribute]
	public int match_player_d4 { get; set; }

    /// <summary>
    /// The g slot lists its id before its level, the reverse of the other slots; attribute order
    /// does not affect reading.
    /// </summary>
    [XmlAttribute]
    public int match_player_g { get; set; }
    
    [XmlAttribute]
    public int match_player_g_lv { get; set; }
    
    [XmlAttribute]
    public int match_reward { get; set; }
    
    [XmlAttribute]
    public int match_goal_reward_lv { get; set; }
    
		[XmlAttribute]
		public int match_goal_reward { get; set; }
	
    /// <summary>
    /// Stored as a float, unlike the integer fields above.
    /// </summary>
    [XmlAttribute]
    public float match_time_boost { get; set; }

    #region IData members
    /// <summary>
    /// Key is match_id, used for lookup by id through IData&lt;int&gt;.
    /// </summary>
    public int Key { get { return match_id; } }
	#endregion
}
