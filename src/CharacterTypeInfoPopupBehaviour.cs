/*
 * Shows an info popup for a character type. Open activates it and fills the title, subtitle and
 * description from DBManager text keys built from the lowercased type name, and takes the icon
 * from ResourceManager; Close only deactivates it.
 */
using System;

using UnityEngine;

public class CharacterTypeInfoPopupBehaviour : MonoBehaviour
{
	public UILabel			m_TitleLabel;			// 타이틀 레이블
	public UILabel			m_SubTitleLabel;		// 섭 타이틀 레이블
	public UILabel			m_DescLabel;			// 설명 레이블
	public UISprite			m_Icon;					// 아이콘 스프라이트

	private void			OnClickCacelBtn()		{ this.Close(); }						// 취소버튼 클릭처리
	public void				Close()					{ this.gameObject.SetActive(false); }	// 닫기

	public void Open(eChType chType)
	{
		this.gameObject.SetActive(true);

		// For a type named Abc the keys are ui_character_type_info_abc, then the same with _spec
		// and _expl.
		string strType = chType.ToString().ToLower();
		m_TitleLabel.text = DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}", strType));
		m_SubTitleLabel.text = DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}_spec", strType));
		m_DescLabel.text = DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}_expl", strType));
		m_Icon.spriteName = Singleton<ResourceManager>.Instance.GetChTypeIconSprName(chType);
	}
};
