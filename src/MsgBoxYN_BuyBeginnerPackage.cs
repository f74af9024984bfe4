/*
 * Purchase box for the beginner package. Open only hands ConfirmOpen to the purchase manager's
 * initialization check, and all setup happens in that callback. ConfirmOpen reads the package and
 * its price record, turns every positive reward amount into a RewardData entry, and opens the box
 * with the price text as the yes label. Render puts one entry in each slot object and centres the
 * grid. The yes button starts the store purchase, asking guest accounts first.
 */
using CustomLog;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MsgBoxYN_BuyBeginnerPackage : MsgBoxYNBehaviour
{
	/// <summary>
	/// Slot objects for rewards. Entries beyond this count are never shown.
	/// </summary>
	public List<GameObject> m_RewardObjList;
	public UIGrid m_Grid;
	public GameObject m_NorritecBalanceObj;
	public UILabel m_NorritecBalanceValueLabel;

	private crystal m_PackageInfo;
	private string m_strPrice;
	private BasicCash m_PackagePriceInfo;

	/// <summary>
	/// Rebuilt on every ConfirmOpen in a fixed order: cash, gold, ticket, GP, FP, card boxes, item
	/// boxes, stamina, BP. Render maps entry i to slot i.
	/// </summary>
	private List<RewardData>	m_RewardInfoList = new List<RewardData>();

	public void Open()
	{
		SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.CheckInitialized(ConfirmOpen);
	}

	private void ConfirmOpen()
	{
		m_PackageInfo = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashBeginnerPackage();
		m_PackagePriceInfo = Singleton<CashPriceManager>.Instance.GetCashPriceInfo(m_PackageInfo.crystal_id);

		// When the price record is missing the box does not open, and the previous reward list is
		// kept.
		if (m_PackageInfo == null || m_PackagePriceInfo == null)
		{
			return;
		}

		m_RewardInfoList.Clear();

		// Each amount is cast to int. Zero amounts are skipped so they take no slot.
		if (m_PackagePriceInfo.stone > 0)
		{
			m_RewardInfoList.Add(new RewardData(eRewardType.CASH, (int)m_PackagePriceInfo.stone));
		}

		if (m_PackagePriceInfo.gold > 0)
		{
			m_RewardInfoList.Add(new RewardData(eRewardType.GOLD, (int)m_PackagePriceInfo.gold));
		}

		if (m_PackagePriceInfo.ticket > 0)
		{
			m_RewardInfoList.Add(new RewardData(eRewardType.TICKET, (int)m_PackagePriceInfo.ticket));
		}

		if (m_PackagePriceInfo.gp > 0)
		{
			m_RewardInfoList.Add(new RewardData(eRewardType.GP, (int)m_PackagePriceInfo.gp));
		}

		if (m_PackagePriceInfo.fp > 0)
		{
			m_RewardInfoList.Add(new RewardData(eRewardType.FP, (int)m_PackagePriceInfo.fp));
		}

		// card_box and card_box_count are read as parallel arrays. An entry counts only when both
		// values are positive: boxes {5, 0} with counts {1, 3} give a single CARDBOX reward, box 5
		// with count 1.
		for (int i = 0; i < m_PackagePriceInfo.card_box.Length; ++i)
		{
			if (m_PackagePriceInfo.card_box[i] > 0 && m_PackagePriceInfo.card_box_count[i] > 0)
			{
				m_RewardInfoList.Add(new RewardData_Box(eRewardType.CARDBOX, (int)m_PackagePriceInfo.card_box[i], m_PackagePriceInfo.card_box_count[i]));
			}
		}

		for (int i = 0; i < m_PackagePriceInfo.item_box.Length; ++i)
		{
			if (m_PackagePriceInfo.item_box[i] > 0 && m_PackagePriceInfo.item_box_count[i] > 0)
			{
				m_RewardInfoList.Add(new RewardData_Box(eRewardType.ITEMBOX, (int)m_PackagePriceInfo.item_box[i], m_PackagePriceInfo.item_box_count[i]));
			}
		}

		if (m_PackagePriceInfo.st > 0)
		{
			m_RewardInfoList.Add(new RewardData(eRewardType.STAMINA, (int)m_PackagePriceInfo.st));
		}

		if (m_PackagePriceInfo.bp > 0)
		{
			m_RewardInfoList.Add(new RewardData(eRewardType.BP, (int)m_PackagePriceInfo.bp));
		}

		m_strPrice = UIUtil.GetPriceText(m_PackageInfo.crystal_id);

		UIUtil.SetNorritecBalance(m_NorritecBalanceObj, m_NorritecBalanceValueLabel);

		Open(OnBuyBeginnerPackage, null, null, m_strPrice, "ms_ui_close");
	}

	protected override void Render()
	{
		// The yes label is set as is, without a text lookup, because ConfirmOpen put the formatted
		// price in m_YesTextID. The no label is still looked up as a text id.
		m_YBtnLabel.text = m_YesTextID;
		m_NBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_NoTextID);

		// Slots past the end of the reward list get null and are hidden by RenderObj.
		for (int i = 0; i < m_RewardObjList.Count; ++i)
		{
			RenderObj(m_RewardObjList[i], m_RewardInfoList.Count > i ? m_RewardInfoList[i] : null);
		}

		int nOnCount = Mathf.Min(m_RewardObjList.Count, m_RewardInfoList.Count);

		Vector3 vPos = m_Grid.transform.localPosition;
		// Shifts the grid left by half a cell for each visible cell after the first. With
		// cellWidth 100 and three rewards, x becomes -100, so the cells at -100, 0 and 100 sit
		// around the parent's origin.
		vPos.x = -(m_Grid.cellWidth / 2f) * (nOnCount - 1);
		m_Grid.transform.localPosition = vPos;
	}

	/// <summary>
	/// Activates the child under "Reward" whose name matches the reward type's enum name. If
	/// ActivateChildWithName returns null, the slot stays active with its icon and label left
	/// untouched.
	/// </summary>
	void RenderObj(GameObject obj, RewardData data)
	{
		if(data == null)
		{
			obj.SetActive(false);
			return;
		}

		obj.SetActive(true);

		Transform parentTrans = null;

		parentTrans = UIUtil.ActivateChildWithName(obj.transform.Find("Reward"), data.RewardType.ToString());

		if (parentTrans == null)
		{
			return;
		}

		Transform thumbTrans = parentTrans.Find("RewardIcon");
		UILabel descLabel = parentTrans.Find("RewardLabel").GetComponent<UILabel>();

		switch(data.RewardType)
		{
		case eRewardType.GOLD:
			{
				descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_Gold"), data.Val);
				break;
			}
		case eRewardType.GP:
			{
				descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_GP"), data.Val);
				break;
			}
		case eRewardType.CASH:
			{
				descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CRY"), data.Val);
				break;
			}
		case eRewardType.ITEM:
			{
				Item item = SingletonBehaviour<DBManager>.Instance.GetItem(data.Val);

				thumbTrans.GetComponent<SpiritStoneBehaviour>().StoneInfo
					= new SpiritStone(0, item.Key);

				descLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(item.It_na_id_Symbol);

				break;
			}
		case eRewardType.CARD:
			{
				Character chInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(data.Val);

				Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(thumbTrans.GetComponent<UISprite>(), chInfo);
				descLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(chInfo.Ch_Name_ID_Symbol);

				break;
			}
		case eRewardType.FP:
			{
				descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_FP"), data.Val);
				break;
			}
		case eRewardType.STAMINA:
		case eRewardType.BP:
		case eRewardType.TICKET:
			{
				// These rewards show only the plain number.
				descLabel.text = data.Val.ToString();
				break;
			}
		case eRewardType.CARDBOX:
			{
				Box box = SingletonBehaviour<DBManager>.Instance.GetBox(data.Val);
				
				if (box != null)
				{
					// The singular text is used only when min equals max and is non-zero;
					// otherwise the min-to-max range text is used. Box_Gate 1 selects the gate
					// wording over the player wording: min 3 and max 3 gives singular with 3, min
					// 1 and max 3 gives plural with 1 and 3.
					if (box.Box_Min != 0 && box.Box_Min == box.Box_Max)
					{
						if (box.Box_Gate == 1)
						{
							descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_gate_singular"), box.Box_Min);
						}
						else
						{
							descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_player_singular"), box.Box_Min);
						}
					}
					else
					{
						if (box.Box_Gate == 1)
						{
							descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_gate_plural"), box.Box_Min, box.Box_Max);
						}
						else
						{
							descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_player_plural"), box.Box_Min, box.Box_Max);
						}
					}

					RewardData_Box cnt = data as RewardData_Box;
					// The count line is added only when the count is above 1: a count of 2 appends
					// a new line with "x2".
					if (cnt != null && cnt.Cnt > 1)
					{
						descLabel.text += string.Format("\nx{0}", cnt.Cnt);
					}
				}
				break;
			}
		case eRewardType.ITEMBOX:
			{
				Boxitem boxitem = SingletonBehaviour<DBManager>.Instance.GetBoxItem(data.Val);

				if (boxitem != null)
				{
					if (boxitem.Box_Min != 0 && boxitem.Box_Min == boxitem.Box_Max)
					{
						descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_spirit_singular"), boxitem.Box_Min);
					}
					else
					{
						descLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_spirit_plural"), boxitem.Box_Min, boxitem.Box_Max);
					}

					RewardData_Box cnt = data as RewardData_Box;
					if (cnt != null && cnt.Cnt > 1)
					{
						descLabel.text += string.Format("\nx{0}", cnt.Cnt);
					}
				}
				break;
			}
		}
	}

	void OnBuyBeginnerPackage()
	{
		// The delegates below capture this local, so they buy the product id that was current at
		// the click.
		string product_id = m_PackageInfo.product_id;

		Debug.Log(string.Format("Beginner Package PID - {0}", product_id));

		// Guests get a two-button box. Continue buys anyway, and the other button calls
		// HubGuestBind without buying.
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
		{
			MsgBoxManager.Instance.MsgBox2Btn_hub.Open(
				SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"), 
				SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_continue"), 
				SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
				delegate() {
					SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem(product_id);
				}, delegate() {
					SingletonBehaviour<NetworkManager>.Instance.HubGuestBind ();
				});
		}
		else
		{
			SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem(product_id);
		}
	}
}
