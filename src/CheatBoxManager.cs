/*
 * A panel with three text inputs; its exit handler hides the panel's own game object.
 */
using UnityEngine;

public class CheatBoxManager : MonoBehaviour
{
	public UIInput InputType;
	public UIInput Input1;
	public UIInput Input2;

	private void OkBtnClick()
	{
	}

	private void ExitBtnClick()
	{
		this.gameObject.SetActive (false);
	}
	
}
