/*
 * Watches the network manager's list of requests still waiting for a reply. Once the timeout
 * passes it clears that list and opens an error box whose OK button reinitializes the network
 * manager and loads the login scene.
 */
using UnityEngine;

public class CCheckNetResponse : MonoBehaviour
{
	public const float c_fServerDelayTime = 15f;

	public  MsgBoxYNBehaviour m_NetExceptionMsgBox;

	private float	fLocalTime;

	private bool	OpenMsgBox;


	private void OnEnable()
	{
		fLocalTime = 0f;
		OpenMsgBox = false;
	}

	private void OnDisable()
	{
		fLocalTime = 0f;
		OpenMsgBox = false;
	}

	private void FixedUpdate()
	{
		fLocalTime += Time.fixedDeltaTime;

		// The timer restarts whenever no reply is pending, so it only measures time spent waiting.
		// It fires once when a reply stays pending for 15 s.
		if (SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0)
		{
			fLocalTime = 0f;
		}
		if (fLocalTime > c_fServerDelayTime && !OpenMsgBox)
		{
			if (SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0)
			{
				return;
			}

			// The flag is set before opening so later ticks do not reopen the box. Only OnEnable
			// or OnDisable clears it again.
			OpenMsgBox = true;

			Debug.Log("Server Not Response  during 15 secs");

			SingletonBehaviour<NetworkManager>.Instance.ClearWaitResponseMsgList();

			m_NetExceptionMsgBox.Open(OkClickNotResponse, desc_id : "error_network_3");

			// With the close button hidden, OK is the only way out of the box.
			if(m_NetExceptionMsgBox.m_CloseBtn != null)
			{
				m_NetExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);
			}
		}
	}

	void OkClickNotResponse()
	{
		SingletonBehaviour<NetworkManager>.Instance.Initialize();
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
	}
}
