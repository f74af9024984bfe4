/*
 * Colours one connector of the PVP league bracket. SetPVPMatchLine takes the two slots of a match.
 * Once the league's NowStage is below this line's round size nMatchItemStep, the winner's branch
 * and the joining "Win" branch turn light blue and the loser's branch turns black; before that,
 * all three stay black. The winner is the slot with the smaller final_league, but the local
 * player's slot is always drawn as the winner.
 */
using UnityEngine;

public class CPVPLine : MonoBehaviour{
    private Transform m_transform;
    private GalaxySlot m_LeftSlotInfo;
    private GalaxySlot m_RightSlotInfo;
    public int nMatchItemStep = 16;
    
    void Awake()
    {
        m_transform = transform;
    }

    public void SetPVPMatchLine(GalaxySlot LeftSlotInfo, GalaxySlot RightSlotInfo)
    {
        m_LeftSlotInfo = LeftSlotInfo;
        m_RightSlotInfo = RightSlotInfo;
        
        if (IsPrevLeague())
        {
            // Ties in final_league go to the right side; left 4 against right 8 makes the left
            // side the winner.
            bool LeftWin = m_LeftSlotInfo.final_league < m_RightSlotInfo.final_league;
            //승리자 처리
            SetWinResultUser(ref LeftWin, m_LeftSlotInfo, m_RightSlotInfo);
            if (LeftWin)
            {
                SetLineWinColor(m_transform.Find("Left"));
                SetLineLoseColor(m_transform.Find("Right"));
            }
            else
            {
                SetLineWinColor(m_transform.Find("Right"));
                SetLineLoseColor(m_transform.Find("Left"));
            }
            SetLineWinColor(m_transform.Find("Win"));            
        }
        else
        {
            SetLineLoseColor(m_transform.Find("Left"));
            SetLineLoseColor(m_transform.Find("Right"));
            SetLineLoseColor(m_transform.Find("Win"));
        }
    }

    /// <summary>
    /// The right-side check runs last, so if both slots carried the player's handle, the right side
    /// would win.
    /// </summary>
    private void SetWinResultUser(ref bool bLeftWin, GalaxySlot LeftGalaxySlotInfo, GalaxySlot RightGalaxySlotInfo)
    {
        if (LeftGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
        {
            bLeftWin = true;
        }
        if (RightGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
        {
            bLeftWin = false;
        }
    }

    private bool IsPrevLeague()
    {
        // With step 16 this is true at NowStage 8 and false at NowStage 16.
        return (nMatchItemStep > Singleton<PVPLeagueManager>.Instance.NowStage);
    }

    private void SetLineWinColor(Transform Parent)
    {
        UISprite[] VerticalSprites = Parent.GetComponentsInChildren<UISprite>();
        foreach (UISprite VerticalSprite in VerticalSprites)
        {
            VerticalSprite.color = new Color(140f / 255f, 189f / 255f, 1);
        }
    }

    private void SetLineLoseColor(Transform Parent)
    {
        UISprite[] VerticalSprites = Parent.GetComponentsInChildren<UISprite>();
        foreach (UISprite VerticalSprite in VerticalSprites)
        {
            VerticalSprite.color = new Color(0, 0, 0);
        }
    }
}
