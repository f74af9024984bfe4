/*
 * Fills a battle card's detail popup: the title, thumbnail, stat rows, main active skill text, and
 * a comma-separated list of buff skills now affecting the card. ShowBattleCardInfo is the entry
 * point. It activates the popup and records whether a main skill exists in ValidActiveSkill. It
 * then runs three fill steps in order, and the later two read that flag to decide which skill
 * panel to show and fill. Each step finds child objects by name, so the prefab hierarchy must
 * contain those names.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.Linq;

public class BattleCardInfoPopup : MonoBehaviour 
{
	/// <summary>
	/// Cached in Awake. SetCardInfo searches it for the title label.
	/// </summary>
	Transform m_transform;
	
	public Transform		m_ParentCardInfo;
	public Transform		m_ParentCardActiveSkill;
	public Transform		m_ParentCardNonActiveSkill;
	public Transform		m_ParentGameStat;

	/// <summary>
	/// Recomputed on every ShowBattleCardInfo call, before SetCardSkill and SetBuffSkillEffect run,
	/// because both read it.
	/// </summary>
	bool ValidActiveSkill = false;
	void Awake()
	{
		m_transform = transform;
	}

	public void ShowBattleCardInfo( Card CardInfo)
	{
		// Activating first lets the popup be shown again with another card without a separate open
		// call.
		gameObject.SetActive( true);	
		
		Skill skill = DBManager.Instance.GetSkill(CardInfo.data.CharInfo.Skill_Main_ID);
		ValidActiveSkill = (skill == null) ? false : true;
		
		SetCardInfo(CardInfo);
		SetCardSkill(CardInfo);
		SetBuffSkillEffect(CardInfo);
	}
	
	void SetCardInfo( Card CardInfo)
	{
		UILabel TitleLabel = m_transform.Find("LabelTitle").GetComponent<UILabel>();
		TitleLabel.text = DBManager.Instance.GetText(CardInfo.data.CharInfo.Ch_Name_ID_Symbol);

		// 캐릭터 
		UISprite CardImg = m_ParentCardInfo.Find("Texture").GetComponent<UISprite>();
		// The final argument is passed as true to the resource manager's thumbnail setter.
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr( CardImg, CardInfo.data.CharInfo, true);


		// read game stat
		SetGameStat( m_ParentGameStat.Find("Attack"), "ui_ch_stat_attack", CardInfo.ATK);
		SetGameStat( m_ParentGameStat.Find("Steal"), "ui_ch_stat_steal", CardInfo.STEAL);
		SetGameStat( m_ParentGameStat.Find("Pass"), "ui_ch_stat_pass", CardInfo.PASS);
		SetGameStat( m_ParentGameStat.Find("ActionSpeed"), "ui_ch_stat_action", CardInfo.ActionSpeed);
		SetGameStat( m_ParentGameStat.Find("Defence"), "ui_ch_stat_defence", CardInfo.DEF);
		SetGameStat( m_ParentGameStat.Find("HitPoint"), "ui_ch_stat_stamina", (int)CardInfo.MaxHP);
		// Chances are scaled by 1000 and truncated by the int cast, so 0.0375 becomes 37.5 and
		// then shows as "37".
		SetGameStat( m_ParentGameStat.Find("SwiftChance"), "ui_ch_stat_swift", (int)(CardInfo.CriticalChance*1000));
		SetGameStat( m_ParentGameStat.Find("CounterChance"), "ui_ch_stat_counter", (int)(CardInfo.CounterChance*1000));
	}
	
	void SetCardSkill( Card CardInfo)
	{
		// The skill is looked up again here, so its null check agrees with the flag set in
		// ShowBattleCardInfo for the same card.
		Skill skill = DBManager.Instance.GetSkill(CardInfo.data.CharInfo.Skill_Main_ID);
		
		// Exactly one of the two panels is visible. The labels below are always read from the
		// active-skill panel, even when that panel is hidden.
		m_ParentCardActiveSkill.gameObject.SetActive(ValidActiveSkill);
		m_ParentCardNonActiveSkill.gameObject.SetActive(!ValidActiveSkill);
		
		UILabel SkillNameLabel = m_ParentCardActiveSkill.Find("LabelName").GetComponent<UILabel>();
		UILabel SkillDescLabel = m_ParentCardActiveSkill.Find("LabelDesc").GetComponent<UILabel>();
		UILabel SkillCoolTimeLabel = m_ParentCardActiveSkill.Find("LabelCoolTime").GetComponent<UILabel>();

		if(skill != null)
		{
			SkillNameLabel.text = DBManager.Instance.GetText( "ui_ch_active_skill") +" : "+ DBManager.Instance.GetText( skill.Sk_na_id_Symbol);
			SkillDescLabel.text = skill.GetDescStr(CardInfo.data.Lv, CardInfo.data.MainSkLv);
			// The localized text is used as a format string with the cooldown as argument {0}.
			SkillCoolTimeLabel.text = string.Format(DBManager.Instance.GetText("ui_talant_cooltime"), skill.Sk_Cool);
		}
		else
		{
			SkillNameLabel.text = string.Empty;
			SkillDescLabel.text = string.Empty;
			SkillCoolTimeLabel.text = string.Empty;

		}
	}

	/// <summary>
	/// This float overload is chosen only for float arguments. It prints one decimal place, with a
	/// percent sign unless bPercent is false.
	/// </summary>
	void SetGameStat( Transform Parent, string strStat, float fValue, bool bPercent = true)
	{
		UILabel TitleLabel = Parent.Find("TitleLabel").GetComponent<UILabel>();
		TitleLabel.text = DBManager.Instance.GetText( strStat);
		UILabel ValLabel = Parent.Find("ValLabel").GetComponent<UILabel>();
		ValLabel.text = string.Format( (bPercent) ? "{0:f1}%" : "{0:f1}", fValue);
	}

	void SetGameStat( Transform Parent, string strStat, int nValue)
	{
		UILabel TitleLabel = Parent.Find("TitleLabel").GetComponent<UILabel>();
		TitleLabel.text = DBManager.Instance.GetText( strStat);
		UILabel ValLabel = Parent.Find("ValLabel").GetComponent<UILabel>();
		ValLabel.text = nValue.ToString();
	}


	/// <summary>
	/// Collects skill names from the card's valid timed effects and then its valid round-tick
	/// effects, sharing one list of skill IDs. A skill whose several effects are buffs is therefore
	/// named once, even if it appears in both lists.
	/// </summary>
	void SetBuffSkillEffect( Card CardInfo)
	{
		StringBuilder sb = new StringBuilder();
		List<int> buffAppliedSkillIndexes = new List<int>();
		
		var filteredSKEffectList = CardInfo.ListSKEffect.Where(prop => prop.IsValidConditionList());
		foreach( SKCardEffect skEffect in filteredSKEffectList)
		{
			Skill skill = DBManager.Instance.GetSkill(skEffect.SkillIndex);
			// Effects that are not of active type are skipped only when their skill's buff-effect
			// value is 0.
			if( skEffect.SkillType != eSkType.active && skill.Sk_skill_buffeffect == 0 )
				continue;
			
			bool bContains = false;
			foreach( int skillIndex in  buffAppliedSkillIndexes)
			{
				if( skillIndex == skill.Sk_ID)
					bContains = true;
			}
			
			if( !bContains)
			{
				// Only effects that the battle skill manager classes as buffs add a name. A skill
				// whose first effect is not a buff can still be added by a later effect.
				if( BattleSkillManager.Instance.IsSkillEffectBuff( skEffect.eSkillEffect) == true)
				{
					// text
					if( buffAppliedSkillIndexes.Count > 0)
						sb.Append(", ");
					sb.Append( DBManager.Instance.GetText(skill.Sk_na_id_Symbol));
					buffAppliedSkillIndexes.Add( skill.Sk_ID);
				}
			}
		}
		
		var filteredRoundTickEffectList = CardInfo.ListRoundTickEffect.Where(prop => prop.IsValidConditionList());
		foreach( SKCardRoundTickEffect skEffect in filteredRoundTickEffectList)
		{
			Skill skill = DBManager.Instance.GetSkill(skEffect.SkillIndex);
			if( skEffect.SkillType != eSkType.active && skill.Sk_skill_buffeffect == 0 )
				continue;
			
			bool bContains = false;
			foreach( int skillIndex in  buffAppliedSkillIndexes)
			{
				if( skillIndex == skill.Sk_ID)
					bContains = true;
			}
			
			if( !bContains)
			{
				if( BattleSkillManager.Instance.IsSkillEffectBuff( skEffect.eSkillEffect) == true)
				{
					// text
					if( buffAppliedSkillIndexes.Count > 0)
						sb.Append(", ");
					sb.Append( DBManager.Instance.GetText(skill.Sk_na_id_Symbol));
					buffAppliedSkillIndexes.Add( skill.Sk_ID);
				}
			}
		}
		
		UILabel BuffLabel = null;
		// The buff line goes into whichever panel SetCardSkill made visible.
		if( ValidActiveSkill)
			BuffLabel = m_ParentCardActiveSkill.Find("LabelBuff").GetComponent<UILabel>();
		else
			BuffLabel = m_ParentCardNonActiveSkill.Find("LabelBuff").GetComponent<UILabel>();
		
		// With no buffs, the label shows only the localized prefix.
		BuffLabel.text = DBManager.Instance.GetText("ui_talent_effectnow") + sb.ToString();
	}
	
}
