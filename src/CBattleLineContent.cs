/*
 * Tracks HP per formation line for one user. InitContent sets the owner and builds three HPInfo
 * entries: FW, MF, and DF plus GK together. Each entry's MaxHP is the sum of the MaxHP of that
 * line's cards, and its HP starts full.
 */
using UnityEngine;

public class HPInfo
{
    private float m_fHP;
    public float MaxHP;

    /// <summary>
    /// Clamped to [0, MaxHP]: with MaxHP 100, setting 120 stores 100 and setting -5 stores 0. MaxHP
    /// must be set first, since the clamp uses its current value.
    /// </summary>
    public float HP
    {
        get { return m_fHP; }
        set
        {
            m_fHP = value;
            if (m_fHP < 0f) m_fHP = 0f;
            else if (m_fHP > MaxHP) m_fHP = MaxHP;
        }
    }
}

public class CBattleLineContent
{
    public User Owner;
    /// <summary>
    /// Entries stay null until InitContent runs.
    /// </summary>
    public HPInfo[] arHPInfo = new HPInfo[3];

    enum eLINE
    {
        FW, MF, DFGK, MAX
    }

    public CBattleLineContent()
	{
	}
	
	public void InitContent(User player)
	{
        Owner = player;
        InitHP();
    }

    private void InitHP()
    {
        arHPInfo[0] = new HPInfo();
        arHPInfo[1] = new HPInfo();
        arHPInfo[2] = new HPInfo();

        int nFormationCount = 0;
        int nFromFormationIndex = 0;

        nFormationCount = Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_FW);
        nFromFormationIndex = 0;
        // Cards are read as consecutive index ranges, each line starting at the index
        // GetFormationTotalCount gives for the previous position.
        for (int i = 0; i < nFormationCount; i++)
            arHPInfo[(int)eLINE.FW].MaxHP += Owner.GetCard(nFromFormationIndex + i).MaxHP;

        nFormationCount = Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_MF);
        nFromFormationIndex = Owner.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_FW);
        for (int i = 0; i < nFormationCount; i++)
            arHPInfo[(int)eLINE.MF].MaxHP += Owner.GetCard(nFromFormationIndex + i).MaxHP;

        nFormationCount = Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_DF);
        nFormationCount += Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_GK);
        nFromFormationIndex = Owner.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_MF);
        for (int i = 0; i < nFormationCount; i++)
            arHPInfo[(int)eLINE.DFGK].MaxHP += Owner.GetCard(nFromFormationIndex + i).MaxHP;

        // HP is filled only after every MaxHP is summed, because the setter clamps to MaxHP.
        for (int i = 0; i < (int)eLINE.MAX; i++)
            arHPInfo[i].HP = arHPInfo[i].MaxHP;
    }
}
