/*
 * Renders one day cell of the daily attendance calendar. SetEventItem sets the day number, reward
 * text and colour, and reward icon, then the check mark, dim mask and today highlight.
 * GetTypeValue turns the reward type into localized text, and GetTypeSpriteName picks the matching
 * icon sprite. Card rewards replace that icon with a character thumbnail, and box rewards get
 * outlined text plus a fixed icon size.
 */
using UnityEngine;

public class DailyEventItem : MonoBehaviour
{
	public UILabel LabelDay;
	public UILabel LabelValue;
    public UISprite SprType;
    public UISprite SprMask;
    public UISprite SprTodayFrame;
	
    public Transform ParentCheck;

    public TweenAlpha TwAlpha;
    public TweenScale TwScale;
    public CSwitchOnOff2 Switchonoff;
	
	public void SetEventItem(int nTodayIndex, Dailyevent DailyEventData, bool bToday)
	{
		LabelDay.text = DailyEventData.Index.ToString();
		LabelValue.text = GetTypeValue(DailyEventData);
        LabelValue.color = ResourceManager.Instance.GetRewardColor(DailyEventData.Content);
		// Only item and card boxes get an outline effect, using a colour looked up per reward
		// type.
		if (DailyEventData.Content == eMissionRewardType.ITEMBOX || 
			DailyEventData.Content == eMissionRewardType.CARDBOX)
		{
			LabelValue.effectStyle = UILabel.Effect.Outline;
			LabelValue.effectColor = ResourceManager.Instance.GetRewardOutLineColor(DailyEventData.Content);
		}
		
		// nTodayIndex is zero-based while Index is the one-based day. For example, today index 4
		// (day 5) checks days 1 through 5, including today.
		bool bTodayCheck = (nTodayIndex >= DailyEventData.Index - 1) ? true : false;
        SprType.spriteName = GetTypeSpriteName(DailyEventData);
		// The sprite is first reset to its native size. The card and box branches below then
		// override the scale to 79×79.
		ResourceManager.Instance.SetSpriteOriginScale(SprType);

		if (DailyEventData.Content == eMissionRewardType.CARD)
		{
			Character characterData = DBManager.Instance.GetCharacter(DailyEventData.Value);
			ResourceManager.Instance.SetCharThumbnailImgSpr(SprType, characterData, false);
			// The thumbnail is moved 0.1 along the local z axis after the thumbnail is applied.
			SprType.transform.localPosition += Vector3.forward * 0.1f;
			SprType.transform.localScale = new Vector3(79.0f, 79.0f, 1.0f);
		}
		if (DailyEventData.Content == eMissionRewardType.ITEMBOX || 
			DailyEventData.Content == eMissionRewardType.CARDBOX)
		{
			SprType.transform.localScale = new Vector3(79.0f, 79.0f, 1.0f);
		}
        ParentCheck.gameObject.SetActive(bTodayCheck);
		SprMask.gameObject.SetActive(bTodayCheck);
        SprTodayFrame.gameObject.SetActive(bToday);
        // Today's cell keeps its check mark but drops the mask, and its alpha, scale and switch
        // animations are enabled. The animations are never turned off here, so a reused cell stays
        // animated.
        if (bToday)
        {
            TwAlpha.enabled = true;
            TwScale.enabled = true;
            Switchonoff.enabled = true;
            SprMask.gameObject.SetActive(false);
        }
	}
	
	private string GetTypeValue(Dailyevent DailyEventData)
	{
		switch (DailyEventData.Content)
		{
			// BP and EXP rewards show no value text.
			case eMissionRewardType.BP:
            case eMissionRewardType.EXP:
				return string.Empty;
			case eMissionRewardType.CRY:
                return string.Format(DBManager.Instance.GetText("dailyevent_reward_CRY"), DailyEventData.Value);
			case eMissionRewardType.FP:
				return string.Format(DBManager.Instance.GetText("dailyevent_reward_FP"), DailyEventData.Value);
			case eMissionRewardType.GOLD:
                return string.Format(DBManager.Instance.GetText("dailyevent_reward_Gold"), DailyEventData.Value);
			case eMissionRewardType.GP:
				return string.Format(DBManager.Instance.GetText("dailyevent_reward_GP"), DailyEventData.Value);
			case eMissionRewardType.CARD:
				return string.Format(DBManager.Instance.GetText("dailyevent_reward_CARD"),
					DBManager.Instance.GetText(DBManager.Instance.GetCharacter(DailyEventData.Value).Ch_Name_ID_Symbol));
			case eMissionRewardType.CARDBOX:
				Box cBox = DBManager.Instance.GetBox(DailyEventData.Value);
				if (cBox != null)
				{
					// The singular wording is used only when the count is fixed and nonzero: min 3
					// and max 3 give singular with 3. Min 1 and max 3, or min 0 and max 0, go to
					// the plural form. Box_Gate 1 switches to the gate wording.
					if (cBox.Box_Min != 0 && cBox.Box_Min == cBox.Box_Max)
					{
						if (cBox.Box_Gate == 1)
						{
							return string.Format(DBManager.Instance.GetText("ui_randombox_gate_singular"), cBox.Box_Min);
						}
						else
						{
							return string.Format(DBManager.Instance.GetText("ui_randombox_player_singular"), cBox.Box_Min);
						}
					}
					else
					{
						if (cBox.Box_Gate == 1)
						{
							return string.Format(DBManager.Instance.GetText("ui_randombox_gate_plural"), cBox.Box_Min, cBox.Box_Max);
						}
						else
						{
							return string.Format(DBManager.Instance.GetText("ui_randombox_player_plural"), cBox.Box_Min, cBox.Box_Max);
						}
					}
				}
				else
				{
					// A missing box falls back to the player singular text with a count of 0.
					return string.Format(DBManager.Instance.GetText("ui_randombox_player_singular"), 0);
				}
			case eMissionRewardType.ITEMBOX:
				Boxitem cBoxItem = DBManager.Instance.GetBoxItem(DailyEventData.Value);
				if (cBoxItem != null)
				{
					// Same fixed-count rule as card boxes, with no gate variant.
					if (cBoxItem.Box_Min != 0 && cBoxItem.Box_Min == cBoxItem.Box_Max)
					{
						return string.Format(DBManager.Instance.GetText("ui_randombox_spirit_singular"), cBoxItem.Box_Min);
					}
					else
					{
						return string.Format(DBManager.Instance.GetText("ui_randombox_spirit_plural"), cBoxItem.Box_Min, cBoxItem.Box_Max);
					}
				}
				else
				{
					return string.Format(DBManager.Instance.GetText("ui_randombox_spirit_singular"), 0);
				}
			default:
				return string.Empty;
		}
	}

	private string GetTypeSpriteName(Dailyevent DailyEventData)
	{
		switch (DailyEventData.Content)
		{
            case eMissionRewardType.BP:
            // Cards return no sprite name because SetEventItem then sets the character thumbnail
            // on the same sprite.
            case eMissionRewardType.CARD:
            case eMissionRewardType.EXP:
				return string.Empty;
			case eMissionRewardType.CRY:
				return "crystal_icon_m2";
			case eMissionRewardType.FP:
				return "friendShip_icon_s";
			case eMissionRewardType.GOLD:
				return "MissonReward_txt_gold";
			case eMissionRewardType.GP:
				return "honor_icon_s";
			case eMissionRewardType.CARDBOX:
				return "randomBox_card";
			case eMissionRewardType.ITEMBOX:
				return "randomBox_stone";
			default:
				return string.Empty;
		}
	}
}
