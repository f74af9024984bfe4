/*
 * One character slot of a collection entry. SetData uses a state byte to pick which card to show
 * and how to style it, and a click opens the card info popup for that card when the main menu
 * exists.
 */
using UnityEngine;

public class CollectionListCharacter : MonoBehaviour
{
    public GameObject m_CharImgParentObj;
    public UISprite m_CharImg;
    public UISprite m_EvolutionSpot;
    public UILabel m_EvolutionLabel;

    InvenCard m_CardInfo;
    byte m_State;

    static readonly Color EvolutionColor = new Color(0.99607843f, 0.47058824f, 0.039215688f);
    static readonly Color NormalColor = new Color(0.5803922f, 0.54901963f, 0.5176471f);

    public void SetData(ref ColPlayerInfo info, byte state)
    {
        // A zero normal-form id marks an unused slot, which is hidden and keeps whatever card info
        // it held before.
        if (info.Col_Player_N == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        // State 2 shows the Col_Player_E card, and any other state shows Col_Player_N.
        m_CardInfo = new InvenCard(
            0,
            state == 2 ? info.Col_Player_E : info.Col_Player_N,
            1,
            0, 0, 0, 0, 0, 0, 0,
            null, null, null, null
            );
        m_State = state;

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, m_CardInfo.CharInfo, true);
        foreach (var widget in m_CharImgParentObj.GetComponentsInChildren<UIWidget>(true))
        {
            // State 0 dims the whole thumbnail to 30% alpha.
            widget.alpha = state == 0 ? 0.3f : 1;
        }

        m_EvolutionSpot.spriteName = (state == 2) ? "limitBreak_point_sel" : "limitBreak_point_dis";
        m_EvolutionLabel.color = (state == 2) ? EvolutionColor : NormalColor;
    }


    void OnClick()
    {
        if (MenuMain.instance != null)
        {
            if (m_CardInfo != null)
            {
                // The last two popup flags are true only for state 0.
                MsgBoxManager.Instance.CardInfoPopup.Open(m_CardInfo, false, true, null, (m_State == 0), (m_State == 0));
            }
        }
    }
}
