/*
 * Shows the first nGlobe+1 balls in arParentBall and hides the rest.
 */
using UnityEngine;

public class CUpdateGlobe : MonoBehaviour {

	public Transform[] arParentBall = new Transform[4];
    //ball
    
    public void UpdateEnableGlobe(int nGlobe)
    {
        for (int i = 0; i < arParentBall.Length; i++)
        {
            // For example, nGlobe 1 shows indices 0 and 1 and hides 2 and 3.
            if (nGlobe < i)
                arParentBall[i].gameObject.SetActive(false);
            else
                arParentBall[i].gameObject.SetActive(true);
        }
    }
}
