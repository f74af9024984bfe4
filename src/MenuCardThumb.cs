/*
 * Sets up a plain card thumbnail: stores the card data, shows the ace mark per bAce, and drops the
 * friend-line reference so that base-class fades skip the friend line.
 */
using UnityEngine;

public class MenuCardThumb : MenuCardThumbBase
{
    public override void Init(InvenCard InvenCardData, int pos, int nIdx, bool bAce, bool friend, bool bUser)
    {
        this.m_InvenCard = InvenCardData;
        this.m_nPos = pos;
        this.m_nIndex = nIdx;
        this.m_bAce = bAce;
        this.m_bFriend = friend;
        this.m_bUser = bUser;

        this.AceMarkObject.SetActive(this.m_bAce);
        this.FriendLineObject = null;
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(this.SprTexCard.GetComponent<UISprite>(), this.m_InvenCard.CharInfo, true);
    }
}
