/*
 * Slides the main menu bar in and out with its TweenPosition and toggles a new-reward marker. The
 * marker is recomputed on Start and on every OnEnable from SponsorManager's chain and sponsor
 * mission lists.
 */
using UnityEngine;

public class MainMenus : MonoBehaviour {

	// Use this for initialization
    public Transform m_ParentNewMissionReward;

	void Start ()
    {
        SetEnableNewMissionReward();
	}
    
    void OnEnable()
    {
        SetEnableNewMissionReward();
    }
	
	// Update is called once per frame
	void Update () {

	}

    public void setUp()
    {
        gameObject.SetActive(true);
        Move(true);
    }

    public void setDown()
    {
        Move(false);
    }

    private void Move(bool bUp)
    {
        TweenPosition tween = GetComponent<TweenPosition>();

        // Going up clears the finish callback, so an earlier setDown cannot deactivate the object
        // after it reappears. Going down deactivates it when the tween ends.
        if(bUp)
            tween.onFinished = null;
        else
            tween.onFinished = (tw) =>
            {
                gameObject.SetActive(false);
            };

        tween.Play(bUp);
        tween.Reset();
    }

    public void SetEnableNewMissionReward()
    {
        if (m_ParentNewMissionReward == null)
            return;

        bool bEnable = false;

        // Any chain mission with status 1, or any sponsor mission with a 1 anywhere in its status
        // array, shows the marker. Empty lists leave it hidden.
        for( int i = 0; i < Singleton<SponsorManager>.Instance.CMissionList.Count; i++ )
        {
            BasicChainMission Mission = Singleton<SponsorManager>.Instance.CMissionList[i];

            if (Mission.status == 1)
                bEnable = true;
        }

        for (int i = 0; i < Singleton<SponsorManager>.Instance.SMissionList.Count; i++)
        {
            BasicSponsorMission Mission = Singleton<SponsorManager>.Instance.SMissionList[i];

            for (int j = 0; j < Mission.status.Length; j++ )
            {
                if (Mission.status[j] == 1)
                    bEnable = true;
            }
        }

        m_ParentNewMissionReward.gameObject.SetActive(bEnable);
    }
}
