/*
 * Keeps one slot per manager position, that is, each eChPosition for which IsManager is true. Each
 * slot holds an optional inventory card and the local time its cooldown ends. Slots are created
 * once in the singleton constructor, and afterward only their contents change. Server data fills
 * slots by array index counted from SP, and ToServerData writes card handles back in enum order.
 * The stat getters sum one skill-effect type over the SP, TR and CT slots, using each card's first
 * talent skill.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerSlotInfo
{
	private eChPosition m_SlotPos;

	public ManagerSlotInfo(eChPosition pos, InvenCard card = null, double? remainSec = null)
	{
		SlotPos = pos;
		SlotCard = card;
		ResetTime(remainSec);
	}

	public eChPosition SlotPos
	{
		get{ return m_SlotPos; }
		private set{
			// A non-manager position is stored as NONE.
			m_SlotPos = value.IsManager() ? value : eChPosition.NONE;
		}
	}

	public InvenCard SlotCard { get; set;}
	public System.DateTime ChargeCompleteTime { get; set; }

	/// <summary>
	/// With remainSec 90, the cooldown ends 90 seconds from now; without it, the cooldown ends now.
	/// </summary>
	public void ResetTime(double? remainSec = null)
	{
		// With no card, the time is not reset, so an empty slot keeps its previous end time.
		if (SlotCard != null) {
			ChargeCompleteTime = System.DateTime.Now;
			if (remainSec.HasValue == true) {
				ChargeCompleteTime = ChargeCompleteTime.AddSeconds(remainSec.Value);
			}
		}
	}
}

public class ManagementManager : Singleton<ManagementManager>
{
	private Dictionary<eChPosition, ManagerSlotInfo> m_MangerSlotList = new Dictionary<eChPosition, ManagerSlotInfo>();

	private ManagementManager()
	{
		System.Array enumVals = System.Enum.GetValues(typeof(eChPosition));
		foreach (eChPosition pos in enumVals)
		{
			if (pos.IsManager())
				m_MangerSlotList.Add(pos, new ManagerSlotInfo(pos));
		}
	}

	public bool IsCardUsing(InvenCard card)
	{
		// A card whose position is not a manager position cannot sit in a slot, so the search is
		// skipped.
		if (card == null || card.CharInfo.Ch_Position.IsManager() == false) {
			return false;
		}
		foreach(ManagerSlotInfo slotInfo in m_MangerSlotList.Values)
		{
			if (slotInfo.SlotCard == card) return true;
		}
        return false;
	}

	public ManagerSlotInfo GetSlot(eChPosition pos)
	{
		ManagerSlotInfo slotInfo = null;
		return m_MangerSlotList.TryGetValue(pos, out slotInfo) ? slotInfo : null;
	}

	public void SetSlot(eChPosition pos, long? cardHandle = null, double? remainSec = null)
	{
		ManagerSlotInfo slotInfo = GetSlot(pos);
		if (slotInfo != null)
		{
			// A null handle keeps the current card but still restarts the timer.
			if (cardHandle != null) {
				slotInfo.SlotCard = Inventory.Instance.GetCard(cardHandle.Value);
			}
			slotInfo.ResetTime(remainSec);
		}
	}

	public void SetSlot(long cardHandle, double remainSec)
	{
		// The slot is chosen from the card's own position; a handle with no card in the inventory
		// changes nothing.
		InvenCard card = Inventory.Instance.GetCard(cardHandle);
		if (card != null) {
			SetSlot(card.CharInfo.Ch_Position, cardHandle, remainSec);
		}
	}

	public void FromServerData(ref Manager[] managerList)
	{
		for(int i = 0; i < managerList.Length; ++i)
		{
			// Index 0 maps to SP, 1 to SP+1, and so on, so the server array order must follow the
			// enum order starting at SP.
			eChPosition managerPos = eChPosition.SP+i;
			SetSlot(managerPos, managerList[i].manager_card_handle, managerList[i].remain_cooltime);
		}
	}

	public void ToServerData(out long[] outManagerHandleList)
	{
		// The array is sized to the slot count, and enum order here matches the order the
		// constructor added slots, so each manager position gets one entry.
		outManagerHandleList = new long[m_MangerSlotList.Count];
		int i = 0;
		System.Array enumVals = System.Enum.GetValues(typeof(eChPosition));
		foreach (eChPosition pos in enumVals)
		{
			if (pos.IsManager()) {
				ManagerSlotInfo slot = GetSlot(pos);
				outManagerHandleList[i] = slot.SlotCard.GetHandleSafe();
				++i;
			}		
		}

	}

	public int GetValueByManager(eChPosition pos, eSKEFFECT effType)
	{
		int rst = 0;
		ManagerSlotInfo slotInfo = GetSlot(pos);
		if (slotInfo != null && slotInfo.SlotCard != null)
		{
			Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(slotInfo.SlotCard.CharInfo.Skill_Talant_ID1);
			if (skill != null)
			{
				// Every effect entry of the requested type adds to the total, each truncated to
				// int first; effects of 12.7 and 5.2 give 17.
				for (int i = 0; i < skill.SkEffectInfoList.Length; i++)
				{
					if (skill.SkEffectInfoList[i].Sk_Effect == (int)effType)
					{
						rst += (int)NumValCalculator.CalcSkillEffectValue(skill, i, slotInfo.SlotCard.Lv, slotInfo.SlotCard.ManagerPassiveSkLv);
					}
				}
			}			
		}
		return rst;
	}

	/// <summary>
	/// Sums only the SP, TR and CT slots.
	/// </summary>
	private int GetValueByAllManagers(eSKEFFECT effType)
	{
		int rst = 0;		
		rst += GetValueByManager(eChPosition.SP, effType);
		rst += GetValueByManager(eChPosition.TR, effType);
		rst += GetValueByManager(eChPosition.CT, effType);

		return rst;
	}

	public int GetIncPowByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllPow);
	}
	public int GetIncTecByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllTec);
	}

	public int GetIncPhyByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllPhy);
	}
	public int GetIncSpdByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllSpd);
	}
}
