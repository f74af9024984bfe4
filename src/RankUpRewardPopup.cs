/*
 * Shows how the player's stamina, friend, cost and BP limits change between two ranks, reading
 * both rank records from DBManager. Awake fills the fixed label text and hides the popup, so a new
 * instance starts hidden until SetRankReward activates it. Closing destroys the object and clears
 * PopupPanelManager's cached reference, so the next rank-up builds a fresh copy.
 */
using Defines;
using UnityEngine;

public class RankUpRewardPopup : MonoBehaviour {

	Transform	m_transform;
	public Transform	m_ParentStamina;
	public Transform	m_ParentFriend;
	public Transform	m_ParentCost;
	public Transform	m_ParentBP;
	
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Awake () {
		
		m_transform = transform;
		// The children looked up here must exist in the prefab, and the four parent fields must be
		// assigned in the Inspector; otherwise Find or GetComponent fails.
		SetStaticText();
		gameObject.SetActive(false);
	}
	
	void SetStaticText()
	{
		UILabel labelText = null;
		
		labelText = m_transform.Find("BtnOk").Find("Label").GetComponent<UILabel>();
		labelText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm");
		
		labelText = m_ParentStamina.Find("LabelText").GetComponent<UILabel>();
		labelText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_stamina");
		
		labelText = m_ParentFriend.Find("LabelText").GetComponent<UILabel>();
		labelText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_friend");

		labelText = m_ParentCost.Find("LabelText").GetComponent<UILabel>();
		labelText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_cost");

		labelText = m_ParentBP.Find("LabelText").GetComponent<UILabel>();
		labelText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_bp");
	}

	/// <summary>
	/// The rank label shows only the new rank number.
	/// </summary>
	public void SetRankReward(int nPrevRank, int nNextRank)
	{
		gameObject.SetActive(true);

		Rank	prevRank = SingletonBehaviour<DBManager>.Instance.GetRank(nPrevRank);
		Rank	nextRank = SingletonBehaviour<DBManager>.Instance.GetRank(nNextRank);

		SetValue(m_ParentStamina, prevRank.Pl_Max_St, nextRank.Pl_Max_St);
		SetValue(m_ParentFriend, prevRank.Pl_Max_Friend, nextRank.Pl_Max_Friend);
		SetValue(m_ParentCost, prevRank.Pl_Max_Cost, nextRank.Pl_Max_Cost);
		SetValue(m_ParentBP, prevRank.Pl_Max_Sp, nextRank.Pl_Max_Sp);

		UILabel	labelRank = m_transform.Find("LabelRank").GetComponent<UILabel>();
		labelRank.text = nNextRank.ToString();
	}
	
	/// <summary>
	/// Fills three labels per row: old value, new value and their difference. For example, 50 and
	/// 55 show a difference of 5 and keep the new value flashing. When the values are equal the
	/// difference shows 0, and the new value is dimmed to half alpha with its flash turned off.
	/// </summary>
	void SetValue(Transform Parent, int nPrevValue, int nNextValue)
	{
		UILabel	labelPrevValue = Parent.Find("LabelPrevValue").GetComponent<UILabel>();
		labelPrevValue.text = nPrevValue.ToString();

		UILabel	labelNextValue = Parent.Find("LabelNextValue").GetComponent<UILabel>();
		labelNextValue.text = nNextValue.ToString();

		UILabel	labelValue = Parent.Find("LabelValue").GetComponent<UILabel>();
		labelValue.text = (nNextValue - nPrevValue).ToString();

		if(nPrevValue == nNextValue) {
			labelNextValue.alpha = 0.5f;
			labelNextValue.GetComponent<CLabelColorAlphaFlash>().enabled = false;
		}
		else {
			labelNextValue.GetComponent<CLabelColorAlphaFlash>().enabled = true;
		}
	}
	
	/// <summary>
	/// Clearing the manager's reference makes the TransformRankupReward getter build a new popup
	/// the next time it is read.
	/// </summary>
	void OkBtnClick()
	{
		gameObject.SetActive(false);
		Object.Destroy(gameObject);
		
		PopupPanelManager.Instance.TransformRankupReward = null;
	}

	public void AppBackButtonClick()
	{
		OkBtnClick();
	}
}
