/*
 * Draws a spirit stone's icon, an element rune tinted by element, an optional element and rarity
 * label, and rarity stars. Assigning StoneInfo shows the object and renders it, or hides it when
 * null. Rune colors sit in a static dictionary that is filled on first use and shared by all
 * instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpiritStoneBehaviour : MonoBehaviour
{
	private static Dictionary<eChElement, Color> m_RuneColorDic = new Dictionary<eChElement, Color>();

	public UISprite m_StoneSpr;

	public UISprite m_RuneSpr;

	public UIGrid m_RarityStarsGrid;

	public GameObject m_RarityElementObj;

	private SpiritStone m_StoneInfo;

	public SpiritStone StoneInfo
	{
		get
		{
			return m_StoneInfo;
		}
		set
		{
			m_StoneInfo = value;
			base.gameObject.SetActive(value != null);
			if (value != null)
			{
				Render();
			}
		}
	}

	private void Render()
	{
		m_StoneSpr.spriteName = StoneInfo.ItemInfo.It_Icon_image;
		string it_Icon_word_Name = StoneInfo.ItemInfo.It_Icon_word_Name;
		// The rune is shown only when the item has a rune sprite name.
		m_RuneSpr.gameObject.SetActive(it_Icon_word_Name != null);
		if (it_Icon_word_Name != null)
		{
			m_RuneSpr.spriteName = it_Icon_word_Name;
			m_RuneSpr.color = GetRuneColor(StoneInfo.ItemInfo.It_Element);
		}
		if (m_RarityElementObj != null)
		{
			m_RarityElementObj.transform.Find("ElementIcon").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetElementIconSprName(StoneInfo.ItemInfo.It_Element);
			m_RarityElementObj.transform.Find("RarityLabel").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(StoneInfo.ItemInfo.RarityTxtID);
		}
		SetRarityStar(StoneInfo.ItemInfo.It_Value);
	}

	private Color GetRuneColor(eChElement element)
	{
		if (m_RuneColorDic.Count == 0)
		{
			m_RuneColorDic.Add(eChElement.fire, new Color(1f, 0f, 0f));
			m_RuneColorDic.Add(eChElement.wind, new Color(0.72156864f, 1f, 0.1254902f));
			m_RuneColorDic.Add(eChElement.electric, new Color(0.12156863f, 0.8235294f, 1f));
			m_RuneColorDic.Add(eChElement.light, new Color(1f, 0.7294118f, 0f));
			m_RuneColorDic.Add(eChElement.darkness, new Color(0.75686276f, 0.1764706f, 1f));
		}
		// The indexer throws KeyNotFoundException for any element other than the five added above.
		return m_RuneColorDic[element];
	}

	private void SetRarityStar(int rarity)
	{
		if (!(m_RarityStarsGrid == null))
		{
			Transform transform = m_RarityStarsGrid.transform;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				// Star children are named by number, and a star shows when its number is below the
				// rarity. Rarity 3 shows 0, 1 and 2.
				bool active = int.Parse(child.name) < rarity;
				child.gameObject.SetActive(active);
			}
			if (rarity > 0)
			{
				Vector3 localPosition = transform.localPosition;
				// Shifts the grid left by half a cell per extra star to center the visible stars.
				// cellWidth 40 with rarity 3 gives x = -40. Rarity 0 leaves the position
				// unchanged.
				localPosition.x = m_RarityStarsGrid.cellWidth / -2f * (float)(rarity - 1);
				transform.localPosition = localPosition;
			}
		}
	}
}
