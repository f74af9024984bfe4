/*
 * RMatch extends Match with two extra ids and SetRaidLv, which applies one shared level to the
 * roster.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class RMatch : Match
{
    [XmlAttribute]
    public int match_supporter { get; set; }
    
    [XmlAttribute]
    public int match_hero { get; set; }

	/// <summary>
	/// Sets each slot whose level is above zero to lv and each other slot to 0, so empty slots stay
	/// empty. Example: f1_lv 5 and f2_lv 0 with lv 30 become 30 and 0. Calling with lv 0 clears
	/// every level, and later calls then leave them all at 0.
	/// </summary>
	public void SetRaidLv(int lv)
	{
		match_player_f1_lv = match_player_f1_lv > 0 ? lv : 0;
		match_player_f2_lv = match_player_f2_lv > 0 ? lv : 0;
		match_player_f3_lv = match_player_f3_lv > 0 ? lv : 0;
		match_player_f4_lv = match_player_f4_lv > 0 ? lv : 0;
		match_player_m1_lv = match_player_m1_lv > 0 ? lv : 0;
		match_player_m2_lv = match_player_m2_lv > 0 ? lv : 0;
		match_player_m3_lv = match_player_m3_lv > 0 ? lv : 0;
		match_player_m4_lv = match_player_m4_lv > 0 ? lv : 0;
		match_player_d1_lv = match_player_d1_lv > 0 ? lv : 0;
		match_player_d2_lv = match_player_d2_lv > 0 ? lv : 0;
		match_player_d3_lv = match_player_d3_lv > 0 ? lv : 0;
		match_player_d4_lv = match_player_d4_lv > 0 ? lv : 0;
		match_player_g_lv = match_player_g_lv > 0 ? lv : 0;
	}
}
