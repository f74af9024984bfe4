/*
 * Sets up a friend card thumbnail: stores the card data, clears the ace-mark reference and shows
 * the friend line before loading the card image.
 */
using UnityEngine;

public class MenuCardThumbFriend : MenuCardThumbBase
{
    public override void Init(InvenCard InvenCardData, int pos, int nIdx, bool bAce, bool friend, bool bUser)
    {
        this.m_InvenCard = InvenCardData;
        this.m_nPos = pos;
        this.m_nIndex = nIdx;
        this.m_bAce = bAce;
        this.m_bFriend = friend;
        this.m_bUser = bUser;

        AceMarkObject = null;
        FriendLineObject.SetActive(true);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(this.SprTexCard.GetComponent<UISprite>(), this.m_InvenCard.CharInfo, true);
    }
}
