/*
 * Fills one row of the PvP ranking list, either from a server ranking entry (SetRankItem) or from
 * the local player's own standing held in PVPLeagueManager (SetRankItemMe). Both methods take the
 * same path: pick the high-rank or the normal rank display, write the rank, then set the ace card
 * thumbnail, the league icon and league name, the optional country icon, the nickname and the
 * points. The league is not sent with the entry; it is computed from the score through
 * PVPLeagueManager.GetLeague. Each call resets which rank sub-objects are visible, so one row
 * object can be filled again for every new page.
 */
using UnityEngine;

public class CPVPRankItem : MonoBehaviour
{
    private Transform m_transform;
    public Transform ParentHigh;
    public Transform ParentNormal;
    public UILabel LabelLeague;
    public UISprite CountryIcon;
    public UILabel LabelName;
    public UILabel LabelPoint;
    public UISprite SprCard;
    public UISprite SprLeague;

    public void SetRankItem(GalaxyRank RankInfo)
    {
        // Cached at the start of each call because the class has no Awake; the child lookups by
        // name below all go through it.
        m_transform = transform;

        // A rank of 0 is treated as no entry. The row is hidden and returns early, so its labels
        // keep whatever they showed before and are not cleared.
        if (RankInfo.rank == 0)
        {
            m_transform.gameObject.SetActive(false);
            return;
        }
        else
        {
            m_transform.gameObject.SetActive(true);
        }
        
        // Both rank displays are hidden first so that only the one chosen below ends up visible,
        // even when this row showed the other kind on a previous page.
        ParentHigh.gameObject.SetActive(false);
        ParentNormal.gameObject.SetActive(false);

        bool IsHighRank = PVPLeagueManager.Instance.IsHighRank(RankInfo.rank);
        if (IsHighRank == true)
        {
            ParentHigh.gameObject.SetActive(true);
            // All children of ParentHigh are hidden, then the one named after rank-1 is shown:
            // rank 1 shows "Rank0" and rank 3 shows "Rank2". IsHighRank accepts only 1 to 3, so
            // ParentHigh needs children with exactly those names, or Find returns null and the
            // next line throws.
            foreach (Transform item in ParentHigh)
            {
                item.gameObject.SetActive(false);
            }            
            int Index = RankInfo.rank-1;
            Transform trHigh = ParentHigh.Find(string.Format("Rank{0}", Index));
            trHigh.gameObject.SetActive(true);

            UILabel LabelRank = trHigh.Find("LabelRank").GetComponent<UILabel>();
            LabelRank.text = RankInfo.rank.ToString();
        }
        else
        { 
            ParentNormal.gameObject.SetActive(true);
         
            UILabel LabelRank = ParentNormal.Find("LabelRank").GetComponent<UILabel>();
            // The localized ranking text is a format string that takes the rank as {0}.
            LabelRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), RankInfo.rank);
        }

        // The entry carries only the ace card ID, so the character record is looked up in the DB
        // to draw the thumbnail.
        Character CharData = DBManager.Instance.GetCharacter(RankInfo.ace_card);
        ResourceManager.Instance.SetCharThumbnailImgSpr(SprCard, CharData, true);

        UISprite igLeague = m_transform.Find("SprLeague").GetComponent<UISprite>();
        // The score is cast to int and passed through the same threshold lookup for both the icon
        // and the league name, so the two always agree.
        igLeague.spriteName = PVPLeagueManager.Instance.GetLeagueSpriteName(PVPLeagueManager.Instance.GetLeague((int)RankInfo.score));
       
        UILabel LabLeague = m_transform.Find("LabelLeague").GetComponent<UILabel>();
        LabLeague.text = PVPLeagueManager.Instance.GetLeagueName((int)RankInfo.score);

        // CountryIcon is optional. A row whose prefab has none skips the whole country step.
        if (CountryIcon != null)
        {
            string Country = Util.GetStringTrimNull(RankInfo.country, 0, 0);

            // The icon is turned on only on the global server with a non-empty country. activeSelf
            // is read back right away so the sprite is set and resized only when the icon was just
            // made visible.
            CountryIcon.gameObject.SetActive(OptionManager.Instance.IsGlobalServer && !string.IsNullOrEmpty(Country));

            if (CountryIcon.gameObject.activeSelf)
            {
                CountryIcon.spriteName = ResourceManager.Instance.GetCountryIconSprName(Country);
                CountryIcon.MakePixelPerfect();
            }            
        }

        UILabel LabName = m_transform.Find("LabelName").GetComponent<UILabel>();
        LabName.text = Util.GetStringTrimNull(RankInfo.nickname, 0, 0);

        UILabel LabScore = m_transform.Find("LabelPoint").GetComponent<UILabel>();
        // The score is the {0} argument of the localized points text.
        LabScore.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking_score"), RankInfo.score);
    }


    /// <summary>
    /// Same layout as SetRankItem, but every value comes from the local player: the rank from
    /// UserRank, the score from PVPScore, the ace from formation 5, the country from NetworkManager
    /// and the nickname from the asset info. There is no rank-0 check here, so a UserRank of 0
    /// fails IsHighRank, and the row still shows, using the normal display.
    /// </summary>
    public void SetRankItemMe()
    {
        m_transform = transform;
        ParentHigh.gameObject.SetActive(false);
        ParentNormal.gameObject.SetActive(false);

        bool IsHighRank = PVPLeagueManager.Instance.IsHighRank(PVPLeagueManager.Instance.UserRank);
        if (IsHighRank == true)
        {
            ParentHigh.gameObject.SetActive(true);
            foreach (Transform item in ParentHigh)
            {
                item.gameObject.SetActive(false);
            }

            int Index = PVPLeagueManager.Instance.UserRank - 1;
            Transform trHigh = ParentHigh.Find(string.Format("Rank{0}", Index));
            trHigh.gameObject.SetActive(true);

            UILabel LabelRank = trHigh.Find("LabelRank").GetComponent<UILabel>();
            LabelRank.text = PVPLeagueManager.Instance.UserRank.ToString();
        }
        else
        {
            ParentNormal.gameObject.SetActive(true);
            UILabel LabelRank = ParentNormal.Find("LabelRank").GetComponent<UILabel>();
            LabelRank.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), PVPLeagueManager.Instance.UserRank);
        }

        // The card sprite is found by child name here; this local shadows the SprCard field.
        UISprite SprCard = m_transform.Find("SprCard").GetComponent<UISprite>();
        // The thumbnail is taken from the ace card's CharInfo directly, without the DB lookup that
        // SetRankItem does.
        ResourceManager.Instance.SetCharThumbnailImgSpr(SprCard, PVPLeagueManager.Instance.PVPAceCard.CharInfo, true);
        
        UISprite igLeague = m_transform.Find("SprLeague").GetComponent<UISprite>();
        igLeague.spriteName = PVPLeagueManager.Instance.GetLeagueSpriteName(PVPLeagueManager.Instance.GetLeague((int)PVPLeagueManager.Instance.PVPScore));

        UILabel LabLeague = m_transform.Find("LabelLeague").GetComponent<UILabel>();
        LabLeague.text = PVPLeagueManager.Instance.GetLeagueName((int)PVPLeagueManager.Instance.PVPScore);
        
        if (CountryIcon != null)
        {
            string Country = SingletonBehaviour<NetworkManager>.Instance.Country;

            CountryIcon.gameObject.SetActive(OptionManager.Instance.IsGlobalServer && !string.IsNullOrEmpty(Country));

            if (CountryIcon.gameObject.activeSelf)
            {
                CountryIcon.spriteName = ResourceManager.Instance.GetCountryIconSprName(Country);
                CountryIcon.MakePixelPerfect();
            }
        }

        UILabel LabName = m_transform.Find("LabelName").GetComponent<UILabel>();
        LabName.text = Util.GetStringTrimNull(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName, 0, 0);

        UILabel LabScore = m_transform.Find("LabelPoint").GetComponent<UILabel>();
        LabScore.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking_score"), PVPLeagueManager.Instance.PVPScore);
    }
}
