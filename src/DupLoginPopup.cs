/*
 * Shows the text for error_multi_login_1 in a popup. Confirming it, by the OK button or the back
 * key, destroys the popup, calls NetworkManager.Initialize and loads the login scene.
 */
using UnityEngine;

public class DupLoginPopup : MonoBehaviour
{
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject (this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject (this);
	}

	Transform m_transform;

	void Awake()
	{
		m_transform = transform;

		UILabel LabelDesc = m_transform.Find("Box").Find("DescLabel").GetComponent<UILabel>();
		LabelDesc.text = DBManager.Instance.GetText ("error_multi_login_1");
	}

    void DupLoginOkButtonClick()
    {
		Destroy (gameObject);

		NetworkManager.Instance.Initialize ();
		LoadSceneManager.Instance.LoadScene( eSCENE.LOGIN );
    }

	public void AppBackButtonClick()
	{
		DupLoginOkButtonClick ();
	}
}
