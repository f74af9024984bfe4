/*
 * One entry of the action order list. SetItem stores the card and index, shows the user or rival
 * frame depending on who owns the card, and labels it. The first entry shows the circle and attack
 * sprite instead of a number. SetLabelIndex only stores a new index, and UpdateLabelIndex applies
 * it.
 */
using UnityEngine;

public class CBattleActionListItem : MonoBehaviour 
{
	public	UITexture 		TexCard;
	public	Transform 		ParentUser;
	public	Transform 		ParentRival;

    private GameObject CircleObject;
    private GameObject SprAttackObject;

    public Card m_CardInfo;
    public int m_nIndex;
    public bool m_bLinePush = false;


    public void SetItem(Card CardInfo, int nIndex, bool bLinePush = false)
    {
        m_CardInfo = CardInfo;
		m_nIndex = nIndex;
        m_bLinePush = bLinePush;

        // SetItem must run before UpdateLabelIndex, because SetOwnerInfo uses SprAttackObject.
        SprAttackObject = transform.Find("SprAttack").gameObject;
		//현재공격권 유저에 따른 Parent 설정

		//유저공격권이면, ParentUser
		//상대방 공격권이면,ParentRival
		bool bUser = m_CardInfo.IsUserPlayerCard();
        ParentUser.gameObject.SetActive(bUser);
        ParentRival.gameObject.SetActive(!bUser);
		//순서에 따른 동그라미 처리.
        SetOwnerInfo(ParentUser, nIndex);
		SetOwnerInfo(ParentRival, nIndex);
    }

    private void    SetOwnerInfo(Transform Parent, int nIndex)
    {
        // Only the active frame is updated, so calling this for both parents changes just one.
        if (!Parent.gameObject.activeSelf)
            return;

		m_nIndex = nIndex;

		CircleObject = Parent.Find("BackCircle").gameObject;
        UILabel LabelIndex = Parent.Find("LabelIndex").GetComponent<UILabel>();

        if (nIndex == 0)
        {
			CircleObject.SetActive(true);
            SprAttackObject.SetActive(true);
            LabelIndex.text = string.Empty;
        }
        else
        {
			CircleObject.SetActive(false);
            SprAttackObject.SetActive(false);
            // Labels are one-based: index 2 shows "3".
            LabelIndex.text = (m_nIndex+1).ToString();
        }
    }

    public void SetLabelIndex(int nIndex)
    {
        m_nIndex = nIndex;
    }

    public void UpdateLabelIndex()
    {
        SetOwnerInfo(ParentUser, m_nIndex);
        SetOwnerInfo(ParentRival, m_nIndex);
    }
}
