/*
 * Sets the title and description labels to DBManager text for the two keys.
 */
using UnityEngine;

public class TP_DescRight : MonoBehaviour
{
	public UILabel LabelTitle;
	public UILabel LabelDesc;

	public void SetDescRight(string strTitle, string strDesc)
	{
		LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
		LabelDesc.text = SingletonBehaviour<DBManager>.Instance.GetText(strDesc);
	}
}
