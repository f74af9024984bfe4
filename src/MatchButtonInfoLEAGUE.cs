/*
 * Fills the league match button from the PVP league manager's current score: the league name, the
 * raw score, and the sprite of the league that score falls in.
 */
using UnityEngine;

public class MatchButtonInfoLEAGUE : MatchButtonInfo
{
    public UILabel LabelLeague;
    public UILabel LabelScore;
    public UISprite SprLeague;

    public override void Reset()
    {
        this.LabelLeague.text = Singleton<PVPLeagueManager>.Instance.GetLeagueName((int)Singleton<PVPLeagueManager>.Instance.PVPScore);
        this.LabelScore.text = Singleton<PVPLeagueManager>.Instance.PVPScore.ToString();
        this.SprLeague.spriteName = Singleton<PVPLeagueManager>.Instance.GetLeagueSpriteName(Singleton<PVPLeagueManager>.Instance.GetLeague((int)Singleton<PVPLeagueManager>.Instance.PVPScore));
    }
}
