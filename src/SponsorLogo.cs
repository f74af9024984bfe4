/*
 * Fills one sponsor logo slot from a single sponsor mission, from a chain mission, or as an empty
 * placeholder, switching the logo, name, type badge and season parts on or off to match. Each
 * setup stores an id, and GetSponsorId returns the chain id when it is set and otherwise the
 * single id. A click hands that id back to the SponsorPopup that set the slot up, and
 * EnableSponsorLogo swaps the button between its selected and normal looks.
 */
using UnityEngine;

public class SponsorLogo : MonoBehaviour
{
	public Transform        ParentLogo;
	public Transform        ParentSeason;

    public Transform        ParentSType;
    public UILabel          LabelName;

    /// <summary>
    /// The popup that set this slot up; clicks are ignored while it is null.
    /// </summary>
    public SponsorPopup     m_EnableScript = null;

    /// <summary>
    /// Positive for a real sponsor, zero when unused, and the negated slot index for an empty slot.
    /// </summary>
    public int              SMissionSponsorId = 0;                  // 단일 미션 id
    public int              CMissionSponsorId = 0;                  // 연쇄 미션 id

    /// <summary>
    /// Clears both ids and the popup so a reused slot keeps nothing from its previous setup.
    /// </summary>
    private void Init()
    {
        CMissionSponsorId = 0;
        SMissionSponsorId = 0;
        m_EnableScript = null;
    }

    //////////////////////////////////////////////////////////////////////////    

    public void SetSMissionSponsor( SponsorPopup CallScript, BasicSponsorMission SponsorInfo, int index)
    {
        Init();

        m_EnableScript = CallScript;

        // The DB row is looked up only when sponsor info is given; if either is null, the
        // placeholder branch runs.
        SMission smInfo = (SponsorInfo != null) ? SingletonBehaviour<DBManager>.Instance.GetSMission(SponsorInfo.sponsor_id) : null;

        if (SponsorInfo != null &&
            smInfo != null)
        {
            CMissionSponsorId = 0;
            SMissionSponsorId = SponsorInfo.sponsor_id;

            // Name
            LabelName.gameObject.SetActive(true);
            // The name text key is built from the mission id, so mission 7 reads the key ma_na_7.
            LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ma_na_{0}", smInfo.mission_id));

            // Logo (영구 미션 전용)
            ParentLogo.gameObject.SetActive    (true);
            UISprite sprite           = ParentLogo.GetComponent<UISprite>        ();
            sprite.spriteName         = string.Format("SMission_{0}", SMissionSponsorId);
            UIAtlas.Sprite sp= sprite.atlas.GetSprite(sprite.spriteName);
            if (sp != null)
            {
                // Resizes the sprite to its atlas image's inner size, so a 64 by 48 image gives a
                // scale of (64, 48, 1).
                sprite.transform.localScale = (Vector3.right * sp.inner.width + Vector3.up * sp.inner.height + Vector3.forward);
            }

            eMission eSponType;
            // A start day of 0 marks an always-on mission. Any other value makes it a season
            // mission, which hides the logo and name and shows the season title and label instead.
            if (smInfo.mission_start_day == 0)                  // 시작일 없으면 (계속)
            {
                eSponType = eMission.SMISSION;
                ParentSType.Find("Label").GetComponent<UILabel>().text  = SingletonBehaviour<DBManager>.Instance.GetText("ui_sp_oneday");

                ParentSeason.gameObject.SetActive(false);
            }
            else
            {
                eSponType = eMission.SMISSION_SEASON;
                ParentSType.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_sp_season");
                
                sprite.gameObject.SetActive(false);
                LabelName.gameObject.SetActive(false);


                // 시즌
                ParentSeason.gameObject.SetActive(true);

                ParentSeason.Find("LabelTitle" ).GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(smInfo.mission_na_id1_Symbol);
                ParentSeason.Find("LabelSeason").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(smInfo.mission_na_id2_Symbol);
            }

            ParentSType.gameObject.SetActive(true);
            // Badge colours come from the chosen mission type, so both branches above must set
            // eSponType.
            ParentSType.Find("BG"   ).GetComponent<UISprite>    ().color       = ResourceManager.Instance.GetMissionBGColor(eSponType);
            ParentSType.Find("Label").GetComponent<UILabel>     ().effectColor = ResourceManager.Instance.GetMissionOutLineColor(eSponType);
            
        }
        else
        {
            CMissionSponsorId = 0;
            // Empty slots store the negated index so each stays distinct: slot 3 gives -3. Slot 0
            // gives 0, the same value an unset slot returns.
            SMissionSponsorId = -index;

            LabelName.gameObject.SetActive(false);

            // Logo
            ParentLogo.gameObject.SetActive(false);

            // Type
            ParentSType.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets up a chain mission slot. It assigns both ids itself, so it does without Init.
    /// </summary>
    public void SetCMissionSponsor( SponsorPopup CallScript, int cMissionSponsorId, string strName)
    {            
        // Set Data
        CMissionSponsorId = cMissionSponsorId;
        SMissionSponsorId = 0;

        m_EnableScript = CallScript;

        // Name
        LabelName.gameObject.SetActive(true);
        LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(strName);

        // Logo
        UISprite sprite = ParentLogo.GetComponent<UISprite>();
        // The sprite lives on ParentLogo, so this switches the logo back on after a placeholder or
        // season setup hid it.
        sprite.gameObject.SetActive(true);
        sprite.spriteName = string.Format("SMission_{0}", CMissionSponsorId);
        UIAtlas.Sprite sp = sprite.atlas.GetSprite(sprite.spriteName);
        if (sp != null)
        {
            sprite.transform.localScale = (Vector3.right * sp.inner.width + Vector3.up * sp.inner.height + Vector3.forward);
        }

        // Type
        ParentSeason.gameObject.SetActive(false);
        ParentSType.gameObject.SetActive(true);
        eMission eSponType = eMission.CMISSION;
        ParentSType.Find("BG").GetComponent<UISprite>().color  = ResourceManager.Instance.GetMissionBGColor(eSponType);
        ParentSType.Find("Label").GetComponent<UILabel>().effectColor = ResourceManager.Instance.GetMissionOutLineColor(eSponType);
        ParentSType.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_sp_continuity");
    }


    //////////////////////////////////////////////////////////////////////////

    private void SponsorLogoBtnClick()
    {
        if (m_EnableScript != null )
        {
            // Reports this slot's current id to the popup that set it up.
            m_EnableScript.GetComponent<SponsorPopup>().UpdateSponsorLogoBtn(GetSponsorId());
        }
    }

    public void EnableSponsorLogo(bool bOn)
    {
        // Exactly one of the sel and nor children is active at a time.
        transform.Find("Button").Find("sel").gameObject.SetActive(bOn);
        transform.Find("Button").Find("nor").gameObject.SetActive(!bOn);
    }

    public int GetSponsorId()
    {
        // A nonzero chain id takes precedence over the single id.
        return ( CMissionSponsorId != 0 ) ? CMissionSponsorId : SMissionSponsorId;
    }
    
}
