/*
 * Card slot widget for one spirit stone: SetData stores the element, slot index and stone, and
 * picks the background sprite from the element. The equip button and effect show only for a slot
 * that has an element, and only such slots pass clicks to the parent with their index.
 */
using UnityEngine;

public class SpiritStoneSlotBehaviour : MonoBehaviour
{
    public eChElement Element { get; private set; }
    public byte SlotIdx { get; private set; }
    /// <summary>
    /// Read back from the child stone widget, which SetData fills.
    /// </summary>
    public SpiritStone StoneInfo {
        get { return this.m_Stone.StoneInfo; }
    }

    public CardInfoPopup m_Parent;
    public UISprite m_Bg;
    public GameObject m_EquipBtnObj;
    public SpiritStoneBehaviour m_Stone;
    public UISpriteAnimationInstant m_Effect;

    public void SetData(eChElement element, SpiritStone stone, byte slotIdx) {
        Element = element;
        SlotIdx = slotIdx;
        m_Bg.spriteName = GetBgSprName(element);
        m_Stone.StoneInfo = stone;
        if (m_EquipBtnObj != null) {
            m_EquipBtnObj.SetActive(element != eChElement.nothing && stone == null);
        }

        if (m_Effect != null) {
            if (element == eChElement.nothing) {
                m_Effect.enabled = false;
                m_Effect.gameObject.SetActive(false);
            }
            else {
                m_Effect.Reset();
            }
        }
    }

    /// <summary>
    /// The sprite name is the element's enum name in title case followed by _itemSlot, so each
    /// element needs a matching sprite.
    /// </summary>
    private string GetBgSprName(eChElement element) {
        return string.Format("{0}_itemSlot", UIUtil.ConvertToTitleCase(element.ToString()));
    }

    private void OnClickSlot() {
        if (m_Parent != null) {
            if (Element != eChElement.nothing) {
                m_Parent.OnClickSpiritStoneSlot(SlotIdx);
            }
        }
    }
}
