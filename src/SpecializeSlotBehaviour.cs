/*
 * One specialization slot showing a skill's name, type and level out of a fixed cap of 5. SetData
 * derives a type string from Sk_Type and colors the labels as active or passive. It then assigns
 * SkLv, whose setter redraws the level label, picks the normal or disabled background and shows
 * the master icon at the cap. Clicking the slot opens the info popup at the current level.
 */
using UnityEngine;

public class SpecializeSlotBehaviour : MonoBehaviour
{
	private static Color ActiveColor = new Color(0.99607843f, 0.5372549f, 0f);

	private static Color PassiveColor = new Color(0.41960785f, 0.89411765f, 0.99607843f);

	private static Color DisColor = new Color(0.7411765f, 0.68235296f, 0.57254905f);

	public UISprite m_Bg;

	public GameObject m_MasterIconObj;

	public UILabel m_NameLabel;

	public UILabel m_TypeLabel;

	public UILabel m_LvLabel;

	public SkillInfoPopupBehaviour m_SkillInfoPopup;

	private byte m_SkLv;

	public Skill SkillInfo
	{
		get;
		private set;
	}

	public string SkillTypeStr
	{
		get;
		private set;
	}

	public byte SkLv
	{
		get
		{
			return m_SkLv;
		}
		set
		{
			m_SkLv = value;
			// The cap of 5 appears both here and in IsMaxLv, so the two must change together.
			m_LvLabel.text = string.Format("{0}[A9A9A9] / {1}[-]", value, (byte)5);
			if (m_SkLv > 0)
			{
				// The sprite name is built from the type string: "proF_active_nor" at level 1 or
				// above, and "proF_passive_dis" at level 0 for a passive skill.
				m_Bg.spriteName = string.Format("proF_{0}_nor", SkillTypeStr);
				m_NameLabel.color = ((!(SkillTypeStr == "active")) ? PassiveColor : ActiveColor);
			}
			else
			{
				m_Bg.spriteName = string.Format("proF_{0}_dis", SkillTypeStr);
				m_NameLabel.color = DisColor;
			}
			m_MasterIconObj.SetActive(IsMaxLv);
		}
	}

	public ushort CardLv
	{
		get;
		private set;
	}

	public bool IsMaxLv
	{
		get
		{
			return SkLv >= 5;
		}
	}

	public void SetData(Skill skillInfo, byte skLv, ushort cardLv)
	{
		SkillInfo = skillInfo;
		// A null skill falls back to passive styling, and the slot then hides itself below.
		SkillTypeStr = ((skillInfo != null) ? skillInfo.Sk_Type.ToString() : "passive");
		if (SkillTypeStr == "active")
		{
			m_TypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_title_active");
			m_TypeLabel.color = ActiveColor;
			m_LvLabel.color = ActiveColor;
		}
		else
		{
			m_TypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_title_passive");
			m_TypeLabel.color = PassiveColor;
			m_LvLabel.color = PassiveColor;
		}
		m_NameLabel.text = ((skillInfo == null) ? string.Empty : SingletonBehaviour<DBManager>.Instance.GetText(skillInfo.Sk_na_id_Symbol));
		// SkLv is assigned after SkillTypeStr because its setter reads that string.
		SkLv = skLv;
		CardLv = cardLv;
		base.gameObject.SetActive(SkillInfo != null);
	}

	public bool LvUp()
	{
		if (IsMaxLv)
		{
			return false;
		}
		// Guarded by IsMaxLv, so LvUp never raises the level past 5.
		SkLv++;
		return true;
	}

	private void OnClick()
	{
		m_SkillInfoPopup.Open(SkillInfo, SkLv, CardLv, null, null, false);
	}
}
