/*
 * Awake wires the child "BtnClose" button to call CloseBtnClick by name, which hides the whole
 * popup object.
 */
using UnityEngine;

public class BattleRankingPopup : MonoBehaviour
{
	private Transform	m_transform;
	
	void Awake()
	{
		m_transform = transform;
		UIButtonMessage btn;
		btn = m_transform.Find( "BtnClose" ).GetComponent<UIButtonMessage>();
		// This string must match the method name, so renaming CloseBtnClick breaks the close
		// button.
		btn.functionName = "CloseBtnClick";
	}
	
	private void CloseBtnClick()
	{
		m_transform.gameObject.SetActive( false );
	}
}
