/*
 * One row of the sponsor list: SetSponsorListItem stores the mission id and fills the logo and the
 * name shown in both the normal and the selected child, and SetSelect swaps which child is
 * visible. A click forwards the stored id to MenuMain's SponsorMissionObjectUI.
 */
using UnityEngine;

public class SponsorListItem : MonoBehaviour 
{
	private Transform m_transform;
	private Transform m_ParentNormal;
	private Transform m_ParentSelect;
	
	public int m_MissionId;
	
	void Awake()
	{
		m_transform = transform;
		m_ParentNormal = m_transform.Find("Normal");
		m_ParentSelect = m_transform.Find("Select");
		
		// Rows start unselected until SetSelect is called.
		m_ParentNormal.gameObject.SetActive( true);
		m_ParentSelect.gameObject.SetActive( false);
	}

	public void SetSponsorListItem(SMission MissionInfo)
	{
	    m_MissionId = MissionInfo.mission_id;
		
		// 로고 
		UISprite Logo= m_transform.Find("Logo").GetComponent<UISprite>();
		Logo.spriteName = string.Format("SMission_{0}",MissionInfo.mission_id);
		UIAtlas.Sprite sprite = Logo.atlas.GetSprite(Logo.spriteName);
		// Scales the logo to the sprite's inner pixel size; an unknown sprite keeps the prefab's
		// scale.
		if(sprite != null) Logo.transform.localScale = (Vector3.right * sprite.inner.width) + (Vector3.up * sprite.inner.height) + Vector3.forward;
		
		// 이름 
		UILabel NameLabel = m_ParentNormal.Find("LabelName").GetComponent<UILabel>();
		NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText( string.Format("ma_na_{0}",MissionInfo.mission_id));
		NameLabel = m_ParentSelect.Find("LabelName").GetComponent<UILabel>();
		NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText( string.Format("ma_na_{0}",MissionInfo.mission_id));
	}
	
	private void SponsorListItemClick()
	{
		MenuMain.instance.SponsorMissionObjectUI.SponsorItemClick(m_MissionId);
	}
	
	public void SetSelect( bool bSelect)
	{
		m_ParentSelect.gameObject.SetActive( bSelect);
		m_ParentNormal.gameObject.SetActive( !bSelect);
	}
	
}
